/*
 * Typed group of Pagina items that starts with one page, added through Add so it is subscribed
 * like any later page.
 */
using SELTEZA.Paineis;
using SELTEZA.Events;
using System.Windows.Forms;

namespace SELTEZA.Grupos
{
    public class GrupoPaginas : Grupo
    {
        public GrupoPaginas()
        {
            this.Add(new Pagina());
        }
        public new Pagina this[int index]
        {
            get
            {
                if (index >= Count || index < 0)
                    return null;
                return (Pagina)base[index];
            }
            set
            {
                base[index] = value;
            }
        }
    }
}
