/*
 * The OK, Copy and Cancel buttons close the dialog with OK, Yes or Cancel. The Click handlers of
 * OK and Copy run before ShowDialog returns and leave the result in resDestino. Cancel sets
 * nothing, so after a cancel resDestino keeps whatever it held, null for a fresh dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELTEZA.Paineis
{
	/// <summary>
	/// A destination's ID (5 characters) and description (16). For a new destination OK gives
	/// resDestino; for an existing one OK edits it in place and Yes (Copy) gives a copy of it,
	/// with its pages, under the new ID.
	/// </summary>
	public class EditDestino : Form, IMultiIdioma
	{
		private Destino destino;
		public Destino resDestino;

		private Label lblID;
		private Label lblDescricao;
		private TextBox ID;
		private TextBox Descricao;
		private Button OK;
		private Button Copy;
		private Button Cancel;

		public EditDestino() : this(null) { }

		public EditDestino(Destino d)
		{
			this.InitializeComponent();
			this.destino = d;
			// Copy_Click clones destino, so the button is shown only when there is a destination
			// to clone.
			this.Copy.Visible = d != null;
			if (d != null)
			{
				this.ID.Text = d.ID;
				this.Descricao.Text = d.Descricao;
			}
			// For a new destination the ID stays empty and raises no TextChanged, so without this
			// call OK would start enabled.
			this.ID_TextChanged(null, EventArgs.Empty);
			((IMultiIdioma)this).SetLanguage();
		}

		void IMultiIdioma.SetLanguage()
		{
			this.Text = SettingsManager.getText("EDIT_DESTINATION_TITLE");
			this.lblID.Text = SettingsManager.getText("EDIT_DESTINATION_ID");
			this.lblDescricao.Text = SettingsManager.getText("EDIT_DESTINATION_DESCRIPTION");
			this.Copy.Text = SettingsManager.getText("EDIT_DESTINATION_COPY");
			this.OK.Text = SettingsManager.getText("OK");
			this.Cancel.Text = SettingsManager.getText("CANCEL");
		}

		private void ID_TextChanged(object sender, EventArgs e)
		{
			// As in InputText, OK (and Copy) need some text in the ID.
			this.OK.Enabled = this.Copy.Enabled = this.ID.Text != "";
		}

		private void OK_Click(object sender, EventArgs e)
		{
			if (this.destino == null)
				this.resDestino = new Destino(this.ID.Text, this.Descricao.Text);
			else
			{
				// The caller's own object changes here, before the caller sees the dialog result.
				this.destino.ID = this.ID.Text;
				this.destino.Descricao = this.Descricao.Text;
				this.resDestino = this.destino;
			}
		}

		private void Copy_Click(object sender, EventArgs e)
		{
			// The typed ID and description go to the copy only; destino keeps its old values.
			this.resDestino = (Destino)this.destino.Clone();
			this.resDestino.ID = this.ID.Text;
			this.resDestino.Descricao = this.Descricao.Text;
		}

		private void InitializeComponent()
		{
			this.lblID = new Label();
			this.lblDescricao = new Label();
			this.ID = new TextBox();
			this.Descricao = new TextBox();
			this.OK = new Button();
			this.Copy = new Button();
			this.Cancel = new Button();
			this.SuspendLayout();
			this.lblID.Location = new Point(12, 15);
			this.lblID.Size = new Size(90, 20);
			this.ID.Location = new Point(105, 12);
			this.ID.MaxLength = 5;
			this.ID.Name = "ID";
			this.ID.Size = new Size(70, 20);
			this.ID.TabIndex = 0;
			this.ID.TextChanged += new EventHandler(this.ID_TextChanged);
			this.lblDescricao.Location = new Point(12, 45);
			this.lblDescricao.Size = new Size(90, 20);
			this.Descricao.Location = new Point(105, 42);
			this.Descricao.MaxLength = 16;
			this.Descricao.Name = "Descricao";
			this.Descricao.Size = new Size(170, 20);
			this.Descricao.TabIndex = 1;
			this.OK.DialogResult = DialogResult.OK;
			this.OK.Location = new Point(38, 78);
			this.OK.Name = "OK";
			this.OK.Size = new Size(75, 23);
			this.OK.TabIndex = 2;
			this.OK.Click += new EventHandler(this.OK_Click);
			this.Copy.DialogResult = DialogResult.Yes;
			this.Copy.Location = new Point(119, 78);
			this.Copy.Name = "Copy";
			this.Copy.Size = new Size(75, 23);
			this.Copy.TabIndex = 3;
			this.Copy.Click += new EventHandler(this.Copy_Click);
			this.Cancel.DialogResult = DialogResult.Cancel;
			this.Cancel.Location = new Point(200, 78);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new Size(75, 23);
			this.Cancel.TabIndex = 4;
			this.AcceptButton = this.OK;
			this.CancelButton = this.Cancel;
			this.ClientSize = new Size(290, 113);
			this.Controls.AddRange(new Control[] { this.lblID, this.ID, this.lblDescricao, this.Descricao, this.OK, this.Copy, this.Cancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = this.MinimizeBox = false;
			this.Name = "EditDestino";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
