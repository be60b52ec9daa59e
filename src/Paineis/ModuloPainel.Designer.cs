namespace SELTEZA.Paineis
{
    partial class ModuloPainel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuloPainel));
            SELTEZA.Paineis.ConfigPainel configPainel1 = new SELTEZA.Paineis.ConfigPainel();
            this.Main = new System.Windows.Forms.GroupBox();
            this.BarraManualAuto = new System.Windows.Forms.ToolStrip();
            this.ManualAuto = new System.Windows.Forms.ToolStripButton();
            this.Barra = new System.Windows.Forms.ToolStrip();
            this.ColorT = new OfficePickers.ColorPicker.ToolStripColorPicker();
            this.ColorB = new OfficePickers.ColorPicker.ToolStripColorPicker();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.AddPage = new System.Windows.Forms.ToolStripButton();
            this.DeletePage = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.PageLess = new System.Windows.Forms.ToolStripButton();
            this.CurrentPage = new System.Windows.Forms.ToolStripLabel();
            this.PageMore = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripInsertImage = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripLabel9 = new System.Windows.Forms.ToolStripLabel();
            this.RelogiotoolStrip = new System.Windows.Forms.ToolStripLabel();
            this.Duration = new UpDownToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel6 = new System.Windows.Forms.ToolStripLabel();
            this.OffsetCenter = new System.Windows.Forms.ToolStripButton();
            this.OffsetLeft = new System.Windows.Forms.ToolStripButton();
            this.OffsetRight = new System.Windows.Forms.ToolStripButton();
            this.OffsetUp = new System.Windows.Forms.ToolStripButton();
            this.OffsetDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel7 = new System.Windows.Forms.ToolStripLabel();
            this.velocidadeToolStrip = new System.Windows.Forms.ToolStripLabel();
            this.Speed = new UpDownToolStrip();
            this.toolStripLabel8 = new System.Windows.Forms.ToolStripLabel();
            this.groupBoxPaineis = new System.Windows.Forms.GroupBox();
            this.painel = new Painel();
            this.groupMsgs = new System.Windows.Forms.GroupBox();
            this.linha3 = new CampoTexto();
            this.linha2 = new CampoTexto();
            this.linha1 = new CampoTexto();
            this.groupNum = new System.Windows.Forms.GroupBox();
            this.campoNumerico = new CampoNumerico();
            this.Main.SuspendLayout();
            this.BarraManualAuto.SuspendLayout();
            this.Barra.SuspendLayout();
            this.groupBoxPaineis.SuspendLayout();
            this.groupMsgs.SuspendLayout();
            this.groupNum.SuspendLayout();
            this.SuspendLayout();
            // 
            // Main
            // 
            this.Main.AutoSize = true;
            this.Main.Controls.Add(this.BarraManualAuto);
            this.Main.Controls.Add(this.Barra);
            this.Main.Controls.Add(this.groupBoxPaineis);
            this.Main.Controls.Add(this.groupMsgs);
            this.Main.Controls.Add(this.groupNum);
            this.Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Main.Location = new System.Drawing.Point(0, 0);
            this.Main.MaximumSize = new System.Drawing.Size(1500, 159);
            this.Main.MinimumSize = new System.Drawing.Size(970, 159);
            this.Main.Name = "Main";
            this.Main.Size = new System.Drawing.Size(970, 159);
            this.Main.TabIndex = 0;
            this.Main.TabStop = false;
            this.Main.Text = "Indicador 1 - 20x160";
            // 
            // BarraManualAuto
            // 
            this.BarraManualAuto.AutoSize = false;
            this.BarraManualAuto.CanOverflow = false;
            this.BarraManualAuto.Dock = System.Windows.Forms.DockStyle.None;
            this.BarraManualAuto.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarraManualAuto.ImageScalingSize = new System.Drawing.Size(34, 30);
            this.BarraManualAuto.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ManualAuto});
            this.BarraManualAuto.Location = new System.Drawing.Point(358, 14);
            this.BarraManualAuto.Name = "BarraManualAuto";
            this.BarraManualAuto.Padding = new System.Windows.Forms.Padding(0);
            this.BarraManualAuto.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.BarraManualAuto.Size = new System.Drawing.Size(39, 34);
            this.BarraManualAuto.TabIndex = 35;
            this.BarraManualAuto.Text = "toolStrip7";
            // 
            // ManualAuto
            // 
            this.ManualAuto.AutoSize = false;
            this.ManualAuto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ManualAuto.Image = ((System.Drawing.Image)(resources.GetObject("ManualAuto.Image")));
            this.ManualAuto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ManualAuto.Margin = new System.Windows.Forms.Padding(0);
            this.ManualAuto.Name = "ManualAuto";
            this.ManualAuto.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.ManualAuto.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.ManualAuto.Size = new System.Drawing.Size(34, 30);
            this.ManualAuto.Click += new System.EventHandler(this.ManualAuto_Click);
            // 
            // Barra
            // 
            this.Barra.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Barra.AutoSize = false;
            this.Barra.Dock = System.Windows.Forms.DockStyle.None;
            this.Barra.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Barra.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ColorT,
            this.ColorB,
            this.toolStripLabel4,
            this.AddPage,
            this.DeletePage,
            this.toolStripLabel1,
            this.PageLess,
            this.CurrentPage,
            this.PageMore,
            this.toolStripLabel3,
            this.toolStripInsertImage,
            this.toolStripLabel9,
            this.RelogiotoolStrip,
            this.Duration,
            this.toolStripLabel2,
            this.toolStripLabel6,
            this.OffsetCenter,
            this.OffsetLeft,
            this.OffsetRight,
            this.OffsetUp,
            this.OffsetDown,
            this.toolStripLabel7,
            this.velocidadeToolStrip,
            this.Speed,
            this.toolStripLabel8});
            this.Barra.Location = new System.Drawing.Point(5, 22);
            this.Barra.Name = "Barra";
            this.Barra.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.Barra.Size = new System.Drawing.Size(956, 26);
            this.Barra.TabIndex = 25;
            this.Barra.Text = "1/1";
            // 
            // ColorT
            // 
            this.ColorT.AutoSize = false;
            this.ColorT.ButtonDisplayStyle = OfficePickers.ColorPicker.ToolStripColorPickerDisplayType.UnderLineAndImage;
            this.ColorT.Color = System.Drawing.Color.White;
            this.ColorT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.ColorT.Image = ((System.Drawing.Image)(resources.GetObject("ColorT.Image")));
            this.ColorT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ColorT.Name = "ColorT";
            this.ColorT.Size = new System.Drawing.Size(30, 23);
            this.ColorT.ToolTipText = "";
            this.ColorT.SelectedColorChanged += new System.EventHandler(this.ColorT_Changed);
            // 
            // ColorB
            // 
            this.ColorB.AutoSize = false;
            this.ColorB.ButtonDisplayStyle = OfficePickers.ColorPicker.ToolStripColorPickerDisplayType.UnderLineAndImage;
            this.ColorB.Color = System.Drawing.Color.Black;
            this.ColorB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ColorB.Image = ((System.Drawing.Image)(resources.GetObject("ColorB.Image")));
            this.ColorB.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ColorB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ColorB.Name = "ColorB";
            this.ColorB.Size = new System.Drawing.Size(30, 23);
            this.ColorB.ToolTipText = "";
            this.ColorB.SelectedColorChanged += new System.EventHandler(this.ColorB_SelectedColorChanged);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.AutoSize = false;
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(13, 23);
            // 
            // AddPage
            // 
            this.AddPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddPage.Image = ((System.Drawing.Image)(resources.GetObject("AddPage.Image")));
            this.AddPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddPage.Name = "AddPage";
            this.AddPage.Size = new System.Drawing.Size(23, 23);
            this.AddPage.Click += new System.EventHandler(this.AddPage_Click);
            // 
            // DeletePage
            // 
            this.DeletePage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeletePage.Image = ((System.Drawing.Image)(resources.GetObject("DeletePage.Image")));
            this.DeletePage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeletePage.Name = "DeletePage";
            this.DeletePage.Size = new System.Drawing.Size(23, 23);
            this.DeletePage.Click += new System.EventHandler(this.DeletePage_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.AutoSize = false;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(13, 23);
            // 
            // PageLess
            // 
            this.PageLess.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PageLess.Image = ((System.Drawing.Image)(resources.GetObject("PageLess.Image")));
            this.PageLess.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PageLess.Name = "PageLess";
            this.PageLess.Size = new System.Drawing.Size(23, 23);
            this.PageLess.Click += new System.EventHandler(this.PageLess_Click);
            // 
            // CurrentPage
            // 
            this.CurrentPage.AutoSize = false;
            this.CurrentPage.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.CurrentPage.Name = "CurrentPage";
            this.CurrentPage.Size = new System.Drawing.Size(31, 23);
            // 
            // PageMore
            // 
            this.PageMore.AutoSize = false;
            this.PageMore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PageMore.Image = ((System.Drawing.Image)(resources.GetObject("PageMore.Image")));
            this.PageMore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PageMore.Name = "PageMore";
            this.PageMore.Size = new System.Drawing.Size(23, 23);
            this.PageMore.Click += new System.EventHandler(this.PageMore_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.AutoSize = false;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(13, 23);
            // 
            // toolStripInsertImage
            // 
            this.toolStripInsertImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripInsertImage.Image = ((System.Drawing.Image)(resources.GetObject("toolStripInsertImage.Image")));
            this.toolStripInsertImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripInsertImage.Name = "toolStripInsertImage";
            this.toolStripInsertImage.Size = new System.Drawing.Size(29, 23);
            // 
            // toolStripLabel9
            // 
            this.toolStripLabel9.AutoSize = false;
            this.toolStripLabel9.Name = "toolStripLabel9";
            this.toolStripLabel9.Size = new System.Drawing.Size(45, 22);
            // 
            // RelogiotoolStrip
            // 
            this.RelogiotoolStrip.Image = ((System.Drawing.Image)(resources.GetObject("RelogiotoolStrip.Image")));
            this.RelogiotoolStrip.Name = "RelogiotoolStrip";
            this.RelogiotoolStrip.Size = new System.Drawing.Size(16, 23);
            // 
            // Duration
            // 
            this.Duration.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Duration.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.Duration.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Duration.Name = "Duration";
            this.Duration.Size = new System.Drawing.Size(41, 23);
            this.Duration.Text = "5";
            this.Duration.Leave += new System.EventHandler(this.Duration_Leave);
            this.Duration.Click += new System.EventHandler(this.Duration_Click);
            this.Duration.TextChanged += new System.EventHandler(this.Duration_TextChanged);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.AutoSize = false;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(45, 22);
            // 
            // toolStripLabel6
            // 
            this.toolStripLabel6.AutoSize = false;
            this.toolStripLabel6.Name = "toolStripLabel6";
            this.toolStripLabel6.Size = new System.Drawing.Size(72, 22);
            // 
            // OffsetCenter
            // 
            this.OffsetCenter.AutoSize = false;
            this.OffsetCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OffsetCenter.Image = global::SELTEZA.Paineis.Properties.Resources.center;
            this.OffsetCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OffsetCenter.Name = "OffsetCenter";
            this.OffsetCenter.Size = new System.Drawing.Size(23, 23);
            this.OffsetCenter.Click += new System.EventHandler(this.OffsetCenter_Click);
            // 
            // OffsetLeft
            // 
            this.OffsetLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OffsetLeft.Image = ((System.Drawing.Image)(resources.GetObject("OffsetLeft.Image")));
            this.OffsetLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OffsetLeft.Name = "OffsetLeft";
            this.OffsetLeft.Size = new System.Drawing.Size(23, 23);
            this.OffsetLeft.Click += new System.EventHandler(this.OffsetLeft_Click);
            // 
            // OffsetRight
            // 
            this.OffsetRight.AutoSize = false;
            this.OffsetRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OffsetRight.Image = ((System.Drawing.Image)(resources.GetObject("OffsetRight.Image")));
            this.OffsetRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OffsetRight.Name = "OffsetRight";
            this.OffsetRight.Size = new System.Drawing.Size(23, 23);
            this.OffsetRight.Click += new System.EventHandler(this.OffsetRight_Click);
            // 
            // OffsetUp
            // 
            this.OffsetUp.AutoSize = false;
            this.OffsetUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OffsetUp.Image = ((System.Drawing.Image)(resources.GetObject("OffsetUp.Image")));
            this.OffsetUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OffsetUp.Name = "OffsetUp";
            this.OffsetUp.Size = new System.Drawing.Size(23, 23);
            this.OffsetUp.Click += new System.EventHandler(this.OffsetUp_Click);
            // 
            // OffsetDown
            // 
            this.OffsetDown.AutoSize = false;
            this.OffsetDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OffsetDown.Image = ((System.Drawing.Image)(resources.GetObject("OffsetDown.Image")));
            this.OffsetDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OffsetDown.Name = "OffsetDown";
            this.OffsetDown.Size = new System.Drawing.Size(23, 23);
            this.OffsetDown.Click += new System.EventHandler(this.OffsetDown_Click);
            // 
            // toolStripLabel7
            // 
            this.toolStripLabel7.AutoSize = false;
            this.toolStripLabel7.Name = "toolStripLabel7";
            this.toolStripLabel7.Size = new System.Drawing.Size(45, 22);
            // 
            // velocidadeToolStrip
            // 
            this.velocidadeToolStrip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.velocidadeToolStrip.Image = global::SELTEZA.Paineis.Properties.Resources._50px_Simple_icon_speed_svg;
            this.velocidadeToolStrip.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.velocidadeToolStrip.Name = "velocidadeToolStrip";
            this.velocidadeToolStrip.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.velocidadeToolStrip.Size = new System.Drawing.Size(20, 23);
            // 
            // Speed
            // 
            this.Speed.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Speed.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.Speed.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Speed.Name = "Speed";
            this.Speed.Size = new System.Drawing.Size(35, 23);
            this.Speed.Text = "1";
            this.Speed.TextChanged += new System.EventHandler(this.Speed_TextChanged);
            // 
            // toolStripLabel8
            // 
            this.toolStripLabel8.AutoSize = false;
            this.toolStripLabel8.Name = "toolStripLabel8";
            this.toolStripLabel8.Size = new System.Drawing.Size(20, 22);
            // 
            // groupBoxPaineis
            // 
            this.groupBoxPaineis.AutoSize = true;
            this.groupBoxPaineis.Controls.Add(this.painel);
            this.groupBoxPaineis.Location = new System.Drawing.Point(629, 39);
            this.groupBoxPaineis.MaximumSize = new System.Drawing.Size(2048, 112);
            this.groupBoxPaineis.MinimumSize = new System.Drawing.Size(334, 112);
            this.groupBoxPaineis.Name = "groupBoxPaineis";
            this.groupBoxPaineis.Size = new System.Drawing.Size(334, 112);
            this.groupBoxPaineis.TabIndex = 34;
            this.groupBoxPaineis.TabStop = false;
            // 
            // painel
            // 
            this.painel.AutoSize = true;
            this.painel.BackColor = System.Drawing.Color.Black;
            this.painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.painel.Config = configPainel1;
            this.painel.DotSize = 4;
            this.painel.DotSpaceX = 4;
            this.painel.DotSpaceY = 4;
            this.painel.Location = new System.Drawing.Point(6, 37);
            this.painel.Name = "painel";
            this.painel.Pag = null;
            this.painel.Size = new System.Drawing.Size(322, 42);
            this.painel.TabIndex = 21;
            // 
            // groupMsgs
            // 
            this.groupMsgs.Controls.Add(this.linha3);
            this.groupMsgs.Controls.Add(this.linha2);
            this.groupMsgs.Controls.Add(this.linha1);
            this.groupMsgs.Location = new System.Drawing.Point(68, 39);
            this.groupMsgs.Name = "groupMsgs";
            this.groupMsgs.Size = new System.Drawing.Size(555, 112);
            this.groupMsgs.TabIndex = 33;
            this.groupMsgs.TabStop = false;
            // 
            // linha3
            // 
            this.linha3.AutoSize = true;
            this.linha3.Enabled = false;
            this.linha3.Location = new System.Drawing.Point(4, 77);
            this.linha3.Msg = null;
            this.linha3.Name = "linha3";
            this.linha3.Size = new System.Drawing.Size(550, 32);
            this.linha3.TabIndex = 2;
            // 
            // linha2
            // 
            this.linha2.AutoSize = true;
            this.linha2.Enabled = false;
            this.linha2.Location = new System.Drawing.Point(4, 47);
            this.linha2.Msg = null;
            this.linha2.Name = "linha2";
            this.linha2.Size = new System.Drawing.Size(550, 32);
            this.linha2.TabIndex = 1;
            // 
            // linha1
            // 
            this.linha1.AutoSize = true;
            this.linha1.Enabled = false;
            this.linha1.Location = new System.Drawing.Point(4, 17);
            this.linha1.Msg = null;
            this.linha1.Name = "linha1";
            this.linha1.Size = new System.Drawing.Size(550, 32);
            this.linha1.TabIndex = 0;
            // 
            // groupNum
            // 
            this.groupNum.Controls.Add(this.campoNumerico);
            this.groupNum.Location = new System.Drawing.Point(5, 39);
            this.groupNum.Name = "groupNum";
            this.groupNum.Size = new System.Drawing.Size(59, 112);
            this.groupNum.TabIndex = 29;
            this.groupNum.TabStop = false;
            // 
            // campoNumerico
            // 
            this.campoNumerico.Enabled = false;
            this.campoNumerico.Location = new System.Drawing.Point(1, 15);
            this.campoNumerico.Msg = null;
            this.campoNumerico.Name = "campoNumerico";
            this.campoNumerico.Size = new System.Drawing.Size(56, 92);
            this.campoNumerico.TabIndex = 0;
            // 
            // ModuloPainel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.Main);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ModuloPainel";
            this.Size = new System.Drawing.Size(970, 159);
            this.Main.ResumeLayout(false);
            this.Main.PerformLayout();
            this.BarraManualAuto.ResumeLayout(false);
            this.BarraManualAuto.PerformLayout();
            this.Barra.ResumeLayout(false);
            this.Barra.PerformLayout();
            this.groupBoxPaineis.ResumeLayout(false);
            this.groupBoxPaineis.PerformLayout();
            this.groupMsgs.ResumeLayout(false);
            this.groupMsgs.PerformLayout();
            this.groupNum.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox Main;
        private System.Windows.Forms.GroupBox groupNum;
        private System.Windows.Forms.ToolStrip Barra;
        private System.Windows.Forms.ToolStripButton AddPage;
        private System.Windows.Forms.ToolStripButton DeletePage;
        private System.Windows.Forms.ToolStripButton PageLess;
        private System.Windows.Forms.ToolStripLabel CurrentPage;
        private System.Windows.Forms.ToolStripButton PageMore;
        private Painel painel;
        private System.Windows.Forms.ToolStripLabel RelogiotoolStrip;
        private System.Windows.Forms.ToolStripLabel toolStripLabel6;
        private System.Windows.Forms.ToolStripLabel toolStripLabel7;
        private System.Windows.Forms.GroupBox groupMsgs;
        private System.Windows.Forms.GroupBox groupBoxPaineis;
        private System.Windows.Forms.ToolStripLabel toolStripLabel8;
        private OfficePickers.ColorPicker.ToolStripColorPicker ColorT;
        private OfficePickers.ColorPicker.ToolStripColorPicker ColorB;
        private System.Windows.Forms.ToolStrip BarraManualAuto;
        private System.Windows.Forms.ToolStripButton ManualAuto;
        private CampoTexto linha3;
        private CampoTexto linha2;
        private CampoTexto linha1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private CampoNumerico campoNumerico;
        private System.Windows.Forms.ToolStripButton OffsetLeft;
        private System.Windows.Forms.ToolStripButton OffsetDown;
        private System.Windows.Forms.ToolStripButton OffsetRight;
        private System.Windows.Forms.ToolStripButton OffsetUp;
        private System.Windows.Forms.ToolStripButton OffsetCenter;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private UpDownToolStrip Speed;
        private System.Windows.Forms.ToolStripLabel velocidadeToolStrip;
        private System.Windows.Forms.ToolStripDropDownButton toolStripInsertImage;
        private UpDownToolStrip Duration;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel9;
    }
}
