using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELTEZA.Paineis
{
    /// <summary>The destination drop-down of ListaDestinos.</summary>
    public class ComboBoxEx : ComboBox
    {
    }

    /// <summary>MainForm's scrolling panel that holds one ModuloPainel per sign.</summary>
    public class SmartPanel : Panel
    {
    }

    /// <summary>A number box (NumericUpDown) on a tool strip.</summary>
    public class UpDownToolStrip : ToolStripControlHost
    {
        public UpDownToolStrip() : base(new NumericUpDown()) { }

        public NumericUpDown UpDown { get { return (NumericUpDown)Control; } }
        public decimal Minimum { get { return UpDown.Minimum; } set { UpDown.Minimum = value; } }
        public decimal Maximum { get { return UpDown.Maximum; } set { UpDown.Maximum = value; } }

        /// <summary>The box's own text; TextChanged comes once, from the box, as on Windows.</summary>
        public override string Text { get { return UpDown.Text; } set { UpDown.Text = value; } }

        /// <summary>The box's own TextChanged, which Mono's host does not pass on.</summary>
        public new event EventHandler TextChanged { add { UpDown.TextChanged += value; } remove { UpDown.TextChanged -= value; } }

        /// <summary>Keeps the size it is given, as the box's preferred size does on Windows.</summary>
        public override Size GetPreferredSize(Size constrainingSize) { return Size; }
    }

    /// <summary>A text box on a tool strip that keeps the size it is given, as on Windows.</summary>
    public class TextBoxToolStrip : ToolStripTextBox
    {
        /// <summary>Mono's box would take its text's width.</summary>
        public override Size GetPreferredSize(Size constrainingSize) { return Size; }
    }

    /// <summary>One bar of ConfigForm's progress; workers write value, the UI thread shows it.</summary>
    public class ConfigProgress : UserControl
    {
        public ProgressBar PB = new ProgressBar();
        public volatile int value;

        public ConfigProgress()
        {
            Size = new Size(200, 40);
            PB.Dock = DockStyle.Fill;
            Controls.Add(PB);
        }
    }

    /// <summary>
    /// A small black display, LED-like, of the current destination: ID on the first line,
    /// description on the second.
    /// </summary>
    public class Consola : UserControl
    {
        private string id = "", descricao = "";
        private static readonly Font fonte = new Font(FontFamily.GenericMonospace, 12, FontStyle.Bold, GraphicsUnit.Pixel);
        private static readonly Brush ambar = new SolidBrush(Color.FromArgb(0xff, 0xbf, 0));

        public Consola()
        {
            DoubleBuffered = true;
            BackColor = Color.Black;
        }

        public void SetInfo(string id, string descricao)
        {
            this.id = id;
            this.descricao = descricao;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawString(id, fonte, ambar, 4, 4);
            e.Graphics.DrawString(descricao, fonte, ambar, 4, 22);
        }
    }
}
