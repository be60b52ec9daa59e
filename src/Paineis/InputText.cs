/*
 * Shows a small dialog that asks for one line of text, which the caller reads from Txt after it
 * closes. OK stays disabled while the box is empty. Enter or Escape typed in the box closes the
 * dialog with OK or Cancel. Button captions come from SettingsManager through IMultiIdioma.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELTEZA.Paineis
{
	public class InputText : Form, IMultiIdioma
	{
		// Properties
		private Button Cancel;
		private IContainer components;
		private Button OK;
		public TextBox Txt;

		// Methods
		public InputText()
		{
			// Must run before SetLanguage, because SetLanguage writes to the buttons created here.
			this.InitializeComponent();
			((IMultiIdioma)this).SetLanguage();
		}

		void IMultiIdioma.SetLanguage()
		{
			this.OK.Text = SettingsManager.getText("OK");
			this.Cancel.Text = SettingsManager.getText("CANCEL");
		}

		private void InputText_Load(object sender, EventArgs e)
		{
			this.Txt.Focus();
		}

		private void Txt_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Escape and Enter are caught in the text box itself, so either key closes the dialog
			// with the matching result, Enter only while OK is enabled. Handled keeps the key from
			// reaching the box.
			if (e.KeyChar == '\x001b')
			{
				e.Handled = true;
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
			if (e.KeyChar == '\r' && this.OK.Enabled)
			{
				e.Handled = true;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void Txt_TextChanged(object sender, EventArgs e)
		{
			// An empty box disables OK, and that also blocks Enter in Txt_KeyPress, so empty text
			// cannot be confirmed.
			this.OK.Enabled = this.Txt.Text != "";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(InputText));
			this.Cancel = new Button();
			this.OK = new Button();
			this.Txt = new TextBox();
			this.SuspendLayout();
			this.Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.Cancel.DialogResult = DialogResult.Cancel;
			this.Cancel.Location = new Point(290, 41);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new Size(75, 23);
			this.Cancel.TabIndex = 4;
			this.Cancel.Text = "Cancel";
			this.Cancel.UseVisualStyleBackColor = true;
			this.OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.OK.DialogResult = DialogResult.OK;
			this.OK.Enabled = false;
			this.OK.Location = new Point(290, 12);
			this.OK.Name = "OK";
			this.OK.Size = new Size(75, 23);
			this.OK.TabIndex = 3;
			this.OK.Text = "OK";
			this.OK.UseVisualStyleBackColor = true;
			this.Txt.Font = new Font("Arial Unicode MS", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			this.Txt.Location = new Point(12, 21);
			this.Txt.Name = "Txt";
			this.Txt.Size = new Size(272, 33);
			this.Txt.TabIndex = 0;
			this.Txt.TextChanged += new EventHandler(this.Txt_TextChanged);
			this.Txt.KeyPress += new KeyPressEventHandler(this.Txt_KeyPress);
			this.AutoScaleMode = AutoScaleMode.None;
			this.CancelButton = this.Cancel;
			this.ClientSize = new Size(377, 76);
			this.Controls.Add(this.Txt);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.OK);
			this.DoubleBuffered = true;
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputText";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "InputText";
			this.Load += new EventHandler(this.InputText_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
