using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SELTEZA.Controls
{
    /// <summary>
    /// A RichTextBox that can hold images of the project's library. A picture is written as an
    /// RTF \pict group whose \picw value is the image's key (the editor reads the key back from
    /// there), followed by its real height and its goal size in twips.
    /// </summary>
    public class ExRichTextBox : RichTextBox
    {
        /// <summary>Twips per pixel at 96 dpi.</summary>
        private const int TwipsPerPixel = 15;

        /// <summary>
        /// As on Windows, setting the direction the box already has (an inherited No) changes
        /// nothing and raises no RightToLeftChanged.
        /// </summary>
        public override RightToLeft RightToLeft
        {
            get { return base.RightToLeft; }
            set { if (value != base.RightToLeft) base.RightToLeft = value; }
        }

        /// <summary>
        /// The box's RTF. As on Windows, the paragraph mark that closes the text is not read as
        /// a line break; Mono's box read it as one, so each round trip added a line.
        /// </summary>
        public new string Rtf
        {
            get { return base.Rtf; }
            set { base.Rtf = ClosingPar.Replace(value, ""); }
        }

        /// <summary>
        /// The selection as RTF; setting "" deletes the selection (Mono's box threw when that
        /// left the box empty).
        /// </summary>
        public new string SelectedRtf
        {
            get { return base.SelectedRtf; }
            set { if (value == "") SelectedText = ""; else base.SelectedRtf = value; }
        }

        private static readonly Regex ClosingPar = new Regex(@"(?<!\\)\\par(?=[\s}]*$)");

        /// <summary>
        /// As on Windows, a click gives the box the focus. Mono's click only makes it the active
        /// control, which takes the focus only while its form already holds it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Focused) Focus();
            base.OnMouseDown(e);
        }

        public static Size ImageGoalSize(Bitmap bmp)
        {
            return new Size(bmp.Width * TwipsPerPixel, bmp.Height * TwipsPerPixel);
        }

        /// <summary>Puts the image in place of the selection.</summary>
        public void InsertImage(Bitmap bmp, string key)
        {
            SelectedRtf = @"{\rtf1\ansi " + GetImageString(bmp, key) + "}";
        }

        /// <summary>The RTF picture group of the image, as PNG data.</summary>
        public string GetImageString(Image img, string key)
        {
            Size goal = ImageGoalSize(new Bitmap(img));
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(@"{{\pict\pngblip\picw{0}\pich{1}\picwgoal{2}\pichgoal{3} ", key, img.Height, goal.Width, goal.Height);
            sb.Append('\n');
            using (MemoryStream ms = new MemoryStream())
            {
                img.Save(ms, ImageFormat.Png);
                foreach (byte b in ms.ToArray())
                    sb.Append(b.ToString("x2"));
            }
            sb.Append('}');
            return sb.ToString();
        }
    }

    /// <summary>
    /// A zoomable pixel editor: the left button paints Color1, the right button Color2.
    /// </summary>
    public class EditorBitmaps : UserControl
    {
        private Bitmap _bmp;
        private int _zoom = 20;

        public Color Color1 = Color.White;
        public Color Color2 = Color.Black;
        public event EventHandler Changed;

        public EditorBitmaps()
        {
            DoubleBuffered = true;
        }

        public Bitmap Bmp
        {
            get { return _bmp; }
            set { _bmp = value; Resized(); }
        }

        public int Zoom
        {
            get { return _zoom; }
            set { _zoom = Math.Max(1, value); Resized(); }
        }

        /// <summary>Width in pixels; the image keeps its top-left part.</summary>
        public int Largura
        {
            get { return _bmp == null ? 0 : _bmp.Width; }
            set { Redimensiona(value, Altura); }
        }

        public int Altura
        {
            get { return _bmp == null ? 0 : _bmp.Height; }
            set { Redimensiona(Largura, value); }
        }

        private void Redimensiona(int w, int h)
        {
            if (_bmp == null || w < 1 || h < 1 || (w == _bmp.Width && h == _bmp.Height)) return;
            Bitmap n = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(n))
            {
                g.Clear(Color2);
                g.DrawImageUnscaled(_bmp, 0, 0);
            }
            _bmp = n;
            Resized();
        }

        /// <summary>Draws the bitmap over the image from its top-left corner.</summary>
        public void Cola(Bitmap bmp)
        {
            if (_bmp == null) return;
            using (Graphics g = Graphics.FromImage(_bmp))
                g.DrawImage(bmp, 0, 0, bmp.Width, bmp.Height);
            Modified();
        }

        /// <summary>Every pixel becomes white (lit) when it is bright enough, else black.</summary>
        public void ConverterParaMono()
        {
            if (_bmp == null) return;
            for (int x = 0; x < _bmp.Width; x++)
                for (int y = 0; y < _bmp.Height; y++)
                {
                    Color c = _bmp.GetPixel(x, y);
                    _bmp.SetPixel(x, y, c.A >= 128 && c.GetBrightness() >= 0.5f ? Color.White : Color.Black);
                }
            Modified();
        }

        public void Clear()
        {
            if (_bmp == null) return;
            using (Graphics g = Graphics.FromImage(_bmp))
                g.Clear(Color2);
            Modified();
        }

        private void Resized()
        {
            if (_bmp != null)
                AutoScrollMinSize = new Size(_bmp.Width * _zoom + 1, _bmp.Height * _zoom + 1);
            Modified();
        }

        private void Modified()
        {
            Invalidate();
            if (Changed != null && _bmp != null) Changed(this, EventArgs.Empty);
        }

        private void Pinta(MouseEventArgs e)
        {
            if (_bmp == null) return;
            Color c;
            if (e.Button == MouseButtons.Left) c = Color1;
            else if (e.Button == MouseButtons.Right) c = Color2;
            else return;
            int x = (e.X - AutoScrollPosition.X) / _zoom, y = (e.Y - AutoScrollPosition.Y) / _zoom;
            if (x < 0 || y < 0 || x >= _bmp.Width || y >= _bmp.Height || _bmp.GetPixel(x, y).ToArgb() == c.ToArgb()) return;
            _bmp.SetPixel(x, y, c);
            Modified();
        }

        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); Pinta(e); }
        protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); Pinta(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_bmp == null) return;
            Graphics g = e.Graphics;
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            for (int x = 0; x < _bmp.Width; x++)
                for (int y = 0; y < _bmp.Height; y++)
                    using (SolidBrush b = new SolidBrush(_bmp.GetPixel(x, y)))
                        g.FillRectangle(b, x * _zoom, y * _zoom, _zoom - 1, _zoom - 1);
        }
    }
}
