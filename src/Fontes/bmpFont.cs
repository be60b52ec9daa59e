/*
 * Parses a bitmap font from assembler-style text and stores each glyph as a bmpChar keyed by
 * character. A header token gives the cell size, Min and Max lines give the spacing limits, and
 * dc.b lines give each glyph's byte count and bit patterns. The font measures strings from glyph
 * widths and its row height, and orders fonts by height and then width. Its XML form keeps only
 * sizes, spacing and description.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using SELTEZA.Serialization;
using System.Xml;
using SELTEZA.Grupos;
using SELTEZA.Paineis;

namespace SELTEZA.Fontes
{
    #region BMPfont
    public class bmpFont : Dictionary<char, bmpChar>, IComparable, ISerialization
    {
        #region Properties
        public int sizex = 0;
        public int sizey = 0;
        string _Descricao;
        public string Descricao { get { return _Descricao; } }
        public GrupoFontsBmp grupo;
        public override string ToString() { return Descricao; }

        public int Index { get { return grupo.IndexOf(this); } }

        public int EspacamentoMax = -1;
        public int EspacamentoMin = -1;
        #endregion

        #region Constructors
        public bmpFont() { }

        public bmpFont(string data)
        {
            System.IO.StringReader sr = new System.IO.StringReader(data);
            string[] args;

            // The third space-separated token is height x width: "12x8" gives sizey 12 and sizex
            // 8, and it also becomes the description.
            args = sr.ReadLine().Split(' ');
            _Descricao = args[2];
            sizex = int.Parse(args[2].Split('x')[1]);
            sizey = int.Parse(args[2].Split('x')[0]);

            // Lines are read until both Min and Max have appeared, in any order. If the text ends
            // first, ReadLine returns null and the Split throws.
            while (EspacamentoMin == -1 || EspacamentoMax == -1)
            {
                args = sr.ReadLine().Split(' ');
                if (args[0] == "Min")
                    EspacamentoMin = int.Parse(args[1]);
                if (args[0] == "Max")
                    EspacamentoMax = int.Parse(args[1]);
            }
            
            // read the rest of the file
            string[] rows = sr.ReadToEnd().Split(new string[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            sr.Close();

            int bytesRead = 0, i = 0;
            // Starting at 0xFFFF means the first ch line's increment wraps the key to 0 in an
            // unchecked context, so glyphs are keyed 0, 1, 2 in file order.
            char key = (char)0xFFFF;
            string bits = "";

            // This rounds up: sizey 12 gives 2 bytes per column.
            int bytesPerColumn = (int)Math.Ceiling((float)sizey / 8);
            string bitsPrefix = "dc.b\t%", countPrefix = "dc.b\t";
            string[] countSeparator = new string[] { "dc.b\t" }, bitsSeparator = new string[] { "dc.b\t%" };
            BitArray ba = null;
            int width = 0;
            foreach (string line in rows)
            {
                // A count line is dc.b followed by a number rather than %. That number is the
                // glyph's byte count, so 16 bytes at 2 per column gives width 8 and a new
                // width*sizey bit array.
                if (!line.Contains(bitsPrefix) && line.Contains(countPrefix))
                {
                    args = line.Split(countSeparator, StringSplitOptions.RemoveEmptyEntries);
                    if (args.GetLength(0) == 2)
                    {
                        width = int.Parse(args[1]) / bytesPerColumn;
                        ba = new BitArray(width * sizey);
                    }

                }
                args = line.Split(bitsSeparator, StringSplitOptions.RemoveEmptyEntries);
                if (args.GetLength(0) == 2)
                {
                    bytesRead++;
                    bits += args[1];
                    // Once a column's bytes are gathered, its first sizey bit characters are its
                    // rows, top first. Row j of column i goes to j*width+i, so the array is stored
                    // row by row.
                    if (bytesRead == bytesPerColumn)
                    {
                        char[] chars = bits.ToCharArray(0, sizey);
                        for (int j = 0; i < width && j < sizey; j++)
                        {
                            if (chars[j] != '0')
                                ba.Set(j * width + i, true);
                        }
                        bytesRead = 0;
                        i++;
                        bits = "";
                    }
                }
                else if (line.StartsWith(@"ch"))
                {
                    // A ch line stores the glyph read since the previous ch line under the current
                    // key. At the first ch line, width is still 0, so nothing is stored.
                    if(width > 0)
                        Add(key, new bmpChar(width, sizey, ba));
                    i = 0;
                    key++;
                }
            }
        }
        #endregion

        #region Public methods
        public Size getCharSize(char c) { return new Size(this[c].Width, sizey); }
        /// <summary>
        /// The glyph widths are summed, plus espacamento between each adjacent pair: widths 5 and 6
        /// with spacing 1 give 12, and an empty string gives 0. A character with no glyph throws
        /// KeyNotFoundException.
        /// </summary>
        public Size getStringSize(string s, int espacamento)
        {
            char[] chars = s.ToCharArray();
            Size ret = new Size(0, sizey);
            foreach(char c in chars)
                ret.Width += getCharSize(c).Width;
            if (s.Length > 0) ret.Width += espacamento * (s.Length - 1);
            return ret;
        }
        #endregion

        #region IComparable members
        public int CompareTo(object obj)
        {
            bmpFont bf = (bmpFont)obj;
            // The sort key is sizey*100+sizex, so fonts order by height, then width, while widths
            // stay under 100: 12x8 gives 1208, which comes before 16x5 at 1605.
            return (sizey * 100 + sizex) - (bf.sizey * 100 + bf.sizex);
        }
        #endregion

        #region ISerialization members
        public List<byte> Serialize()
        {
            int bytesPerColumn = (sizey - 1) / 8 + 1;
            List<byte> ret = new List<byte>(bytesPerColumn * sizex * 256 + 256);
            return ret;
        }

        public System.Xml.XmlElement SerializeXML(System.Xml.XmlDocument xmldoc)
        {
            System.Xml.XmlElement element = xmldoc.CreateElement("Font");
            element.SetAttribute("SizeX", sizex.ToString());
            element.SetAttribute("SizeY", sizey.ToString());
            element.SetAttribute("MinSpacing", EspacamentoMin.ToString());
            element.SetAttribute("MaxSpacing", EspacamentoMax.ToString());
            element.SetAttribute("Description", Descricao);
            return element;
        }

        public Exception LoadFromXML(XmlElement XMLdata, object param)
        {
            Projecto p = (param as Projecto);
            try
            {
                // Each value is parsed as a byte, so it must be between 0 and 255. Fields parsed
                // before a failure keep their new values, and the error is reported and returned
                // rather than thrown.
                sizex = byte.Parse(XMLdata.GetAttribute("SizeX"));
                sizey = byte.Parse(XMLdata.GetAttribute("SizeY"));
                EspacamentoMin = byte.Parse(XMLdata.GetAttribute("MinSpacing"));
                EspacamentoMax = byte.Parse(XMLdata.GetAttribute("MaxSpacing"));
                _Descricao = XMLdata.GetAttribute("Description");
            }
            catch (Exception e) { p.AddReport("Error reading bmp font", e); return e; }
            return null;
        }
        #endregion
    }
    #endregion
}
