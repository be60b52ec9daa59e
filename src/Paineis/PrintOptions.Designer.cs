namespace SELTEZA.Paineis
{
    partial class PrintOptions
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

        private void InitializeComponent()
        {
            this.Print = new System.Windows.Forms.Button();
            this.rbSimpleList = new System.Windows.Forms.RadioButton();
            this.rbFullList = new System.Windows.Forms.RadioButton();
            this.rbFullListBitmaps = new System.Windows.Forms.RadioButton();
            this.Preview = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Print
            // 
            this.Print.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Print.Location = new System.Drawing.Point(58, 141);
            this.Print.Name = "Print";
            this.Print.Size = new System.Drawing.Size(90, 23);
            this.Print.TabIndex = 3;
            this.Print.Text = "Imprimir";
            this.Print.UseVisualStyleBackColor = true;
            this.Print.Click += new System.EventHandler(this.Print_Click);
            // 
            // rbSimpleList
            // 
            this.rbSimpleList.AutoSize = true;
            this.rbSimpleList.Checked = true;
            this.rbSimpleList.Location = new System.Drawing.Point(23, 29);
            this.rbSimpleList.Name = "rbSimpleList";
            this.rbSimpleList.Size = new System.Drawing.Size(104, 17);
            this.rbSimpleList.TabIndex = 0;
            this.rbSimpleList.TabStop = true;
            this.rbSimpleList.Text = "Lista de destinos";
            this.rbSimpleList.UseVisualStyleBackColor = true;
            this.rbSimpleList.Click += new System.EventHandler(this.rbSimpleList_Click);
            // 
            // rbFullList
            // 
            this.rbFullList.AutoSize = true;
            this.rbFullList.Location = new System.Drawing.Point(23, 62);
            this.rbFullList.Name = "rbFullList";
            this.rbFullList.Size = new System.Drawing.Size(201, 17);
            this.rbFullList.TabIndex = 1;
            this.rbFullList.Text = "Lista de destinos com todos os textos";
            this.rbFullList.UseVisualStyleBackColor = true;
            this.rbFullList.Click += new System.EventHandler(this.rbFullList_Click);
            // 
            // rbFullListBitmaps
            // 
            this.rbFullListBitmaps.AutoSize = true;
            this.rbFullListBitmaps.Location = new System.Drawing.Point(23, 95);
            this.rbFullListBitmaps.Name = "rbFullListBitmaps";
            this.rbFullListBitmaps.Size = new System.Drawing.Size(267, 17);
            this.rbFullListBitmaps.TabIndex = 4;
            this.rbFullListBitmaps.Text = "Lista de destinos com todos os textos e indicadores";
            this.rbFullListBitmaps.UseVisualStyleBackColor = true;
            this.rbFullListBitmaps.Click += new System.EventHandler(this.rbFullListBitmaps_Click);
            // 
            // Preview
            // 
            this.Preview.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Preview.Location = new System.Drawing.Point(154, 141);
            this.Preview.Name = "Preview";
            this.Preview.Size = new System.Drawing.Size(90, 23);
            this.Preview.TabIndex = 5;
            this.Preview.Text = "Pré-visualizar";
            this.Preview.UseVisualStyleBackColor = true;
            this.Preview.Click += new System.EventHandler(this.Preview_Click);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(250, 141);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(90, 23);
            this.Cancel.TabIndex = 6;
            this.Cancel.Text = "Cancelar";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // PrintOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 176);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Preview);
            this.Controls.Add(this.rbFullListBitmaps);
            this.Controls.Add(this.Print);
            this.Controls.Add(this.rbFullList);
            this.Controls.Add(this.rbSimpleList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "PrintOptions";
            this.Text = "PrintOptions";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button Print;
        private System.Windows.Forms.RadioButton rbSimpleList;
        private System.Windows.Forms.RadioButton rbFullList;
        private System.Windows.Forms.RadioButton rbFullListBitmaps;
        private System.Windows.Forms.Button Preview;
        private System.Windows.Forms.Button Cancel;
    }
}
