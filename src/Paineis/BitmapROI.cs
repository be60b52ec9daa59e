using System.Drawing;

namespace SELTEZA.Paineis
{
    /// <summary>
    /// The visible window of a layer on the sign: where the rendered message sits (X, Y), where
    /// it starts inside the bitmap (xi, yi) and how wide the window is; a scrolling layer moves
    /// its content through the window, in reading direction unless RTL.
    /// </summary>
    public class BitmapROI
    {
        public RGBbmp Bmp;
        public Rectangle Window;
        public Point Start;
        public bool Rodar;
        public bool RTL;

        public BitmapROI(RGBbmp bmp, int x, int y, int xi, int yi, int width, int linhas, int colunas, bool rodar, bool rtl)
        {
            Bmp = bmp;
            Start = new Point(xi, yi);
            // The window never reaches past the sign.
            Window = Rectangle.Intersect(new Rectangle(x, y, width, bmp.Height), new Rectangle(0, 0, colunas, linhas));
            Rodar = rodar;
            RTL = rtl;
        }
    }
}
