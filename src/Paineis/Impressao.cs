/*
 * Prints or previews the project's destinos, either as a full listing of each painel's paginas
 * (text, and optionally a panel drawing) or as a simple list of IDs and descriptions. The
 * constructor builds one Painel per config, asks for page setup, then opens a preview or a print
 * dialog on one PrintDocument. Before a real print, BeginPrint runs the whole document through
 * NoPrintController with _preprocessing set, so the same page handler only counts pages and gives
 * the total for the "n/total" footer. The cursors _d, _i and _p survive between PrintPage calls,
 * so each call resumes where the last page stopped.
 */
using CoolPrintPreview;
using SELTEZA.Grupos;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SELTEZA.Paineis
{
    /// <summary>
    /// Holds the layout state for one print job; coordinates are in millimetres except while a
    /// panel drawing is in document units.
    /// </summary>
    public class Impressao
    {
        #region "Window APIs"
        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int capindex);
        #endregion
        #region "Fields"
        /// <summary>
        /// GetDeviceCaps indices for the printable area's offset from the paper edge, which
        /// GetDeviceCaps returns in device pixels; read by getPrinterBounds.
        /// </summary>
        const int PHYSICALOFFSETX = 112;
        const int PHYSICALOFFSETY = 113;
        private Point _printerOffset;
        private List<Painel> Paineis;
        private PrintDocument _printDoc;
        /// <summary>
        /// Counts the pages finished in the current pass: it is the footer's page number while
        /// printing and the page total after the counting pass.
        /// </summary>
        private int _page;
        /// <summary>
        /// _d, _i and _p index the destino, painel and pagina where the next PrintPage call
        /// resumes; BeginPrint zeroes them before each pass.
        /// </summary>
        private int _d;
        private int _i;
        private int _p;
        private int _totalpages;
        /// <summary>
        /// Widest painel, converted to millimetres in the constructor; it widens each column of the
        /// full layout when images are printed.
        /// </summary>
        private int maxPainelWidth;
        /// <summary>
        /// True while pageCount runs the counting pass: the handlers then skip drawing, and the
        /// nested BeginPrint does not start another count.
        /// </summary>
        private bool _preprocessing;
        private string _filename;
        private bool _printImages;
        #endregion

        private static NoPrintController noPrinting = new NoPrintController();

        #region "Fonts and Pens"
        private static Font fontTituloDestino = new Font("Courier New", 14, FontStyle.Bold);
        private static Font fontTituloDestinoSimple = new Font(Properties.Settings.Default.DefaultFontName, 10, FontStyle.Bold);
        private static Font fontDestino = new Font("Courier New", 10);

        private static Font fontNumerico = new Font(Properties.Settings.Default.DefaultFontName, 10);
        private static Font fontCampos = new Font(Properties.Settings.Default.DefaultFontName, 10);

        private static Font fontIdxIndicador = new Font(Properties.Settings.Default.DefaultFontName, 7);
        private static Font fontIdxPagina = new Font(Properties.Settings.Default.DefaultFontName, 7);
        private static Font fontFooter = new Font(Properties.Settings.Default.DefaultFontName, 6);

        /// <summary>
        /// Width 0.1 in the page unit, which is millimetres while drawing.
        /// </summary>
        private static Pen pretoFino = new Pen(Color.Black, .1f);
        #endregion

        public Impressao(GrupoDestinos grupo, bool preview, string filename, bool fullPrint, bool printImages)
        {
            _filename = filename;
            _printImages = printImages;
            Paineis = new List<Painel>();
            // One Painel per config, in config order, so index _i selects both Paineis[_i] and a
            // destino's _i-th list of paginas.
            for (int i = 0; i < Program.PROJECTO.configs.Count; i++)
            {
                Painel panel = new Painel();
                panel.ResizePainel(Program.PROJECTO.configs[i].Colunas, Program.PROJECTO.configs[i].Linhas, 4, 4, 4);
                Paineis.Add(panel);
                if (panel.Width > maxPainelWidth)
                    maxPainelWidth = panel.Width;
            }
            // Width is in document units (1/300 inch) until here, e.g. 600 becomes 50 mm.
            maxPainelWidth = Doc2mm(maxPainelWidth);

            _printDoc = new PrintDocument();
            // Only one page handler is attached, so fullPrint picks the layout for the whole job.
            if (fullPrint)
                _printDoc.PrintPage += printDoc_PrintPageFull;
            else
                _printDoc.PrintPage += printDoc_PrintPageSimple;
            _printDoc.BeginPrint += printDoc_BeginPrint;
            using (PageSetupDialog sd = new PageSetupDialog())
            {
                sd.Document = _printDoc;
                sd.EnableMetric = true;
                sd.AllowPrinter = false;
                PageSettings s = new PageSettings();
                // Margins are in hundredths of an inch, so 40 is about 10 mm.
                s.Margins = new Margins(40, 40, 40, 40);
                sd.PageSettings = s;
                // Cancelling the setup ends the constructor with nothing previewed or printed; the
                // chosen settings are applied only on OK.
                if (sd.ShowDialog() != DialogResult.OK) return;
                _printDoc.DefaultPageSettings = s;
            }
            if (preview)
            {
                using (CoolPrintPreviewDialog pp = new CoolPrintPreviewDialog())
                {
                    pp.WindowState = FormWindowState.Maximized;
                    pp.Document = _printDoc;
                    pp.ShowDialog();
                }
            }
            else
            {
                using (PrintDialog pd = new PrintDialog())
                {
                    pd.ShowNetwork = true;
                    pd.AllowPrintToFile = false;
                    pd.UseEXDialog = true;
                    pd.Document = _printDoc;
                    pd.PrinterSettings.MinimumPage = pd.PrinterSettings.FromPage = 1;
                    pd.PrinterSettings.MaximumPage = pd.PrinterSettings.ToPage = 1;
                    DialogResult result = pd.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // Print fires BeginPrint, which counts the pages before the first real
                        // page is drawn.
                        _printDoc.Print();
                    }
                }
            }
        }

        private int pageCount
        {
            get
            {
                // With NoPrintController the pages go to a 1x1 bitmap, so the handler's layout
                // runs with no output; the saved controller is put back for the real pass.
                _preprocessing = true;

                PrintController save = _printDoc.PrintController;
                _printDoc.PrintController = noPrinting;
                _printDoc.Print();
                _printDoc.PrintController = save;

                _preprocessing = false;
                // _page now holds the number of pages the handler finished.
                return _page;
            }
        }

        private void printDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            // Cursors are reset before the count and again after it, because the counting pass
            // leaves them at the end of the data.
            _page = 0;
            _d = 0;
            _i = 0;
            _p = 0;
            if (!_preprocessing)
            {
                _totalpages = pageCount;
                _page = 0;
                _d = 0;
                _i = 0;
                _p = 0;
            }
        }

        private void printDoc_PrintPageFull(object sender, PrintPageEventArgs e)
        {
            if (e.Cancel)
            {
                e.HasMorePages = false;
                return;
            }
            // MarginBounds is in hundredths of an inch, and multiplying by 0.254 gives
            // millimetres, truncated: 40 becomes 10.
            int _leftMargin = (int)(e.MarginBounds.Left * 0.254f);
            int _topMargin = (int)(e.MarginBounds.Top * 0.254f);
            int _widthMargin = (int)(e.MarginBounds.Width * 0.254f);
            int _heightMargin = (int)(e.MarginBounds.Height * 0.254f);

            if (!_preprocessing)
            {
                e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                // On a real printer the Graphics origin is the printable area's corner, not the
                // paper's, so the margins are pulled back by the physical offset; the preview gets
                // no shift.
                if (!_printDoc.PrintController.IsPreview)
                {
                    _printerOffset = getPrinterBounds(e.Graphics);
                    _leftMargin -= _printerOffset.X;
                    _topMargin -= _printerOffset.Y;
                }
            }
            int startTop = _topMargin;

            int y = startTop;  //y -> Linha onde desenha
            // Columns are 70 mm wide, plus the widest painel when drawings are printed. A 190 mm
            // wide area gives 190/70 = 2 columns of sizePage = 95 mm; an area narrower than one
            // column still gets one column.
            int sizePainelDesenho = _printImages ? 70 + maxPainelWidth : 70;  //Largura do desenho de cada página
            int x = 0;   //x -> Nº da página em relação ao documento de impressão. Usado para a área de impressão
            int offsetX = 0;
            int ncol = _widthMargin / sizePainelDesenho; // ncol -> nº de páginas por linha
            int sizePage = 0; //sizePage -> Largura total do desenho de uma página individual
            // An item opens a new column once y passes 30 mm above the bottom margin, which leaves
            // room for the footer.
            int footerBoundry = _topMargin + _heightMargin - 30;
            ncol = ncol == 0 ? 1 : ncol;
            sizePage = _widthMargin / ncol;

            // The destino title is drawn only while the current painel still has a pagina, so a
            // page that resumes inside a destino's painel repeats its title.
            while (_d < Program.PROJECTO.grupoDestinos.Count)
            {
                Destino destino = Program.PROJECTO.grupoDestinos[_d];
                if (_i < Paineis.Count && _p < Program.PROJECTO.grupoDestinos[_d][_i].Count)
                {
                    if (!_preprocessing)
                    {
                        DrawString(e.Graphics, destino.ID, fontTituloDestino, Brushes.Black, _leftMargin + offsetX, y);
                        DrawString(e.Graphics, destino.Descricao, fontTituloDestino, Brushes.Black, _leftMargin + 20 + offsetX, y);
                    }
                    y += 7;
                }
                while (_i < Paineis.Count)
                {
                    Painel panel = null;
                    if (_printImages)
                        panel = Paineis[_i];
                    while (_p < Program.PROJECTO.grupoDestinos[_d][_i].Count)
                    {
                        Pagina pagina = Program.PROJECTO.grupoDestinos[_d][_i][_p];
                        int desenhoHeight = 0;

                        int requiredSize = 0; //required size -> size in lines required for text rendering and assuming
                                              //the background drawing is bellow. This is necessary to prevent the
                                              //rendering of the numeric description over the drawing in the next page.
                        if (pagina.Num.Text != "")
                            requiredSize = 1;
                        // Messages start below the Num line. A Num and two non-empty messages give
                        // requiredSize 3, so 15 mm, with the messages at y+5 and y+10.
                        int imgExtraYSize = requiredSize;
                        foreach (Mensagem m in pagina)
                        {
                            if (m.Text != "")
                                requiredSize++;
                        }

                        if (!_preprocessing)
                        {
                            // The (painel, pagina) label, both counted from 1.
                            DrawString(e.Graphics, string.Format("({0},{1})", _i + 1, _p + 1), fontIdxIndicador, Brushes.Black, _leftMargin + offsetX, y + 1);
                            if (pagina.Num.Text != "")
                                DrawString(e.Graphics, pagina.Num.Text, fontNumerico, Brushes.Black, 10 + _leftMargin + offsetX, y);
                            foreach (Mensagem m in pagina)
                            {
                                // Only non-empty messages take a line, as in requiredSize.
                                if (m.Text != "")
                                    DrawString(e.Graphics, m.Text, fontCampos, Brushes.Black, 10 + _leftMargin + offsetX, y + 5 * imgExtraYSize++);
                            }
                            if (_printImages)
                            {
                                panel.ProcessaParaImpressao(pagina);
                                // The panel draws in document units (1/300 inch), so the unit is
                                // switched, the origin is moved using millimetres converted to
                                // document units, and both are undone afterwards so the later text
                                // still uses millimetres. The unit is switched first: libgdiplus
                                // (Mono) fixes a translation in the unit in force when it is made.
                                e.Graphics.PageUnit = GraphicsUnit.Document;
                                // The drawing's origin goes to the column's horizontal middle, 2
                                // mm below the item's top line.
                                e.Graphics.TranslateTransform(MM2Doc(_leftMargin + sizePage / 2 + offsetX), MM2Doc(y + 2));
                                panel.DrawBackground(e.Graphics, Brushes.White);
                                Size desenhoSize = panel.DrawBorder(e.Graphics);
                                e.Graphics.TranslateTransform(-MM2Doc(_leftMargin + sizePage / 2 + offsetX), -MM2Doc(y + 2));
                                e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                                desenhoHeight = Doc2mm(desenhoSize.Height + 5);
                            }
                        }
                        // The counting pass reserves the same drawing height as the real one.
                        else if (_printImages)
                            desenhoHeight = Doc2mm(panel.DrawBorder(e.Graphics).Height + 5);
                        int required = 5 * requiredSize;
                        // The item takes the taller of its drawing and its text lines, plus a 1 mm
                        // gap.
                        y += desenhoHeight < required ? required : desenhoHeight;
                        y += 1;
                        // The check comes after the item is placed, so an item that crosses the
                        // boundary stays in this column and the next item opens the next column at
                        // startTop.
                        bool flagNewY = y > footerBoundry;
                        if (flagNewY)
                        {
                            x++;
                            offsetX = x * sizePage;
                            y = startTop;
                        }
                        // The page ends only when the last column fills. _p is advanced first, so
                        // the next call starts at the following pagina; x, y and offsetX are
                        // locals and start over on the new page.
                        bool flagNewPage = flagNewY && x == ncol;
                        _p++;
                        if (flagNewPage)
                        {
                            _page++;
                            if (!_preprocessing)
                            {
                                printFooter(e.Graphics, _leftMargin, _topMargin, _heightMargin, _widthMargin);
                            }

                            e.HasMorePages = true;
                            return;
                        }
                    }
                    // After a painel, the next one starts at its first pagina, with a 1 mm gap
                    // unless the column has just restarted.
                    _p = 0;
                    _i++;
                    if (y != _topMargin) y += 1;
                }
                // Destinos are separated by 5 mm, skipped at the top of a column.
                _i = 0;
                _d++;
                if (y != _topMargin) y += 5;
            }
            // All destinos are laid out, so this page is the last one.
            _page++;
            if (!_preprocessing)
            {
                printFooter(e.Graphics, _leftMargin, _topMargin, _heightMargin, _widthMargin);
            }

            e.HasMorePages = false;
        }

        /// <summary>
        /// Lists the destinos only, one 5 mm line each, in columns that are each headed by ID and
        /// description labels.
        /// </summary>
        private void printDoc_PrintPageSimple(object sender, PrintPageEventArgs e)
        {
            if (e.Cancel)
            {
                e.HasMorePages = false;
                return;
            }
            int _leftMargin = (int)(e.MarginBounds.Left * 0.254f);
            int _topMargin = (int)(e.MarginBounds.Top * 0.254f);
            int _widthMargin = (int)(e.MarginBounds.Width * 0.254f);
            int _heightMargin = (int)(e.MarginBounds.Height * 0.254f);

            if (!_preprocessing)
            {
                e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                if (!_printDoc.PrintController.IsPreview)
                {
                    _printerOffset = getPrinterBounds(e.Graphics);
                    _leftMargin -= _printerOffset.X;
                    _topMargin -= _printerOffset.Y;
                }
            }
            // Rows start 8 mm down, under the labels and the rule at 5 mm. With top 10 and height
            // 277, rows fall at 18, 23, … and the column switches once y passes 277, which happens
            // after 52 rows.
            int startTop = _topMargin + 8;
            int y = startTop;  //y -> Linha onde desenha
            // Columns are 62 mm wide: a 190 mm area gives 3 columns of 63 mm.
            int sizePainelDesenho = 8 + 54;  //Largura do desenho de cada página
            int x = 0;   //x -> Nº da página em relação ao documento de impressão. Usado para a área de impressão
            int offsetX = 0;
            int ncol = _widthMargin / sizePainelDesenho; // ncol -> nº de páginas por linha
            int sizePage = 0; //sizePage -> Largura total do desenho de uma página individual
            int footerBoundry = _topMargin + _heightMargin - 10;
            ncol = ncol == 0 ? 1 : ncol;
            sizePage = _widthMargin / ncol;

            if (!_preprocessing) e.Graphics.DrawLine(pretoFino, _leftMargin, _topMargin + 5, _leftMargin + _widthMargin, _topMargin + 5);
            while (_d < Program.PROJECTO.grupoDestinos.Count)
            {
                // Labels are drawn whenever a column starts, at the margin top rather than at y.
                if (!_preprocessing && y == startTop)
                {
                    DrawString(e.Graphics, SettingsManager.getText("PRINT_HEADER_ID"), fontTituloDestinoSimple, Brushes.Black, _leftMargin + offsetX, _topMargin);
                    DrawString(e.Graphics, SettingsManager.getText("PRINT_HEADER_DESCRIPTION"), fontTituloDestinoSimple, Brushes.Black, _leftMargin + offsetX + 15, _topMargin);
                }
                Destino destino = Program.PROJECTO.grupoDestinos[_d];
                if (!_preprocessing)
                {
                    DrawString(e.Graphics, destino.ID, fontDestino, Brushes.Black, _leftMargin + offsetX, y);
                    DrawString(e.Graphics, destino.Descricao, fontDestino, Brushes.Black, _leftMargin + 15 + offsetX, y);
                }
                y += 5;
                bool flagNewY = y > footerBoundry;
                if (flagNewY)
                {
                    x++;
                    offsetX = x * sizePage;
                    y = startTop;
                }
                bool flagNewPage = flagNewY && x == ncol;
                // _d moves on before a page break, so the next call starts at the following
                // destino.
                _d++;
                if (flagNewPage)
                {
                    _page++;
                    if (!_preprocessing)
                    {
                        printFooter(e.Graphics, _leftMargin, _topMargin, _heightMargin, _widthMargin);
                    }
                    e.HasMorePages = true;
                    return;
                }
            }
            _page++;
            if (!_preprocessing)
            {
                printFooter(e.Graphics, _leftMargin, _topMargin, _heightMargin, _widthMargin);
            }
            e.HasMorePages = false;
        }

        /// <summary>
        /// The footer uses the last 4 mm of the margin area: a rule, fixed text at the left, the
        /// file name without extension centred, and "page/total" right-aligned using widths
        /// measured in millimetres; _totalpages comes from the counting pass.
        /// </summary>
        private void printFooter(Graphics g, int leftMargin, int topMargin, int heightMargin, int widthMargin)
        {
            string filename = _filename == null ? "" : Path.GetFileNameWithoutExtension(_filename);
            g.DrawLine(pretoFino, leftMargin, topMargin + heightMargin - 4, leftMargin + widthMargin, topMargin + heightMargin - 4);
            DrawString(g, "SELTEZA - Example Company", fontFooter, Brushes.Black, leftMargin, topMargin + heightMargin - 3);
            SizeF size = MeasureString(filename, fontFooter);
            DrawString(g, filename, fontFooter, Brushes.Black, leftMargin + (widthMargin - size.Width) / 2, topMargin + heightMargin - 3);
            string pageNum = string.Format("{0}/{1}", _page, _totalpages);
            size = MeasureString(pageNum, fontFooter);
            DrawString(g, pageNum, fontFooter, Brushes.Black, leftMargin + widthMargin - size.Width, topMargin + heightMargin - 3);
        }

        /// <summary>
        /// Draws the text with its top-left corner at (x, y) in page units. The origin is moved
        /// by the world transform, which every host applies to text: libgdiplus (Mono) reads a
        /// string's own origin in device units, whatever the page unit.
        /// </summary>
        private static void DrawString(Graphics g, string s, Font font, Brush brush, float x, float y)
        {
            // Restoring the state removes the translation again, so it neither adds up across
            // calls nor changes the caller's transform.
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            g.TranslateTransform(x, y);
            g.DrawString(s, font, brush, 0, 0);
            g.Restore(state);
        }

        /// <summary>
        /// Shared 1x1 bitmap, used only to measure text.
        /// </summary>
        private static Graphics medida = Graphics.FromImage(new Bitmap(1, 1));

        /// <summary>
        /// The text's size in millimetres, measured in the pixels of a bitmap: libgdiplus (Mono)
        /// measures in device units, whatever the page unit.
        /// </summary>
        private static SizeF MeasureString(string s, Font font)
        {
            SizeF size = medida.MeasureString(s, font);
            // Pixels to millimetres: 48 px at 96 dpi is 12.7 mm.
            return new SizeF(size.Width * 25.4f / medida.DpiX, size.Height * 25.4f / medida.DpiY);
        }

        /// <summary>
        /// Document units are 1/300 inch, about 11.81 per millimetre, and the result is truncated:
        /// 600 gives 50 mm.
        /// </summary>
        private int Doc2mm(int x)
        {
            return (int)(x / (300.0 / 25.4));
        }

        /// <summary>
        /// The inverse of Doc2mm, also truncated: 10 mm gives 118.
        /// </summary>
        private int MM2Doc(int x)
        {
            return (int)(x * (300.0 / 25.4));
        }

        Point getPrinterBounds(Graphics g)
        {
            // The HDC is released in finally so that the Graphics can be drawn on again even if
            // the call fails.
            IntPtr hdc = g.GetHdc();
            int x = 0, y = 0;
            try
            {
                x = GetDeviceCaps(hdc, PHYSICALOFFSETX);
                y = GetDeviceCaps(hdc, PHYSICALOFFSETY);
            }
            // Where the host has no GetDeviceCaps (Mono), the printable area starts at the corner.
            catch (EntryPointNotFoundException) { }
            catch (DllNotFoundException) { }
            finally { g.ReleaseHdc(hdc); }
            // Device pixels to millimetres at the device's resolution: 100 px at 600 dpi gives 4
            // mm. Without the API both values stay 0.
            x = (int)((x * (25.4)) / g.DpiX);
            y = (int)((y * (25.4)) / g.DpiY);
            return new Point(x, y);
        }

        /// <summary>
        /// Gives every page the same off-screen Graphics and does nothing at start or end, so Print
        /// only runs the page handlers' layout.
        /// </summary>
        public class NoPrintController : PrintController
        {
            public NoPrintController() : base()
            {
                // g is static and shared by all instances; each construction replaces it.
                g = Graphics.FromImage(new Bitmap(1, 1));
            }

            public override void OnEndPage(System.Drawing.Printing.PrintDocument document, System.Drawing.Printing.PrintPageEventArgs e)
            {
            }

            static Graphics g;

            public override Graphics OnStartPage(System.Drawing.Printing.PrintDocument document, System.Drawing.Printing.PrintPageEventArgs e)
            {
                return g;
            }

            public override void OnEndPrint(System.Drawing.Printing.PrintDocument document, System.Drawing.Printing.PrintEventArgs e)
            {
            }

            public override void OnStartPrint(System.Drawing.Printing.PrintDocument document, System.Drawing.Printing.PrintEventArgs e)
            {
            }
        }
    }
}
