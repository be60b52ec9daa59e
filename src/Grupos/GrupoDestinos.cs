/*
 * Typed group of Destino items, with a helper that proposes the next numeric identifier.
 */
using SELTEZA.Serialization;
using SELTEZA.Paineis;
using SELTEZA.Events;
using System.Windows.Forms;

namespace SELTEZA.Grupos
{
    public class GrupoDestinos : Grupo
    {
        public GrupoDestinos()
        {
        }
        public new Destino this[int index]
        {
            get
            {
                // An index out of range returns null instead of throwing.
                if (index >= Count || index < 0)
                    return null;
                return (Destino)base[index];
            }
            set
            {
                base[index] = value;
            }
        }
        /// <summary>
        /// IDs that do not parse as integers are ignored; an empty group, or one with no numeric
        /// IDs, gives 1. IDs "3", "x" and "7" give 8.
        /// </summary>
        public int ProximoIDDestino()
        {
            int MaiorID = 0;
            int i;
            foreach (Destino d in this)
            {
                if (int.TryParse(d.ID, out i))
                    if (i > MaiorID)
                        MaiorID = i;
            }
            return MaiorID + 1;
        }
    }
}
