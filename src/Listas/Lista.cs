/*
 * ListView bound to a Grupo. Rows are built from the group's elements, one column per named field,
 * and are kept in step with the group's Changed notifications; Updating marks a batch rebuild so
 * the incremental handlers hold back. The column count and header captions come from settings
 * keyed by Nome, and columns can be resized to fit after rebuilds and row updates. ListaControl
 * counts nested paint suspensions and, when the outermost one is resumed, selects a remembered row
 * in each list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SELTEZA.Grupos;
using System.Windows.Forms;
using System.Drawing;
using SELTEZA.Events;
using SELTEZA.Paineis;

namespace SELTEZA.Listas
{
    class Lista : ListView
    {
        public bool AutoSizeColumnsAutomatically;
        public Lista()
        {
            this.KeyPress += new KeyPressEventHandler(Lista_KeyPress);
        }

        void Lista_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Selects the first row whose text begins with the typed character; nothing changes if
            // no row does.
            ListViewItem itm = this.FindItemWithText(e.KeyChar.ToString());
            if (itm != null)
            {
                this.SelectedItems.Clear();
                itm.Selected = true;
                itm.Focused = true;
                itm.EnsureVisible();
            }
        }

        public string Nome = "SEM NOME";
        public virtual void setHeaders()
        {
            this.BeginUpdate();
            int i = 0;
            // Nome_COLUMNS gives the column count, and columns are rebuilt only when that count
            // differs. Header i then takes the text stored under Nome_HEADERi, e.g. "SEM
            // NOME_HEADER0" for the first column by default.
            int NumHdrs = SettingsManager.getSettingI(Nome + "_COLUMNS");
            if (Columns.Count != NumHdrs)
            {
                Columns.Clear();
                for (int t = 0; t < NumHdrs; t++)
                    Columns.Add("");
            }
            foreach (ColumnHeader hdr in Columns)
            {
                hdr.Text = SettingsManager.getText(Nome + "_HEADER" + i.ToString());
                i++;

            }
            this.EndUpdate();
        }
        protected Grupo grupo;
        protected Type type;
        protected bool Updating = false;
        protected string[] campos;
        public virtual void SetBinding(Grupo grupo, Type type, params string[] campos)
        {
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
        public new void BeginUpdate()
        {
            base.BeginUpdate();
            this.Updating = true;
        }
        public new void EndUpdate()
        {
            base.EndUpdate();
            this.Updating = false;
            // Resizing comes after the flag is cleared, because AutoSizeColumns does nothing while
            // Updating is set.
            this.AutoSizeColumns();
        }
        public virtual void RefreshItems()
        {
            this.BeginUpdate();
            this.Items.Clear();
            int i = 0;
            // grupo must have been bound through SetBinding before this runs.
            ListViewItem[] itms = new ListViewItem[grupo.Count];
            foreach (object itm in grupo)
            {
                itms[i] = getItem(i, itm, false);
                i++;
            }
            this.Items.AddRange(itms);
            this.EndUpdate();
        }
        protected virtual void grupo_Changed(object sender, UpdateEventArgs e)
        {
            switch (e.Action)
            {
                case UpdateActions.Insert:
                    // Unlike DropList, Insert is skipped during a rebuild here.
                    if (!Updating)
                        this.Items.Insert(e.Index, getItem(e.Index, e.Value, false));
                    break;
                case UpdateActions.Add:
                    if (!Updating)
                    {
                        this.Items.Add(getItem(e.Index, e.Value, false));
                        this.Items[Items.Count - 1].Selected = true;
                        this.Items[Items.Count - 1].Focused = true;
                        EnsureVisible(Items.Count - 1);
                        Focus();
                    }
                    break;
                case UpdateActions.Sort:
                    RefreshItems();
                    break;
                case UpdateActions.ClearAll:
                    RefreshItems();
                    break;
                case UpdateActions.Delete:
                    // Delete is applied even during a rebuild.
                    this.Items.RemoveAt(e.Index);
                    break;
                case UpdateActions.Update:
                    if (!Updating)
                    {
                        int idx = grupo.IndexOf(e.Value);
                        if (idx == -1)
                            return;
                        // With update set, getItem edits the existing row in place and returns
                        // that same object, so SetItem finds the two equal, and the change is
                        // already visible.
                        SetItem(idx, getItem(idx, e.Value, true));
                        AutoSizeColumns();
                    }
                    break;
            }

        }
        protected virtual string ValorCampo(int index, object obj, string campo)
        {
            return ListStaticFunc.ValorCampo(index, obj, type, campo);
        }
        /// <summary>
        /// With update false, a new row is created; with update true, the row at index is reused,
        /// its subitems cleared and refilled. The first field becomes the row text and each later
        /// field becomes a subitem.
        /// </summary>
        public virtual ListViewItem getItem(int index, object obj, bool update)
        {
            ListViewItem itm = null;
            foreach (string campo in campos)
            {
                if (itm == null)
                {
                    if (update)
                    {
                        itm = this.Items[index];
                        itm.SubItems.Clear();
                        itm.Text = ValorCampo(index, obj, campo);
                    }
                    else
                        itm = new ListViewItem(ValorCampo(index, obj, campo));
                    itm.Font = Font;
                }
                else
                    itm.SubItems.Add(ValorCampo(index, obj, campo));
            }
            return itm;
        }
        public bool ListaItmsEqual(ListViewItem itm1, ListViewItem itm2)
        {
            if ((itm1.SubItems.Count != itm2.SubItems.Count) || (itm1.Text != itm2.Text) || (itm1.Font != itm2.Font))
                return false;
            for (int i = 0; i < itm1.SubItems.Count; i++)
            {
                if (itm1.SubItems[i].Text != itm2.SubItems[i].Text)
                    return false;
            }
            return true;
        }
        protected void SetItem(int index, ListViewItem itm)
        {
            // A row is replaced only when its content differs.
            if (!ListaItmsEqual(itm, this.Items[index]))
            {
                this.Items[index] = itm;
            }

        }
        /// <summary>
        /// Each column takes the larger of its header width and its content width. Any width left
        /// over goes to the last column, minus 30; a 500-wide control with columns totalling 400
        /// adds 70 to the last one.
        /// </summary>
        public void AutoSizeColumns()
        {
            if (AutoSizeColumnsAutomatically && !Updating)
            {
                int totalWidth = 0;
                for (int t = 0; t < Columns.Count; t++)
                {
                    ColumnHeader hdr = Columns[t];
                    hdr.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                    int headerWidth = hdr.Width;
                    hdr.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                    if (headerWidth > hdr.Width)
                    {
                        hdr.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                    }
                    totalWidth += hdr.Width;
                }
                if (totalWidth < Width && Columns.Count > 0)
                {
                    Columns[Columns.Count - 1].Width += Width - totalWidth - 30;
                }
            }
        }
    }
    static class ListaControl
    {
        /// <summary>
        /// Level counts nested StopPaint calls; Changes maps each list to the row index to select
        /// once Level is back at zero.
        /// </summary>
        static int Level = 0;
        static Hashtable Changes = new Hashtable();
        public static void StopPaint()
        {
            Level++;
        }
        public static void Clear()
        {
            Level = 0;
            Changes.Clear();
        }
        public static void ResumePaint()
        {
            // Each ResumePaint pairs with a StopPaint; only the outermost one applies the stored
            // selections and empties Changes.
            Level--;
            if (Level == 0)
            {
                foreach (Lista lst in Changes.Keys)
                {
                    lst.Items[(int)Changes[lst]].Selected = true;
                    lst.Items[(int)Changes[lst]].Focused = true;
                    lst.Items[(int)Changes[lst]].EnsureVisible();
                }
                Changes.Clear();
            }
        }
        public static void SetLast(Lista lst, int idx)
        {
            // A later call for the same list overwrites its index, so only the last one is
            // applied.
            if (Changes.Contains(lst))
            {
                Changes[lst] = idx;
                return;
            }
            Changes.Add(lst, idx);
        }
        public static bool CanPaint
        {
            get
            {
                return Level == 0;
            }
        }
    }
}
