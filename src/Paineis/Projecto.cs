/*
 * Holds a whole project: fonts, bitmap fonts, destinations, images, sign configurations and a text
 * report of loading errors. The constructor loads the fonts and the embedded images. Serialize
 * builds the binary image (configurations, a description table, a sorted ID index, then one memory
 * block per destination), and SerializeXML and LoadFromXML handle the XML form. The All_
 * properties flatten the tree of destinations, indicators, pages and messages into a new list on
 * each read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Drawing;
using SELTEZA;
using System.Xml;
using SELTEZA.Serialization;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Windows.Forms;

namespace SELTEZA.Paineis
{
    /// <summary>
    /// Pairs a string with an index and orders entries with culture-sensitive string.Compare on the
    /// string. Comparing with anything that is not an IdxEntry throws InvalidCastException.
    /// </summary>
    internal class IdxEntry : IComparable
    {
        public string str;
        public int idx;
        public int CompareTo(object obj)
        {
            return string.Compare(this.str, ((IdxEntry)obj).str);
        }
    }

    public class Projecto : ISerialization
    {
        public Grupos.GrupoFonts fontes = new Grupos.GrupoFonts();
        public Grupos.GrupoFontsBmp fontesBmp = new Grupos.GrupoFontsBmp();

        public Grupos.GrupoDestinos grupoDestinos = new Grupos.GrupoDestinos();
        public SELTEZA.Paineis.GrupoImagens imagens = new SELTEZA.Paineis.GrupoImagens();

        public Configs configs = new Configs();

        public List<string> Report = new List<string>();

        public Projecto()
        {
            fontesBmp.LoadAllAsmDirectory();
            fontes.LoadFonts();

            try
            {
                // Each resource becomes a CustomBitmap, copied into a new Bitmap under the next
                // free numeric key. If one image fails, a message is shown and the loop moves on
                // to the next entry.
                foreach (System.Collections.DictionaryEntry entry in Images.ResourceManager.GetResourceSet(CultureInfo.CurrentCulture, true, true))
                {
                    CustomBitmap bmp = null;
                    try
                    {
                        bmp = new CustomBitmap();
                        bmp.Description = (string)entry.Key;
                        bmp.Bmp = new Bitmap((Bitmap)entry.Value);
                        AddNewImage(bmp);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message, SettingsManager.getText("ERROR"));
                    }
                    // The cache is cleared and the image group is sorted after every entry, not
                    // once at the end.
                    RGBbmp.ClearCache();
                    imagens.Sort();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, SettingsManager.getText("ERROR"));
            }
        }

        /// <summary>
        /// Uses the first unused key from "1" to "999". Returns null and adds nothing when all 999
        /// keys are taken.
        /// </summary>
        public string AddNewImage(CustomBitmap bmp)
        {
            for (int i = 1; i < 1000; i++)
            {
                string key = i.ToString();
                if (!imagens.ContainsKey(key))
                {
                    imagens.Add(key, bmp);
                    return key;
                }
            }
            return null;
        }

        public int NumIndicadores
        {
            get { return configs.Count; }
        }

        /// <summary>
        /// A null result from OrganizaMemoria is treated as the database being too big, and only a
        /// message is shown.
        /// </summary>
        public void VerificaTamanhoBD()
        {
            if (StaticFunctions.OrganizaMemoria() == null)
                MessageBox.Show(SettingsManager.getText("DATABASE_TOO_BIG_TEXT"), SettingsManager.getText("DATABASE_TOO_BIG_TITLE"));
        }

        /// <summary>
        /// Each read walks every destination again and builds a new list.
        /// </summary>
        public List<InfoIndicador> All_Infoindicadores
        {
            get
            {
                List<InfoIndicador> l = new List<InfoIndicador>();
                foreach (Destino d in All_Destinos)
                {
                    foreach (InfoIndicador ii in d)
                        l.Add(ii);
                }
                return l;
            }
        }

        public List<Destino> All_Destinos
        {
            get
            {
                List<Destino> l = new List<Destino>();
                foreach (Destino d in grupoDestinos)
                    l.Add(d);
                return l;
            }
        }

        public List<Pagina> All_Paginas
        {
            get
            {
                List<Pagina> l = new List<Pagina>();
                foreach (InfoIndicador ind in All_Infoindicadores)
                    foreach (Pagina p in ind)
                        l.Add(p);
                return l;
            }
        }

        public List<Mensagem> All_Mensagens
        {
            get
            {
                List<Mensagem> l = new List<Mensagem>();
                foreach (Pagina p in All_Paginas)
                {
                    // Each page's Num message comes before that page's other messages.
                    l.Add(p.Num);
                    foreach (Mensagem m in p)
                        l.Add(m);
                }
                return l;
            }
        }

        public event EventHandler SerializationThreadTerminated;

        public List<byte> Serialize()
        {
            List<byte> l = new List<byte>();
            l.AddRange(configs.Serialize());

            //lista de referencias
            List<IdxEntry> descricoes = new List<IdxEntry>();
            List<List<byte>> blocos = StaticFunctions.OrganizaMemoria();
            List<IdxEntry> indiceIDs = new List<IdxEntry>();

            int i = 0;
            // j starts after the first 128 bytes plus the 32 bytes each destination takes in the
            // two tables below: 25 in the description table (5 + 16 + 4) and 7 in the ID index (5
            // + 2). It then advances by each block's length, so each description entry holds the
            // absolute offset of its block. For example, with 2 destinations the first block
            // starts at 192, and if that block is 40 bytes the second starts at 232.
            int j = 128 + 32 * Program.PROJECTO.grupoDestinos.Count;
            foreach (Destino d in Program.PROJECTO.grupoDestinos)
            {
                // Each ID takes the 5 bytes the offsets count, padded as a .csv import pads it.
                string id = d.ID.PadLeft(5, '0');
                IdxEntry ie = new IdxEntry();
                ie.str = id;
                ie.idx = i;
                indiceIDs.Add(ie);
                ie = new IdxEntry();
                // PadRight pads short descriptions and Substring cuts long ones to the 16 bytes the
                // offsets count. ASCII turns other characters into '?'.
                ie.str = id + d.Descricao.PadRight(16).Substring(0, 16);
                ie.idx = j;
                // blocos must hold one block per destination in the same order as grupoDestinos.
                j += blocos[i].Count;
                descricoes.Add(ie);
                i++;
            }

            // The description table keeps grupoDestinos order and writes each record's offset as a
            // 4-byte int.
            foreach (IdxEntry s in descricoes)
            {
                l.AddRange(System.Text.Encoding.ASCII.GetBytes(s.str));
                l.AddRange(BitConverter.GetBytes(s.idx));
            }

            // The ID index is sorted by padded ID. Each entry holds, as a 2-byte value, the
            // destination's position in the description table.
            indiceIDs.Sort();
            foreach (IdxEntry s in indiceIDs)
            {
                l.AddRange(System.Text.Encoding.ASCII.GetBytes(s.str));
                l.AddRange(BitConverter.GetBytes((short)(s.idx)));
            }

            // The blocks come last, in the same order used to compute the offsets.
            foreach (List<byte> bytes in blocos)
                l.AddRange(bytes);
            return l;
        }

        /// <summary>
        /// Writes the configurations, then the images, then a Destinations element with one child
        /// per destination.
        /// </summary>
        public XmlElement SerializeXML(XmlDocument xmldoc)
        {
            XmlElement e = xmldoc.CreateElement("Project");
            e.SetAttribute("Version", "1.3");
            e.AppendChild(configs.SerializeXML(xmldoc));
            e.AppendChild(imagens.SerializeXML(xmldoc));
            XmlElement dests = xmldoc.CreateElement("Destinations");
            foreach (Destino d in grupoDestinos)
            {
                dests.AppendChild(d.SerializeXML(xmldoc));
            }
            e.AppendChild(dests);
            return e;
        }

        private string Now { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"); } }

        public void AddReport(string str)
        {
            Report.Add(string.Format("{0} {1}", Now, str));
        }

        /// <summary>
        /// Returns true for a null exception so callers can combine results with &amp;=. Any other
        /// exception is logged and gives false. An exception with no Source is logged without its
        /// message.
        /// </summary>
        public bool AddReport(string str, Exception e)
        {
            if (e == null) return true;
            if (e.Source == null)
                AddReport(str);
            else
                Report.Add(string.Format("{0} {1} - {2}", Now, str, e.Message));
            return false;
        }

        public bool AddReport(string str, Exception e, int index)
        {
            if (e == null) return true;
            if (e.Source == null)
                Report.Add(string.Format("{0} {1} Index:{2}", Now, str, index));
            else
                Report.Add(string.Format("{0} {1} Index:{2} - {3}", Now, str, index, e.Message));
            return false;
        }

        public event EventHandler PerformLoadingStep;

        /// <summary>
        /// Each section has its own try, so a failure in one section still lets the others load.
        /// The report is cleared first, but grupoDestinos is not cleared, so loaded destinations
        /// are added to any that already exist.
        /// </summary>
        public Exception LoadFromXML(XmlElement XMLdata, object param)
        {
            Report.Clear();
            bool success = true;
            //Configs
            try
            {
                XmlElement e1 = (XmlElement)XMLdata.GetElementsByTagName("Signs")[0];
                success &= AddReport("Error reading configurations", configs.LoadFromXML(e1, this));
            }
            catch (Exception e)
            {
                AddReport("Error reading configurations", e);
                success = false;
            }

            //Imagens
            try
            {
                XmlElement e2 = (XmlElement)XMLdata.GetElementsByTagName("Images")[0];
                success &= AddReport("Error reading images", imagens.LoadFromXML(e2, this));
            }
            catch (Exception e)
            {
                AddReport("Error reading images", e);
                success = false;
            }

            //Destinos
            try
            {
                XmlNodeList nDestinos = XMLdata.GetElementsByTagName("Destination");
                int i = 0;
                // Raises the progress event about every tenth of the destinations. With 57
                // destinations, step is 5 and the event fires 11 times; with fewer than 10, step
                // is 0 and it never fires.
                int step = nDestinos.Count / 10;
                foreach (XmlElement eDest in nDestinos)
                {
                    i++;
                    Destino d = new Destino(eDest.GetAttribute("ID"), eDest.GetAttribute("Description"));
                    success &= AddReport("Error creating destination", d.LoadFromXML(eDest, this), i);
                    // A destination is added even when its own load reported an error. The 1-based
                    // i in the report identifies which destination failed.
                    grupoDestinos.Add(d);
                    if (step > 0 && i % step == 0 && PerformLoadingStep != null) PerformLoadingStep(null, EventArgs.Empty);
                }
            }
            catch (Exception e)
            {
                AddReport("Error reading data", e);
                success = false;
            }
            // Returns null on success, or a bare Exception whose details are only in Report.
            return success ? null : new Exception();
        }

        internal bool UsesImage(string key)
        {
            // Looks for an RTF picture group whose \picw value is key (no digit follows it). The
            // key goes into the pattern as is.
            Regex rx = new Regex(@"{\\pict[^}]*\\picw" + key + @"(?![0-9])[^}]*}", RegexOptions.Multiline);
            // Every call rebuilds the full message list and stops at the first message whose RTF
            // matches.
            foreach (Mensagem msg in All_Mensagens)
                if (rx.Match(msg.RTF).Success) return true;

            return false;
        }
    }
}
