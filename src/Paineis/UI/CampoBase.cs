/*
 * A text-field control (CampoBase) binds a rich text box to one Mensagem and keeps the two in
 * step. Loading a message copies its RTF into the box. Each edit writes the box's RTF back into
 * the message and reports the change. Formatting and offset requests go to the message first, and
 * NotifyChange then raises Changed and RequestActualizarEstado. Arrow, Enter and Backspace keys at
 * the field's edges are turned into navigation events for a parent. A second class, EdicaoBitmaps,
 * is a form that edits a copy of a bitmap and hands it back only when the user accepts on closing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using SELTEZA.Controls;
using SELTEZA.Events;

namespace SELTEZA.Paineis.UI
{
    /// <summary>
    /// Most handlers dereference _msg, so Msg must be given a non-null message before the text box
    /// or the menus are used.
    /// </summary>
    public class CampoBase : UserControl, IChangedNotification, IOffsetLinha, IText, INavegacao
    {
        /// <summary>
        /// The visible editor: its RTF is loaded from _msg.RTF, and on every text change _msg.Text
        /// is set from Txt.Rtf.
        /// </summary>
        public ExRichTextBox Txt = new ExRichTextBox();
        /// <summary>
        /// Set by Txt_Enter and cleared by Txt_Leave.
        /// </summary>
        public bool hasFocus = false;
        public bool TxtEnabled = true;

        internal static ContextMenu noMenu = new ContextMenu();

        /// <summary>
        /// Raised after a message is loaded and at the end of every NotifyChange that is not
        /// suppressed.
        /// </summary>
        public event EventHandler RequestActualizarEstado;

        internal Mensagem _msg;
        /// <summary>
        /// A non-null value replaces the bound message and reloads the box. Null disables the whole
        /// control and keeps the previous message and its subscription.
        /// </summary>
        public Mensagem Msg
        {
            get
            {
                return _msg;
            }
            set
            {
                if (value != null)
                {
                    // The previous message is detached first, so only the current message can
                    // rewrite this control's text through CortouTexto.
                    if (_msg != null)
                        _msg.CortouTexto -= _msg_CortouTexto;
                    _msg = value;
                    _msg.CortouTexto += _msg_CortouTexto;

                    try
                    {
                        // Any failure while loading the RTF is swallowed, and the caret reset and
                        // state request below still run.
                        this.Txt.Rtf = _msg.RTF;
                        //Não estava a colocar as mensagem branca (para compatibilidade), forçar!
                        if (!this.Txt.Rtf.Contains(@"colortbl"))
                        {
                            // Selecting the whole text before setting the colour applies white to
                            // every character, not only to the caret position.
                            this.Txt.SelectionLength = this.Txt.TextLength;
                            this.Txt.SelectionColor = Color.White;
                        }
                            
                    }
                    catch { }
                    // Collapses the whole-text selection made above and puts the caret at the
                    // start.
                    this.Txt.Select(0, 0);
                    RequestActualizarEstado(this, EventArgs.Empty);
                }
                else
                {
                    this.Enabled = false;
                }

            }
        }



        /// <summary>
        /// On leaving the field, every character gets this size and style, while its own font
        /// family is kept.
        /// </summary>
        internal static Font DefaultTextFont = new Font("Unifont", 12);

        /// <summary>
        /// Set true around code that writes Txt.Rtf or Txt.SelectedRtf. Txt_TextChanged,
        /// Txt_SelectionChanged and NotifyChange return early while it is set, so those writes are
        /// not saved back into the message or reported as user edits.
        /// </summary>
        internal bool DisableTextChangedEvent = false;



        /// <summary>
        /// Reloads the text when the message raises CortouTexto. The caret index is saved first
        /// because assigning Rtf resets the selection, and it is restored afterwards.
        /// </summary>
        internal void _msg_CortouTexto(object sender, UpdateEventArgs e)
        {
            try
            {
                int i = this.Txt.SelectionStart;
                this.DisableTextChangedEvent = true;
                this.Txt.Rtf = _msg.RTF;
                this.DisableTextChangedEvent = false;
                this.Txt.SelectionStart = i;
            }
            catch { }
        }

        #region Métodos Edição de Mensagens
        /// <summary>
        /// Pedido para reduzir o tamanho do texto
        /// </summary>
        internal void SizeLess_Click(object sender, EventArgs e)
        {
            // NotifyChange runs whatever the resize returns. The spacing handlers below notify
            // only when their try call returns true.
            this._msg.trySmallerSize(true);
            this.NotifyChange();
        }
        /// <summary>
        /// Pedido para aumentar o tamanho do texto
        /// </summary>
        internal void SizeMore_Click(object sender, EventArgs e)
        {
            this._msg.tryBiggerSize(true);
            this.NotifyChange();
        }
        /// <summary>
        /// Pedido para alternar o alinhamento do texto
        /// </summary>
        /// <param name="align">Alinhamento para qual alternar</param>
        internal void changeAlign(ContentAlignment align)
        {
            // Toggles the alignment. Example: with Align=MiddleLeft and Scroll=false, a left click
            // sets Align to null. With Align=MiddleLeft and Scroll=true (after Rotate_Click), it
            // recentres X, keeps MiddleLeft and turns scrolling off. Scroll ends false in every
            // case.
            if (_msg.Align == align && !_msg.Scroll)
                _msg.Align = null;
            else
            {
                _msg.OffsetCenterX();
                _msg.Align = align;
            }
            this._msg.Scroll = false;
            this.NotifyChange();
        }
        internal void AlignLeft_Click(object sender, EventArgs e)
        {
            changeAlign(ContentAlignment.MiddleLeft);
        }
        internal void AlignCenter_Click(object sender, EventArgs e)
        {
            changeAlign(ContentAlignment.MiddleCenter);
        }
        internal void AlignRight_Click(object sender, EventArgs e)
        {
            changeAlign(ContentAlignment.MiddleRight);
        }
        /// <summary>
        /// Pedido para alternar a direcção do texto
        /// </summary>
        internal void Direction_Click(object sender, EventArgs e)
        {
            _msg.RTL = !_msg.RTL;
            this.NotifyChange();
        }
        /// <summary>
        /// Pedido para alternar a rotação do texto
        /// </summary>
        internal void Rotate_Click(object sender, EventArgs e)
        {
            // Forces left alignment together with scrolling. changeAlign treats Scroll=true as a
            // reason to re-apply an alignment rather than clear it.
            _msg.Align = ContentAlignment.MiddleLeft;
            _msg.Scroll = true;
            this.NotifyChange();
        }
        internal void SpacingLess_Click(object sender, EventArgs e)
        {
            if (_msg.tryLessSpacing(true))
                this.NotifyChange();
        }
        internal void SpacingMore_Click(object sender, EventArgs e)
        {
            if (_msg.tryMoreSpacing(true))
                this.NotifyChange();
        }

        #endregion
        #region Gestão novo evento vazio
        public event ChangedEventHandler Changed;
        public void OnChanged(object sender, UpdateEventArgs e)
        {
            if (Changed != null)
                Changed(sender, e);
        }
        /// <summary>
        /// The global Program.Changed flag is set before any listener runs, then Changed is raised
        /// as an Update action with this control as payload, then the state request.
        /// </summary>
        internal void NotifyChange()
        {
            if (DisableTextChangedEvent)
                return;
            Program.Changed = true;
            OnChanged(this, new UpdateEventArgs(UpdateActions.Update, 0, this));
            RequestActualizarEstado(this, EventArgs.Empty);
        }
        #endregion
        #region ImplementaçãoInteface
        string IText.getText()
        {
            return this.Txt.Text;
        }
        bool IText.isEmpty()
        {
            // Emptiness is taken from the message, not from the box's text.
            return _msg.isEmpty;
        }
        void IText.insertImage(String key)
        {
            // The key is used as an index into the project's image collection, and the bitmap is
            // inserted under that key.
            this.Txt.InsertImage(Program.PROJECTO.imagens[key].Bmp, key);
        }
        /// <summary>
        /// Each offset request moves the message and then reports the change, the same pattern used
        /// by the four methods below.
        /// </summary>
        void IOffsetLinha.OffsetCenter()
        {
            _msg.OffsetCenter();
            NotifyChange();
        }
        void IOffsetLinha.OffsetLeft()
        {
            _msg.OffsetLeft();
            NotifyChange();
        }
        void IOffsetLinha.OffsetRight()
        {
            _msg.OffsetRight();
            NotifyChange();
        }
        void IOffsetLinha.OffsetUp()
        {
            _msg.OffsetUp();
            NotifyChange();
        }
        void IOffsetLinha.OffsetDown()
        {
            _msg.OffsetDown();
            NotifyChange();
        }

        #endregion
        #region Painel Editor

        /// <summary>
        /// Raised by the key handlers when the caret reaches an edge of the field, so a parent can
        /// move between fields.
        /// </summary>
        public event EventHandler GoLeft;
        public event EventHandler GoRight;
        public event EventHandler GoUp;
        public event EventHandler GoDown;
        public event EventHandler BackspacePressed;
        public event EventHandler EnterPressed;
        public event EventHandler Deleted;

        /// <summary>
        /// Raises the given event only if it has subscribers.
        /// </summary>
        private void SendEvent(EventHandler evt)
        {
            if (evt != null)
                evt.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Maps an event name to the matching event. Names it does not know are ignored.
        /// </summary>
        public void SendEvent(string e)
        {
            switch (e)
            {
                case "GoLeft":
                    GoLeft(this, EventArgs.Empty);
                    break;
                case "GoRight":
                    GoRight(this, EventArgs.Empty);
                    break;
                case "GoUp":
                    GoUp(this, EventArgs.Empty);
                    break;
                case "GoDown":
                    GoDown(this, EventArgs.Empty);
                    break;
                case "BackspacePressed":
                    BackspacePressed(this, EventArgs.Empty);
                    break;
                case "EnterPressed":
                    EnterPressed(this, EventArgs.Empty);
                    break;
                case "Deleted":
                    Deleted(this, EventArgs.Empty);
                    break;
                case "RequestModoManual":
                    RequestModoManual(this, EventArgs.Empty);
                    break;
                default:
                    break;
            }
        }

        public event EventHandler RequestModoManual;

        /// <summary>
        /// When the current selection is an embedded object, the picture's goal size is checked
        /// against the stored image's default size and reset if it differs. The box's full RTF is
        /// then stored in the message and reported. An empty box asks for this field to be deleted.
        /// </summary>
        internal void Txt_TextChanged(object sender, EventArgs e)
        {
            //Invalid: se não gerou qq evento
            if (this.DisableTextChangedEvent)
                return;
            //Tratar de imagens
            if (this.Txt.SelectionType == RichTextBoxSelectionTypes.Object)
            {
                // Splitting on \pic leaves segments that start with the picture keywords, for
                // example "wgoal300" and "hgoal200 ...". hGoal is read up to the first space,
                // giving 200.
                string[] rtfData = this.Txt.SelectedRtf.Split(new string[] { "\\pic" }, StringSplitOptions.None);
                int hDefault = 0, wDefault = 0, hGoal = 0, wGoal = 0;
                Bitmap bmp = null;
                foreach (string data in rtfData)
                {
                    //Detectar a imagem
                    if (!data.StartsWith("wgoal") && data.StartsWith("w"))
                    {
                        // A segment starting with "w" but not "wgoal" has everything after the "w"
                        // taken as an image key. If no key is found, bmp stays null and both
                        // defaults stay 0.
                        string key = data.Substring(1);
                        if (Program.PROJECTO.imagens.ContainsKey(key))
                        {
                            bmp = Program.PROJECTO.imagens[key].Bmp;
                            Size size = ExRichTextBox.ImageGoalSize(bmp);
                            wDefault = size.Width;
                            hDefault = size.Height;
                        }
                    }
                    if (data.StartsWith("wgoal"))
                    {
                        wGoal = int.Parse(data.Substring(5));
                    }
                    if (data.StartsWith("hgoal"))
                    {
                        hGoal = int.Parse(data.Substring(5, data.IndexOf(' ') - 5));
                    }
                }
                // For example, if ImageGoalSize gives 240x160 and the RTF holds wgoal300/hgoal200,
                // both are rewritten to 240 and 160, so a resized picture returns to its default
                // size. If no image was recognised, any non-zero goal replaces the object with an
                // empty string.
                if (wGoal != wDefault || hGoal != hDefault)
                {
                    for (int i = 0; i < rtfData.Length; i++)
                    {
                        string data = rtfData[i];
                        if (data.StartsWith("wgoal"))
                        {
                            rtfData[i] = "wgoal" + wDefault;
                        }
                        if (data.StartsWith("hgoal"))
                        {
                            // Rebuilds the height segment from the default height plus everything
                            // from the first newline on.
                            rtfData[i] = "hgoal" + hDefault + data.Substring(data.IndexOf('\n'));
                        }
                    }
                    // Suppression keeps the SelectedRtf replacement from re-entering this handler.
                    this.DisableTextChangedEvent = true;
                    this.Txt.SelectedRtf = bmp == null ? "" : String.Join("\\pic", rtfData);
                    this.DisableTextChangedEvent = false;
                }
            }
            //Actualizar e registar no "disco"
            _msg.Text = Txt.Rtf;
            NotifyChange();

            // The null-checked overload is used, so an empty field with no Deleted subscriber does
            // nothing more.
            if (this.Txt.Text == "")
                SendEvent(Deleted); //Manda apagar este campo!
        }
        /// <summary>
        /// Ctrl+arrow (without Shift) first asks for manual mode, then changes spacing (Left/Right)
        /// or size (Up/Down), and marks the key handled so the caret stays put. Plain keys navigate
        /// only at edges. Example: in "abc" with the caret at 3 and no selection, Right raises
        /// GoRight, while at caret 2 the key moves the caret normally.
        /// </summary>
        internal void Txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && !e.Shift && e.KeyCode == Keys.Left)
            {
                this.SendEvent("RequestModoManual");
                e.Handled = true;
                if (_msg.tryLessSpacing(true))
                    this.NotifyChange();
            }
            if (e.Control && !e.Shift && e.KeyCode == Keys.Right)
            {
                this.SendEvent("RequestModoManual");
                e.Handled = true;
                if (_msg.tryMoreSpacing(true))
                    this.NotifyChange();
            }
            if (e.Control && !e.Shift && e.KeyCode == Keys.Up)
            {
                this.SendEvent("RequestModoManual");
                e.Handled = true;
                if (_msg.tryBiggerSize(true))
                    this.NotifyChange();
            }
            if (e.Control && !e.Shift && e.KeyCode == Keys.Down)
            {
                this.SendEvent("RequestModoManual");
                e.Handled = true;
                if (_msg.trySmallerSize(true))
                    this.NotifyChange();
            }
            // Keys pressed with Shift are never handled here, so Shift+arrow selection works as
            // usual.
            if (!e.Control && !e.Shift)
            {
                switch (e.KeyCode)
                {
                    case Keys.Back:
                        if (this.Txt.Text == "")
                        {
                            SendEvent("BackspacePressed");
                            e.Handled = true; //Para parar o barulho de erro!
                        }
                        break;
                    case Keys.Left:
                        if (this.Txt.SelectionStart == 0 && this.Txt.SelectionLength == 0)
                        {
                            SendEvent("GoLeft");
                            e.Handled = true;
                        }
                        break;
                    case Keys.Up:
                        // Up and Down always leave the field, whatever the caret position.
                        SendEvent(GoUp);
                        e.Handled = true;
                        break;
                    case Keys.Right:
                        if (this.Txt.SelectionStart == this.Txt.Text.Length && this.Txt.SelectionLength == 0)
                        {
                            SendEvent("GoRight");
                            e.Handled = true;
                        }
                        break;
                    case Keys.Down:
                        SendEvent("GoDown");
                        e.Handled = true;
                        break;
                    // Enter is always swallowed. Txt_KeyPress also drops the '\r', so the field
                    // never holds a line break.
                    case Keys.Enter:
                        e.Handled = true;
                        SendEvent("EnterPressed");
                        break;
                    default:
                        break;
                }
            }
        }
        internal void Txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every key press, including a swallowed Enter, pushes the current selection to the
            // message.
            if (e.KeyChar == '\r')
                e.Handled = true;
            RefreshSelection();
        }
        internal void Txt_DoubleClick(object sender, EventArgs e)
        {
        }
        internal void Txt_Click(object sender, EventArgs e)
        {
        }
        internal void Txt_Enter(object sender, EventArgs e)
        {
            this.hasFocus = true;
        }
        /// <summary>
        /// Normalises the text when focus leaves. It works on an off-screen copy so that Txt is
        /// rewritten once, then puts the caret back at its old start and forces the message to
        /// re-read the selection.
        /// </summary>
        internal void Txt_Leave(object sender, EventArgs e)
        {
            this.hasFocus = false;
            //Arranjar e formatar...
            int selStart = this.Txt.SelectionStart, Lenbefore = this.Txt.TextLength;
            using (ExRichTextBox tmp = new ExRichTextBox())
            {
                tmp.Rtf = this.Txt.Rtf;//Ler a string de uma só vez
                for (int i = 0; i < Lenbefore; i++)
                {
                    // Fonts are changed one character at a time because a selection spanning
                    // several fonts has no single SelectionFont to read the family from.
                    tmp.Select(i, 1);
                    Font tmpFont = tmp.SelectionFont;
                    using (Font f = new Font(tmpFont.FontFamily, DefaultTextFont.Size, DefaultTextFont.Style)) tmp.SelectionFont = f;
                }
                tmp.SelectAll();
                // Resets any raised or lowered character offset across the whole text.
                tmp.SelectionCharOffset = 0;

                // DisableTextChangedEvent is not set here, so any TextChanged this assignment
                // raises passes through Txt_TextChanged and saves the normalised RTF.
                this.Txt.Rtf = tmp.Rtf;//Reescrever tudo de uma só vez para evitar flicker
            }
            this.Txt.Select(selStart, 0);//Manter-me como estava
            this.RefreshSelection(true);//Actualizar e form
        }
        internal void Txt_KeyUp(object sender, KeyEventArgs e)
        {

        }
        internal void Txt_SelectionChanged(object sender, EventArgs e)
        {
            //Invalid: se não gerou qq evento
            if (this.DisableTextChangedEvent)
                return;
            RefreshSelection();
        }
        internal void RefreshSelection() { RefreshSelection(false); }
        /// <summary>
        /// The message decides whether the selection changed, or accepts it unconditionally when
        /// forceupdate is true. A change is reported only when the message returns true.
        /// </summary>
        internal void RefreshSelection(bool forceupdate)
        {
            if (this._msg.SelectionChanged(this.Txt.SelectionStart, this.Txt.SelectionLength, this.Txt.SelectedRtf, forceupdate))
                this.NotifyChange();
        }

        #endregion
    }

    /// <summary>
    /// The caller's bitmap is never edited: the editor works on a copy, and the result is exposed
    /// through Bmp.
    /// </summary>
    public class EdicaoBitmaps : Form, IMultiIdioma
    {
        /// <summary>
        /// Set only when the user answers Yes on closing, and null until then.
        /// </summary>
        public Bitmap Bmp;

        private System.ComponentModel.IContainer components;
        private EditorBitmaps bmpEditor;
        private System.Windows.Forms.Button ResizeImage;
        private System.Windows.Forms.NumericUpDown UD_Width;
        private System.Windows.Forms.NumericUpDown UD_Height;
        private System.Windows.Forms.Label color2;
        private System.Windows.Forms.Button Importar;
        private System.Windows.Forms.Label color1;
        private System.Windows.Forms.PictureBox preview;
        private System.Windows.Forms.NumericUpDown UD_Zoom;
        private System.Windows.Forms.Button Save;
        private System.Windows.Forms.Button Convert2Mono;
        private System.Windows.Forms.Button ClearImage;
        private Label lblZoom;
        private Label lblHeight;
        private Label lblWidth;
        /// <summary>
        /// One dialog serves both colour swatches. The constructor sets FullOpen so the
        /// custom-colour panel starts open.
        /// </summary>
        ColorDialog cd = new ColorDialog();
        /// <summary>
        /// The size boxes are set before the bitmap is given to the editor. Any value other than
        /// the initial 1 fires its ValueChanged handler and writes Altura or Largura to the editor
        /// first.
        /// </summary>
        public EdicaoBitmaps(Bitmap bmp)
        {
            InitializeComponent();
            ((IMultiIdioma)this).SetLanguage();
            
            // The height box allows 1 to 32, so taller bitmaps are clamped to 32, and the width
            // to its box's Maximum. Assigning a value above Maximum would throw.
            UD_Height.Value = bmp.Height > 32 ? 32 : bmp.Height;
            UD_Width.Value = bmp.Width > UD_Width.Maximum ? UD_Width.Maximum : bmp.Width;
            cd.FullOpen = true;
            this.bmpEditor.Changed += new EventHandler(bmpEditor_Changed);
            this.bmpEditor.Bmp = new Bitmap(bmp);
        }
        /// <summary>
        /// The new preview is assigned before the old image is disposed, so the PictureBox never
        /// shows a disposed image.
        /// </summary>
        void bmpEditor_Changed(object sender, EventArgs e)
        {
            Image antes = this.preview.Image;
            this.preview.Image = previewBMP(this.bmpEditor.Bmp);
            if (antes != null) antes.Dispose();
        }
        /// <summary>
        /// Builds a copy one pixel larger each way, drawn at (1,1). For example, a 64x16 bitmap
        /// gives a 65x17 preview with an empty first row and column.
        /// </summary>
        Bitmap previewBMP(Bitmap bmp)
        {
            Bitmap tmp = new Bitmap(bmp.Width + 1, bmp.Height + 1);
            using (Graphics g = Graphics.FromImage(tmp))
            {
                g.DrawImageUnscaled(bmp, 1, 1);
            }
            return tmp;
        }

        /// <summary>
        /// The dialog opens on the swatch's current colour. OK updates the swatch and the editor
        /// together, and Cancel changes neither.
        /// </summary>
        private void color1_Click(object sender, EventArgs e)
        {
            this.cd.Color = color1.BackColor;
            if (this.cd.ShowDialog(this) == DialogResult.OK)
            {
                this.bmpEditor.Color1 = color1.BackColor = this.cd.Color;
            }
        }

        private void color2_Click(object sender, EventArgs e)
        {
            this.cd.Color = color2.BackColor;
            if (this.cd.ShowDialog(this) == DialogResult.OK)
            {
                this.bmpEditor.Color2 = color2.BackColor = this.cd.Color;
            }
        }

        /// <summary>
        /// The box's range of 1 to 32 limits the height the editor can receive, and the width box
        /// limits width to 1 to 2048.
        /// </summary>
        private void UD_Height_ValueChanged(object sender, EventArgs e)
        {
            this.bmpEditor.Altura = (int)UD_Height.Value;
        }

        private void UD_Width_ValueChanged(object sender, EventArgs e)
        {
            this.bmpEditor.Largura = (int)UD_Width.Value;
        }

        private void Importar_Click(object sender, EventArgs e)
        {
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = SettingsManager.getText("OPEN_IMAGES_FILTER");
                DialogResult dr = ofd.ShowDialog(); Application.DoEvents();
                if (dr == DialogResult.OK)
                {
                    // The chosen file is passed to the editor's Cola as a new Bitmap.
                    this.bmpEditor.Cola(new Bitmap(ofd.FileName));
                }
            }

        }

        private void UD_Zoom_ValueChanged(object sender, EventArgs e)
        {
            this.bmpEditor.Zoom = (int)UD_Zoom.Value;
        }

        /// <summary>
        /// The file is always written as PNG, whatever extension the user types.
        /// </summary>
        private void Save_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = SettingsManager.getText("SAVE_IMAGES_FILTER");
            DialogResult dr = sfd.ShowDialog(); Application.DoEvents();
            if (dr == DialogResult.OK)
            {
                this.bmpEditor.Bmp.Save(sfd.FileName, System.Drawing.Imaging.ImageFormat.Png);
            }
        }

        private void Convert2Mono_Click(object sender, EventArgs e)
        {
            this.bmpEditor.ConverterParaMono();
        }

        private void ClearImage_Click(object sender, EventArgs e)
        {
            this.bmpEditor.Clear();
        }

        /// <summary>
        /// Asks every time the form closes, and never cancels the close. Yes sets DialogResult to
        /// OK and publishes the edited bitmap. No leaves Bmp and DialogResult as they were.
        /// </summary>
        private void EdicaoBitmaps_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (MessageBox.Show(SettingsManager.getText("BITMAP_EDIT_APPLYCHANGES_TEXT"), SettingsManager.getText("BITMAP_EDIT_APPLYCHANGES_TITLE"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.DialogResult = DialogResult.OK;
                this.Bmp = this.bmpEditor.Bmp;
            }
        }

        void IMultiIdioma.SetLanguage()
        {
            this.Text = SettingsManager.getText("BITMAP_EDIT_TITLE");
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponents
        /// <summary>
        /// Builds and lays out the controls. The width box allows 1 to 2048 and the height box 1 to
        /// 32. The zoom box allows 10 to 30 and starts at 20, matching the editor's initial Zoom.
        /// </summary>
        private void InitializeComponent()
        {
            this.ResizeImage = new System.Windows.Forms.Button();
            this.UD_Width = new System.Windows.Forms.NumericUpDown();
            this.UD_Height = new System.Windows.Forms.NumericUpDown();
            this.color2 = new System.Windows.Forms.Label();
            this.Importar = new System.Windows.Forms.Button();
            this.color1 = new System.Windows.Forms.Label();
            this.preview = new System.Windows.Forms.PictureBox();
            this.UD_Zoom = new System.Windows.Forms.NumericUpDown();
            this.Save = new System.Windows.Forms.Button();
            this.Convert2Mono = new System.Windows.Forms.Button();
            this.ClearImage = new System.Windows.Forms.Button();
            this.lblZoom = new System.Windows.Forms.Label();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.bmpEditor = new EditorBitmaps();
            ((System.ComponentModel.ISupportInitialize)(this.UD_Width)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UD_Height)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.preview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UD_Zoom)).BeginInit();
            this.SuspendLayout();
            // 
            // ResizeImage
            // 
            this.ResizeImage.Location = new System.Drawing.Point(424, 340);
            this.ResizeImage.Name = "ResizeImage";
            this.ResizeImage.Size = new System.Drawing.Size(75, 23);
            this.ResizeImage.TabIndex = 5;
            this.ResizeImage.Text = "button1";
            this.ResizeImage.UseVisualStyleBackColor = true;
            // 
            // UD_Width
            // 
            this.UD_Width.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.UD_Width.Location = new System.Drawing.Point(362, 357);
            this.UD_Width.Maximum = new decimal(new int[] {
            2048,
            0,
            0,
            0});
            this.UD_Width.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UD_Width.Name = "UD_Width";
            this.UD_Width.Size = new System.Drawing.Size(41, 20);
            this.UD_Width.TabIndex = 3;
            this.UD_Width.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UD_Width.ValueChanged += new System.EventHandler(this.UD_Width_ValueChanged);
            // 
            // UD_Height
            // 
            this.UD_Height.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.UD_Height.Location = new System.Drawing.Point(362, 334);
            this.UD_Height.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.UD_Height.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UD_Height.Name = "UD_Height";
            this.UD_Height.Size = new System.Drawing.Size(41, 20);
            this.UD_Height.TabIndex = 4;
            this.UD_Height.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UD_Height.ValueChanged += new System.EventHandler(this.UD_Height_ValueChanged);
            // 
            // color2
            // 
            this.color2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.color2.BackColor = System.Drawing.Color.Black;
            this.color2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.color2.Location = new System.Drawing.Point(45, 363);
            this.color2.Name = "color2";
            this.color2.Size = new System.Drawing.Size(40, 40);
            this.color2.TabIndex = 2;
            this.color2.Click += new System.EventHandler(this.color2_Click);
            // 
            // Importar
            // 
            this.Importar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Importar.BackColor = System.Drawing.Color.Transparent;
            this.Importar.Image = global::SELTEZA.Paineis.Properties.Resources.picture_documents_2;
            this.Importar.Location = new System.Drawing.Point(111, 334);
            this.Importar.Name = "Importar";
            this.Importar.Size = new System.Drawing.Size(40, 40);
            this.Importar.TabIndex = 5;
            this.Importar.UseVisualStyleBackColor = false;
            this.Importar.Click += new System.EventHandler(this.Importar_Click);
            // 
            // color1
            // 
            this.color1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.color1.BackColor = System.Drawing.Color.White;
            this.color1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.color1.Location = new System.Drawing.Point(26, 345);
            this.color1.Name = "color1";
            this.color1.Size = new System.Drawing.Size(40, 40);
            this.color1.TabIndex = 1;
            this.color1.Click += new System.EventHandler(this.color1_Click);
            // 
            // preview
            // 
            this.preview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.preview.Location = new System.Drawing.Point(409, 331);
            this.preview.Name = "preview";
            this.preview.Size = new System.Drawing.Size(320, 94);
            this.preview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.preview.TabIndex = 6;
            this.preview.TabStop = false;
            // 
            // UD_Zoom
            // 
            this.UD_Zoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.UD_Zoom.Location = new System.Drawing.Point(362, 390);
            this.UD_Zoom.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.UD_Zoom.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.UD_Zoom.Name = "UD_Zoom";
            this.UD_Zoom.Size = new System.Drawing.Size(41, 20);
            this.UD_Zoom.TabIndex = 7;
            this.UD_Zoom.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.UD_Zoom.ValueChanged += new System.EventHandler(this.UD_Zoom_ValueChanged);
            // 
            // Save
            // 
            this.Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Save.Image = global::SELTEZA.Paineis.Properties.Resources.saveAs;
            this.Save.Location = new System.Drawing.Point(157, 380);
            this.Save.Name = "Save";
            this.Save.Size = new System.Drawing.Size(40, 40);
            this.Save.TabIndex = 8;
            this.Save.UseVisualStyleBackColor = true;
            this.Save.Click += new System.EventHandler(this.Save_Click);
            // 
            // Convert2Mono
            // 
            this.Convert2Mono.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Convert2Mono.Image = global::SELTEZA.Paineis.Properties.Resources.black_white_invert;
            this.Convert2Mono.Location = new System.Drawing.Point(157, 334);
            this.Convert2Mono.Name = "Convert2Mono";
            this.Convert2Mono.Size = new System.Drawing.Size(40, 40);
            this.Convert2Mono.TabIndex = 9;
            this.Convert2Mono.UseVisualStyleBackColor = true;
            this.Convert2Mono.Click += new System.EventHandler(this.Convert2Mono_Click);
            // 
            // ClearImage
            // 
            this.ClearImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ClearImage.Image = global::SELTEZA.Paineis.Properties.Resources.Document_Blank_icon_32px;
            this.ClearImage.Location = new System.Drawing.Point(111, 380);
            this.ClearImage.Name = "ClearImage";
            this.ClearImage.Size = new System.Drawing.Size(40, 40);
            this.ClearImage.TabIndex = 10;
            this.ClearImage.UseVisualStyleBackColor = true;
            this.ClearImage.Click += new System.EventHandler(this.ClearImage_Click);
            // 
            // lblZoom
            // 
            this.lblZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblZoom.Image = SELTEZA.Paineis.Properties.Resources.zoom16x16;
            this.lblZoom.Location = new System.Drawing.Point(340, 392);
            this.lblZoom.Name = "lblZoom";
            this.lblZoom.Size = new System.Drawing.Size(16, 16);
            this.lblZoom.TabIndex = 12;
            // 
            // lblHeight
            // 
            this.lblHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblHeight.Image = SELTEZA.Paineis.Properties.Resources.height;
            this.lblHeight.Location = new System.Drawing.Point(340, 336);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(16, 16);
            this.lblHeight.TabIndex = 13;
            // 
            // lblWidth
            // 
            this.lblWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblWidth.Image = SELTEZA.Paineis.Properties.Resources.width;
            this.lblWidth.Location = new System.Drawing.Point(340, 359);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(16, 16);
            this.lblWidth.TabIndex = 14;
            // 
            // bmpEditor
            // 
            this.bmpEditor.Altura = 0;
            this.bmpEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bmpEditor.AutoScroll = true;
            this.bmpEditor.AutoScrollMinSize = new System.Drawing.Size(1000, 1000);
            this.bmpEditor.BackColor = System.Drawing.Color.Gray;
            this.bmpEditor.Bmp = null;
            this.bmpEditor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bmpEditor.Largura = 0;
            this.bmpEditor.Location = new System.Drawing.Point(3, 5);
            this.bmpEditor.Name = "bmpEditor";
            this.bmpEditor.Size = new System.Drawing.Size(734, 320);
            this.bmpEditor.TabIndex = 0;
            this.bmpEditor.Zoom = 20;
            // 
            // EdicaoBitmaps
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(741, 428);
            this.Controls.Add(this.bmpEditor);
            this.Controls.Add(this.lblWidth);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.preview);
            this.Controls.Add(this.lblZoom);
            this.Controls.Add(this.UD_Width);
            this.Controls.Add(this.ClearImage);
            this.Controls.Add(this.UD_Height);
            this.Controls.Add(this.Convert2Mono);
            this.Controls.Add(this.color2);
            this.Controls.Add(this.Save);
            this.Controls.Add(this.Importar);
            this.Controls.Add(this.UD_Zoom);
            this.Controls.Add(this.color1);
            this.MinimumSize = new System.Drawing.Size(600, 300);
            this.Name = "EdicaoBitmaps";
            this.ShowIcon = false;
            this.Text = "EdicaoBitmaps";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EdicaoBitmaps_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.UD_Width)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UD_Height)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.preview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UD_Zoom)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
