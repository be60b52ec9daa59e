// Stand-in for the OfficePickers colour-picker library, which can't be had here: a tool-strip
// button that shows its colour as an underline and lets the user pick one in the standard
// ColorDialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OfficePickers.ColorPicker
{
    public enum ToolStripColorPickerDisplayType
    {
        NormalImage,
        UnderLineOnly,
        UnderLineAndImage,
    }

    public class ToolStripColorPicker : ToolStripButton
    {
        private Color color = Color.Black;

        public ToolStripColorPickerDisplayType ButtonDisplayStyle { get; set; }

        public Color Color
        {
            get { return color; }
            set
            {
                if (color == value) return;
                color = value;
                Invalidate();
                if (SelectedColorChanged != null) SelectedColorChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectedColorChanged;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (ColorDialog cd = new ColorDialog())
            {
                cd.Color = Color;
                if (cd.ShowDialog() == DialogResult.OK)
                    Color = cd.Color;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ButtonDisplayStyle == ToolStripColorPickerDisplayType.NormalImage) return;
            using (SolidBrush b = new SolidBrush(color))
                e.Graphics.FillRectangle(b, 3, Height - 6, Width - 6, 4);
        }
    }
}
