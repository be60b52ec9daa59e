/*
 * Renders a message into a per-pixel integer map for one panel layer. The constructor draws a
 * clone of the message with its offsets cleared to measure its natural size. From that size it
 * computes alignment padding and scroll width, stores them in the message's offsets, and draws the
 * message again. writeRgbBmp turns the second bitmap into Int32Map, and a BitmapROI is built over
 * the same bitmap and area.
 */
using System;
using System.Drawing;

namespace SELTEZA.Paineis {
    public class Layer {
        /// <summary>
        /// Indexed [x, y]; each cell holds -2 for transparent, -1 for erase, or a packed RGB565
        /// colour, and cells never written stay 0.
        /// </summary>
        public int[,] Int32Map;
        public int fullWidth;
        public Rectangle Area;
        public bool Rodar;
        public bool RTL;
        public BitmapROI roi;

        private bool _isRGB;
        public bool IsRGB {
            get {
                return _isRGB;
            }
        }

        public Layer(int xi, int yi, int width, int height, Color CorT, Color CorF, Mensagem m, int linhas, int colunas, bool isRGB = false) {
            // Position is kept in LayerOffset only for auto-mode, aligned or scrolling messages;
            // the local drawing then starts from zero.
            if (m.Pagina.ModoAuto || m.Align != null || m.Scroll == true) {
                m.LayerOffset.Y = yi;
                m.LayerOffset.X = xi;
            }
            _isRGB = isRGB;

            yi = 0;
            int startX = 0;
            // para descobrir o espaço a mais que pode usar no scroll
            Mensagem m2 = m.Clone() as Mensagem;
            // With offsets cleared, realWidth and realHeight measure the bare content, not a
            // previous alignment.
            m2.ClearOffsets();

            RGBbmp bmp = RGBbmp.Generate(m2);
            int realWidth = bmp.Width;
            xi = -startX;
            int realHeight = bmp.Height;

            int padX = 0, padY = 0;
            // Modos de alinhamento da mensagem
            if (m.Align != null) {
                // Integer division: width 96 and realWidth 40 give padX 28 for centre and 56 for
                // right, while left keeps 0. Content wider than the area gives a negative pad.
                if (m.Align == ContentAlignment.BottomCenter || m.Align == ContentAlignment.MiddleCenter || m.Align == ContentAlignment.TopCenter)
                    padX = (width - realWidth) / 2;
                if (m.Align == ContentAlignment.BottomRight || m.Align == ContentAlignment.MiddleRight || m.Align == ContentAlignment.TopRight)
                    padX = width - realWidth;

                if (m.Align == ContentAlignment.BottomLeft || m.Align == ContentAlignment.BottomCenter || m.Align == ContentAlignment.BottomRight)
                    padY = height - realHeight;
                if (m.Align == ContentAlignment.MiddleLeft || m.Align == ContentAlignment.MiddleCenter || m.Align == ContentAlignment.MiddleRight)
                    padY = (height - realHeight) / 2;

                // Vertical padding is stored only in auto mode; horizontal padding is stored for
                // every alignment.
                if (m.Pagina.ModoAuto) {
                    m.AlignOffset.Y = padY;
                }
                m.AlignOffset.X = padX;
            }

            // Scrolling overrides horizontal alignment: AlignOffset.X becomes 0 and the width is
            // the column count minus totalOffsetX or CustomOffset.X. When Pagina.Num.Align is set,
            // the offset is pulled back by CustomOffset.X and the width grows by the same amount
            // instead.
            if (m.Scroll) {
                if (m.Pagina.NumEsq) {
                    m.AlignOffset.X = 0;
                    width = colunas - m.totalOffsetX;
                } else {
                    if (m.Pagina.Num.Align == null) {
                        m.AlignOffset.X = 0;
                        width = colunas - m.CustomOffset.X;
                    } else {
                        m.AlignOffset.X = -m.CustomOffset.X;
                        width += m.CustomOffset.X;
                    }
                }
            }
            bmp = RGBbmp.Generate(m);

            Rodar = m.Scroll;
            RTL = m.RTL;
            fullWidth = Math.Max(width, bmp.Width);
            // A scrolling map holds the bitmap plus one visible width, e.g. 200 + 96 = 296; the
            // extra columns stay 0.
            if (Rodar)
            {
                fullWidth = bmp.Width + width;
            }
            
            Area = new Rectangle(bmp.StartCol, bmp.StartLine, m.Scroll ? width : fullWidth, bmp.Height);
            Int32Map = new int[fullWidth, bmp.Height];
            writeRgbBmp(bmp, Area.X, Area.Y, Area.Width, Area.Height);

            roi = new BitmapROI(bmp, Area.X, Area.Y, xi, yi, width, linhas, colunas, Rodar, RTL);
        }

        public void writeRgbBmp(RGBbmp bmp, int xi, int yi, int width, int height) {
           
            // Loops stop at the smaller of the bitmap and map sizes. Negative coordinates and
            // offsets past the buffer are skipped, leaving those cells at 0.
            if (height == 0) return;

            for (int x = 0; x < bmp.FullBmpSize.Width && x < fullWidth; x++) {
                for (int y = 0; y < bmp.FullBmpSize.Height && y < height; y++) {
                    if (xi + x >= 0 && yi + y >= 0) {
                        int offset = ((yi + y) * bmp.Stride) + ((xi + x) * RGBbmp.bpp);
                        if (offset < bmp.RgbValues.GetLength(0)) {
                            byte b = bmp.RgbValues[offset];
                            byte g = bmp.RgbValues[offset + 1];
                            byte r = bmp.RgbValues[offset + 2];
                            if (r == 127 && g == 127 && b == 127) {
                                Int32Map[x, y] = -2; // transparente.
                                continue;
                            }
                            // White becomes erase only on non-RGB layers; RGB layers keep it as a
                            // colour.
                            if (r == 255 && g == 255 && b == 255 && !IsRGB) {
                                Int32Map[x, y] = -1; // apaga (igual ao transparente, mas vai normalmente buscar um pixeis escuro de um fundo)
                                continue;
                            }
                            // Packs to RGB565 with red in bits 11-15, green in 5-10 and blue in
                            // 0-4. Example: r 200, g 100, b 50 give 0xC800 + 0x320 + 6 = 0xCB26.
                            r = (byte)(r & 0xF8);
                            g = (byte)(g & 0xFC);
                            b = (byte)(b & 0xF8);
                            Int32Map[x, y] = (r << 8) + (g << 3) + (b >> 3);
                        }
                    }
                }
            }
        }
    }
}
