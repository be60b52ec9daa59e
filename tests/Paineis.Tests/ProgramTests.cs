/*
 * Covers the program's text tables, bitmap fonts, text and RTF helpers, and the pixel editor. It
 * also covers project features reached through MainForm and Impressao: CSV, U22 and UB0 import or
 * save, the serialized offset table, image-in-use checks, two-pass printing and hybrid layout.
 * Private members are reached by reflection through Call, Pagina and CampoImpressao. Where
 * building MainForm or Impressao opens a modal dialog, a thread-pool timer keeps closing every
 * other open form until construction returns. The tests write fixed file names in the temp
 * directory and replace Program.PROJECTO, so they depend on not running in parallel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELTEZA;
using SELTEZA.Controls;
using SELTEZA.Paineis;
using XDesigner.RTF;
using Xunit;

namespace Paineis.Tests
{
    public class TextosTests
    {
        [Fact]
        public void GetTextResolvesLanguageSharedAliasTokenAndMissingKeys()
        {
            // Settings.Default is shared. Language 1 is expected to yield English and 2
            // Portuguese, and the value is set back to 1 at the end so later tests see English.
            SELTEZA.Paineis.Properties.Settings.Default.Language = 1;
            Assert.Equal("Destination", SettingsManager.getText("DESTINATION_TITLE"));
            Assert.Equal("OK", SettingsManager.getText("OK"));
            Assert.Equal("Card found", SettingsManager.getText("CFCARD_REMOVE_TITLE"));
            Assert.Equal("Error", SettingsManager.getText("MAIN_PROJECT_SAVE_ERRORS_TITLE"));
            // A key absent from the table comes back as EN_ followed by the key, rather than as an
            // exception or an empty string.
            Assert.Equal("EN_NO_SUCH_TEXT", SettingsManager.getText("NO_SUCH_TEXT"));
            Assert.Equal("Destination", SettingsManager.getText("MAIN_DESTINATION_DELETE_TITLE"));
            Assert.Equal("Image editor", SettingsManager.getText("BITMAP_EDIT_APPLYCHANGES_TITLE"));
            SELTEZA.Paineis.Properties.Settings.Default.Language = 2;
            Assert.Equal("Destino", SettingsManager.getText("DESTINATION_TITLE"));
            SELTEZA.Paineis.Properties.Settings.Default.Language = 1;
        }
    }

    public class FontesTests
    {
        [Fact]
        public void FontsLoadSortedAndMeasureGlyphsPlusSpacing()
        {
            var g = new SELTEZA.Grupos.GrupoFontsBmp();
            // LoadAllAsmDirectory must yield at least 8 fonts, and the loop checks that the group
            // is already in CompareTo order.
            g.LoadAllAsmDirectory();
            Assert.True(g.Count >= 8);
            for (int i = 1; i < g.Count; i++) Assert.True(g[i - 1].CompareTo(g[i]) <= 0);
            var f = g["07x05"];
            Assert.Equal(7, f.sizey);
            Assert.Equal(5, f.sizex);
            int a = f['A'].Width, b = f['B'].Width;
            // The width is the sum of the glyph widths plus the spacing argument between
            // neighbours. ABA has two gaps, giving a + b + a + 2 * 2; an empty string measures 0.
            Assert.Equal(a + b + a + 2 * 2, f.getStringSize("ABA", 2).Width);
            Assert.Equal(0, f.getStringSize("", 2).Width);
            // Each listed letter, digit, space, tilde and accented capital must have a glyph; a
            // newline must not.
            foreach (char c in "AZaz09 ~\u00C7\u00DC") Assert.True(f.ContainsKey(c), c.ToString());
            Assert.False(f.ContainsKey('\n'));
            string texto = SELTEZA.Paineis.asmFonts.fnt_00_05x05;
            // EspacamentoMin is parsed from the font text itself: changing Min 1 to Min 2 in the
            // source makes the parsed value 2.
            Assert.Equal(2, new SELTEZA.Fontes.bmpFont(texto.Replace("Min 1", "Min 2")).EspacamentoMin);
        }
    }

    public class HelpersTests
    {
        [Fact]
        public void LatinAndDirectionOfTexts()
        {
            Assert.True(TextHelpers.isLatin("LISBOA \u00C9VORA 12"));
            Assert.False(TextHelpers.isLatin("\u00E9")); // past the fonts' 221 glyphs
            Assert.False(TextHelpers.isLatin("\u05E9\u05DC\u05D5\u05DD"));
            Assert.Equal(RightToLeft.No, TextHelpers.RTL("LISBOA"));
            // Hebrew letters after a Latin A still make the string right-to-left, as does Arabic
            // on its own.
            Assert.Equal(RightToLeft.Yes, TextHelpers.RTL("A \u05E9\u05DC\u05D5\u05DD"));
            Assert.Equal(RightToLeft.Yes, TextHelpers.RTL("\u0627\u0644\u0631\u064A\u0627\u0636"));
        }

        [Fact]
        public void RtfIsReadIntoRunsAndPictures()
        {
            var d = new RTFDomDocument();
            d.LoadRTFText(@"{\rtf1\ansi\deff0{\fonttbl{\f0\fnil Arial;}{\f1\fswiss Tahoma;}}{\colortbl ;\red255\green0\blue0;}" +
                @"\f0\fs24 AB \cf1\f1\fs16 C\'c7\u1488?{\pict\pngblip\picw12\pich7\picwgoal180\pichgoal105 " + "\n" + @"89504e47}D\par}");
            Assert.Equal(4, d.Elements.Count);
            var t0 = (RTFDomText)d.Elements[0];
            Assert.Equal("AB ", t0.Text);
            Assert.Equal("Arial", t0.Format.FontName);
            Assert.Equal(12f, t0.Format.FontSize);
            var t1 = (RTFDomText)d.Elements[1];
            Assert.Equal("C\u00C7\u05D0", t1.Text);
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), t1.Format.TextColor.ToArgb());
            Assert.Equal("Tahoma", t1.Format.FontName);
            Assert.Equal(8f, t1.Format.FontSize);
            // picw sets the image's Width to 12; the D after the picture becomes a fourth element.
            Assert.Equal(12, ((RTFDomImage)d.Elements[2]).Width);
            Assert.Equal("D", ((RTFDomText)d.Elements[3]).Text);
        }

        [Fact]
        public void EditorPaintsResizesConvertsAndClears()
        {
            // Zoom 10 maps each bitmap pixel to a 10 x 10 block. The left click at 25,15 paints
            // pixel 2,1 with Color1, and the right click at 5,5 hits pixel 0,0, which must then be
            // opaque black.
            using (var e = new EditorBitmaps { Zoom = 10 })
            {
                int changed = 0;
                e.Changed += (s, a) => changed++;
                e.Bmp = new Bitmap(4, 3);
                e.Color1 = Color.Red;
                MethodInfo down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
                down.Invoke(e, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 25, 15, 0) });
                down.Invoke(e, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                Assert.Equal(Color.Red.ToArgb(), e.Bmp.GetPixel(2, 1).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), e.Bmp.GetPixel(0, 0).ToArgb());
                // Widening to 6 and shortening to 2 keeps existing pixels at their coordinates, so
                // pixel 2,1 stays red.
                e.Largura = 6;
                e.Altura = 2;
                Assert.Equal(new Size(6, 2), e.Bmp.Size);
                Assert.Equal(Color.Red.ToArgb(), e.Bmp.GetPixel(2, 1).ToArgb());
                e.Bmp.SetPixel(5, 0, Color.FromArgb(40, 40, 40));
                // Mono conversion is expected to turn the red pixel white and the dark 40,40,40
                // pixel black. Clear then blackens everything, and these edits must raise Changed
                // at least five times.
                e.ConverterParaMono();
                Assert.Equal(Color.White.ToArgb(), e.Bmp.GetPixel(2, 1).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), e.Bmp.GetPixel(5, 0).ToArgb());
                e.Clear();
                Assert.Equal(Color.Black.ToArgb(), e.Bmp.GetPixel(2, 1).ToArgb());
                Assert.True(changed >= 5);
            }
        }
    }

    public class ProjectoTests
    {
        /// <summary>
        /// Finds a private instance method by the runtime types of its arguments and invokes it;
        /// because GetType is called on each argument, none may be null.
        /// </summary>
        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null,
                Array.ConvertAll(args, a => a.GetType()), null).Invoke(o, args);
        }

        static void CloseDialogs()
        {
            // OpenForms is copied first because closing a form changes the collection. BeginInvoke
            // is used because the timer runs on a thread-pool thread while each form belongs to
            // the UI thread. MainForm itself is left open.
            foreach (Form d in new System.Collections.ArrayList(Application.OpenForms))
                if (!(d is MainForm)) d.BeginInvoke((Action)d.Close);
        }

        /// <summary>
        /// The timer first fires after 500 ms and repeats every 500 ms while the constructor
        /// blocks; it is disposed as soon as the constructor returns.
        /// </summary>
        static MainForm NewMainForm()
        {
            // The test host's own arguments reach MainForm's command-line Open, which answers
            // with an "unknown file" message box: close it.
            using (new System.Threading.Timer(_ => CloseDialogs(), null, 500, 500))
                return new MainForm();
        }

        [Fact]
        public void CsvLinesBecomeDestinationsWithPagesPerSign()
        {
            Program.PROJECTO = new Projecto();
            string file = Path.Combine(Path.GetTempPath(), "paineis-test.csv");
            // From these five lines the asserts expect three destinations, listed with IDs 00002
            // and 00012 first, followed by one with an empty description.
            File.WriteAllLines(file, new[] { "c;comment", "12;LISBOA ORIENTE DIRECTO;12;LISBOA;ORIENTE;;5;LX;;", ";;9;;;", "x", "99;" });
            MainForm f = NewMainForm();
            try { Assert.Equal(true, Call(f, "ImportCSVFile", file)); }
            finally { f.Dispose(); }
            Projecto prj = Program.PROJECTO;
            Assert.Equal(3, prj.grupoDestinos.Count);
            Destino d = prj.grupoDestinos[0];
            Assert.Equal("00002", d.ID); // an empty ID takes the line count
            Destino lx = prj.grupoDestinos[1];
            Assert.Equal("00012", lx.ID);
            // The description is LISBOA ORIENTE DIRECTO cut to its first 16 characters.
            Assert.Equal("LISBOA ORIENTE D", lx.Descricao);
            // This line yields two entries: the first holds number 12 with ORIENTE on its second
            // line, and the second holds LX.
            Assert.Equal(2, lx.Count);
            Assert.Equal("12", lx[0][0].Num.Text);
            Assert.Equal("ORIENTE", lx[0][0][1].Text);
            Assert.Equal("LX", lx[1][0][0].Text);
            Assert.Equal("", prj.grupoDestinos[2].Descricao); // no fourth field to fall back on
        }

        [Fact]
        public void SavedOffsetsPointAtTheirBlocksWithShortIds()
        {
            Program.PROJECTO = new Projecto();
            Program.PROJECTO.configs.Add(new ConfigPainel(112, 16, DisplayTypes.Mono));
            foreach (string id in new[] { "00003", "12", "7" })
            {
                Destino d = new Destino(id, "D" + id);
                InfoIndicador ii = new InfoIndicador();
                ii[0][0].Text = "L" + id;
                PainelBuilder.ProcessPagina(Program.PROJECTO.configs[0], ii[0]);
                d.Add(ii);
                Program.PROJECTO.grupoDestinos.Add(d);
            }
            // OrganizaMemoria returns one byte block per destination, and the serialized project
            // must contain each block unchanged at the offset its table entry records.
            System.Collections.Generic.List<System.Collections.Generic.List<byte>> blocos = StaticFunctions.OrganizaMemoria();
            byte[] bytes = Program.PROJECTO.Serialize().ToArray();
            for (int i = 0; i < 3; i++)
            {
                // Table entries are 25 bytes long and start at byte 128. Each holds a 5-character
                // ASCII ID padded with '0' (12 becomes 00012), with an Int32 offset read by
                // BitConverter at +21. Entry 2 thus has its ID at 178 and its offset at 199.
                Assert.Equal(Program.PROJECTO.grupoDestinos[i].ID.PadLeft(5, '0'), System.Text.Encoding.ASCII.GetString(bytes, 128 + 25 * i, 5));
                int offset = BitConverter.ToInt32(bytes, 128 + 25 * i + 21);
                Assert.Equal(blocos[i].ToArray(), bytes.Skip(offset).Take(blocos[i].Count).ToArray());
            }
            // The three entries end at 203, and seven bytes further on the test expects the ID
            // 00007.
            Assert.Equal("00007", System.Text.Encoding.ASCII.GetString(bytes, 128 + 75 + 7, 5)); // the index, sorted by ID
        }

        [Fact]
        public void ImageInUseMatchesTheWholeKey()
        {
            Program.PROJECTO = new Projecto();
            // Mono's box drops pictures, so the message is built with its RTF as Windows keeps it.
            string rtf = @"{\rtf1\ansi " + new ExRichTextBox().GetImageString(new Bitmap(2, 2), "12") + "}";
            Destino d = new Destino("00001", "D");
            InfoIndicador ii = new InfoIndicador();
            ii[0].Num = new Mensagem(TipoMsg.Text, rtf, "", null, 0, 0, null, false, false, false, null, null, null, null,
                new System.Collections.Generic.List<MsgObject>(), null);
            d.Add(ii);
            Program.PROJECTO.grupoDestinos.Add(d);
            // UsesImage must match the full key 12 and must not report key 1, which is only a
            // prefix of it.
            Assert.True(Program.PROJECTO.UsesImage("12"));
            Assert.False(Program.PROJECTO.UsesImage("1"));
        }

        // A page as the print document would ask for it: A4 at 100 dpi, 0.4 inch margins
        // (189 x 276 mm inside them: 3 columns of 52 destinations a page in the simple list).
        static bool Pagina(Impressao imp, string handler, Graphics g)
        {
            // Margin bounds 40,40,747,1089 and page bounds 827 x 1169, in hundredths of an inch.
            // The handler is invoked with a null sender, and its HasMorePages answer is returned.
            var e = new System.Drawing.Printing.PrintPageEventArgs(g, new Rectangle(40, 40, 747, 1089), new Rectangle(0, 0, 827, 1169), null);
            typeof(Impressao).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(imp, new object[] { null, e });
            return e.HasMorePages;
        }

        static FieldInfo CampoImpressao(string nome)
        {
            return typeof(Impressao).GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        static int Paginas(Impressao imp, string handler, Graphics g)
        {
            // Counts pages by calling the handler until HasMorePages is false, so a single call
            // that ends the job counts as 1.
            int n = 1;
            while (Pagina(imp, handler, g)) n++;
            return n;
        }

        [Fact]
        public void SimpleListIsCountedThenDrawnInMillimetres()
        {
            Program.PROJECTO = new Projecto();
            Program.PROJECTO.configs.Add(new ConfigPainel(112, 16, DisplayTypes.Mono));
            for (int i = 0; i < 160; i++)
                Program.PROJECTO.grupoDestinos.Add(new Destino((100 + i).ToString(), "D" + i));
            Impressao imp;
            using (new System.Threading.Timer(_ => CloseDialogs(), null, 500, 500)) // Page Setup is cancelled
                imp = new Impressao(Program.PROJECTO.grupoDestinos, true, null, false, false);
            FieldInfo contando = CampoImpressao("_preprocessing");
            // Counting pass: with _preprocessing true the handler paginates with a null Graphics.
            // 160 destinations at 156 a page (3 columns of 52) make 2 pages, and _page must read
            // 2.
            contando.SetValue(imp, true);
            Assert.Equal(2, Paginas(imp, "printDoc_PrintPageSimple", null));
            Assert.Equal(2, CampoImpressao("_page").GetValue(imp));

            contando.SetValue(imp, false);
            // The drawing pass restarts from the first destination by zeroing _d, then renders
            // page one onto a white 100 dpi bitmap sized to the page bounds.
            CampoImpressao("_d").SetValue(imp, 0);
            using (Bitmap bmp = new Bitmap(827, 1169))
            {
                bmp.SetResolution(100, 100);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    Pagina(imp, "printDoc_PrintPageSimple", g);
                }
                // The 52nd destination of the first column stands 18 + 5 * 51 = 273 mm down, 10 mm in.
                bool escrito = false;
                // At 100 dpi, 273 mm is about 1075 pixels and 10 mm about 39, so the window from
                // 35 to 119 by 1070 to 1099 covers that entry. Any pixel whose red value is below
                // 128 counts as ink.
                for (int x = 35; x < 120; x++)
                    for (int y = 1070; y < 1100; y++)
                        escrito |= bmp.GetPixel(x, y).R < 128;
                Assert.True(escrito);
            }
        }

        [Fact]
        public void FullListWithDrawingsIsCountedAsItIsPrinted()
        {
            Program.PROJECTO = new Projecto();
            Program.PROJECTO.configs.Add(new ConfigPainel(112, 32, DisplayTypes.Mono));
            for (int i = 0; i < 40; i++)
            {
                Destino d = new Destino((100 + i).ToString(), "D" + i);
                InfoIndicador ii = new InfoIndicador();
                ii[0][0].Text = "L" + i;
                d.Add(ii);
                Program.PROJECTO.grupoDestinos.Add(d);
            }
            Impressao imp;
            using (new System.Threading.Timer(_ => CloseDialogs(), null, 500, 500)) // Page Setup is cancelled
                imp = new Impressao(Program.PROJECTO.grupoDestinos, true, null, true, true);
            int[] paginas = new int[2];
            using (Bitmap bmp = new Bitmap(827, 1169))
            using (Graphics g = Graphics.FromImage(bmp))
                for (int passo = 0; passo < 2; passo++)
                {
                    // Both passes start from zeroed counters; pass 0 only counts and pass 1 draws,
                    // and the two counts must agree and exceed one page.
                    foreach (string f in new[] { "_d", "_i", "_p", "_page" })
                        CampoImpressao(f).SetValue(imp, 0);
                    CampoImpressao("_preprocessing").SetValue(imp, passo == 0);
                    paginas[passo] = Paginas(imp, "printDoc_PrintPageFull", g);
                }
            Assert.True(paginas[1] > 1);
            Assert.Equal(paginas[1], paginas[0]);
        }

        [Fact]
        public void ImageThatDoesNotDecodeIsLeftOut()
        {
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml("<Images><Image Key=\"5\" Value=\"AAAA\" Description=\"x\" /><Image Key=\"7\" Value=\"" +
                Convert.ToBase64String(Png(7, 7)) + "\" Description=\"y\" /></Images>");
            Projecto prj = new Projecto();
            GrupoImagens g = new GrupoImagens();
            // Key 5's value is not a decodable image and is dropped, while the 7 x 7 PNG under key
            // 7 loads; LoadFromXML still returns a result.
            Assert.NotNull(g.LoadFromXML(doc.DocumentElement, prj));
            Assert.Equal(new[] { "7" }, g.Keys.ToArray());
        }

        static byte[] Png(int w, int h)
        {
            // Encodes a blank bitmap of the given size as PNG bytes for the XML above.
            using (MemoryStream m = new MemoryStream())
            using (Bitmap b = new Bitmap(w, h))
            {
                b.Save(m, System.Drawing.Imaging.ImageFormat.Png);
                return m.ToArray();
            }
        }

        [Fact]
        public void HybridNumberOnTheRightLeavesTheTextAtColumnZero()
        {
            Program.PROJECTO = new Projecto();
            ConfigPainel cfg = new ConfigPainel(112, 16, DisplayTypes.Hibrid);
            Pagina pg = new InfoIndicador()[0];
            pg.ModoAuto = false; // classic style: auto mode puts the number on the left
            pg.Num.Text = "12";
            pg.Num.Align = ContentAlignment.MiddleRight;
            pg[0].Text = "LISBOA";
            // With the number aligned right on a 112-column hybrid sign, its RGB layer must start
            // at column 80 (112 - 32) or later, and the text layer must stay at x 0.
            var camadas = PainelBuilder.ProcessPagina(cfg, pg);
            Assert.True(camadas.Find(l => l.IsRGB).Area.X >= 112 - 32);
            Assert.Equal(0, pg[0].LayerOffset.X);
        }

        static byte[] Bloco(byte type, params byte[] data)
        {
            // Wraps data in a block: five fixed header bytes, a length byte equal to the data
            // length plus 5, the type, four zero bytes, then the data. The 21-byte ID block below
            // gets length 26, and the 17-byte 0x80 block gets 22.
            var b = new System.Collections.Generic.List<byte> { 0x0d, 0x0a, 0x3b, 0x3b, 0x82, (byte)(data.Length + 5), type, 0, 0, 0, 0 };
            b.AddRange(data);
            return b.ToArray();
        }

        [Fact]
        public void U22BlocksBecomeAnAutoFormattedProject()
        {
            var f = new System.Collections.Generic.List<byte> { 0, 0, 0, 11, 0x70, 0, 0, 0, 0, 1, 0, 16, 112, 0, 0 };
            // A 5-character ID followed by a 16-character description padded with spaces; the
            // description comes back trimmed as LISBOA.
            f.AddRange(Bloco(0x75, System.Text.Encoding.ASCII.GetBytes("00012LISBOA          ")));
            f.AddRange(Bloco(0x80, 1, 7, 0x03, 0, 0, 2, (byte)'1', (byte)'2', 0, 0, 6, (byte)'L', (byte)'I', (byte)'S', (byte)'B', (byte)'O', (byte)'A'));
            f.AddRange(new byte[] { 0x0d, 0x0a, 0x3b, 0x3b, 0x3b });
            string file = Path.Combine(Path.GetTempPath(), "paineis-test.u22");
            File.WriteAllBytes(file, f.ToArray());
            Program.PROJECTO = new Projecto();
            MainForm m = NewMainForm();
            try { Assert.Equal(true, Call(m, "ImportU22File", file)); }
            finally { m.Dispose(); }
            Projecto prj = Program.PROJECTO;
            // Assert.Equal compares through Equals, so a new ConfigPainel with the same size and
            // type must count as equal to the imported one.
            Assert.Equal(new ConfigPainel(112, 16, DisplayTypes.Mono), prj.configs[0]);
            Destino d = prj.grupoDestinos[0];
            Assert.Equal("00012", d.ID);
            Assert.Equal("LISBOA", d.Descricao);
            Pagina p = d[0][0];
            // Imported pages are expected in auto mode with a duration of 7.
            Assert.Equal(7, p.Duracao);
            Assert.True(p.ModoAuto);
            Assert.Equal("12", p.Num.Text);
            Assert.Equal("LISBOA", p[0].Text);
            Assert.True(p[0].Tamanho > 0); // auto format grew the line to the sign
        }

        [Fact]
        public void TwoSignsTwoDestinationsSavedAndOpenedAsUb0()
        {
            Program.PROJECTO = new Projecto();
            Program.PROJECTO.configs.Add(new ConfigPainel(112, 16, DisplayTypes.Mono));
            Program.PROJECTO.configs.Add(new ConfigPainel(32, 8, DisplayTypes.Hibrid));
            string[][] textos = { new[] { "12", "LISBOA", "ORIENTE" }, new[] { "7", "PORTO", "" } };
            string[] ids = { "00012", "00007" };
            // Each destination gets one InfoIndicador per sign, built with that sign's config, and
            // SerializedSize must be positive once ProcessPagina has run.
            for (int d = 0; d < 2; d++)
            {
                Destino dest = new Destino(ids[d], textos[d][1]);
                for (int s = 0; s < 2; s++)
                {
                    InfoIndicador ii = new InfoIndicador();
                    Pagina p = ii[0];
                    p.Num.Text = textos[d][0];
                    p[0].Text = textos[d][1];
                    if (textos[d][2] != "") p[1].Text = textos[d][2];
                    PainelBuilder.ProcessPagina(Program.PROJECTO.configs[s], p);
                    Assert.True(p.SerializedSize > 0);
                    dest.Add(ii);
                }
                Program.PROJECTO.grupoDestinos.Add(dest);
            }
            // Adds a second page to LISBOA's first sign; after reopening it is checked as
            // lisboa[0][1].
            Program.PROJECTO.grupoDestinos[0][0].Add(new Pagina());
            Program.PROJECTO.grupoDestinos[0][0][1][0].Text = "SEGUNDA";
            string file = Path.Combine(Path.GetTempPath(), "paineis-test.ub0");
            MainForm f = NewMainForm();
            try
            {
                Call(f, "Save", file);
                byte[] bytes = File.ReadAllBytes(file);
                // The last 128 bytes form a trailer that must open with <!--, and the first byte
                // of the file must be 2.
                string trailer = System.Text.Encoding.Default.GetString(bytes, bytes.Length - 128, 128);
                Assert.StartsWith("<!--", trailer);
                Assert.Equal(2, bytes[0]);
                // Resets the project so the asserts below see only what OpenUBxFile read back.
                Program.PROJECTO = new Projecto();
                Assert.Equal(true, Call(f, "OpenUBxFile", file));
            }
            finally { f.Dispose(); }
            // Opening also puts the file first in the persisted RecentProjects setting.
            Assert.Equal(file, SELTEZA.Paineis.Properties.Settings.Default.RecentProjects[0]);
            Projecto prj = Program.PROJECTO;
            Assert.Equal(2, prj.NumIndicadores);
            Assert.Equal(DisplayTypes.Hibrid, prj.configs[1].Tipo);
            // All_Destinos and grupoDestinos come back ordered by ID, so 00007 (PORTO) is first
            // and LISBOA is at index 1.
            Assert.Equal(new[] { "00007", "00012" }, prj.All_Destinos.ConvertAll(d => d.ID).ToArray());
            Destino lisboa = prj.grupoDestinos[1];
            Assert.Equal("LISBOA", lisboa.Descricao);
            Assert.Equal(2, lisboa[0].Count);
            Assert.Equal("12", lisboa[1][0].Num.Text);
            Assert.Equal("ORIENTE", lisboa[0][0][1].Text);
            Assert.Equal("", lisboa[1][0][1].Text); // no room for a second line on 8 rows: auto layout cut it
            Assert.Equal("SEGUNDA", lisboa[0][1][0].Text);
            Assert.Equal("PORTO", prj.grupoDestinos[0][0][0][0].Text);
            // Reloaded lines are expected to be centered and linked back to the page that holds
            // them.
            Assert.Equal(System.Drawing.ContentAlignment.MiddleCenter, lisboa[0][0][0].Align);
            Assert.Same(lisboa[0][0], lisboa[0][0][0].Pagina);
        }
    }
}
