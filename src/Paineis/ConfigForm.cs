/*
 * A dialog that sets how many sign panels the project has (1 to 16), edits each panel's
 * configuration and manages the project's image list. The constructor copies the project's panel
 * configs into a private 16-slot working list, so panel edits stay out of the project until OK.
 * OK_Click resizes every destination to the new panel count and swaps the working configs in. It
 * then starts one worker thread running Go for each panel needing reformatting, and polls those
 * threads on the UI thread until all end. Image additions and removals change the project at once,
 * so Cancel does not undo them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SELTEZA.Paineis.UI;

namespace SELTEZA.Paineis {
	public class ConfigForm : Form, IMultiIdioma {
		/// <summary>
		/// One entry per new panel index, but only filled for panels being reformatted. Go writes
		/// the value field from a worker thread, and OK_Click copies it into the visible bar.
		/// </summary>
		private ConfigProgress[] progress;
		/// <summary>
		/// The project's configs as they were before OK replaced them; Go compares each panel
		/// against this.
		/// </summary>
		private Configs old;

		/// <summary>
		/// One editor per possible panel slot, laid out in a grid of four per row.
		/// </summary>
		private ModuloConfigPainel[] cps = new ModuloConfigPainel[16];
		private Configs Pcfgs = Program.PROJECTO.configs;
		/// <summary>
		/// Working copy that the editors change; it holds exactly 16 entries once the constructor's
		/// first loop ends.
		/// </summary>
		private Configs cfgs = new Configs();
		private System.ComponentModel.IContainer components;
		private TabControl tabControl;
		private TabPage ConfigPaineis;
		private TabPage Memoria;
		private ComboBox NumIndic;
		private Button OK;
		private Button Cancel;
		private Label lblNumIndicadores;
		private TabPage Imagens;
		private Panel ListaImagens;
		private Panel ListaConfigPaineis;
		private Button NewImage;
		private Button addImage;

		public ConfigForm() {
			InitializeComponent();

			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			// Slots below the current count copy only columns, rows and type from the project; the
			// rest get default configs.
			for (int a = 0; a < 16; a++) {
				if (a < Program.PROJECTO.NumIndicadores)
					cfgs.Add(new ConfigPainel(Pcfgs[a].Colunas, Pcfgs[a].Linhas, Pcfgs[a].Tipo));
				else
					cfgs.Add(new ConfigPainel());
			}

			for (int a = 0; a < 16; a++) {
				ModuloConfigPainel c = new ModuloConfigPainel(cfgs, a);
				// Example: slot 6 is row 1, column 2, so Top is one editor height and Left is 2 *
				// (Width + 30) + 30.
				c.Top = (a / 4) * c.Height;
				c.Left = (a % 4) * (c.Width + 30) + 30;
				cps[a] = c;
				c.Enabled = false;
				((IMultiIdioma)c).SetLanguage();
			}

			((tabControl.Controls["ConfigPaineis"].Controls["ListaConfigPaineis"] as Panel).Controls).AddRange(cps);
			// Setting the index raises NumIndic_SelectedIndexChanged, which enables the first
			// NumIndicadores editors. The count must be 1 to 16 or this throws.
			NumIndic.SelectedIndex = Program.PROJECTO.NumIndicadores - 1;

			foreach (string item in Program.PROJECTO.imagens.Keys) {
				addImagem(item);
			}

			((IMultiIdioma)this).SetLanguage();
			ResumeLayout();
		}

		/// <summary>
		/// Stacks the new row under the existing ones. Adding AutoScrollPosition.Y, which is zero
		/// or negative, places it correctly when the list is scrolled, and the last line scrolls
		/// the new row into view.
		/// </summary>
		private void addImagem(string key) {
			ModuloImagem m = new ModuloImagem(this.ListaImagens, key);
			m.Top = ListaImagens.Controls.Count * m.Height + ListaImagens.AutoScrollPosition.Y;
			m.Width = ListaImagens.Width - 30;
			m.Removed += mi_Removed;
			ListaImagens.Controls.Add(m);
			ListaImagens.AutoScrollPosition = new Point(ListaImagens.AutoScrollPosition.X, m.Top + m.Height);
		}

		/// <summary>
		/// For an image still in use, the removal goes ahead only when the user answers Yes. The
		/// index is taken before removal, so the loop shifts each row that followed up by one row
		/// height.
		/// </summary>
		private void mi_Removed(object sender, EventArgs e) {
			ModuloImagem m = sender as ModuloImagem;
			if (Program.PROJECTO.UsesImage(m.Key) && MessageBox.Show(SettingsManager.getText("IMAGE_IN_USE_TEXT"), SettingsManager.getText("IMAGE_IN_USE_TITLE"), MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;

			int i = ListaImagens.Controls.IndexOf(m);
			Program.PROJECTO.imagens.Remove(m.Key);
			ListaImagens.Controls.Remove(m);
			m.Dispose();
			RGBbmp.ClearCache();
			for (int j = i; j < ListaImagens.Controls.Count; j++) {
				ListaImagens.Controls[j].Top -= m.Height;
			}
		}

		private void tabControl_SelectedIndexChanged(object sender, EventArgs e) {
		}

		void Cancel_Click(object s, EventArgs e) {
			Close();
		}

		/// <summary>
		/// Index i stands for a count of i + 1, so editors 0 through SelectedIndex are enabled.
		/// </summary>
		private void NumIndic_SelectedIndexChanged(object sender, EventArgs e) {
			SuspendLayout();
			for (int a = 0; a < 16; a++) {
				cps[a].Enabled = (a <= NumIndic.SelectedIndex);
			}
			ResumeLayout(false);
		}

		private void OK_Click(object sender, EventArgs e) {
			int oldNum = Program.PROJECTO.NumIndicadores, newNum = (NumIndic.SelectedIndex + 1);

			// Image descriptions edited in the list are only committed here, on OK.
			foreach (KeyValuePair<string, CustomBitmap> item in Program.PROJECTO.imagens) {
				if (item.Value.newDescription != null)
					item.Value.Description = item.Value.newDescription;
			}

			// Example: going from 5 panels to 3 removes 2 indicators starting at index 3 in every
			// destination.
			if (newNum < oldNum) {
				foreach (Destino d in Program.PROJECTO.grupoDestinos) {
					d.RemoveRange(newNum, oldNum - newNum);
				}
			}

			for (int a = oldNum; a < newNum; a++) {
				foreach (Destino d in Program.PROJECTO.grupoDestinos) {
					d.Add(new InfoIndicador());
				}
			}

			old = new Configs();
			old.AddRange(Program.PROJECTO.configs.GetRange(0, oldNum));

			Program.PROJECTO.configs.Clear();
			Program.PROJECTO.configs.AddRange(cfgs.GetRange(0, newNum));

			System.Threading.Thread[] threads = new System.Threading.Thread[newNum];
			progress = new ConfigProgress[newNum];

			SuspendLayout();
			for (int c = 0; c < newNum; c++) {
				// Reformat a panel when it is new, its config differs from the old one, auto
				// formatting is on, or a speed is set. The same test is repeated below and must
				// stay in step, because progress[c] and threads[c] are only created when it holds.
				if (c > old.Count - 1 || old[c] != cfgs[c] || cfgs[c].FormatarAuto || cfgs[c].setSpeed != null) {
					progress[c] = new ConfigProgress();
					((tabControl.Controls["ConfigPaineis"].Controls["ListaConfigPaineis"] as Panel).Controls).Add(progress[c]);
					// The progress control takes the editor's place in the panel list.
					progress[c].Location = cps[c].Location;
					progress[c].Visible = true;
					(tabControl.Controls["ConfigPaineis"].Controls["ListaConfigPaineis"] as Panel).Controls.Remove(cps[c]);
					threads[c] = new System.Threading.Thread(Go);
					threads[c].Start(c);
					Program.Changed = true;
				}
			}

			ResumeLayout();
			Application.DoEvents();

			// Disabling the form blocks clicks while the wait loop below pumps messages.
			Enabled = false;

			bool allFinished = false;

			System.Threading.ThreadPriority prioridade = System.Threading.Thread.CurrentThread.Priority;
			System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Highest;

			// The loop runs until no worker reports IsAlive. Each pass pumps messages so the
			// progress bars repaint while the form is disabled.
			while (!allFinished) {
				System.Threading.Thread.Sleep(100);
				Application.DoEvents();
				allFinished = true;

				for (int c = 0; c < newNum; c++) {
					if (c > old.Count - 1 || old[c] != cfgs[c] || cfgs[c].FormatarAuto || cfgs[c].setSpeed != null) {
						progress[c].PB.Value = progress[c].value;
						if (threads[c].IsAlive) allFinished = false;
					}
				}
			}
			for (int c = 0; c < newNum; c++) {
				if (c > old.Count - 1 || old[c] != cfgs[c] || cfgs[c].FormatarAuto) threads[c].Join();
			}
			System.Threading.Thread.CurrentThread.Priority = prioridade;

			Close();
		}

		/// <summary>
		/// Runs on a worker thread for panel c. A page is reformatted to the new columns and rows
		/// only when it is in auto mode and the panel's config changed or auto formatting is on;
		/// auto formatting first forces every page into auto mode. A speed override is applied to
		/// every page regardless.
		/// </summary>
		void Go(object obj) {
			int c = (int)obj;

			// An index beyond either list counts as changed, so newly added panels are always
			// reformatted.
			bool configChanged = !(c < old.Count && c < cfgs.Count && old[c] == cfgs[c]);
			int i = 0;
			foreach (Destino d in Program.PROJECTO.grupoDestinos) {
				i++;
				for (int l = 0; l < d[c].Count; l++) {
					Pagina p = d[c][l];
					bool auto = Program.PROJECTO.configs[c].FormatarAuto;
					if (configChanged || auto) {
						if (auto) p.ModoAuto = true;
						if (p.ModoAuto) {
							PainelBuilder.FormatarAuto(Program.PROJECTO.configs[c].Colunas, Program.PROJECTO.configs[c].Linhas, ref p);
						}
					}

					if (cfgs[c].setSpeed != null)
						p.Speed = (int)cfgs[c].setSpeed;
				}
				// Progress updates every 10 destinations and at the last one. Example: with 25
				// destinations it reaches 40, then 80, then 100.
				if (i % 10 == 0 || i == Program.PROJECTO.grupoDestinos.Count) {
					int progressValue = i * 100 / Program.PROJECTO.grupoDestinos.Count;
					progress[c].value = progressValue;
				}
			}
		}

		private void repaint(int v) {
		}
		#region IMultiIdioma Members

		/// <summary>
		/// Sets the window title, the first two tab captions, the count label and both button
		/// captions from the language texts.
		/// </summary>
		void IMultiIdioma.SetLanguage() {
			Text = SettingsManager.getText("CONFIG_WINDOW_TITLE");
			tabControl.TabPages[0].Text = SettingsManager.getText("CONFIG_TAB1_TITLE");
			tabControl.TabPages[1].Text = SettingsManager.getText("CONFIG_TAB2_TITLE");
			lblNumIndicadores.Text = SettingsManager.getText("CONFIG_SIGNS_QUANTITY");
			OK.Text = SettingsManager.getText("OK");
			Cancel.Text = SettingsManager.getText("CANCEL");
		}

		#endregion

		/// <summary>
		/// Each selected file is loaded on its own; a failing file shows its error and the rest
		/// still load. The cache is cleared and the image list sorted once, after all files.
		/// </summary>
		private void Add_Click(object sender, EventArgs e) {
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
			dlg.Filter = SettingsManager.getText("OPEN_IMAGES_FILTER");
			dlg.Multiselect = true;
			DialogResult res = dlg.ShowDialog();
			Application.DoEvents();
			if (res == DialogResult.OK) {
				foreach (string file in dlg.FileNames) {
					CustomBitmap cb = null;
					try {
						cb = new CustomBitmap(file);
						addImagem(Program.PROJECTO.AddNewImage(cb));
					} catch (Exception ex) {
						MessageBox.Show(ex.Message, SettingsManager.getText("ERROR"));
					}
				}
				RGBbmp.ClearCache();
				Program.PROJECTO.imagens.Sort();
			}
		}

		/// <summary>
		/// Starts from a blank 7 by 7 ARGB bitmap. The image is added only when the editor returns
		/// OK, and the editor is disposed either way.
		/// </summary>
		private void NewImage_Click(object sender, EventArgs e) {
			CustomBitmap cb = new CustomBitmap();
			cb.Bmp = new Bitmap(7, 7, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			EdicaoBitmaps eb = new EdicaoBitmaps(cb.Bmp);
			if (eb.ShowDialog(this) == DialogResult.OK) {
				cb.Bmp = eb.Bmp;
				addImagem(Program.PROJECTO.AddNewImage(cb));
			}
			eb.Dispose();
		}

		/// <summary>
		/// Lets a caller open the dialog on a given tab index.
		/// </summary>
		internal void SetTab(int page) {
			this.tabControl.SelectedIndex = page;
		}

		#region Windows Form Designer
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The count list holds "1" to "16" in order, which is why the code converts between index
		/// and count by adding or subtracting one.
		/// </summary>
		private void InitializeComponent() {
			this.tabControl = new System.Windows.Forms.TabControl();
			this.ConfigPaineis = new System.Windows.Forms.TabPage();
			this.ListaConfigPaineis = new System.Windows.Forms.Panel();
			this.NumIndic = new System.Windows.Forms.ComboBox();
			this.lblNumIndicadores = new System.Windows.Forms.Label();
			this.Imagens = new System.Windows.Forms.TabPage();
			this.addImage = new System.Windows.Forms.Button();
			this.NewImage = new System.Windows.Forms.Button();
			this.ListaImagens = new System.Windows.Forms.Panel();
			this.Memoria = new System.Windows.Forms.TabPage();
			this.OK = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.ConfigPaineis.SuspendLayout();
			this.Imagens.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl.Controls.Add(this.ConfigPaineis);
			this.tabControl.Controls.Add(this.Imagens);
			this.tabControl.Controls.Add(this.Memoria);
			this.tabControl.Font = new System.Drawing.Font("Arial Unicode MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(997, 635);
			this.tabControl.TabIndex = 0;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// ConfigPaineis
			// 
			this.ConfigPaineis.Controls.Add(this.ListaConfigPaineis);
			this.ConfigPaineis.Controls.Add(this.NumIndic);
			this.ConfigPaineis.Controls.Add(this.lblNumIndicadores);
			this.ConfigPaineis.Location = new System.Drawing.Point(4, 30);
			this.ConfigPaineis.Name = "ConfigPaineis";
			this.ConfigPaineis.Padding = new System.Windows.Forms.Padding(3);
			this.ConfigPaineis.Size = new System.Drawing.Size(989, 601);
			this.ConfigPaineis.TabIndex = 0;
			this.ConfigPaineis.Text = "ConfigPaineis";
			this.ConfigPaineis.UseVisualStyleBackColor = true;
			// 
			// ListaConfigPaineis
			// 
			this.ListaConfigPaineis.AutoScroll = true;
			this.ListaConfigPaineis.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ListaConfigPaineis.Location = new System.Drawing.Point(8, 50);
			this.ListaConfigPaineis.Name = "ListaConfigPaineis";
			this.ListaConfigPaineis.Size = new System.Drawing.Size(975, 545);
			this.ListaConfigPaineis.TabIndex = 2;
			// 
			// NumIndic
			// 
			this.NumIndic.DropDownHeight = 400;
			this.NumIndic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.NumIndic.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.NumIndic.FormattingEnabled = true;
			this.NumIndic.IntegralHeight = false;
			this.NumIndic.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16"});
			this.NumIndic.Location = new System.Drawing.Point(119, 12);
			this.NumIndic.Name = "NumIndic";
			this.NumIndic.Size = new System.Drawing.Size(70, 23);
			this.NumIndic.TabIndex = 0;
			this.NumIndic.SelectedIndexChanged += new System.EventHandler(this.NumIndic_SelectedIndexChanged);
			// 
			// lblNumIndicadores
			// 
			this.lblNumIndicadores.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
			this.lblNumIndicadores.Location = new System.Drawing.Point(10, 14);
			this.lblNumIndicadores.Name = "lblNumIndicadores";
			this.lblNumIndicadores.Size = new System.Drawing.Size(145, 18);
			this.lblNumIndicadores.TabIndex = 1;
			this.lblNumIndicadores.Text = "Indicadores";
			// 
			// Imagens
			// 
			this.Imagens.Controls.Add(this.addImage);
			this.Imagens.Controls.Add(this.NewImage);
			this.Imagens.Controls.Add(this.ListaImagens);
			this.Imagens.Location = new System.Drawing.Point(4, 30);
			this.Imagens.Name = "Imagens";
			this.Imagens.Size = new System.Drawing.Size(989, 601);
			this.Imagens.TabIndex = 2;
			this.Imagens.Text = "Imagens";
			this.Imagens.UseVisualStyleBackColor = true;
			// 
			// addImage
			// 
			this.addImage.BackColor = System.Drawing.Color.Transparent;
			this.addImage.Image = global::SELTEZA.Paineis.Properties.Resources.picture_documents_2;
			this.addImage.Location = new System.Drawing.Point(938, 553);
			this.addImage.Name = "addImage";
			this.addImage.Size = new System.Drawing.Size(40, 40);
			this.addImage.TabIndex = 12;
			this.addImage.UseVisualStyleBackColor = false;
			this.addImage.Click += new System.EventHandler(this.Add_Click);
			// 
			// NewImage
			// 
			this.NewImage.Image = global::SELTEZA.Paineis.Properties.Resources.Document_Blank_icon_32px;
			this.NewImage.Location = new System.Drawing.Point(892, 553);
			this.NewImage.Name = "NewImage";
			this.NewImage.Size = new System.Drawing.Size(40, 40);
			this.NewImage.TabIndex = 11;
			this.NewImage.UseVisualStyleBackColor = true;
			this.NewImage.Click += new System.EventHandler(this.NewImage_Click);
			// 
			// ListaImagens
			// 
			this.ListaImagens.AutoScroll = true;
			this.ListaImagens.BackColor = System.Drawing.Color.Transparent;
			this.ListaImagens.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ListaImagens.Dock = System.Windows.Forms.DockStyle.Top;
			this.ListaImagens.Location = new System.Drawing.Point(0, 0);
			this.ListaImagens.Name = "ListaImagens";
			this.ListaImagens.Size = new System.Drawing.Size(989, 547);
			this.ListaImagens.TabIndex = 0;
			// 
			// Memoria
			// 
			this.Memoria.Location = new System.Drawing.Point(4, 30);
			this.Memoria.Name = "Memoria";
			this.Memoria.Padding = new System.Windows.Forms.Padding(3);
			this.Memoria.Size = new System.Drawing.Size(989, 601);
			this.Memoria.TabIndex = 1;
			this.Memoria.Text = "Debug";
			this.Memoria.UseVisualStyleBackColor = true;
			// 
			// OK
			// 
			this.OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK.Location = new System.Drawing.Point(826, 641);
			this.OK.Name = "OK";
			this.OK.Size = new System.Drawing.Size(75, 23);
			this.OK.TabIndex = 1;
			this.OK.Text = "OK";
			this.OK.UseVisualStyleBackColor = true;
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// Cancel
			// 
			this.Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.Cancel.Location = new System.Drawing.Point(907, 641);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new System.Drawing.Size(75, 23);
			this.Cancel.TabIndex = 2;
			this.Cancel.Text = "Cancel";
			this.Cancel.UseVisualStyleBackColor = true;
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// ConfigForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(994, 676);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.tabControl);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ConfigForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ConfigForm";
			this.tabControl.ResumeLayout(false);
			this.ConfigPaineis.ResumeLayout(false);
			this.Imagens.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
