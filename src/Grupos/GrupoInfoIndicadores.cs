/*
 * Typed group of InfoIndicador items; an index out of range returns null instead of throwing.
 */
using SELTEZA.Serialization;
using SELTEZA.Paineis;
using SELTEZA.Events;
using System.Windows.Forms;

namespace SELTEZA.Grupos
{
    public class GrupoInfoIndicadores : Grupo
    {
        public GrupoInfoIndicadores()
        {
        }
        public new InfoIndicador this[int index]
        {
            get
            {
                if (index >= Count || index < 0)
                    return null;
                return (InfoIndicador)base[index];
            }
            set
            {
                // The setter replaces the slot directly, with no subscription and no notification.
                base[index] = value;
            }
        }
    }
}
