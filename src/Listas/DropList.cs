/*
 * Combo box bound to a Grupo. It fills its items from the group's elements and keeps them in step
 * by handling each of the group's Changed actions in turn. Each item is the display string of the
 * first named field, resolved through ListStaticFunc. Updating marks a batch rebuild, and during
 * it the Add, Delete and Update handlers do nothing.
 */
using System;
using System.Collections.Generic;
using SELTEZA.Grupos;
using System.Windows.Forms;
using SELTEZA.Events;

namespace SELTEZA.Listas
{
    public class DropList : ComboBox
    {
        protected Grupo grupo;
        protected Type type;
        bool Updating = false;
        protected string[] campos;
        public virtual void SetBinding(Grupo grupo, Type type, params string[] campos)
        {
            // Unsubscribes from the previous group so that its changes stop reaching this control.
            if (this.grupo != null)
            {
                this.grupo.Changed -= grupo_Changed;
            }
            this.grupo = grupo;
            this.type = type;
            this.campos = campos;
            grupo.Changed += grupo_Changed;
            RefreshItems();
        }
        /// <summary>
        /// Hides ComboBox.BeginUpdate, so the flag is set only when the call goes through a
        /// DropList-typed reference.
        /// </summary>
        public new void BeginUpdate()
        {
            base.BeginUpdate();
            this.Updating = true;
        }
        public new void EndUpdate()
        {
            base.EndUpdate();
            this.Updating = false;
        }
        public void RefreshItems()
        {
            if (grupo == null)
                return;
            this.BeginUpdate();
            this.Items.Clear();
            int i = 0;
            // All items are built first and then added with a single AddRange.
            object[] itms = new object[grupo.Count];
            foreach (object itm in grupo)
            {
                itms[i] = getItem(i, itm, false);
                i++;
            }
            this.Items.AddRange(itms);
            this.EndUpdate();
        }
        protected void grupo_Changed(object sender, UpdateEventArgs e)
        {
            switch (e.Action)
            {
                case UpdateActions.Insert:
                    // Insert is applied even during a rebuild, unlike Add, Delete and Update.
                    this.Items.Insert(e.Index, getItem(e.Index, e.Value, false));
                    break;
                case UpdateActions.Add:
                    if (!Updating)
                    {
                        this.Items.Add(getItem(e.Index, e.Value, false));
                        // A newly added element becomes the selection.
                        this.SelectedIndex = this.Items.Count - 1;
                    }
                    break;
                case UpdateActions.Sort:
                    RefreshItems();
                    break;
                case UpdateActions.ClearAll:
                    RefreshItems();
                    break;
                case UpdateActions.Delete:
                    if (!Updating)
                        this.Items.RemoveAt(e.Index);
                    break;
                case UpdateActions.Update:
                    if (!Updating)
                    {
                        // When an item's own change is relayed by Grupo, e.Value holds that
                        // element, so its position is looked up again; an element no longer in the
                        // group is ignored.
                        int idx = grupo.IndexOf(e.Value);
                        if (idx == -1)
                            return;
                        SetItem(idx, getItem(idx, e.Value, true));
                    }
                    break;
            }

        }
        protected virtual string ValorCampo(int index, object obj, string campo)
        {
            return ListStaticFunc.ValorCampo(index, obj, type, campo);
        }
        public virtual object getItem(int index, object obj, bool update)
        {
            // Only the first field is shown; campos must not be empty.
            return ValorCampo(index, obj, campos[0]);
        }
        private void SetItem(int index, object itm)
        {
            this.Items[index] = itm;
        }

    }
}
