/*
 * Editing control for one numeric message field: a one-line text box (Txt, taken from the
 * CampoBase base class) with a small panel of size, spacing, alignment and colour toolbars under
 * it. The click and text-box handlers pass straight to the base-class methods of the same name, so
 * the editing behaviour lives in CampoBase. This class mainly decides which buttons are usable:
 * ActualizarEstado reads the current message (_msg) and sets the buttons' state. It runs whenever
 * the base raises RequestActualizarEstado.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELTEZA.Controls;
using SELTEZA.Grupos;
using OfficePickers.ColorPicker;
using SELTEZA.Paineis.UI;

namespace SELTEZA.Paineis {
    public class CampoNumerico : CampoBase {
        private System.ComponentModel.IContainer components;
        private ToolStrip BarraNumAlign;
        private ToolStripButton AlignLeft;
        private ToolStripButton AlignRight;
        private ToolStrip BarraNumEspac;
        private ToolStripButton SpacingLess;
        private ToolStripButton SpacingMore;
        private ToolStrip BarraNumSize;
        private ToolStripButton SizeLess;
        private ToolStripButton SizeMore;
        private Panel Formatacao;
        /// <summary>
        /// Holds the same text box as base.Txt. The constructor copies the reference before
        /// InitializeComponent, so the designer code configures and wires the base-class instance.
        /// </summary>
        private ExRichTextBox Txt;
        private ToolStripColorPicker ColorT;
        private ToolStripColorPicker ColorB;

        public CampoNumerico() {
            // The flag stays raised through the designer setup and the default-font assignment,
            // and is lowered only after both are done.
            DisableTextChangedEvent = true;
            Txt = base.Txt;

            InitializeComponent();
            RequestActualizarEstado += new EventHandler(CampoNumerico_RequestActualizarEstado);
            Txt.Font = CampoBase.DefaultTextFont;
            DisableTextChangedEvent = false;
        }

        void CampoNumerico_RequestActualizarEstado(object sender, EventArgs e) {
            ActualizarEstado();
        }


        private void inverteOffsetXCampoRodar() {
            if (this._msg != null && this._msg.Pagina != null) {
                foreach (Mensagem msg in _msg.Pagina) if (msg.Scroll) msg.CustomOffset.X = -msg.CustomOffset.X;
            }
        }

        /// <summary>
        /// Starts true, so the formatting panel stays disabled until ActualizarEstado(false) is
        /// called. The one-argument overload stores the value for later parameterless calls.
        /// </summary>
        bool _auto = true;        
        public void ActualizarEstado(bool Auto) {
            _auto = Auto;
            ActualizarEstado();
        }
        
        /// <summary>
        /// The checks run in order and stop early. With no message the whole control is disabled;
        /// with empty text only the formatting panel is disabled, and the buttons keep their
        /// previous state. Otherwise the panel is enabled only when _auto is false.
        /// </summary>
        public void ActualizarEstado() {
            if (_msg == null) {
                this.Enabled = false; return;
            }
            if (_msg.Text == "") {
                Formatacao.Enabled = false; return;
            }
            Formatacao.Enabled = !_auto;

            // RGB messages get no alignment buttons. For other messages a button is checked only
            // if the message is not scrolling and its Align matches. For example, with Scroll true
            // both buttons are unchecked whatever Align holds.
            if (_msg.isRGB)
            {
                AlignLeft.Enabled = AlignRight.Enabled = false;
            }
            else
            {
                AlignLeft.Enabled = AlignRight.Enabled = true;
                AlignLeft.CheckState = (_msg.Scroll || _msg.Align != ContentAlignment.MiddleLeft) ? CheckState.Unchecked : CheckState.Checked;
                AlignRight.CheckState = (_msg.Scroll || _msg.Align != ContentAlignment.MiddleRight) ? CheckState.Unchecked : CheckState.Checked;
            }
                                                
                // Each button's Enabled is the result of the matching try call on the message,
                // passed false.
                SizeMore.Enabled = _msg.tryBiggerSize(false);
                SizeLess.Enabled = _msg.trySmallerSize(false);
                SpacingMore.Enabled = _msg.tryMoreSpacing(false);
                SpacingLess.Enabled = _msg.tryLessSpacing(false);
        }

        #region events
        /// <summary>
        /// Clearing both checks on disable means a re-enabled control shows no alignment as
        /// selected until ActualizarEstado runs again.
        /// </summary>
        private void CampoNumerico_EnabledChanged(object sender, EventArgs e) {
            if (!Enabled) {
                this.AlignLeft.CheckState = CheckState.Unchecked;
                this.AlignRight.CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Copies the text box direction into the message, true only for RightToLeft.Yes, so
        /// Inherit counts as left-to-right. NotifyChange is then called.
        /// </summary>
        private void Txt_RightToLeftChanged(object sender, EventArgs e) {
            _msg.RTL = Txt.RightToLeft == RightToLeft.Yes;
            NotifyChange();
        }

        

        /// <summary>
        /// Each handler from here to the end of the region passes its arguments unchanged to the
        /// base-class method of the same name.
        /// </summary>
        private void SizeLess_Click(object sender, EventArgs e) {
            base.SizeLess_Click(sender, e);
        }

        private void SizeMore_Click(object sender, EventArgs e) {
            base.SizeMore_Click(sender, e);
        }        

        private void AlignLeft_Click(object sender, EventArgs e) {
            base.AlignLeft_Click(sender, e);
        }

        private void AlignCenter_Click(object sender, EventArgs e) {
            base.AlignCenter_Click(sender, e);
        }

        private void AlignRight_Click(object sender, EventArgs e) {
            base.AlignRight_Click(sender, e);
        }        

        private void Direction_Click(object sender, EventArgs e) {
            base.Direction_Click(sender, e);
        }

        private void Rotate_Click(object sender, EventArgs e) {
            base.Rotate_Click(sender, e);
        }

        private void SpacingLess_Click(object sender, EventArgs e) {
            base.SpacingLess_Click(sender, e);
        }

        private void SpacingMore_Click(object sender, EventArgs e) {
            base.SpacingMore_Click(sender, e);
        }
        private void Txt_TextChanged(object sender, EventArgs e) {
            base.Txt_TextChanged(sender, e);
        }

        private void Txt_KeyDown(object sender, KeyEventArgs e) {
            base.Txt_KeyDown(sender, e);
        }

        private void Txt_KeyPress(object sender, KeyPressEventArgs e) {
            base.Txt_KeyPress(sender, e);
        }

        private void Txt_DoubleClick(object sender, EventArgs e) {
            base.Txt_DoubleClick(sender, e);
        }

        private void Txt_Click(object sender, EventArgs e) {
            base.Txt_Click(sender, e);
        }

        private void Txt_Enter(object sender, EventArgs e) {
            base.Txt_Enter(sender, e);
        }

        private void Txt_Leave(object sender, EventArgs e) {
            base.Txt_Leave(sender, e);
        }

        private void Txt_KeyUp(object sender, KeyEventArgs e) {
            base.Txt_KeyUp(sender, e);
        }

        private void Txt_SelectionChanged(object sender, EventArgs e) {
            base.Txt_SelectionChanged(sender, e);
        }
        #endregion        

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Txt sits at the top and the Formatacao panel below it. The panel stacks three toolbars:
        /// size, then spacing, then alignment together with the two colour pickers; ColorB starts
        /// disabled. The last SetChildIndex call puts Txt at the front.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CampoNumerico));
            this.BarraNumAlign = new System.Windows.Forms.ToolStrip();
            this.AlignLeft = new System.Windows.Forms.ToolStripButton();
            this.AlignRight = new System.Windows.Forms.ToolStripButton();
            this.ColorT = new OfficePickers.ColorPicker.ToolStripColorPicker();
            this.ColorB = new OfficePickers.ColorPicker.ToolStripColorPicker();
            this.BarraNumEspac = new System.Windows.Forms.ToolStrip();
            this.SpacingLess = new System.Windows.Forms.ToolStripButton();
            this.SpacingMore = new System.Windows.Forms.ToolStripButton();
            this.BarraNumSize = new System.Windows.Forms.ToolStrip();
            this.SizeLess = new System.Windows.Forms.ToolStripButton();
            this.SizeMore = new System.Windows.Forms.ToolStripButton();
            this.Formatacao = new System.Windows.Forms.Panel();
            this.BarraNumAlign.SuspendLayout();
            this.BarraNumEspac.SuspendLayout();
            this.BarraNumSize.SuspendLayout();
            this.Formatacao.SuspendLayout();
            this.SuspendLayout();
            // 
            // Txt
            // 
            this.Txt.BackColor = System.Drawing.Color.Black;
            this.Txt.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Txt.ForeColor = System.Drawing.Color.White;
            this.Txt.Location = new System.Drawing.Point(4, 2);
            this.Txt.Multiline = false;
            this.Txt.Size = new System.Drawing.Size(50, 29);
            this.Txt.TabIndex = 20;
            this.Txt.Click += new System.EventHandler(this.Txt_Click);
            this.Txt.RightToLeftChanged += new System.EventHandler(this.Txt_RightToLeftChanged);
            this.Txt.TextChanged += new System.EventHandler(this.Txt_TextChanged);
            this.Txt.DoubleClick += new System.EventHandler(this.Txt_DoubleClick);
            this.Txt.Enter += new System.EventHandler(this.Txt_Enter);
            this.Txt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Txt_KeyDown);
            this.Txt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_KeyPress);
            this.Txt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Txt_KeyUp);
            this.Txt.Leave += new System.EventHandler(this.Txt_Leave);
            // 
            // BarraNumAlign
            // 
            this.BarraNumAlign.Dock = System.Windows.Forms.DockStyle.None;
            this.BarraNumAlign.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarraNumAlign.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AlignLeft,
            this.AlignRight,
            this.ColorT,
            this.ColorB});
            this.BarraNumAlign.Location = new System.Drawing.Point(1, 39);
            this.BarraNumAlign.Name = "BarraNumAlign";
            this.BarraNumAlign.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.BarraNumAlign.Size = new System.Drawing.Size(109, 26);
            this.BarraNumAlign.TabIndex = 28;
            this.BarraNumAlign.Text = "toolStrip6";
            // 
            // AlignLeft
            // 
            this.AlignLeft.AutoSize = false;
            this.AlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AlignLeft.Image = ((System.Drawing.Image)(resources.GetObject("AlignLeft.Image")));
            this.AlignLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AlignLeft.Name = "AlignLeft";
            this.AlignLeft.Size = new System.Drawing.Size(23, 20);
            this.AlignLeft.Click += new System.EventHandler(this.AlignLeft_Click);
            // 
            // AlignRight
            // 
            this.AlignRight.AutoSize = false;
            this.AlignRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AlignRight.Image = ((System.Drawing.Image)(resources.GetObject("AlignRight.Image")));
            this.AlignRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AlignRight.Name = "AlignRight";
            this.AlignRight.Size = new System.Drawing.Size(23, 20);
            this.AlignRight.Click += new System.EventHandler(this.AlignRight_Click);
            // 
            // ColorT
            // 
            this.ColorT.AutoSize = false;
            this.ColorT.ButtonDisplayStyle = OfficePickers.ColorPicker.ToolStripColorPickerDisplayType.UnderLineOnly;
            this.ColorT.Color = System.Drawing.Color.Black;
            this.ColorT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.ColorT.Image = ((System.Drawing.Image)(resources.GetObject("ColorT.Image")));
            this.ColorT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ColorT.Name = "ColorT";
            this.ColorT.Size = new System.Drawing.Size(30, 23);
            this.ColorT.ToolTipText = "";
            // 
            // ColorB
            // 
            this.ColorB.AutoSize = false;
            this.ColorB.ButtonDisplayStyle = OfficePickers.ColorPicker.ToolStripColorPickerDisplayType.UnderLineOnly;
            this.ColorB.Color = System.Drawing.Color.Black;
            this.ColorB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ColorB.Enabled = false;
            this.ColorB.Image = ((System.Drawing.Image)(resources.GetObject("ColorB.Image")));
            this.ColorB.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ColorB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ColorB.Name = "ColorB";
            this.ColorB.Size = new System.Drawing.Size(30, 23);
            this.ColorB.ToolTipText = "";
            // 
            // BarraNumEspac
            // 
            this.BarraNumEspac.Dock = System.Windows.Forms.DockStyle.None;
            this.BarraNumEspac.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarraNumEspac.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SpacingLess,
            this.SpacingMore});
            this.BarraNumEspac.Location = new System.Drawing.Point(1, 19);
            this.BarraNumEspac.Name = "BarraNumEspac";
            this.BarraNumEspac.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.BarraNumEspac.Size = new System.Drawing.Size(49, 25);
            this.BarraNumEspac.TabIndex = 29;
            this.BarraNumEspac.Text = "toolStrip2";
            // 
            // SpacingLess
            // 
            this.SpacingLess.AutoSize = false;
            this.SpacingLess.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SpacingLess.Image = ((System.Drawing.Image)(resources.GetObject("SpacingLess.Image")));
            this.SpacingLess.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SpacingLess.Name = "SpacingLess";
            this.SpacingLess.Size = new System.Drawing.Size(23, 20);
            this.SpacingLess.Click += new System.EventHandler(this.SpacingLess_Click);
            // 
            // SpacingMore
            // 
            this.SpacingMore.AutoSize = false;
            this.SpacingMore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SpacingMore.Image = ((System.Drawing.Image)(resources.GetObject("SpacingMore.Image")));
            this.SpacingMore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SpacingMore.Name = "SpacingMore";
            this.SpacingMore.Size = new System.Drawing.Size(23, 20);
            this.SpacingMore.Click += new System.EventHandler(this.SpacingMore_Click);
            // 
            // BarraNumSize
            // 
            this.BarraNumSize.Dock = System.Windows.Forms.DockStyle.None;
            this.BarraNumSize.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarraNumSize.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SizeLess,
            this.SizeMore});
            this.BarraNumSize.Location = new System.Drawing.Point(1, -1);
            this.BarraNumSize.Name = "BarraNumSize";
            this.BarraNumSize.Padding = new System.Windows.Forms.Padding(0);
            this.BarraNumSize.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.BarraNumSize.Size = new System.Drawing.Size(48, 25);
            this.BarraNumSize.TabIndex = 30;
            this.BarraNumSize.Text = "toolStrip2";
            // 
            // SizeLess
            // 
            this.SizeLess.AutoSize = false;
            this.SizeLess.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SizeLess.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SizeLess.Image = ((System.Drawing.Image)(resources.GetObject("SizeLess.Image")));
            this.SizeLess.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SizeLess.Margin = new System.Windows.Forms.Padding(0);
            this.SizeLess.Name = "SizeLess";
            this.SizeLess.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.SizeLess.Size = new System.Drawing.Size(23, 20);
            this.SizeLess.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.SizeLess.Click += new System.EventHandler(this.SizeLess_Click);
            // 
            // SizeMore
            // 
            this.SizeMore.AutoSize = false;
            this.SizeMore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SizeMore.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SizeMore.Image = ((System.Drawing.Image)(resources.GetObject("SizeMore.Image")));
            this.SizeMore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SizeMore.Margin = new System.Windows.Forms.Padding(0);
            this.SizeMore.Name = "SizeMore";
            this.SizeMore.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.SizeMore.Size = new System.Drawing.Size(23, 20);
            this.SizeMore.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.SizeMore.Click += new System.EventHandler(this.SizeMore_Click);
            // 
            // Formatacao
            // 
            this.Formatacao.Controls.Add(this.BarraNumAlign);
            this.Formatacao.Controls.Add(this.BarraNumEspac);
            this.Formatacao.Controls.Add(this.BarraNumSize);
            this.Formatacao.Location = new System.Drawing.Point(4, 31);
            this.Formatacao.Name = "Formatacao";
            this.Formatacao.Size = new System.Drawing.Size(47, 67);
            this.Formatacao.TabIndex = 32;
            // 
            // CampoNumerico
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.Txt);
            this.Controls.Add(this.Formatacao);
            this.Name = "CampoNumerico";
            this.Size = new System.Drawing.Size(57, 101);
            this.EnabledChanged += new System.EventHandler(this.CampoNumerico_EnabledChanged);
            this.Controls.SetChildIndex(this.Formatacao, 0);
            this.Controls.SetChildIndex(this.Txt, 0);
            this.BarraNumAlign.ResumeLayout(false);
            this.BarraNumAlign.PerformLayout();
            this.BarraNumEspac.ResumeLayout(false);
            this.BarraNumEspac.PerformLayout();
            this.BarraNumSize.ResumeLayout(false);
            this.BarraNumSize.PerformLayout();
            this.Formatacao.ResumeLayout(false);
            this.Formatacao.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
