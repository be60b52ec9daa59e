/*
 * Binds one display module's editors to a page of an indicator. A numeric field and three text
 * lines edit the current page, a preview painel renders it, and a toolbar pages through the
 * collection loaded by LoadInfo. Assigning Pag is the central step: it enables or disables the
 * control, rebinds every field without firing their change events, and redraws. Edits flow from
 * the fields through Changed handlers into RefreshPainel, which in auto mode re-lays out the page
 * and then recomputes which lines and toolbar items are enabled. Navigation keys move focus
 * between the fields and, at the edges, are raised outward through the INavegacao events.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SELTEZA.Events;
using SELTEZA.Grupos;


namespace SELTEZA.Paineis
{
    public partial class ModuloPainel : UserControl, IMultiIdioma, INavegacao
    {
        /// <summary>
        /// Set only by the (cfg, idx) constructor; the parameterless one leaves it null.
        /// </summary>
        private ConfigPainel _cfg;
        private int _index;
        /// <summary>
        /// Page being edited; null disables the whole control through the Pag setter.
        /// </summary>
        private Pagina _pagina;
        /// <summary>
        /// Zero-based index of _pagina inside info; the toolbar shows it as pag + 1.
        /// </summary>
        private int pag = 0;
        /// <summary>
        /// Page collection from LoadInfo; every page command reads it without a null check, so
        /// those commands must stay disabled while it is null.
        /// </summary>
        InfoIndicador info = null;
        public ConfigPainel Config
        {
            get { return _cfg; }
        }
        public static int MaxLinhas = 3;
        /// <summary>
        /// Filled with linha1..linha3 by the (cfg, idx) constructor, in top-to-bottom order; index
        /// l matches the Idx given to each line in the Pag setter.
        /// </summary>
        public CampoTexto[] Linhas = new CampoTexto[MaxLinhas];

        /// <summary>
        /// Only builds the designer layout and toolbar state; filling Linhas and hooking the field
        /// events happens in the other constructor.
        /// </summary>
        public ModuloPainel()
        {
            InitializeComponent();
            RefreshToolbar();
        }

        public int LastActiveLine
        {
            get
            {
                for (int i = MaxLinhas - 1; i > 0; i--)
                {
                    if (Linhas[i].Txt.Enabled)
                        return i;
                }
                return 0;
            }
        }

        public void FocusCampoNumerico()
        {
            campoNumerico.Focus();
            // Collapses any selection to the caret position so typing does not overwrite selected
            // text.
            campoNumerico.Txt.Select(campoNumerico.Txt.SelectionStart, 0);
        }

        public void FocusFirstLine()
        {
            Linhas[0].Focus();
        }

        public void FocusLastLine(bool cursorAtEnd)
        {
            int lastline = this.LastActiveLine;
            Linhas[lastline].Focus();
            if (cursorAtEnd)
                Linhas[lastline].Txt.Select(Linhas[lastline].Txt.Text.Length, 0);
        }

        public int Index
        {
            get { return _index; }
        }
        /// <summary>
        /// cfg and idx must be stored before InitializeComponent and SetLanguage, because the
        /// module title is formatted from _index and _cfg.
        /// </summary>
        public ModuloPainel(ConfigPainel cfg, int idx)
        {
            _cfg = cfg;
            _index = idx;
            InitializeComponent();

            painel.Config = _cfg;
            Linhas[0] = linha1;
            Linhas[1] = linha2;
            Linhas[2] = linha3;
            // The painel is sized from the configured columns and rows before being centred
            // vertically.
            painel.ResizePainel(_cfg.Colunas, _cfg.Linhas);
            // Example: group height 112 and painel height 42 give Top = 5 + 35 = 40.
            painel.Top = 5 + (groupBoxPaineis.Height - painel.Height)/2;
            ((IMultiIdioma)this).SetLanguage();
            RefreshToolbar();
            campoNumerico.GoUp += campoNumerico_GoUp;
            campoNumerico.GoDown += campoNumerico_GoDown;
            campoNumerico.GoLeft += campoNumerico_GoLeft;
            campoNumerico.GoRight += campoNumerico_GoRight;
            campoNumerico.BackspacePressed += campoNumerico_BackspacePressed;
            campoNumerico.EnterPressed += campoNumerico_GoDown;
            campoNumerico.Txt.KeyUp += Txt_KeyUp;
            campoNumerico.RequestModoManual += Linha_RequestModoManual;
            campoNumerico.Txt.Enter += Txt_Enter;
            campoNumerico.Txt.Leave += Txt_Leave;
            for (int index = 0; index < MaxLinhas; index++)
            {
                Linhas[index].GoUp += Linha_GoUp;
                Linhas[index].GoDown += Linha_GoDown;
                Linhas[index].GoLeft += Linha_GoLeft;
                Linhas[index].GoRight += Linha_GoRight;
                Linhas[index].BackspacePressed += Linha_BackspacePressed;
                // Enter on a line reuses the down-arrow logic.
                Linhas[index].EnterPressed += Linha_GoDown;
                Linhas[index].Deleted += Linha_Deleted;
                Linhas[index].RequestModoManual += Linha_RequestModoManual;
                Linhas[index].Txt.KeyUp += Txt_KeyUp;
                Linhas[index].Txt.Enter += Txt_Enter;
                Linhas[index].Txt.Leave += Txt_Leave;
            }
            // Colour pickers start disabled; ActualizaTodas enables them only for Hibrido
            // configurations.
            ColorB.Enabled = ColorT.Enabled = false;
        }

        private void Txt_Leave(object sender, EventArgs e)
        {
            RefreshToolbar();
        }

        private void Txt_Enter(object sender, EventArgs e)
        {
            RefreshToolbar();
        }

        private void Linha_RequestModoManual(object sender, EventArgs e)
        {
            // Editing a field by hand turns off automatic layout for the whole page before the
            // painel is redrawn.
            Pag.ModoAuto = false;
            RefreshPainel();
            RefreshToolbar();
        }


        private void Txt_KeyUp(object sender, KeyEventArgs e)
        {
            // Alt+Insert adds a page and Alt+Delete deletes one. PageUp goes to the next page and
            // PageDown to the previous one. Ctrl with a Windows key switches back to auto mode.
            if (!e.Control && !e.Shift && e.Alt && e.KeyCode == Keys.Insert)
                addPage();
            if (!e.Control && !e.Shift && e.Alt && e.KeyCode == Keys.Delete)
                deletePage();
            if (!e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.PageUp)
                nextPage();
            if (!e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.PageDown)
                previousPage();
            if (e.Control && !e.Shift && !e.Alt)
            {
                if (e.KeyCode == Keys.LWin || e.KeyCode == Keys.RWin)
                {
                    Pag.ModoAuto = true;
                    RefreshPainel();
                }
            }
            RefreshToolbar();
        }

        public Pagina Pag
        {
            get { return _pagina; }
            set
            {
                // Enabled ends up true exactly when a page is assigned, so the later Enabled
                // checks decide whether to read from the page or bind an empty Mensagem.
                if (value == null && this.Enabled)
                    this.Enabled = false;
                if (value != null && !this.Enabled)
                    this.Enabled = true;
                _pagina = value;
                painel.Pag = _pagina;
                // The handler is detached while Msg is replaced, so binding a page does not
                // refresh the painel as if the user had edited it.
                campoNumerico.Changed -= campoNumerico_Changed;
                campoNumerico.Msg = this.Enabled ? Pag.Num : new Mensagem();
                campoNumerico.Changed += campoNumerico_Changed;
                for (int l = 0; l < GrupoMensagens.MaxLinhas; l++)
                {
                    // Idx is what the navigation and delete handlers use to find neighbouring
                    // lines.
                    Linhas[l].Idx = l;
                    // Removing each handler before adding it keeps exactly one subscription per
                    // line across repeated page changes.
                    Linhas[l].Deleted -= Linha_Deleted;
                    Linhas[l].Changed -= Linha_Changed;
                    Linhas[l].Msg = this.Enabled ? Pag[l] : new Mensagem();
                    Linhas[l].Deleted += Linha_Deleted;
                    Linhas[l].Changed += Linha_Changed;
                }
                // true skips PainelBuilder so that merely opening a page does not re-lay it out.
                RefreshPainel(true);
            }
        }

        /// <summary>
        /// Left and up from the numeric field leave the module, so the neighbour above receives
        /// focus through GoUp.
        /// </summary>
        void campoNumerico_GoLeft(object sender, EventArgs e) { this.SendEvent("GoUp"); }
        void campoNumerico_GoDown(object sender, EventArgs e) 
        { 
            Linhas[0].Focus();
        }
        void campoNumerico_GoRight(object sender, EventArgs e) 
        { 
            Linhas[0].Focus();
        }
        void campoNumerico_GoUp(object sender, EventArgs e) { this.SendEvent("GoUp"); }
        void campoNumerico_BackspacePressed(object sender, EventArgs e) { this.SendEvent("BackspacePressed"); }

        void Linha_GoUp(object sender, EventArgs e)
        {
            // On the top line, moving up falls back to ProcessGoLeft, which focuses the numeric
            // field.
            int idx = (sender as CampoTexto).Idx;
            if (idx > 0)
                Linhas[idx - 1].Focus();
            else
                this.ProcessGoLeft(sender);
        }
        void Linha_GoLeft(object sender, EventArgs e) { ProcessGoLeft(sender); }
        void Linha_BackspacePressed(object sender, EventArgs e) { ProcessGoLeft(sender); }
        void ProcessGoLeft(object sender)
        {
            int idx = (sender as CampoTexto).Idx;
            if (idx > 0)
            {
                Linhas[idx - 1].Txt.Focus();
                Linhas[idx - 1].Txt.Select(Linhas[idx - 1].Txt.Text.Length, 0);
            }
            else
            {
                campoNumerico.Focus();
                campoNumerico.Txt.Select(campoNumerico.Txt.Text.Length, 0);
            }
        }
        void Linha_GoDown(object sender, EventArgs e)
        {
            int idx = (sender as CampoTexto).Idx;
            // Skips disabled lines: when the next line is missing or disabled, focus leaves the
            // module downward.
            if (idx < MaxLinhas - 1 && Linhas[idx + 1].Enabled)
                Linhas[idx + 1].Focus();
            else
                this.SendEvent("GoDown");
        }
        void Linha_GoRight(object sender, EventArgs e)
        {
            int idx = (sender as CampoTexto).Idx;
            if (idx < MaxLinhas - 1 && Linhas[idx + 1].Enabled)
            {
                Linhas[idx + 1].Focus();
                // Unlike GoDown, moving right places the caret at the start of the next line.
                Linhas[idx + 1].Txt.Select(0, 0);
            }
            else
                this.SendEvent("GoDown");
        }

        void Linha_Deleted(object sender, EventArgs e)
        {
            for (int l = (sender as CampoTexto).Idx; l < MaxLinhas - 1; l++)
            {
                if (Linhas[l].Txt.Rtf != Linhas[l + 1].Txt.Rtf)
                {
                    if (Linhas[l + 1].Msg.MsgObjects.Count > 0)
                    {
                        Linhas[l].Txt.Rtf = Linhas[l + 1].Txt.Rtf;
                        Linhas[l].Txt.Select(0, 0);
                    }
                    else
                        Linhas[l].Txt.Clear();
                }
            }
            Linhas[MaxLinhas - 1].Txt.Clear();
        }

        void campoNumerico_Changed(object sender, UpdateEventArgs e)
        {
            // A numeric edit only redraws; it does not set Program.Changed the way a line edit
            // does.
            this.RefreshPainel();
        }

        private void Linha_Changed(object sender, EventArgs e)
        {
            this.RefreshPainel();
            Program.Changed = true;
        }
        private void RefreshPainel()
        {
            this.RefreshPainel(false);
        }

        /// <summary>
        /// In auto mode the page layout is rebuilt from the painel configuration before the field
        /// states are recomputed, and then the page is handed back to the painel.
        /// </summary>
        private void RefreshPainel(bool disableFormatarAuto)
        {
            if (_pagina != null && _pagina.ModoAuto && !disableFormatarAuto)
                PainelBuilder.ProcessPagina(painel.Config, _pagina);
            this.ActualizaTodas();
            painel.Pag = _pagina;
        }

        private void ActualizaTodas()
        {
            // Colours apply only to Hibrido configurations; the background picker is synced to the
            // page so switching pages shows that page's colour.
            ColorB.Enabled = ColorT.Enabled = Config.Hibrido;
            if (Config.Hibrido)
            {
                campoNumerico.Txt.SelectionColor = ColorT.Color;
                if (_pagina != null && ColorB.Color != _pagina.corF)
                    ColorB.Color = _pagina.corF;
            }
            campoNumerico.Enabled = (_pagina != null);
            campoNumerico.ActualizarEstado(_pagina == null || Pag.ModoAuto);
            for (int l = 0; l < MaxLinhas; l++)
                if (Linhas[l] != null && Pag != null)
                {
                    if (Pag.ModoAuto)
                        Pag[l].RTL = TextHelpers.RTL(Pag[l].Text) == RightToLeft.Yes;
                    Linhas[l].Enabled =
                        !Pag.ModoAuto ||
                        l < Pag.NumMsgs ||
                        (l == Pag.NumMsgs && painel.Config.Linhas / (global::SELTEZA.Paineis.Properties.Settings.Default.minLineHeight) > l);
                    Linhas[l].ActualizarEstado(Pag.ModoAuto);
                }
            Speed.Text = Pag != null ? Pag.Speed.ToString() : "";
            // The speed box is usable only when the page has something that scrolls.
            Speed.Enabled = Pag != null && Pag.TemAlgumCampoARodar;
        }

        public void LoadInfo(InfoIndicador Info)
        {
            this.info = Info;
            pag = 0;
            // Assigning Pag rebinds the fields, which can flag the project as changed; the saved
            // flag is restored afterwards so that loading alone does not mark it dirty.
            bool changed = Program.Changed;
            Pag = info == null ? null : info[pag];
            if (Pag != null)
                campoNumerico.Txt.BackColor = string.IsNullOrEmpty(Pag.corF.Name) ? campoNumerico.Txt.BackColor : Pag.corF;
            RefreshToolbar();
            Program.Changed = changed;
            // After the sort, consecutive images with the same height are grouped under one
            // submenu titled with that height; a new submenu starts whenever the height differs
            // from the previous image.
            Program.PROJECTO.imagens.Sort();
            toolStripInsertImage.DropDownItems.Clear();            
            Int32 lastHeight = 0;
            ToolStripMenuItem topMenu = null;
            foreach (String key in Program.PROJECTO.imagens.Keys)
            {
                CustomBitmap bmp = Program.PROJECTO.imagens[key];
                ToolStripMenuItem itm = new ToolStripMenuItem();
                Bitmap b = bmp.Bmp;
                itm.Image = b;
                itm.ImageScaling = ToolStripItemImageScaling.None;
                // Menu text is the optional description followed by height x width, for example
                // "logo - (16x32)"; the image key travels in Tag for itm_Click.
                itm.Text = String.Format("{0}({1}x{2})", ((bmp.Description != null && bmp.Description != "") ? bmp.Description + " - " : ""), b.Height, b.Width);
                itm.Tag = key;
                itm.Click += itm_Click;
                if (lastHeight != b.Height)
                {
                    topMenu = new ToolStripMenuItem();
                    toolStripInsertImage.DropDownItems.Add(topMenu);
                    lastHeight = b.Height;
                    topMenu.Text = String.Format("{0}", lastHeight);
                }
                topMenu.DropDownItems.Add(itm);
            }
        }

        void itm_Click(object sender, EventArgs e)
        {
            // Inserts the chosen image into whichever field has focus; with no focused field the
            // click does nothing.
            if (LinhaSel != null)
                (LinhaSel as IText).insertImage((sender as ToolStripMenuItem).Tag as String);
        }

        private void PageLess_Click(object sender, EventArgs e) { previousPage(); }
        private void previousPage()
        {
            // Wraps around: from page 0 of 3 it moves to page 2.
            --pag;
            int len = info.Count;
            if (pag < 0)
                pag = len - 1;
            Pag = info[pag];
            RefreshToolbar();
        }

        private void PageMore_Click(object sender, EventArgs e) { nextPage(); }
        private void nextPage()
        {
            // Wraps around: from the last page it returns to page 0.
            ++pag;
            int len = info.Count;
            if (pag >= len)
                pag = 0;
            Pag = info[pag];
            RefreshToolbar();
        }

        private void Duration_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets backspace (char 8) and '.' through and swallows any other non-digit key.
            if (e.KeyChar == 8 || e.KeyChar == '.')
                return;
            if (!char.IsDigit(e.KeyChar))
                e.Handled = true;
        }

        private void AddPage_Click(object sender, EventArgs e) { addPage(); }
        private void addPage()
        {
            Pagina novaPag = new Pagina();
            info.Add(novaPag);
            // The new page is appended, takes the configured default scroll speed and becomes
            // current.
            novaPag.Speed = this.Config.DefaultScrollSpeed;
            pag = info.Count - 1;
            Pag = info[pag];            
            RefreshToolbar();
        }

        private void RefreshToolbar()
        {
            CurrentPage.Text = info == null ? "" : (pag + 1) + "/" + info.Count;
            AddPage.Enabled = info != null;
            // Deleting and page navigation need at least two pages.
            DeletePage.Enabled = info != null && info.Count > 1;
            SetImage(Pag == null || Pag.ModoAuto);
            Duration.Enabled = RelogiotoolStrip.Enabled = info != null;
            PageMore.Enabled = PageLess.Enabled = info != null && info.Count > 1;
            Duration.Text = (info != null && Duration.Enabled) ? Pag.Duracao.ToString() : "";
            ManualAuto.Enabled = info != null;
            Speed.Enabled = Pag != null && Pag.TemAlgumCampoARodar;
            // Offset buttons work only in manual mode and only while a non-empty field has focus.
            OffsetUp.Enabled = OffsetLeft.Enabled = OffsetCenter.Enabled = OffsetDown.Enabled = OffsetRight.Enabled = Pag != null && !Pag.ModoAuto && (LinhaSel != null && !(LinhaSel as IText).isEmpty());
            toolStripInsertImage.Enabled = Pag != null && LinhaSel != null && Program.PROJECTO.imagens.Count > 0;
        }


        private void DeletePage_Click(object sender, EventArgs e) { deletePage(); }
        private void deletePage()
        {
            // At least one page always remains.
            if (info == null || info.Count <= 1)
                return;
            // The confirmation defaults to No (Button2).
            if (MessageBox.Show(SettingsManager.getText("SIGN_MODULE_DELETE_PAGE_TEXT"),
                SettingsManager.getText("SIGN_MODULE_DELETE_PAGE_TITLE"), MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                info.RemoveAt(pag);
                int len = info.Count;
                // Removing the last page moves back one; for example, deleting page 2 of 3 leaves
                // pag = 1.
                if (pag >= len)
                    pag = len - 1;
                Pag = info[pag];
                RefreshToolbar();
            }
        }

        private void ManualAuto_Click(object sender, EventArgs e)
        {
            Pag.ModoAuto = !Pag.ModoAuto;
            if (Pag.ModoAuto)
            {
                // Switching to auto recentres the numeric field and every message, discarding
                // manual offsets.
                Pag.Num.OffsetCenter();
                foreach (Mensagem msg in Pag)
                    msg.OffsetCenter();
            }
            RefreshPainel();
            RefreshToolbar();
        }

        private void SetImage(Boolean Auto)
        {
            if (Auto)
                ManualAuto.Image = Properties.Resources.auto;
            else
                ManualAuto.Image = Properties.Resources.manual;
        }
        private void Duration_TextChanged(object sender, EventArgs e)
        {
            Int32 d;
            // With no page the box only shows its last value again.
            if (Pag == null) return;
            if (Int32.TryParse(Duration.Text, out d))
            {
                Pag.Duracao = d;
                // If the page setter stores a value other than the one typed, the box is rewritten
                // to show the stored value.
                if (Pag.Duracao != d)
                {
                    Duration.Text = Pag.Duracao.ToString();
                }
            }
            else
            {
                // Non-numeric text is replaced by the page's duration, but an empty box is left
                // alone so the user can retype.
                Duration.Text = Duration.Text == "" ? "" : Pag.Duracao.ToString();
            }
        }
        private void Duration_Click(object sender, EventArgs e)
        {
        }
        private void Duration_Leave(object sender, EventArgs e)
        {
            // An empty box on leaving gets the default delay, which then passes through
            // Duration_TextChanged into the page.
            if (Duration.Text == "")
                Duration.Text = global::SELTEZA.Paineis.Properties.Settings.Default.DefaultDelay.ToString();
        }
        void IMultiIdioma.SetLanguage()
        {
            // The title is formatted from the one-based module number, the rows and the columns.
            Main.Text = String.Format(SettingsManager.getText("SIGN_MODULE_TITLE"), _index + 1, _cfg.Linhas, _cfg.Colunas);
        }

        #region INavegacao Members
        public event EventHandler GoLeft;
        public event EventHandler GoRight;
        public event EventHandler GoUp;
        public event EventHandler GoDown;
        public event EventHandler BackspacePressed;
        public event EventHandler EnterPressed;
        public event EventHandler Deleted;
        public void SendEvent(String e)
        {
            // Unknown names fall through to default and raise nothing.
            switch (e)
            {
                case "GoLeft":
                    GoLeft(this, EventArgs.Empty); break;
                case "GoRight":
                    GoRight(this, EventArgs.Empty); break;
                case "GoUp":
                    GoUp(this, EventArgs.Empty); break;
                case "GoDown":
                    GoDown(this, EventArgs.Empty); break;
                case "BackspacePressed":
                    BackspacePressed(this, EventArgs.Empty); break;
                case "EnterPressed":
                    EnterPressed(this, EventArgs.Empty); break;
                case "Deleted":
                    Deleted(this, EventArgs.Empty); break;
                default: break;
            }            
        }
        #endregion

        #region Selecionar Linha
        /// <summary>
        /// The focused field: the numeric field is checked first, then the lines in order; null
        /// when none has focus.
        /// </summary>
        private Object LinhaSel
        {
            get
            {
                if (campoNumerico.hasFocus)
                    return campoNumerico;
                foreach (CampoTexto linha in Linhas)
                    if (linha.hasFocus)
                        return linha;
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Each offset button moves the focused field's content through IOffsetLinha.
        /// </summary>
        private void OffsetCenter_Click(object sender, EventArgs e) { if (LinhaSel != null) (LinhaSel as IOffsetLinha).OffsetCenter(); }
        private void OffsetLeft_Click(object sender, EventArgs e) { if (LinhaSel != null) (LinhaSel as IOffsetLinha).OffsetLeft(); }
        private void OffsetRight_Click(object sender, EventArgs e) { if (LinhaSel != null) (LinhaSel as IOffsetLinha).OffsetRight(); }
        private void OffsetUp_Click(object sender, EventArgs e) { if (LinhaSel != null) (LinhaSel as IOffsetLinha).OffsetUp(); }
        private void OffsetDown_Click(object sender, EventArgs e) { if (LinhaSel != null) (LinhaSel as IOffsetLinha).OffsetDown(); }
                
        private void Speed_TextChanged(object sender, EventArgs e)
        {
            Int32 s;
            // With no page the box only shows its last value again.
            if (Pag == null) return;
            // Text that does not parse leaves the page speed unchanged, but the painel is still
            // redrawn.
            if (Int32.TryParse(Speed.Text, out s))
                Pag.Speed = s;
            this.RefreshPainel();
        }

        private void ColorT_Changed(object sender, EventArgs e)
        {            
            // The text colour is applied to the numeric field's current selection and saved on the
            // page.
            campoNumerico.Txt.SelectionColor = ColorT.Color;
            Pag.corT = ColorT.Color;            
            RefreshPainel();
        }

        private void ColorB_SelectedColorChanged(object sender, EventArgs e)
        {
            // The background colour is applied to the numeric field's text box and saved on the
            // page.
            campoNumerico.Txt.BackColor = ColorB.Color;
            Pag.corF = ColorB.Color;
            RefreshPainel();
        }        
    }
}
