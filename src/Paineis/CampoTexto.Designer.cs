using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using SELTEZA.Paineis.Properties;

namespace SELTEZA.Paineis
{
    public class CampoTexto : UI.CampoBase
    {
        public int Idx = 0;

        private System.ComponentModel.IContainer components;
        private ToolStrip Formatacao;
        private ToolStripButton SizeLess;
        private ToolStripButton SizeMore;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton SpacingLess;
        private ToolStripButton SpacingMore;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton AlignLeft;
        private ToolStripButton AlignCenter;
        private ToolStripButton AlignRight;
        private ToolStripButton Direction;
        private ToolStripButton Rotate;
        private SELTEZA.Controls.ExRichTextBox Txt;


        private bool _auto = true;      // Quando AUTO as opções de providenciar texto maior/menor espaçado ficam sem efeito

        public CampoTexto()
        {
            DisableTextChangedEvent = true;         // Para o texto não ser considerado como editado logo á partida (Dá problemas ao gravar)
            Txt = base.Txt;
            InitializeComponent();
            RequestActualizarEstado += new EventHandler(CampoTexto_ActualizarEstado);
            this.Txt.ContextMenu = noMenu;
            this.Txt.Font = DefaultTextFont;
            DisableTextChangedEvent = false;
        }

        void CampoTexto_ActualizarEstado(object sender, EventArgs e)
        {
            ActualizarEstado();
        }

        public void ActualizarEstado(bool auto)
        {
            this._auto = auto;
            ActualizarEstado();
        }



        // Quando Auto os botões de precisar de um texto com espaçamento variável ou tamanho maior/menor são inibidos
        public void ActualizarEstado()
        {
            // Mensagem não mostrada
            if (_msg == null)
            {
                this.Enabled = false;
                LimpaEscolhas();
            }
            else
            {
                // Mensagem vazia
                if (_msg.isEmpty)
                {
                    Formatacao.Enabled = false;
                    LimpaEscolhas();
                }
                else // Mensagem com conteúdo
                {
                    Formatacao.Enabled = !_auto;
                    AlignLeft.CheckState = (!_msg.Scroll && _msg.Align == ContentAlignment.MiddleLeft) ? CheckState.Checked : CheckState.Unchecked;
                    AlignCenter.CheckState = (!_msg.Scroll && _msg.Align == ContentAlignment.MiddleCenter) ? CheckState.Checked : CheckState.Unchecked;

                    AlignRight.CheckState = (!_msg.Scroll && _msg.Align == ContentAlignment.MiddleRight) ? CheckState.Checked : CheckState.Unchecked;

                    Rotate.CheckState = _msg.Scroll ? CheckState.Checked : CheckState.Unchecked;
                    Rotate.Text = _msg.RTL ? ">>" : "<<";

                    RightToLeft rtl = _msg.RTL ? RightToLeft.Yes : RightToLeft.No;

                    if (Txt.RightToLeft != rtl)
                    {
                        DisableTextChangedEvent = true;
                        int pos = Txt.SelectionStart;

                        string rtf = Txt.Rtf;
                        Txt.RightToLeft = rtl;
                        Txt.Rtf = rtf;

                        DisableTextChangedEvent = false;
                        Txt.SelectionStart = pos;

                    }

                    Rotate.Enabled = _msg.allowScroll;

                    if (!_auto)
                    {
                        SizeMore.Enabled = _msg.tryBiggerSize(false);
                        SizeLess.Enabled = _msg.trySmallerSize(false);
                        SpacingMore.Enabled = _msg.tryMoreSpacing(false);
                        SpacingLess.Enabled = _msg.tryLessSpacing(false);
                    }
                }
            }
        }

        private void LinhaUI_EnabledChanged(object sender, EventArgs e)
        {
            if (!Enabled)
            {
                LimpaEscolhas();
            }
        }

        private void LimpaEscolhas()
        {
            AlignLeft.CheckState = AlignCenter.CheckState = AlignRight.CheckState = Rotate.CheckState = CheckState.Unchecked;
            Rotate.Text = "<<";
            // Clearing the box's direction leaves the message's own direction as it is.
            Txt.RightToLeftChanged -= Txt_RightToLeftChanged;
            Txt.RightToLeft = RightToLeft.No;
            Txt.RightToLeftChanged += Txt_RightToLeftChanged;
            Direction.Image = Properties.Resources.LTR;
        }

        internal void Txt_RightToLeftChanged(object sender, EventArgs e)
        {
            // actualiza o rightToLeft na messagem
            _msg.RTL = Txt.RightToLeft == RightToLeft.Yes;

            // altera a imagem no botão
            if (Txt.RightToLeft == RightToLeft.Yes)
            {
                Direction.Image = Properties.Resources.RTL;
            }
            else
            {
                Direction.Image = Properties.Resources.LTR;
            }
            
            NotifyChange();
        }



























        #region Code/Decode Button Events

        private void SizeLess_Click(object sender, EventArgs e)
        {
            base.SizeLess_Click(sender, e);
        }

        private void SizeMore_Click(object sender, EventArgs e)
        {
            base.SizeMore_Click(sender, e);
        }

        private void AlignLeft_Click(object sender, EventArgs e)
        {
            base.AlignLeft_Click(sender, e);
        }

        private void AlignCenter_Click(object sender, EventArgs e)
        {
            base.AlignCenter_Click(sender, e);
        }

        private void AlignRight_Click(object sender, EventArgs e)
        {
            base.AlignRight_Click(sender, e);
        }

        private void Direction_Click(object sender, EventArgs e)
        {
            base.Direction_Click(sender, e);
        }

        private void Rotate_Click(object sender, EventArgs e)
        {
            base.Rotate_Click(sender, e);
        }

        private void SpacingLess_Click(object sender, EventArgs e)
        {
            base.SpacingLess_Click(sender, e);
        }

        private void SpacingMore_Click(object sender, EventArgs e)
        {
            base.SpacingMore_Click(sender, e);
        }
        #endregion


        private void Txt_TextChanged(object sender, EventArgs e)
        {
            base.Txt_TextChanged(sender, e);
        }


        private void Txt_KeyDown(object sender, KeyEventArgs e)
        {
            base.Txt_KeyDown(sender, e);
        }

        private void Txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            base.Txt_KeyPress(sender, e);
        }

        private void Txt_DoubleClick(object sender, EventArgs e)
        {
            base.Txt_DoubleClick(sender, e);
        }

        private void Txt_Click(object sender, EventArgs e)
        {
            base.Txt_Click(sender, e);
        }

        private void Txt_Enter(object sender, EventArgs e)
        {
            base.Txt_Enter(sender, e);
        }

        private void Txt_Leave(object sender, EventArgs e)
        {
            base.Txt_Leave(sender, e);
        }

        private void Txt_KeyUp(object sender, KeyEventArgs e)
        {
            base.Txt_KeyUp(sender, e);
        }

        private void Txt_SelectionChanged(object sender, EventArgs e)
        {
            base.Txt_SelectionChanged(sender, e);
        }














        #region Dispose code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        #region Component Designer generated code
/// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CampoTexto));
            this.Formatacao = new System.Windows.Forms.ToolStrip();
            this.SizeLess = new System.Windows.Forms.ToolStripButton();
            this.SizeMore = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.SpacingLess = new System.Windows.Forms.ToolStripButton();
            this.SpacingMore = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.AlignLeft = new System.Windows.Forms.ToolStripButton();
            this.AlignCenter = new System.Windows.Forms.ToolStripButton();
            this.AlignRight = new System.Windows.Forms.ToolStripButton();
            this.Rotate = new System.Windows.Forms.ToolStripButton();
            this.Direction = new System.Windows.Forms.ToolStripButton();
            this.Formatacao.SuspendLayout();
            this.SuspendLayout();
            // 
            // Txt
            // 
            this.Txt.BackColor = System.Drawing.Color.Black;
            this.Txt.ForeColor = System.Drawing.Color.White;
            this.Txt.Multiline = false;
            this.Txt.Size = new System.Drawing.Size(320, 29);
            this.Txt.TabIndex = 35;
            this.Txt.SelectionChanged += new System.EventHandler(this.Txt_SelectionChanged);
            this.Txt.Click += new System.EventHandler(this.Txt_Click);
            this.Txt.RightToLeftChanged += new System.EventHandler(this.Txt_RightToLeftChanged);
            this.Txt.TextChanged += new System.EventHandler(this.Txt_TextChanged);
            this.Txt.DoubleClick += new System.EventHandler(this.Txt_DoubleClick);
            this.Txt.Enter += new System.EventHandler(this.Txt_Enter);
            this.Txt.KeyDown += new KeyEventHandler(this.Txt_KeyDown);
            this.Txt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Txt_KeyUp);
            this.Txt.Leave += new System.EventHandler(this.Txt_Leave);
          
            // 
            // Formatacao
            // 
            this.Formatacao.AutoSize = false;
            this.Formatacao.CanOverflow = false;
            this.Formatacao.Dock = System.Windows.Forms.DockStyle.None;
            this.Formatacao.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Formatacao.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SizeLess,
            this.SizeMore,
            this.toolStripSeparator6,
            this.SpacingLess,
            this.SpacingMore,
            this.toolStripSeparator7,
            this.AlignLeft,
            this.AlignCenter,
            this.AlignRight,
            this.Rotate,
            this.Direction});
            this.Formatacao.Location = new System.Drawing.Point(323, 2);
            this.Formatacao.Name = "Formatacao";
            this.Formatacao.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.Formatacao.Size = new System.Drawing.Size(227, 28);
            this.Formatacao.TabIndex = 34;
            this.Formatacao.Text = "toolStrip5";
            // 
            // SizeLess
            // 
            this.SizeLess.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SizeLess.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SizeLess.Image = ((System.Drawing.Image)(resources.GetObject("SizeLess.Image")));
            this.SizeLess.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SizeLess.Name = "SizeLess";
            this.SizeLess.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.SizeLess.Size = new System.Drawing.Size(23, 25);
            this.SizeLess.TextAlign = ContentAlignment.BottomLeft;
            this.SizeLess.Click += new System.EventHandler(this.SizeLess_Click);
            // 
            // SizeMore
            // 
            this.SizeMore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SizeMore.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SizeMore.Image = ((System.Drawing.Image)(resources.GetObject("SizeMore.Image")));
            this.SizeMore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SizeMore.Name = "SizeMore";
            this.SizeMore.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.SizeMore.Size = new System.Drawing.Size(23, 25);
            this.SizeMore.TextAlign = ContentAlignment.BottomLeft;
            this.SizeMore.Click += new System.EventHandler(this.SizeMore_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 28);
            // 
            // SpacingLess
            // 
            this.SpacingLess.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SpacingLess.Image = global::SELTEZA.Paineis.Properties.Resources.espac_menos;
            this.SpacingLess.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SpacingLess.Name = "SpacingLess";
            this.SpacingLess.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.SpacingLess.Size = new System.Drawing.Size(23, 25);
            this.SpacingLess.Click += new System.EventHandler(this.SpacingLess_Click);
            // 
            // SpacingMore
            // 
            this.SpacingMore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SpacingMore.Image = global::SELTEZA.Paineis.Properties.Resources.espac_mais;
            this.SpacingMore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SpacingMore.Name = "SpacingMore";
            this.SpacingMore.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.SpacingMore.Size = new System.Drawing.Size(23, 25);
            this.SpacingMore.Click += new System.EventHandler(this.SpacingMore_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 28);
            // 
            // AlignLeft
            // 
            this.AlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AlignLeft.Image = ((System.Drawing.Image)(resources.GetObject("AlignLeft.Image")));
            this.AlignLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AlignLeft.Name = "AlignLeft";
            this.AlignLeft.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.AlignLeft.Size = new System.Drawing.Size(23, 25);
            this.AlignLeft.Click += new System.EventHandler(this.AlignLeft_Click);
            // 
            // AlignCenter
            // 
            this.AlignCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AlignCenter.Image = ((System.Drawing.Image)(resources.GetObject("AlignCenter.Image")));
            this.AlignCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AlignCenter.Name = "AlignCenter";
            this.AlignCenter.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.AlignCenter.Size = new System.Drawing.Size(23, 25);
            this.AlignCenter.Click += new System.EventHandler(this.AlignCenter_Click);
            // 
            // AlignRight
            // 
            this.AlignRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AlignRight.Image = ((System.Drawing.Image)(resources.GetObject("AlignRight.Image")));
            this.AlignRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AlignRight.Name = "AlignRight";
            this.AlignRight.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.AlignRight.Size = new System.Drawing.Size(23, 25);
            this.AlignRight.Click += new System.EventHandler(this.AlignRight_Click);
            // 
            // Rotate
            // 
            this.Rotate.AutoToolTip = false;
            this.Rotate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Rotate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Rotate.Image = ((System.Drawing.Image)(resources.GetObject("Rotate.Image")));
            this.Rotate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Rotate.Name = "Rotate";
            this.Rotate.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.Rotate.Size = new System.Drawing.Size(23, 25);
            this.Rotate.Text = "<<";
            this.Rotate.Click += new System.EventHandler(this.Rotate_Click);
            // 
            // Direction
            // 
            this.Direction.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Direction.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Direction.Image = ((System.Drawing.Image)(resources.GetObject("Direction.Image")));
            this.Direction.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Direction.Name = "Direction";
            this.Direction.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.Direction.Size = new System.Drawing.Size(23, 25);
            this.Direction.Click += new System.EventHandler(this.Direction_Click);
            // 
            // CampoTexto
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.Txt);
            this.Controls.Add(this.Formatacao);
            this.Name = "CampoTexto";
            this.Size = new System.Drawing.Size(550, 29);
            this.EnabledChanged += new System.EventHandler(this.LinhaUI_EnabledChanged);
            this.Controls.SetChildIndex(this.Formatacao, 0);
            this.Controls.SetChildIndex(this.Txt, 0);
            this.Formatacao.ResumeLayout(false);
            this.Formatacao.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
