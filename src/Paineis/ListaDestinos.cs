/*
 * A user control for picking, filtering, adding, editing and deleting the current project's
 * destinations. The combo box is filled from Program.PROJECTO.grupoDestinos, narrowed by the
 * filter text. Each settled selection updates the console and the button states and raises
 * Changed. NewProject must be called to attach the group; until then the filter and combo stay
 * disabled. Adds, edits and deletes go straight to the project's group, which is re-sorted before
 * the list is rebuilt.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELTEZA.Events;
using SELTEZA.Grupos;

namespace SELTEZA.Paineis
{
    public class ListaDestinos : UserControl, IChangedNotification, IMultiIdioma
    {
        /// <summary>
        /// While true, OnChanged swallows events; deleteDestino sets it while it removes the combo
        /// item.
        /// </summary>
        private bool Updating = false;
        /// <summary>
        /// Stops filterTextBox_TextChanged from rebuilding the list while addDestino clears the
        /// filter itself.
        /// </summary>
        private bool disableRefresh = false;
        /// <summary>The filter text filterTextBox_TextChanged last saw.</summary>
        private string filtro = "";
        private Grupo grupo;

        private IContainer components = null;
        private GroupBox mainGroupBox;
        private ToolStrip Barra;
        private ToolStripButton EditDestino;
        private ToolStripButton AddDestino;
        private ToolStripButton DeleteDestino;
        private ToolStripLabel toolStripLabel7;
        private ToolStripLabel toolStripLabel2;
        private TextBoxToolStrip filterTextBox;
        private Consola consola;
        private ComboBoxEx cmbDestino;

        public ListaDestinos()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            InitializeComponent();

            // grupo is still null here, so only RefreshFilter runs and disables the filter and
            // combo.
            if (grupo != null)
            {
                NewProject();
            }
            else
            {
                RefreshFilter();
            }
        }

        public void NewProject()
        {
            // Detaching first keeps grupo_Changed from running for an old group, or twice when the
            // same group is attached again.
            if (grupo != null)
            {
                grupo.Changed -= new ChangedEventHandler(grupo_Changed);
            }

            grupo = Program.PROJECTO.grupoDestinos;
            grupo.Sort();
            grupo.Changed += new ChangedEventHandler(grupo_Changed);
            // Clearing the filter makes the rebuilt list show every destination. When the list is
            // empty, RefreshListaDestinos returns before selecting, and the next line sets -1.
            filterTextBox.Text = "";
            Application.DoEvents();
            RefreshListaDestinos(0);
            cmbDestino.SelectedIndex = cmbDestino.Items.Count > 0 ? 0 : -1;
			RefreshConsola();
            RefreshAddDestino();
            RefreshFilter();
        }

        public void SeleccionarProximoDestino()
        {
            if ((cmbDestino.Items.Count > 0) && (cmbDestino.SelectedItem != null))
            {
                int idx = cmbDestino.Items.IndexOf(cmbDestino.SelectedItem);
                // Stops at the last item instead of wrapping; SeleccionarDestinoAnterior likewise
                // stops at the first.
                if ((idx >= 0) && (idx < cmbDestino.Items.Count - 1))
                {
                    cmbDestino.SelectedIndex++;
                }
            }
        }

        public void SeleccionarDestinoAnterior()
        {
            if ((cmbDestino.Items.Count > 0) && (cmbDestino.SelectedItem != null) && (cmbDestino.Items.IndexOf(cmbDestino.SelectedItem) > 0))
                cmbDestino.SelectedIndex--;
        }

        public void RefreshAddDestino()
        {
            // addDestino creates one InfoIndicador per indicator, so adding is enabled only when
            // there are indicators.
            AddDestino.Enabled = (Program.PROJECTO.NumIndicadores > 0);
        }

        public void RefreshDeleteDestino()
        {
            DeleteDestino.Enabled = cmbDestino.Items.Count > 0 && cmbDestino.SelectedItem != null;
        }

        private void grupo_Changed(object sender, UpdateEventArgs e)
        {
            RefreshFilter();
        }

        private void RefreshFilter()
        {
            // Filter and combo are enabled together, only when a non-empty group is attached.
            filterTextBox.Enabled = cmbDestino.Enabled = (grupo != null && grupo.Count > 0);
        }

        private void RefreshConsola()
        {
            // Edit follows the same condition as the console: it is enabled only when an item is
            // selected.
            if ((cmbDestino.Items.Count > 0) && (cmbDestino.SelectedItem != null))
            {
                Destino d = cmbDestino.SelectedItem as Destino;
                consola.SetInfo(d.ID, d.Descricao);
                EditDestino.Enabled = true;
            }
            else
            {
                consola.SetInfo("", "");
                EditDestino.Enabled = false;
            }
        }

        public void RefreshListaDestinos()
        {
            RefreshListaDestinos(null);
        }

        public void RefreshListaDestinos(int? idx)
        {
            // Atualiza a lista de destinos
            cmbDestino.SuspendLayout();
            cmbDestino.Items.Clear();
            cmbDestino.ValueMember = "Title";
            // Case-insensitive substring match on ID or Descricao: filter "ab" keeps ID "XAB1".
            // Matches keep the sorted group order.
            String txt = filterTextBox.Text.ToLower();
            if (txt == "")
                cmbDestino.Items.AddRange(Program.PROJECTO.grupoDestinos.ToArray());
            else
            {
                GrupoDestinos g = new GrupoDestinos();
                foreach (Destino d in Program.PROJECTO.grupoDestinos)
                    if (d.ID.ToLower().Contains(txt) || d.Descricao.ToLower().Contains(txt))
                        g.Add(d);

                cmbDestino.Items.AddRange(g.ToArray());
            }
            
            cmbDestino.ResumeLayout();
            DeleteDestino.Enabled = (cmbDestino.Items.Count > 0);
            cmbDestino.IntegralHeight = true;

            // Seleciona o item certo
            if (cmbDestino.Items.Count <= 0)
            {
                cmbDestino.SelectedIndex = -1;
                return;
            }
            cmbDestino.Enabled = true;
            if (idx.HasValue)
            {
                cmbDestino.SelectedIndex = idx.Value;
            }
        }

			
        public event ChangedEventHandler Changed;
        public void OnChanged(object sender, UpdateEventArgs e)
        {
            // Events are forwarded only when there is a subscriber and Updating is false.
            if (Changed != null && !Updating)
                Changed(sender, e);
        }

        private void cmbDestino_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes made while the list is open do not reload;
            // cmbDestino_DropDownClosed reloads once it closes.
            if (!cmbDestino.DroppedDown)
            {
                reload();
            }
        }

        private void EditDestino_Click(object sender, EventArgs e)
        {
            // A Yes from the dialog adds its resDestino as a new entry, while OK keeps d and only
            // re-sorts. Either way the item is found again by reference and gets -1 if the current
            // filter hides it.
            Destino d = cmbDestino.SelectedItem as Destino;

            if (d != null)
            {
				EditDestino ed = new EditDestino(d);
                DialogResult result = ed.ShowDialog(this);
				if (result == DialogResult.Yes)
				{
					Program.PROJECTO.grupoDestinos.Add(ed.resDestino);
					Program.PROJECTO.grupoDestinos.Sort();
					RefreshListaDestinos();
					cmbDestino.SelectedIndex = cmbDestino.Items.IndexOf(ed.resDestino);
				}
				if (result == DialogResult.OK)
				{
					Program.PROJECTO.grupoDestinos.Sort();
					RefreshListaDestinos();
					cmbDestino.SelectedIndex = cmbDestino.Items.IndexOf(d);
				}
            }
        }

        public void addDestino()
        {
            EditDestino newDest = new EditDestino();
            if (newDest.ShowDialog(this) == DialogResult.OK)
            {                
                // faz reset ao filtro e adiciona o destino para evitar que nao possa ser encontrado logo de seguida na lista
                disableRefresh = true;
                filterTextBox.Text = "";
                disableRefresh = false;
                
                // Only ID and Descricao come from the dialog. Each InfoIndicador gets its
                // indicator's default scroll speed on its first entry.
                Destino d = new Destino(newDest.resDestino.ID, newDest.resDestino.Descricao);
                for (int i = 0; i < Program.PROJECTO.NumIndicadores; i++)
                {
                    InfoIndicador info = new InfoIndicador();
                    info[0].Speed = Program.PROJECTO.configs[i].DefaultScrollSpeed;
					d.Add(info);
                }
                Program.PROJECTO.grupoDestinos.Add(d);
                Program.PROJECTO.grupoDestinos.Sort();
                // With the filter empty, the combo lists the whole sorted group, so d's group
                // index is also its combo index.
                RefreshListaDestinos(Program.PROJECTO.grupoDestinos.IndexOf(d));
                Program.Changed = true;
                Program.PROJECTO.VerificaTamanhoBD();
            }
        }

        private void AddDestino_Click(object sender, EventArgs e)
        {
            addDestino();
        }

        private void DeleteDestino_Click(object sender, EventArgs e)
        {
            deleteDestino();
        }

        public void deleteDestino()
        {
            if (cmbDestino.SelectedItem == null) return;
            if (MessageBox.Show(SettingsManager.getText("MAIN_DESTINATION_DELETE_TEXT"), SettingsManager.getText("MAIN_DESTINATION_DELETE_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {                
                // apaga o destino do projecto
                int pos = cmbDestino.SelectedIndex;
                Program.PROJECTO.grupoDestinos.Remove(cmbDestino.SelectedItem);
                // Updating suppresses Changed events raised while the item is removed from the
                // combo.
                Updating = true;
                cmbDestino.Items.RemoveAt(pos);
                int last = cmbDestino.Items.Count - 1;
                Updating = false;
				// Keeps the position when an item follows it, else takes the new last one.
				// Deleting index 1 of 5 selects 1, index 4 of 5 selects 3, and the only item gives
				// -1.
				cmbDestino.SelectedIndex = pos < last ? pos : last;
				RefreshDeleteDestino();
                RefreshConsola();
                RefreshFilter();
                // Raised even when the list is now empty, with a null item.
                OnChanged(this, new UpdateEventArgs(UpdateActions.Update, -1, cmbDestino.SelectedItem));
                Program.Changed = true;
                Program.PROJECTO.VerificaTamanhoBD();
            }
        }

        private void filterTextBox_TextChanged(object sender, EventArgs e)
        {
            // Mono raises TextChanged also when the text stays the same; only a real change
            // filters.
            if (filterTextBox.Text == filtro)
                return;
            // filtro is updated even when disableRefresh is set, so the same text arriving again
            // is still ignored.
            filtro = filterTextBox.Text;
            if (!disableRefresh)
            {
                RefreshListaDestinos();
                // The drop-down opens on the matches only when the combo is enabled, and the first
                // match is selected.
                cmbDestino.DroppedDown = cmbDestino.Enabled;
                if (cmbDestino.Items.Count > 0)
                {
                    cmbDestino.SelectedIndex = 0;
                }
            }
        }


        void IMultiIdioma.SetLanguage()
        {
			this.mainGroupBox.Text = SettingsManager.getText("DESTINATION_TITLE");
        }

        private void filterTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Escape and Enter are both consumed and move focus to the combo.
            if (e.KeyChar == 27) // ESC
            {
                e.Handled = true;
                cmbDestino.Focus();
            }
            if (e.KeyChar == 13)
            {
                e.Handled = true;
                cmbDestino.Focus();
            }
        }

        private void cmbDestino_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Console and button states refresh every time; Changed is raised only when the list has
        /// items.
        /// </summary>
        private void reload()
        {
            RefreshConsola();
            RefreshDeleteDestino();
            EditDestino.Enabled = (cmbDestino.Items.Count > 0 && cmbDestino.SelectedItem != null);
            if (cmbDestino.Items.Count > 0)
            {
                OnChanged(this, new UpdateEventArgs(UpdateActions.Update, -1, cmbDestino.SelectedItem));
            }
        }

        private void cmbDestino_DropDownClosed(object sender, EventArgs e)
        {
            reload();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All three buttons start disabled until the Refresh methods enable them, and the filter
        /// accepts at most 20 characters.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ListaDestinos));
            this.mainGroupBox = new GroupBox();
            this.cmbDestino = new ComboBoxEx();
            this.Barra = new ToolStrip();
            this.AddDestino = new ToolStripButton();
            this.EditDestino = new ToolStripButton();
            this.DeleteDestino = new ToolStripButton();
            this.toolStripLabel7 = new ToolStripLabel();
            this.toolStripLabel2 = new ToolStripLabel();
            this.filterTextBox = new TextBoxToolStrip();
            this.consola = new Consola();
            this.mainGroupBox.SuspendLayout();
            this.Barra.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainGroupBox
            // 
            this.mainGroupBox.Controls.Add(this.cmbDestino);
            this.mainGroupBox.Controls.Add(this.Barra);
            this.mainGroupBox.Controls.Add(this.consola);
            this.mainGroupBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.mainGroupBox.Location = new Point(1, 3);
            this.mainGroupBox.Name = "mainGroupBox";
            this.mainGroupBox.Size = new Size(531, 86);
            this.mainGroupBox.TabIndex = 11;
            this.mainGroupBox.TabStop = false;
            this.mainGroupBox.Text = "Destino";
            // 
            // cmbDestino
            // 
            this.cmbDestino.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.cmbDestino.DropDownHeight = 400;
            this.cmbDestino.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDestino.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmbDestino.FormattingEnabled = true;
            this.cmbDestino.IntegralHeight = false;
            this.cmbDestino.Location = new Point(6, 49);
            this.cmbDestino.Name = "cmbDestino";
            this.cmbDestino.Size = new Size(321, 28);
            this.cmbDestino.TabIndex = 3;
            this.cmbDestino.SelectedIndexChanged += new EventHandler(this.cmbDestino_SelectedIndexChanged);
            this.cmbDestino.DropDownClosed += new EventHandler(this.cmbDestino_DropDownClosed);
            this.cmbDestino.Click += new EventHandler(this.cmbDestino_Click);
            // 
            // Barra
            // 
            this.Barra.Dock = DockStyle.None;
            this.Barra.GripStyle = ToolStripGripStyle.Hidden;
            this.Barra.Items.AddRange(new ToolStripItem[] {
            this.AddDestino,
            this.EditDestino,
            this.DeleteDestino,
            this.toolStripLabel7,
            this.toolStripLabel2,
            this.filterTextBox});
            this.Barra.Location = new Point(6, 20);
            this.Barra.Name = "Barra";
            this.Barra.RenderMode = ToolStripRenderMode.System;
            this.Barra.Size = new Size(356, 25);
            this.Barra.TabIndex = 26;
            // 
            // AddDestino
            // 
            this.AddDestino.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.AddDestino.Enabled = false;
            this.AddDestino.Image = ((Image)(resources.GetObject("AddDestino.Image")));
            this.AddDestino.ImageTransparentColor = Color.Magenta;
            this.AddDestino.Name = "AddDestino";
            this.AddDestino.Size = new Size(23, 22);
            this.AddDestino.Click += new EventHandler(this.AddDestino_Click);
            // 
            // EditDestino
            // 
            this.EditDestino.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.EditDestino.Enabled = false;
            this.EditDestino.Image = ((Image)(resources.GetObject("EditDestino.Image")));
            this.EditDestino.ImageTransparentColor = Color.Magenta;
            this.EditDestino.Name = "EditDestino";
            this.EditDestino.Size = new Size(23, 22);
            this.EditDestino.Click += new EventHandler(this.EditDestino_Click);
            // 
            // DeleteDestino
            // 
            this.DeleteDestino.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.DeleteDestino.Enabled = false;
            this.DeleteDestino.Image = ((Image)(resources.GetObject("DeleteDestino.Image")));
            this.DeleteDestino.ImageTransparentColor = Color.Magenta;
            this.DeleteDestino.Name = "DeleteDestino";
            this.DeleteDestino.Size = new Size(23, 22);
            this.DeleteDestino.Click += new EventHandler(this.DeleteDestino_Click);
            // 
            // toolStripLabel7
            // 
            this.toolStripLabel7.AutoSize = false;
            this.toolStripLabel7.Name = "toolStripLabel7";
            this.toolStripLabel7.Size = new Size(135, 22);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Image = ((Image)(resources.GetObject("toolStripLabel2.Image")));
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new Size(16, 22);
            // 
            // filterTextBox
            // 
            this.filterTextBox.MaxLength = 20;
            this.filterTextBox.Name = "filterTextBox";
            this.filterTextBox.Size = new Size(100, 25);
            this.filterTextBox.KeyPress += new KeyPressEventHandler(this.filterTextBox_KeyPress);
            this.filterTextBox.TextChanged += new EventHandler(this.filterTextBox_TextChanged);
            // 
            // consola
            // 
            this.consola.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.consola.BackColor = Color.Black;
            this.consola.BorderStyle = BorderStyle.Fixed3D;
            this.consola.Location = new Point(334, 28);
            this.consola.Margin = new Padding(4, 5, 4, 5);
            this.consola.MaximumSize = new Size(190, 50);
            this.consola.MinimumSize = new Size(190, 50);
            this.consola.Name = "consola";
            this.consola.Size = new Size(190, 50);
            this.consola.TabIndex = 9;
            // 
            // ListaDestinos
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.mainGroupBox);
            this.Name = "ListaDestinos";
            this.Size = new Size(541, 92);
            this.mainGroupBox.ResumeLayout(false);
            this.mainGroupBox.PerformLayout();
            this.Barra.ResumeLayout(false);
            this.Barra.PerformLayout();
            this.ResumeLayout(false);
        }
    }

}
