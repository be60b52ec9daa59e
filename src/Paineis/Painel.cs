/*
 * Draws a grid of LED dots on a user control and scrolls part of the content sideways. Assigning
 * Pag runs Processa, which builds the layer bitmaps and groups the static lit dots by colour key.
 * RemakeBackground then bakes those dots into a background bitmap, and Actualizar maps the
 * scrolling bitmap at the current OffsetX to dot rectangles. The multimedia timer advances OffsetX
 * and calls Actualizar, and OnPaint copies the background and fills the scrolling dots on top.
 * ResizePainel must run first, because it creates LedsTodos, the rectangles that every later step
 * indexes.
 */
using Multimedia;
using SELTEZA.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELTEZA.Paineis
{
	public class Painel : UserControl
	{
		// Fields
		private static Dictionary<int, Brush> brushes;
		private ConfigPainel _Config;
		private int _DotSize;
		private int _DotSpaceX;
		private int _DotSpaceY;
		private List<Layer> PaineisV;
		public Rectangle AreaUtil;
		/// <summary>
		/// Holds one rectangle per dot, ordered column by column and, within a column, from the
		/// bottom row up. Column c, row r (counted from the top) sits at c * Linhas + (Linhas - 1 -
		/// r).
		/// </summary>
		public Rectangle[] LedsTodos;
		/// <summary>
		/// Static lit dots grouped by colour key, which DrawBackground draws.
		/// </summary>
		public Dictionary<int, List<Rectangle>> LedsAcesosE;
		/// <summary>
		/// Scrolling lit dots for the current offset, grouped by colour key. It may be the same
		/// object held in cache, so it is replaced rather than cleared.
		/// </summary>
		public Dictionary<int, List<Rectangle>> LedsAcesosR;
		private Pagina _Pagina;
		private BitMaps bmps;
		private Bitmap backgroundBMP;
		private SolidBrush ambar = new SolidBrush(Color.FromArgb(0xff, 0xbf, 0));
		private int OffsetX = 1;
		private Multimedia.Timer timerRodar = new Multimedia.Timer();
		/// <summary>
		/// Maps a scroll offset to the lit-dot map built for it. Processa empties it when the
		/// content changes.
		/// </summary>
		private Dictionary<int, Dictionary<int, List<Rectangle>>> cache = new Dictionary<int, Dictionary<int, List<Rectangle>>>();
		// Held by the scroll tick, the painting and Processa around the lit dots, bmps and cache.
		private readonly object trinco = new object();
		/// <summary>
		/// Millisecond value of the last scroll step, which timerRodar_Tick compares against.
		/// </summary>
		private int last;
		private IContainer components;
		public System.Windows.Forms.Timer timerRepaint;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripComboBox toolStripComboBox1;
		private ToolStripMenuItem teste1ToolStripMenuItem;
		private ToolStripMenuItem teste2ToolStripMenuItem;

		// Properties
		public ConfigPainel Config
		{
			get
			{
				return this._Config;
			}
			set
			{
				this._Config = value;
			}
		}

		public int DotSize
		{
			get
			{
				return this._DotSize;
			}
			set
			{
				this._DotSize = value;
			}
		}

		public int DotSpaceX
		{
			get
			{
				return this._DotSpaceX;
			}
			set
			{
				this._DotSpaceX = value;
			}
		}

		public int DotSpaceY
		{
			get
			{
				return this._DotSpaceY;
			}
			set
			{
				this._DotSpaceY = value;
			}
		}

		public Pagina Pag
		{
			get
			{
				return this._Pagina;
			}
			set
			{
				this._Pagina = value;
				// Order matters: Processa must fill LedsAcesosE before RemakeBackground bakes it
				// into the bitmap.
				this.Processa(this._Pagina, false);
				if (this._Pagina != null)
				{
					this.RemakeBackground();
					// A higher Speed shortens the scroll step. For example, Speed 10 gives a 20 ms
					// period.
					this.timerRodar.Period = 30 - this._Pagina.Speed;
				}
				this.Actualizar();
			}
		}

		// Methods
		public Painel()
		{
			this.Config = new ConfigPainel();
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
			this.InitializeComponent();
			this.timerRodar.Tick += new EventHandler(this.timerRodar_Tick);
			if (brushes == null)
			{
				brushes = new Dictionary<int, Brush>();
				// Each index is read as 5 red, 6 green and 5 blue bits, each scaled to 8 bits. For
				// example, 0xF800 gives red 248, green 0 and blue 0.
				for (int i = 0; i <= 0xffff; i++)
				{
					int red = (i >> 11) & 0x1f;
					int green = (i >> 5) & 0x3f;
					int blue = i & 0x1f;
					brushes.Add(i, new SolidBrush(Color.FromArgb(red << 3, green << 2, blue << 3)));
				}
				brushes.Add(-1, new SolidBrush(Color.FromArgb(0xff, 0xbf, 0)));
				brushes.Add(-2, new SolidBrush(Color.Cyan));
			}
			// Creates the LED array and dictionaries that Processa and Actualizar fill.
			// Config must already be set.
			this.ResizePainel(1, 1, 4, 4, 4);
			this.ResumeLayout(false);
		}

		private void Actualizar()
		{
			lock (this.trinco)
			{
				if ((this.bmps == null) || (this.bmps.FullWCR == 0))
				{
					this.LedsAcesosR = new Dictionary<int, List<Rectangle>>();
					base.Invalidate();
				}
				else
				{
					// The content repeats every FullWCR columns, so the offset wraps there and
					// each offset's lit-dot map is built once and reused until Processa clears the
					// cache for new content.
					this.OffsetX %= this.bmps.FullWCR;
					if (this.cache.ContainsKey(this.OffsetX))
					{
						this.LedsAcesosR = this.cache[this.OffsetX];
					}
					else
					{
						this.LedsAcesosR = new Dictionary<int, List<Rectangle>>();
						lock (this.LedsAcesosR)
						{
							// Right-to-left content reads from the mirrored column. With FullWCR
							// 100 and OffsetX 10, reading starts at column 90.
							int start = this.bmps.RTL ? (this.bmps.FullWCR - this.OffsetX) : this.OffsetX;
							int x = 0;
							// Stops at the panel's last column even when the scrolling area is
							// wider than the panel.
							for (int i = 0; ((this.bmps.XCR + i) < this._Config.Colunas) && (i < this.bmps.WCR); i++)
							{
								for (int j = 0; j < this.bmps.HCR; j++)
								{
									// Uses the same index layout as LedsTodos. With Linhas 8,
									// column 2, row 0 gives 2 * 8 + 7 = 23.
									x = ((this.bmps.XCR + i) * this._Config.Linhas) + (this._Config.Linhas - 1) - (this.bmps.YCR + j);
									// The modulo wraps the scrolling content so it repeats every
									// FullWCR columns. The ushort cast keeps the key within the
									// 0..65535 brush range.
									int key = (ushort)this.bmps.Rotativo[(i + start) % this.bmps.FullWCR, j];
									if (((key != 0) && (x < this.LedsTodos.GetLength(0))) && ((this.bmps.YCR + j) < this._Config.Linhas))
									{
										if (!this.LedsAcesosR.ContainsKey(key))
										{
											this.LedsAcesosR.Add(key, new List<Rectangle>());
										}
										this.LedsAcesosR[key].Add(this.LedsTodos[x]);
									}
								}
							}
							this.cache.Add(this.OffsetX, this.LedsAcesosR);
						}
					}
					base.Invalidate();
				}
			}
		}

		public void DrawBackground(Graphics gr, Brush apagados)
		{
			// Unlit dots are painted only when the dot size differs from either spacing.
			if (this.DotSize != this.DotSpaceX || this.DotSize != this.DotSpaceY)
			{
				gr.FillRectangles(apagados, this.LedsTodos);
			}
			if (((this.LedsAcesosE != null) && (this.LedsAcesosE.Count > 0)))
			{
				foreach (int key in this.LedsAcesosE.Keys)
				{
					gr.FillRectangles(brushes[key], this.LedsAcesosE[key].ToArray());
				}
			}
		}

		public Size DrawBorder(Graphics g)
		{
			int width = this._Config.Colunas * this.DotSpaceX;
			int height = this._Config.Linhas * this.DotSpaceY;
			g.DrawRectangle(Pens.Black, 0, 0, width, height);
			return new Size(width, height);
		}

		public void DrawLedsAcesos(Graphics g, Brush brush)
		{
			lock (this.trinco)
			{
				if (((this.LedsAcesosR != null) && (this.LedsAcesosR.Count > 0)))
				{
					foreach (int key in this.LedsAcesosR.Keys)
					{
						g.FillRectangles(this.ambar, this.LedsAcesosR[key].ToArray());
					}
				}
			}
		}

		public void Draw(Graphics g, Rectangle r, GraphicsUnit gu)
		{
			g.PageUnit = gu;
			g.DrawImageUnscaled(this.backgroundBMP, 0, 0);
			this.DrawLedsAcesos(g, this.ambar);
		}

		private Rectangle getRect(int x, int y)
		{
			return new Rectangle((this.AreaUtil.Left + (x * this.DotSpaceX)), (this.AreaUtil.Top + (y * this.DotSpaceY)), this.DotSize, this.DotSize);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.timerRepaint = new System.Windows.Forms.Timer(this.components);
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.toolStripComboBox1 = new ToolStripComboBox();

			this.teste1ToolStripMenuItem = new ToolStripMenuItem();
			this.teste2ToolStripMenuItem = new ToolStripMenuItem();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			this.timerRepaint.Enabled = true;
			this.timerRepaint.Interval = 20;
			this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripComboBox1, this.teste1ToolStripMenuItem, this.teste2ToolStripMenuItem });
			this.contextMenuStrip1.LayoutStyle = ToolStripLayoutStyle.Table;
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new Size(182, 73);
			this.toolStripComboBox1.Name = "toolStripComboBox1";
			this.toolStripComboBox1.Size = new Size(121, 21);
			this.toolStripComboBox1.Text = "Teste1";
			this.teste1ToolStripMenuItem.Name = "teste1ToolStripMenuItem";
			this.teste1ToolStripMenuItem.Size = new Size(181, 22);
			this.teste1ToolStripMenuItem.Text = "Teste1";
			this.teste2ToolStripMenuItem.Name = "teste2ToolStripMenuItem";
			this.teste2ToolStripMenuItem.Size = new Size(181, 22);
			this.teste2ToolStripMenuItem.Text = "Teste2";
			this.BackColor = Color.Black;
			this.ContextMenuStrip = this.contextMenuStrip1;
			this.Name = "Painel";
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public void ProcessaParaImpressao(Pagina pag)
		{
			this.Processa(pag, true);
			// With offset 0, printing renders one still frame starting at the first column of the
			// scrolling content.
			this.OffsetX = 0;
			this.Actualizar();
		}

		private void Processa(Pagina pag, bool modoImpressao)
		{
			this.PaineisV = PainelBuilder.ProcessPagina(this.Config, pag);
			// The timer restarts only when some layer scrolls and the call is not for printing.
			timerRodar.Stop();
			foreach (Layer v in PaineisV)
			{
				if (v.Rodar)
				{
					if (modoImpressao)
						this.timerRodar.Stop();
					else
						this.timerRodar.Start();
				}
			}
			lock (this.trinco)
			{
				this.bmps = PainelBuilder.getBitmaps(this.Config, this.PaineisV, modoImpressao);
				// Cached maps belong to the old bitmaps, so they are dropped together with them
				// under the same lock.
				this.cache.Clear();
			}
			this.LedsAcesosE.Clear();
			int led = 0;
			for (int i = 0; i < this.Config.Colunas; i++)
			{
				for (int j = this.Config.Linhas - 1; j >= 0; j--)
				{
					int key = this.bmps.Estatico[i, j];
					if (key != 0)
					{
						if (modoImpressao)
						{
							// In print mode every static dot is grouped under key 0, whose brush
							// in the table is black.
							key = 0;
						}
						if (!this.LedsAcesosE.ContainsKey(key))
						{
							this.LedsAcesosE.Add(key, new List<Rectangle>());
						}
						// led follows the same order as ResizePainel, so it indexes the matching
						// rectangle. It also advances for unlit dots, which is why it sits outside
						// the if.
						this.LedsAcesosE[key].Add(this.LedsTodos[led]);
					}
					led++;
				}
			}
		}

		private void RemakeBackground()
		{
			int width = this._Config.Colunas * this.DotSpaceX;
			int height = this._Config.Linhas * this.DotSpaceY;
			// The previous bitmap is disposed before it is replaced on each resize or page change.
			if (this.backgroundBMP != null) this.backgroundBMP.Dispose();
			this.backgroundBMP = new Bitmap(width, height);
			using (Graphics gr = Graphics.FromImage(this.backgroundBMP))
			{
				gr.Clear(Color.Black);
				this.DrawBackground(gr, Brushes.Black);
			}
		}

		public void ResizePainel(int Colunas, int Linhas)
		{
			this.ResizePainel(Colunas, Linhas, this._DotSize, this._DotSpaceX, this._DotSpaceY);
		}

		public void ResizePainel(int Colunas, int Linhas, int DotSize, int DotSpaceX, int DotSpaceY)
		{
			this._Config.Colunas = Colunas;
			this._Config.Linhas = Linhas;
			this._DotSize = DotSize;
			this._DotSpaceX = DotSpaceX;
			this._DotSpaceY = DotSpaceY;
			this.LedsTodos = new Rectangle[(Colunas * Linhas)];
			this.LedsAcesosE = new Dictionary<int, List<Rectangle>>();
			this.LedsAcesosR = new Dictionary<int, List<Rectangle>>();
			int led = 0;
			for (int i = 0; i < Colunas; i++)
			{
				for (int j = Linhas - 1; j >= 0; j--)
				{
					this.LedsTodos[led] = this.getRect(i, j);
					led++;
				}
			}
			int width = Colunas * DotSpaceX;
			int height = Linhas * DotSpaceY;
			// The extra DotSize makes room for the last dot, which begins one spacing step before
			// width.
			this.Width = width + DotSize;
			this.Height = height + DotSize;
			this.RemakeBackground();
		}

		private void timerRodar_Tick(object sender, EventArgs e)
		{
			// Millisecond wraps every second, so 1000 is added after a wrap. For example, last 950
			// and now 20 give 1020, a 70 ms gap.
			int ms = DateTime.Now.Millisecond;
			if (ms < this.last)
			{
				ms += 1000;
			}
			if ((ms - this.last) >= this.timerRodar.Period)
			{
				// Stored back in the 0 to 999 range so the next comparison works.
				this.last = ms % 1000;
				this.OffsetX++;
				this.Actualizar();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			this.Draw(e.Graphics, e.ClipRectangle, GraphicsUnit.Pixel);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			// The multimedia timer is not in components, so it is stopped separately.
			if (disposing) this.timerRodar.Stop();
			base.Dispose(disposing);
		}
	}
}
