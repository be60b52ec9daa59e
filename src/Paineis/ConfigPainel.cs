using System;
using System.Collections.Generic;
using System.Xml;
using SELTEZA.Serialization;

namespace SELTEZA.Paineis
{
    /// <summary>
    /// One sign: its size in LEDs and type. FormatarAuto and setSpeed are what ConfigForm asks to
    /// be done to every page of the sign on OK; they are not kept in the project.
    /// </summary>
    public class ConfigPainel
    {
        public int Colunas = 112;
        public int Linhas = 16;
        public DisplayTypes Tipo = DisplayTypes.Mono;
        public bool FormatarAuto;
        public int? setSpeed;
        public int DefaultScrollSpeed = 8;

        public ConfigPainel() { }
        public ConfigPainel(int colunas, int linhas, DisplayTypes tipo)
        {
            Colunas = colunas;
            Linhas = linhas;
            Tipo = tipo;
        }

        public bool Hibrido { get { return Tipo == DisplayTypes.Hibrid; } }

        /// <summary>
        /// Two configs are equal when the sign has the same size and type.
        /// </summary>
        public static bool operator ==(ConfigPainel a, ConfigPainel b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.Colunas == b.Colunas && a.Linhas == b.Linhas && a.Tipo == b.Tipo;
        }
        public static bool operator !=(ConfigPainel a, ConfigPainel b) { return !(a == b); }
        public override bool Equals(object obj) { return this == obj as ConfigPainel; }
        public override int GetHashCode() { return (Colunas << 8) ^ Linhas ^ ((int)Tipo << 24); }
    }

    public class Configs : List<ConfigPainel>, ISerialization
    {
        /// <summary>
        /// The 128-byte head of the sign memory: the number of signs, then 4 bytes a sign
        /// (columns as 2 bytes in BitConverter order, rows, type), zero padded.
        /// </summary>
        public List<byte> Serialize()
        {
            List<byte> l = new List<byte>(128);
            l.Add((byte)Count);
            foreach (ConfigPainel c in this)
            {
                l.AddRange(BitConverter.GetBytes((short)c.Colunas));
                l.Add((byte)c.Linhas);
                l.Add((byte)c.Tipo);
            }
            while (l.Count < 128) l.Add(0);
            return l;
        }

        public XmlElement SerializeXML(XmlDocument xmldoc)
        {
            XmlElement e = xmldoc.CreateElement("Signs");
            foreach (ConfigPainel c in this)
            {
                XmlElement s = xmldoc.CreateElement("Config");
                s.SetAttribute("Columns", c.Colunas.ToString());
                s.SetAttribute("Rows", c.Linhas.ToString());
                s.SetAttribute("Type", c.Tipo.ToString());
                s.SetAttribute("DefaultSpeed", c.DefaultScrollSpeed.ToString());
                e.AppendChild(s);
            }
            return e;
        }

        /// <summary>
        /// Replaces the list; returns the first error, or null.
        /// </summary>
        public Exception LoadFromXML(XmlElement XMLdata, object param)
        {
            try
            {
                Clear();
                foreach (XmlElement s in XMLdata.GetElementsByTagName("Config"))
                {
                    ConfigPainel c = new ConfigPainel(int.Parse(s.GetAttribute("Columns")), int.Parse(s.GetAttribute("Rows")),
                        (DisplayTypes)Enum.Parse(typeof(DisplayTypes), s.GetAttribute("Type")));
                    if (s.HasAttribute("DefaultSpeed")) c.DefaultScrollSpeed = int.Parse(s.GetAttribute("DefaultSpeed"));
                    Add(c);
                }
            }
            catch (Exception e) { return e; }
            return null;
        }
    }
}
