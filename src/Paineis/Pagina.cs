using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;
using SELTEZA.Grupos;
using SELTEZA.Serialization;

namespace SELTEZA.Paineis
{
    /// <summary>
    /// One page of a sign: the number field (Num) and up to three lines, with how long the page
    /// is shown, the scroll speed, the colours of a hybrid sign and the layout mode.
    /// </summary>
    public class Pagina : GrupoMensagens, ICloneable
    {
        public bool ModoAuto = true;
        public Color corT = Color.White;
        public Color corF = Color.Black;
        /// <summary>Size in bytes of the page's memory image, as ProcessPagina last built it.</summary>
        public int SerializedSize;

        private int _duracao = Properties.Settings.Default.DefaultDelay;
        private int _speed = 8;

        public Pagina()
        {
            Num.Pagina = this;
            foreach (Mensagem m in this)
                m.Pagina = this;
        }

        /// <summary>Seconds the page is shown, 1 to 255 (one byte in the sign's memory).</summary>
        public int Duracao
        {
            get { return _duracao; }
            set { _duracao = Math.Max(1, Math.Min(255, value)); }
        }

        /// <summary>Scroll speed, 1 to 16 (the preview steps every 30 - Speed ms).</summary>
        public int Speed
        {
            get { return _speed; }
            set { _speed = Math.Max(1, Math.Min(16, value)); }
        }

        /// <summary>The widest of the used lines' minimum widths.</summary>
        public int larguraMinimaMsgs
        {
            get
            {
                int w = 0;
                for (int i = 0; i < NumMsgs; i++)
                    w = Math.Max(w, this[i].LarguraMinima);
                return w;
            }
        }

        public bool TemAlgumCampoARodar
        {
            get
            {
                if (Num.Scroll) return true;
                foreach (Mensagem m in this)
                    if (m.Scroll) return true;
                return false;
            }
        }

        /// <summary>Gives the number field the biggest size that fits its limits.</summary>
        public void MaximizaCampoNumerico()
        {
            Maximiza(Num);
        }

        /// <summary>
        /// Gives every used line the biggest size that fits its limits (the line that may scroll
        /// scrolls when it is still too wide at its smallest size), then the widest spacing.
        /// </summary>
        public void MaximizaCampos()
        {
            for (int i = 0; i < NumMsgs; i++)
                Maximiza(this[i]);
        }

        private static void Maximiza(Mensagem m)
        {
            if (m.isEmpty) return;
            int step = m.isSimpleText ? 2 : 1;
            int best = m.TamanhoMinimo;
            bool rodar, bestRodar;
            // Sizes only grow, so the first size that does not fit ends the search.
            m.trySize(best, m.allowScroll, out bestRodar);
            for (int size = best + step; size <= m.TamanhoMaximo && m.trySize(size, m.allowScroll, out rodar); size += step)
            {
                best = size;
                bestRodar = rodar;
            }
            m.Tamanho = best;
            m.Scroll = bestRodar;
            while (m.tryMoreSpacing(true)) { }
        }

        /// <summary>The page's memory image, from its layout on the sign.</summary>
        public List<byte> Serialize(ConfigPainel config)
        {
            return Serialize(PainelBuilder.ProcessPagina(config, this), config);
        }

        /// <summary>
        /// STX, duration, speed, number of layers; per layer its column (2 bytes), row, width (2
        /// bytes), height, flags (1 scrolls, 2 right to left, 4 colour), its dots and ETB; then ETX.
        /// The dots go column by column: one bit a row, top row first, in (height + 7) / 8 bytes;
        /// a colour layer has instead 2 bytes (RGB565) a dot.
        /// </summary>
        public List<byte> Serialize(List<Layer> layers, ConfigPainel config)
        {
            List<byte> l = new List<byte>();
            l.Add((byte)SpecialByte.STX);
            l.Add((byte)Duracao);
            l.Add((byte)Speed);
            l.Add((byte)layers.Count);
            foreach (Layer layer in layers)
            {
                int w = layer.Int32Map.GetLength(0), h = layer.Int32Map.GetLength(1);
                l.AddRange(BitConverter.GetBytes((short)layer.Area.X));
                l.Add((byte)layer.Area.Y);
                l.AddRange(BitConverter.GetBytes((short)w));
                l.Add((byte)h);
                l.Add((byte)((layer.Rodar ? 1 : 0) | (layer.RTL ? 2 : 0) | (layer.IsRGB ? 4 : 0)));
                for (int x = 0; x < w; x++)
                {
                    if (layer.IsRGB)
                    {
                        for (int y = 0; y < h; y++)
                        {
                            int v = Math.Max(0, layer.Int32Map[x, y]);
                            l.Add((byte)(v >> 8));
                            l.Add((byte)v);
                        }
                        continue;
                    }
                    for (int b = 0; b < (h + 7) / 8; b++)
                    {
                        byte bits = 0;
                        for (int y = b * 8; y < b * 8 + 8 && y < h; y++)
                            if (layer.Int32Map[x, y] != 0 && layer.Int32Map[x, y] != -2)
                                bits |= (byte)(0x80 >> (y - b * 8));
                        l.Add(bits);
                    }
                }
                l.Add((byte)SpecialByte.ETB);
            }
            l.Add((byte)SpecialByte.ETX);
            return l;
        }

        /// <summary>
        /// The "Page" element; its "Msg" children are the messages that hold something, each with
        /// the line it belongs to (Line -1 is the number field).
        /// </summary>
        public XmlElement SerializeXML(XmlDocument xmldoc)
        {
            XmlElement e = xmldoc.CreateElement("Page");
            e.SetAttribute("Auto", ModoAuto.ToString());
            e.SetAttribute("Duration", Duracao.ToString());
            e.SetAttribute("Speed", Speed.ToString());
            e.SetAttribute("TextColor", corT.ToArgb().ToString("X8"));
            e.SetAttribute("BackgroundColor", corF.ToArgb().ToString("X8"));
            for (int i = -1; i < MaxLinhas; i++)
            {
                Mensagem m = i < 0 ? Num : this[i];
                if (m.isEmpty) continue;
                XmlElement me = m.SerializeXML(xmldoc, ModoAuto);
                me.SetAttribute("Line", i.ToString());
                e.AppendChild(me);
            }
            return e;
        }

        public Exception LoadFromXML(XmlElement XMLdata, object param)
        {
            bool ok = true;
            try
            {
                ModoAuto = bool.Parse(XMLdata.GetAttribute("Auto"));
                Duracao = int.Parse(XMLdata.GetAttribute("Duration"));
                Speed = int.Parse(XMLdata.GetAttribute("Speed"));
                corT = Color.FromArgb(int.Parse(XMLdata.GetAttribute("TextColor"), NumberStyles.HexNumber));
                corF = Color.FromArgb(int.Parse(XMLdata.GetAttribute("BackgroundColor"), NumberStyles.HexNumber));
                foreach (XmlNode n in XMLdata.ChildNodes)
                {
                    XmlElement me = n as XmlElement;
                    if (me == null || me.Name != "Msg") continue;
                    int line = int.Parse(me.GetAttribute("Line"));
                    Mensagem m = line < 0 ? Num : this[line];
                    ok &= m.LoadFromXML(me, param) == null;
                }
            }
            catch (Exception e) { return e; }
            return ok ? null : new Exception();
        }

        /// <summary>A copy that shares nothing with this page, made through its XML.</summary>
        public override object Clone()
        {
            XmlDocument doc = new XmlDocument();
            Pagina p = new Pagina();
            p.LoadFromXML(SerializeXML(doc), null);
            return p;
        }
    }

    /// <summary>One sign's pages for one destination.</summary>
    public class InfoIndicador : GrupoPaginas, ICloneable
    {
        public override object Clone()
        {
            InfoIndicador ii = new InfoIndicador();
            ii.Clear();
            foreach (Pagina p in this)
                ii.Add(p.Clone());
            return ii;
        }

        public XmlElement SerializeXML(XmlDocument xmldoc)
        {
            XmlElement e = xmldoc.CreateElement("Sign");
            foreach (Pagina p in this)
                e.AppendChild(p.SerializeXML(xmldoc));
            return e;
        }

        /// <summary>
        /// Replaces the pages with those of the "Sign" element; a sign without one keeps its one
        /// empty page. Returns an exception when a page did not load cleanly.
        /// </summary>
        public Exception LoadFromXML(XmlElement XMLdata, object param)
        {
            if (XMLdata == null) return null;
            bool ok = true;
            Clear();
            foreach (XmlNode n in XMLdata.ChildNodes)
            {
                if (n.Name != "Page") continue;
                Pagina p = new Pagina();
                ok &= p.LoadFromXML((XmlElement)n, param) == null;
                Add(p);
            }
            if (Count == 0) Add(new Pagina());
            return ok ? null : new Exception();
        }
    }
}
