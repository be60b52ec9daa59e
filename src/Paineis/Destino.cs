/*
 * A named destination that is also a list of InfoIndicador entries. It writes itself to a
 * "Destination" XML element and rebuilds itself from one, can be deep-copied, and sorts by ID. Two
 * comparer classes sort destinations by description instead; one of them moves alternative
 * destinations to the end.
 */
using SELTEZA.Grupos;
using SELTEZA.Serialization;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.Reflection;

namespace SELTEZA.Paineis
{
    public class Destino : GrupoInfoIndicadores, ISerialization, IComparable, ICloneable
    {
        public string ID;
        public string Descricao;

        public Destino() : this("", "") { }

        /// <summary>
        /// The ID is cut to 5 characters and the description to 16; for example, "ABCDEFGH" becomes
        /// ID "ABCDE". Shorter values are kept as given.
        /// </summary>
        public Destino(string id, string descricao)
        {
            if (id.Length > 5)
                ID = id.Substring(0, 5);
            else
                ID = id;
            if (descricao.Length > 16)
                Descricao = descricao.Substring(0, 16);
            else
                Descricao = descricao;
        }

        [Obfuscation(Exclude=true)]
        public String Title
        { get { return this.ToString(); } }

        public override string ToString()
        {
            return ID + " " + Descricao;
        }

        public List<byte> Serialize()
        {
            return new List<byte>();
        }

        /// <summary>
        /// Indicators are appended in list order. LoadFromXML reads them back by position, so that
        /// order matters.
        /// </summary>
        public System.Xml.XmlElement SerializeXML(XmlDocument xmldoc)
        {
            XmlElement d = xmldoc.CreateElement("Destination");
            d.SetAttribute("ID", ID);
            d.SetAttribute("Description", Descricao);
            foreach (InfoIndicador ind in this)
                d.AppendChild(ind.SerializeXML(xmldoc));

            return d;
        }

        /// <summary>
        /// Errors are returned, not thrown: null on success, the caught exception if anything
        /// throws, and a bare Exception when any indicator reported a problem. The list is rebuilt
        /// with exactly proj.NumIndicadores entries, each loaded from the "Sign" element at the
        /// same position among all descendants.
        /// </summary>
        public Exception LoadFromXML(System.Xml.XmlElement XMLdata, object param)
        {
            bool no_erro = true;
            Projecto proj = param as Projecto;
            try
            {
                XmlNodeList sinais = XMLdata.GetElementsByTagName("Sign");
                this.Clear();
                for (int i = 0; i < proj.NumIndicadores; i++)
                {
                    this.Add(new InfoIndicador());
                    // The load call comes before &&, so every later sign is still loaded and
                    // reported after a failure. Report numbers are 1-based.
                    no_erro = proj.AddReport("Error creating sign", this[i].LoadFromXML((XmlElement)sinais[i], param), i + 1) && no_erro;
                }
            }
            catch (Exception ex)
            {
                return ex;
            }
            if (!no_erro)
                return new Exception();
            else return null;
        }


        public override object Clone()
        {
            Destino d = new Destino(this.ID, this.Descricao);
            foreach (InfoIndicador ind in this) d.Add(ind.Clone() as InfoIndicador);
            return d;
        }


        /// <summary>
        /// obj must be a Destino, or the cast throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            return String.Compare(ID, ((Destino)obj).ID);
        }
    }

    public class OrdenaDestinosPorDescricao : IComparer
    {

        #region IComparer Members

        int IComparer.Compare(object x, object y)
        {
            return String.Compare(((Destino)x).Descricao, ((Destino)y).Descricao);            
        }        

        #endregion
    }

    public class OrdenaDestinosPorDescricaoAlternativosNoFim : IComparer
    {

        #region IComparer Members

        /// <summary>
        /// Each description gets a "1" or "0" prefix, so IDs starting with "ALT" sort after all
        /// others. For example, "0Zeta" comes before "1Alpha". Within each group, destinations sort
        /// by description.
        /// </summary>
        int IComparer.Compare(object x, object y)
        {
            return String.Compare(
                (((Destino)x).ID.StartsWith("ALT") ? "1" : "0") + ((Destino)x).Descricao, 
                (((Destino)y).ID.StartsWith("ALT") ? "1" : "0") + ((Destino)y).Descricao);
        }

        #endregion
    }
}
