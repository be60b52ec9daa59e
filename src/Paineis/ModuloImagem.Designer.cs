namespace SELTEZA.Paineis
{
    partial class ModuloImagem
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuloImagem));
            this.saveAs = new System.Windows.Forms.Button();
            this.Delete = new System.Windows.Forms.Button();
            this.pic = new System.Windows.Forms.PictureBox();
            this.editImage = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.Description = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pic)).BeginInit();
            this.SuspendLayout();
            // 
            // saveAs
            // 
            this.saveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveAs.Image = global::SELTEZA.Paineis.Properties.Resources.saveAs;
            this.saveAs.Location = new System.Drawing.Point(509, 4);
            this.saveAs.Name = "saveAs";
            this.saveAs.Size = new System.Drawing.Size(33, 33);
            this.saveAs.TabIndex = 3;
            this.saveAs.UseVisualStyleBackColor = true;
            this.saveAs.Click += new System.EventHandler(this.saveAs_Click);
            // 
            // Delete
            // 
            this.Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Delete.Image = global::SELTEZA.Paineis.Properties.Resources.Delete;
            this.Delete.Location = new System.Drawing.Point(546, 4);
            this.Delete.Name = "Delete";
            this.Delete.Size = new System.Drawing.Size(33, 33);
            this.Delete.TabIndex = 2;
            this.Delete.UseVisualStyleBackColor = true;
            this.Delete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // pic
            // 
            this.pic.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pic.Location = new System.Drawing.Point(3, 3);
            this.pic.Name = "pic";
            this.pic.Size = new System.Drawing.Size(114, 87);
            this.pic.TabIndex = 0;
            this.pic.TabStop = false;
            // 
            // editImage
            // 
            this.editImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.editImage.Image = ((System.Drawing.Image)(resources.GetObject("editImage.Image")));
            this.editImage.Location = new System.Drawing.Point(472, 4);
            this.editImage.Name = "editImage";
            this.editImage.Size = new System.Drawing.Size(33, 33);
            this.editImage.TabIndex = 4;
            this.editImage.UseVisualStyleBackColor = true;
            this.editImage.Click += new System.EventHandler(this.editImage_Click);
            // 
            // label3
            // 
            this.label3.Image = global::SELTEZA.Paineis.Properties.Resources.width;
            this.label3.Location = new System.Drawing.Point(135, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(16, 16);
            this.label3.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.Image = global::SELTEZA.Paineis.Properties.Resources.height;
            this.label1.Location = new System.Drawing.Point(135, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 16);
            this.label1.TabIndex = 15;
            // 
            // lblHeight
            // 
            this.lblHeight.Location = new System.Drawing.Point(157, 47);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(64, 21);
            this.lblHeight.TabIndex = 17;
            // 
            // lblWidth
            // 
            this.lblWidth.Location = new System.Drawing.Point(157, 68);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(64, 21);
            this.lblWidth.TabIndex = 18;
            // 
            // Description
            // 
            this.Description.Location = new System.Drawing.Point(139, 8);
            this.Description.Name = "Description";
            this.Description.Size = new System.Drawing.Size(200, 29);
            this.Description.TabIndex = 19;
            this.Description.Leave += new System.EventHandler(this.Description_Leave);
            // 
            // ModuloImagem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.Description);
            this.Controls.Add(this.lblWidth);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.editImage);
            this.Controls.Add(this.saveAs);
            this.Controls.Add(this.Delete);
            this.Controls.Add(this.pic);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial Unicode MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ModuloImagem";
            this.Size = new System.Drawing.Size(583, 94);
            this.MouseLeave += new System.EventHandler(this.ModuloImagem_MouseLeave);
            this.MouseEnter += new System.EventHandler(this.ModuloImagem_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this.pic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pic;
        private System.Windows.Forms.Button Delete;
        private System.Windows.Forms.Button saveAs;
        private System.Windows.Forms.Button editImage;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.TextBox Description;
    }
}
