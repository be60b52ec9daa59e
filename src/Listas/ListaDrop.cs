/*
 * List view bound to a partial group that accepts drops. A payload starting with ADD inserts an
 * element of the full group, and any other payload moves one of its own rows; dragging from this
 * list sends its selected indexes as "MOVE;i;j". CallRefresh also listens to the partial group and
 * repeats the base handling of sort, clear and update, leaving insert, delete and add to the base.
 */
using System;

using SELTEZA.Grupos;
using System.Windows.Forms;
using System.Drawing;
using SELTEZA.Events;

namespace SELTEZA.Listas
{
    class ListaDrop : Lista
    {
        protected Grupo GrupoTotal;
        protected Grupo GrupoParcial;
        public ListaDrop()
        {
            AllowDrop = true;
            DragOver += OnDragOver;
            DragEnter += OnDragEnter;
            DragDrop += OnDragDrop;
            MouseMove += OnMouseMove;
        }
        private void OnDragOver(Object sender, DragEventArgs e)
        {
            // Converts screen coordinates to client coordinates and selects the row under the
            // pointer while dragging over it.
            Point pt = PointToClient(new Point(e.X, e.Y));
            if (GetItemAt(pt.X, pt.Y) != null)
            {
                int index = GetItemAt(pt.X, pt.Y).Index;
                Items[index].Selected = true;
                Focus();
            }
        }
        /// <summary>
        /// Removes CallRefresh from the group bound before, so a repeated binding does not
        /// subscribe twice and a new group's changes no longer come from the old one.
        /// </summary>
        public void SetBinding(Grupo grupoParcial, Type type, Grupo grupoTotal, params string[] campos)
        {
            GrupoTotal = grupoTotal;
            // Unsubscribes from the previous partial group before binding the new one.
            if (GrupoParcial != null) GrupoParcial.Changed -= CallRefresh;
            GrupoParcial = grupoParcial;
            base.SetBinding(grupoParcial, type, campos);
            grupoParcial.Changed += CallRefresh;
            Enabled = true;   
        }
        /// <summary>
        /// Insert, Delete and Add return here because the base handler already applies them to the
        /// rows.
        /// </summary>
        void CallRefresh(object sender, UpdateEventArgs e)
        {
            if (Updating)
                return;
            switch (e.Action)
            {
                case UpdateActions.Insert:
                case UpdateActions.Delete:
                case UpdateActions.Add:
                    return;
                case UpdateActions.Sort:
                    RefreshItems();
                    break;
                case UpdateActions.ClearAll:
                    RefreshItems();
                    break;
                case UpdateActions.Update:
                    int idx = grupo.IndexOf(e.Value);
                    if (idx == -1)
                        return;
                    SetItem(idx, getItem(idx, e.Value, true));
                    AutoSizeColumns();
                    break;
            }
        }

        protected virtual void OnDragEnter(Object sender, DragEventArgs e)
        {
            // Only text data is accepted. A payload with fewer than two parts, such as a bare
            // "ADD", leaves the effect unchanged; ADD means Copy and anything else means Move.
            if (!e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            string[] payload = e.Data.GetData(DataFormats.Text).ToString().Split(';');
            if (payload.GetLength(0) < 2)
                return;
            if (payload[0] == "ADD")
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.Move;
        }
        protected virtual void OnMouseMove(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                string payload = "MOVE;";
                foreach (ListViewItem itm in SelectedItems)
                {
                    payload += itm.Index.ToString() + ";";
                }
                DoDragDrop(payload.TrimEnd(';'), DragDropEffects.Copy | DragDropEffects.Move);
            }
        }
        protected virtual void OnDragDrop(Object sender, DragEventArgs e)
        {
            string[] payload = e.Data.GetData(DataFormats.Text).ToString().Split(';');
            if (payload.GetLength(0) < 2)
                return;
            int id;
            // Only the first index in the payload is used: "MOVE;4;5" moves row 4 alone.
            if (!int.TryParse(payload[1], out id))
                return;
            
            Point pt = PointToClient(new Point(e.X, e.Y));
            // A drop below the last row targets Items.Count, so an ADD appends and a MOVE lands at
            // the end after Move's decrement.
            int idx = GetItemAt(pt.X, pt.Y) == null ? Items.Count : GetItemAt(pt.X, pt.Y).Index;
            if (payload[0] == "MOVE")
                grupo.Move(id, idx);
            else
                grupo.Insert(idx, objToAdd(id));
        }
        protected virtual object objToAdd(int id)
        {
            // GrupoTotal is typed as Grupo, so this uses ArrayList's indexer, which throws for an
            // out-of-range id rather than returning null.
            return GrupoTotal[id];
        }
    }
}
