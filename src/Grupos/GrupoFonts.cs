/*
 * Wraps a private font collection: font files are added by path, and their families are read by
 * index or enumerated.
 */
using System.Collections.Generic;
using SELTEZA.Serialization;

using System.Drawing.Text;
using System.Collections;
using SELTEZA.Fontes;
using SELTEZA.Events;
using System.Windows.Forms;

namespace SELTEZA.Grupos
{
    public class GrupoFonts : IEnumerable
    {
        PrivateFontCollection fontes = new PrivateFontCollection();
        public GrupoFonts()
        {
        }
        public void LoadFonts()
        {
        }
        public void Add(string filename)
        {
            fontes.AddFontFile(filename);
        }
        public System.Drawing.FontFamily this[int index]
        {
            get
            {
                // Index into the Families array of the collection, in the order the collection
                // reports them.
                return fontes.Families[index];
            }
            set
            {
                fontes.Families[index] = value;
            }
        }
        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Enumerating yields FontFamily objects from that same array.
            return fontes.Families.GetEnumerator();
        }

        #endregion
    }
}
