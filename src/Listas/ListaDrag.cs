/*
 * List view that starts a drag whenever the mouse moves with the left button held. The drag
 * carries the selected row indexes as text of the form "ADD;i;j": rows 0 and 2 give "ADD;0;2", and
 * no selection gives just "ADD".
 */
using System;

using SELTEZA.Grupos;
using System.Windows.Forms;
using SELTEZA.Events;

namespace SELTEZA.Listas
{
    class ListaDrag : Lista
    {
        public ListaDrag()
        {
            MouseMove += OnMouseMove;
        }
        private void OnMouseMove(Object sender, MouseEventArgs e)
        {
            ListView list = (ListView)sender;
            if (e.Button == MouseButtons.Left)
            {
                string payload = "ADD;";
                foreach (ListViewItem itm in list.SelectedItems)
                {
                    payload += itm.Index.ToString() + ";";
                }
                list.DoDragDrop(payload.TrimEnd(';'), DragDropEffects.Copy | DragDropEffects.Move);
            }
        }
    }
}
