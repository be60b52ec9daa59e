/*
 * The control builds six rows of inputs in a group box and loads them from cfgs[index]. After
 * that, each change goes through Escreve straight into that same ConfigPainel, so ConfigForm sees
 * the edits with no save step. The handlers are hooked only after the values are loaded, so
 * loading writes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELTEZA.Paineis
{
	/// <summary>
	/// One sign's settings in ConfigForm, written straight into cfgs[index]: columns, rows, type,
	/// auto-format, and the scroll speed (the default for new pages; with "set speed" it is also
	/// given to every page of the sign).
	/// </summary>
	public class ModuloConfigPainel : UserControl, IMultiIdioma
	{
		private Configs cfgs;
		private int index;
		private GroupBox Main = new GroupBox();
		private Label lblColunas = new Label(), lblLinhas = new Label(), lblTipo = new Label(), lblSpeed = new Label();
		private NumericUpDown Colunas = new NumericUpDown(), Linhas = new NumericUpDown(), Speed = new NumericUpDown();
		private ComboBox Tipo = new ComboBox();
		private CheckBox FormatarAuto = new CheckBox(), SetSpeed = new CheckBox();

		public ModuloConfigPainel(Configs cfgs, int index)
		{
			this.cfgs = cfgs;
			this.index = index;
			ConfigPainel c = cfgs[index];
			// ConfigForm's copies carry size and type only; the speed is the project's own.
			int speed = index < Program.PROJECTO.NumIndicadores ? Program.PROJECTO.configs[index].DefaultScrollSpeed : c.DefaultScrollSpeed;
			Size = new Size(200, 145);
			Main.Dock = DockStyle.Fill;
			Controls.Add(Main);
			int y = 20;
			foreach (Control[] row in new Control[][] { new Control[] { lblColunas, Colunas }, new Control[] { lblLinhas, Linhas },
				new Control[] { lblTipo, Tipo }, new Control[] { FormatarAuto }, new Control[] { lblSpeed, Speed }, new Control[] { SetSpeed } })
			{
				// Each row is 20 pixels below the last. A single control spans 185 pixels, while a
				// pair puts its label at x 8, 95 wide, and its input at x 105, 2 pixels higher.
				// For example, the type row sits at y 60.
				row[0].SetBounds(8, y, row.Length == 1 ? 185 : 95, 20);
				if (row.Length > 1) row[1].SetBounds(105, y - 2, 85, 20);
				Main.Controls.AddRange(row);
				y += 20;
			}
			Colunas.Minimum = 1; Colunas.Maximum = Properties.Settings.Default.maxBitmapWidth;
			Linhas.Minimum = 1; Linhas.Maximum = Properties.Settings.Default.maxBitmapHeight;
			Speed.Minimum = 1; Speed.Maximum = 16;
			Tipo.DropDownStyle = ComboBoxStyle.DropDownList;
			Tipo.Items.AddRange(Enum.GetNames(typeof(DisplayTypes)));
			Colunas.Value = c.Colunas;
			Linhas.Value = c.Linhas;
			// The drop-down index and the DisplayTypes value are taken as the same number, here
			// and again in Escreve.
			Tipo.SelectedIndex = (int)c.Tipo;
			// NumericUpDown throws when Value is outside Minimum to Maximum, so the speed is
			// clamped to 1 to 16 first; a stored 20 shows as 16.
			Speed.Value = Math.Max(Speed.Minimum, Math.Min(Speed.Maximum, speed));
			FormatarAuto.Checked = c.FormatarAuto;
			SetSpeed.Checked = c.setSpeed != null;
			// Writes the loaded state once, so the clamped speed and the set-speed choice reach
			// cfgs[index] even when nothing is changed.
			Escreve(null, EventArgs.Empty);
			Colunas.ValueChanged += Escreve;
			Linhas.ValueChanged += Escreve;
			Tipo.SelectedIndexChanged += Escreve;
			FormatarAuto.CheckedChanged += Escreve;
			Speed.ValueChanged += Escreve;
			SetSpeed.CheckedChanged += Escreve;
		}

		private void Escreve(object sender, EventArgs e)
		{
			ConfigPainel c = cfgs[index];
			c.Colunas = (int)Colunas.Value;
			c.Linhas = (int)Linhas.Value;
			c.Tipo = (DisplayTypes)Tipo.SelectedIndex;
			c.FormatarAuto = FormatarAuto.Checked;
			c.DefaultScrollSpeed = (int)Speed.Value;
			// setSpeed is null while the box is unchecked; when checked it carries the current
			// speed, e.g. 12.
			c.setSpeed = SetSpeed.Checked ? (int?)Speed.Value : null;
		}

		void IMultiIdioma.SetLanguage()
		{
			// The sign's number in the title counts from 1, so index 0 shows as sign 1.
			Main.Text = string.Format(SettingsManager.getText("CONFIG_SIGN_TITLE"), index + 1);
			lblColunas.Text = SettingsManager.getText("CONFIG_COLUMNS");
			lblLinhas.Text = SettingsManager.getText("CONFIG_ROWS");
			lblTipo.Text = SettingsManager.getText("CONFIG_TYPE");
			FormatarAuto.Text = SettingsManager.getText("CONFIG_AUTO_FORMAT");
			lblSpeed.Text = SettingsManager.getText("CONFIG_DEFAULT_SPEED");
			SetSpeed.Text = SettingsManager.getText("CONFIG_SET_SPEED");
		}
	}
}
