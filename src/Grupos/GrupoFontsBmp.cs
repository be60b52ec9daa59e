/*
 * Collection of bitmap fonts that can be filled from the assembly's font resources or from XML,
 * and written back out as XML. Each font added through this class's Add gets a back-reference to
 * the collection. LoadFromXML clears the list and loads one font per child element, reporting each
 * failure to the project instead of stopping.
 */
using System;
using System.Collections.Generic;
using SELTEZA.Serialization;
using SELTEZA.Fontes;
using SELTEZA.Events;
using System.Windows.Forms;
using System.Xml;
using SELTEZA.Paineis;

namespace SELTEZA.Grupos
{
    public class GrupoFontsBmp:List<bmpFont>,ISerialization
    {
        public GrupoFontsBmp()
        {
        }
        public void LoadAllAsmDirectory()
        {
            // The value of each resource entry is cast to string and passed to the bmpFont
            // constructor; an entry that is not a string makes the cast throw.
            foreach (System.Collections.DictionaryEntry entry in asmFonts.ResourceManager.GetResourceSet(
                System.Globalization.CultureInfo.CurrentCulture, true, true))
            {
                Add(new bmpFont((string)entry.Value));
            }
            // Uses the default comparer of bmpFont, which throws if bmpFont provides no
            // comparison.
            Sort();
        }
        /// <summary>
        /// Hides List.Add, so the back-reference is set only when the call goes through a
        /// GrupoFontsBmp-typed reference; Insert and AddRange do not set it.
        /// </summary>
        public new void Add(bmpFont bmpfont)
        {
            bmpfont.grupo = this;
            base.Add(bmpfont);
        }
        public new bmpFont this[int index]
        {
            get
            {
                if (index >= Count || index < 0)
                    return null;
                return base[index];
            }
            set
            {
                base[index] = value;
            }
        }
        public bmpFont this[string name]
        {
            get
            {
                // Returns the first font whose Descricao matches exactly, or null.
                foreach (bmpFont font in this)
                    if (font.Descricao == name)
                       return font;
                return null;
            }
        }
        public List<byte> Serialize()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        public XmlElement SerializeXML(XmlDocument xmldoc)
        {
            XmlElement element = xmldoc.CreateElement("Fonts");
            foreach (bmpFont font in this)
            {
                element.AppendChild(
                    font.SerializeXML(xmldoc));
            }
            return element;
        }
        public Exception LoadFromXML(XmlElement XMLdata,object param)
        {
            Projecto projecto=param as Projecto;
            bool error=false;
            try
            {
                Clear();
                // A child element that fails to load is reported and skipped, and the remaining
                // elements still load.
                foreach (XmlElement xd in XMLdata)
                {
                    try
                    {
                        bmpFont font = new bmpFont();
                        font.LoadFromXML(xd, projecto);
                        Add(font);
                    }
                    catch (Exception exc)
                    {
                        error = true;
                        projecto.AddReport("Error reading bmp font", exc);
                    }
                }
            }
            catch (Exception exc)
            {
                error = true;
                projecto.AddReport("Error reading bmp font group", exc);
            }
            // A bare Exception serves only as a failure flag, since the details are already in the
            // project's report; null means every element loaded.
            if (error)
                return new Exception();
            return null;
        }
    }
}
