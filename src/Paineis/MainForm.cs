/*
 * Runs the editor's main window: it holds the current project in Program.PROJECTO, shows one
 * ModuloPainel per indicator, and loads into those panels whichever destino listaDestinos reports
 * as changed. Projects come in through Open(string), which picks a reader by file extension:
 * OpenUBxFile for the native format, ImportU22File and ImportCSVFile for imports. All three end in
 * FinishReading, which swaps in the new project, rebuilds the panels and updates the recent-files
 * list. Save writes the binary project data on a worker thread, then the XML, then a fixed-size
 * trailer that points at the XML, and can copy the result to a detected card. Program.Changed is
 * checked by checkForChanges before a new project, an open or closing the window replaces the
 * current state.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using SELTEZA.Paineis.Properties;
using System.Resources;
using System.Reflection;
using SELTEZA.Events;

namespace SELTEZA.Paineis
{
    public partial class MainForm : Form, IMultiIdioma
    {
        #region RemovableDriveInsertionDetection

        const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        const int DBT_DEVTYP_HANDLE = 6;

        /// <summary>
        /// Created and started in the constructor. Save reads its Drive to offer a copy to the
        /// card, and FormClosing stops it.
        /// </summary>
        private CFDetection cfDetection;

        #endregion
        private string _file;
        /// <summary>
        /// Every assignment refreshes the window title, so setting Filename to null also resets the
        /// title to the bare product name.
        /// </summary>
        public string Filename { get { return _file; } set { _file = value; UpdateTitlebar(); } }
        /// <summary>
        /// Panels in indicator order. Each panel's Index equals its position here, and the GoUp,
        /// GoDown and Backspace handlers rely on that to find neighbours.
        /// </summary>
        private List<ModuloPainel> mps = new List<ModuloPainel>();
        public MainForm()
        {
            InitializeComponent();
            try
            {
                // ProductVersion is expected to have four dot-separated numeric fields. Any parse
                // or index failure drops into the empty catch, and the version label keeps its
                // designer text.
                string[] versionTokens = Application.ProductVersion.Split('.');
                lblVersion.Text = string.Format("{0}.{1}", versionTokens[0], versionTokens[1]);
                // Worked example: for "1.4.7000.100" the label reads "1.4", and the tooltip date
                // is the base date plus 7000 days, 12 hours and 50 seconds. Only the long date
                // part is shown.
                DateTime dt = new DateTime(2000, 1, 1) + new TimeSpan(int.Parse(versionTokens[2]), 12, 0, int.Parse(versionTokens[3]) / 2);
                lblVersion.ToolTipText = dt.ToLongDateString();
                cfDetection = new CFDetection();
                cfDetection.Run();
            }
            catch
            { }
            try
            {
                // Called with null, this only rebuilds the recent-files drop-down from saved
                // settings and adds nothing.
                updateRecent(null);
            }
            catch
            { }
            ((IMultiIdioma)this).SetLanguage();
            try
            {
                // Element 0 of GetCommandLineArgs is the program itself, so index 1 is the first
                // user argument. It goes straight to Open(string), which picks the reader by
                // extension, with no unsaved-changes check since nothing is loaded yet.
                string[] cmdParams = System.Environment.GetCommandLineArgs();
                if (cmdParams.Length > 1)
                {
                    Open(cmdParams[1]);
                }
            }
            catch { }
        }

        #region Idiomas
        private void SetFlags()
        {
            // The flag resource name is built from the LANG<n>_FLAG setting, lower-cased, with
            // "_small" appended. For language 2 the code looks up LANG2_FLAG and fetches
            // "<value>_small" from Resources.
            string currentLang = Settings.Default.Language.ToString();
            ResourceManager rm = new ResourceManager("SELTEZA.Paineis.Properties.Resources", Assembly.GetExecutingAssembly());
            
            mnuLanguage.Image = (Image)rm.GetObject(SettingsManager.getSettingS("LANG" + currentLang + "_FLAG").ToLower() + "_small");
            mnuLanguage.DropDown.Items.Clear();
            // Languages are numbered from 1 to the #LANGUAGES setting. The current one is left out
            // of the drop-down because its flag is already the button image.
            for (int i = 1; i <= SettingsManager.getSettingI("#LANGUAGES"); i++)
            {
                if (i != Settings.Default.Language)
                {
                    string txt = SettingsManager.getSettingS("LANGUAGE" + (i).ToString());
                    Image img = (Image)rm.GetObject(SettingsManager.getSettingS("LANG" + i.ToString() + "_FLAG").ToLower() + "_small");
                    ToolStripMenuItem tsmi = new ToolStripMenuItem(txt, img, LangChanged);
                    // The language number travels in Tag, and LangChanged unboxes it back to int.
                    tsmi.Tag = i;
                    tsmi.ImageScaling = ToolStripItemImageScaling.None;
                    mnuLanguage.DropDown.Items.Add(tsmi);
                }
            }
        }

        private void LangChanged(object sender, EventArgs e)
        {
            int lang = (int)((ToolStripMenuItem)sender).Tag;
            // The choice is saved to user settings before the interface is relabelled, so it also
            // holds on the next start.
            Settings.Default.Language = lang;
            Settings.Default.Save();
            ((IMultiIdioma)this).SetLanguage();

        }
        #endregion

        private void ReconfigPaineis()
        {
            // Old panels are disposed and removed before new ones are made, so panel count and
            // Index always match the current project's NumIndicadores.
            foreach (ModuloPainel mp in this.mps) mp.Dispose();
            this.mps.Clear();
            TodosIndicadores.Controls.Clear();
            int top = 0;
            for (int i = 0; i < Program.PROJECTO.NumIndicadores; i++)
            {
                ModuloPainel mp = new ModuloPainel(Program.PROJECTO.configs[i], i);
                mp.Top = top;
                // Panels stack vertically with a 10-pixel gap. With heights of 100, the tops are
                // 0, 110, 220.
                top += mp.Height + 10;
                mp.GoUp += new EventHandler(ind_GoUp);
                mp.GoDown += new EventHandler(ind_GoDown);
                mp.BackspacePressed += new EventHandler(ind_BackspacePressed);
                this.mps.Add(mp);
            }
            this.SuspendLayout();
            TodosIndicadores.Controls.AddRange(this.mps.ToArray());
            this.ResumeLayout(false);
        }

        private void ind_GoDown(object sender, EventArgs e)
        {
            ModuloPainel m = sender as ModuloPainel;
            // On the last panel there is nowhere to go, so the key is ignored.
            if (m.Index < mps.Count - 1)
            {
                mps[m.Index + 1].FocusCampoNumerico();
                TodosIndicadores.ScrollControlIntoView(mps[m.Index + 1]);
            }
        }

        private void ind_GoUp(object sender, EventArgs e)
        {
            ModuloPainel m = sender as ModuloPainel;
            if (m.Index > 0)
            {
                // Moving up lands on the previous panel's last line. The backspace handler calls
                // the same method with true instead of false.
                mps[m.Index - 1].FocusLastLine(false);
                TodosIndicadores.ScrollControlIntoView(mps[m.Index - 1]);
            }
        }

        private void ind_BackspacePressed(object sender, EventArgs e)
        {
            ModuloPainel m = sender as ModuloPainel;
            if (m.Index > 0)
            {
                mps[m.Index - 1].FocusLastLine(true);
                TodosIndicadores.ScrollControlIntoView(mps[m.Index - 1]);
            }
            
        }

        #region Actions
        private void MainForm_Load(object sender, EventArgs e)
        {
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Rejects any character above 0x7F, so only ASCII reaches the text box.
            if (e.KeyChar > 0x7f)
                e.Handled = true;
        }

        private void Save(string filename)
        {
            progressBar.Visible = true;
            this.Cursor = Cursors.WaitCursor;
            FileStream fs = null;
            BinaryWriter wr = null;
            try
            {
                // The destinos are sorted into file order before writing. The default order is
                // restored after the try, on success and on failure alike.
                Program.PROJECTO.grupoDestinos.Sort(new OrdenaDestinosPorDescricaoAlternativosNoFim());
                // FileMode.Create overwrites an existing file of the same name.
                fs = new FileStream(filename, FileMode.Create);
                wr = new BinaryWriter(fs);
                // The counter starts at the number of indicators, and each
                // SerializationThreadTerminated event raised by the project decrements it.
                ActiveThreads = Program.PROJECTO.NumIndicadores;
                Program.PROJECTO.SerializationThreadTerminated += new EventHandler(PROJECTO_SerializationThreadTerminated);
                Thread tofile = new Thread(new ParameterizedThreadStart(SerializingWorker));
                // The binary part is produced on a worker thread. Meanwhile this thread builds the
                // XML in memory, so both run at once.
                tofile.Start(wr);
                progressBar.Value = 5;
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.AppendChild(Program.PROJECTO.SerializeXML(xmlDoc));
                progressBar.Value = 10;
                // Join must come before the XML is written. Otherwise the XML could land in the
                // stream before or inside the binary part.
                tofile.Join();
                Program.PROJECTO.SerializationThreadTerminated -= new EventHandler(PROJECTO_SerializationThreadTerminated);
                progressBar.Value = 95;
                // The XML starts where the binary part ended. That offset goes into the trailer,
                // and OpenUBxFile seeks to it.
                long pos = wr.BaseStream.Position;
                xmlDoc.Save(wr.BaseStream);
                string offset = pos.ToString().PadLeft(9);
                // The trailer is "<!--", the offset right-aligned in 9 characters and padded to
                // 121, then "-->", making 128 characters. Example: offset 12345 gives "<!--
                // 12345" followed by spaces and "-->". OpenUBxFile reads the last 128 bytes and
                // parses characters 4 to 12.
                string trailer = "<!--" + offset.PadRight(121) + "-->";
                wr.Write(StaticFunctions.enc.GetBytes(trailer));
                wr.Close();
                fs.Close();
                progressBar.Value = 100;

                if (cfDetection.Drive != null)
                {
                    // A card is offered only when cfDetection has reported a drive at the moment
                    // the save finishes. Answering No still leaves the file saved locally.
                    if (MessageBox.Show(string.Format(SettingsManager.getText("CFCARD_DETECTED_TEXT"), cfDetection.Drive), SettingsManager.getText("CFCARD_DETECTED_TITLE"), MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            string fname;

                            // Delete all UBX files in CFCard
                            foreach (string file in Directory.GetFiles(cfDetection.Drive + Path.DirectorySeparatorChar, "*.ub0"))
                            {
                                // Only *.ub0 files in the card's root folder are removed. This
                                // also clears a file of the same name, so the File.Copy that
                                // follows, which does not overwrite, can succeed.
                                File.Delete(file);
                            }

                            // Create UBX file
                            fname = Path.Combine(cfDetection.Drive, Path.GetFileName(filename));
                            File.Copy(filename, fname);

                            // Wait for Windows 
                            System.Threading.Thread.Sleep(5000);

                            // Eject CF Card
                            cfDetection.Eject();
                            MessageBox.Show(SettingsManager.getText("CFCARD_REMOVE_TEXT"), SettingsManager.getText("CFCARD_REMOVE_TITLE"));
                            this.Focus();
                            
                        }
                        catch (Exception e)
                        {
                            // Card errors are caught here, so they do not stop Program.Changed
                            // from being cleared below.
                            MessageBox.Show(e.Message, SettingsManager.getText("ERROR"));
                        }
                    }
                }
                // Reached only when writing the local file raised no exception.
                Program.Changed = false;
            }
            catch (Exception ex)
            {
                if (fs != null)
                {
                    // The writer and stream are closed here too, so a failed save releases the
                    // file.
                    fs.Close();
                }
                if (wr != null)
                {
                    wr.Close();
                }
                MessageBox.Show(SettingsManager.getText("MAIN_PROJECT_SAVE_ERRORS_TEXT") + "\r\n" + ex.Message, SettingsManager.getText("MAIN_PROJECT_SAVE_ERRORS_TITLE"));
            }
            Program.PROJECTO.grupoDestinos.Sort();
            this.Cursor = Cursors.Default;
            progressBar.Visible = false;
        }
        int ActiveThreads;

        private void PROJECTO_SerializationThreadTerminated(object sender, EventArgs e)
        {
            // Each event takes one off the count set in Save.
            ActiveThreads--;
        }

        private void SerializingWorker(object obj)
        {
            BinaryWriter wr = obj as BinaryWriter;
            // A null result counts as a failure and gets the same message as a write error. In
            // both cases Save carries on and writes the XML part.
            List<byte> bytes = Program.PROJECTO.Serialize();
            if (bytes != null) {
                try
                {
                    wr.Write(bytes.ToArray());
                }
                catch
                {
                    MessageBox.Show(SettingsManager.getText("MAIN_PROJECT_SAVE_ERRORS_NOSIGNINFO_TEXT"), SettingsManager.getText("MAIN_PROJECT_SAVE_ERRORS_NOSIGNINFO_TITLE"));
                }
            } else
            {
                MessageBox.Show(SettingsManager.getText("MAIN_PROJECT_SAVE_ERRORS_NOSIGNINFO_TEXT"), SettingsManager.getText("MAIN_PROJECT_SAVE_ERRORS_NOSIGNINFO_TITLE"));
            }
        }
        /// <summary>
        /// Verifica se existem alteracoes que nao foram guardadas. Caso existam, pergunta se se deseja guardar.
        /// </summary>
        private bool checkForChanges()
        {
            // Returns true when the caller must abort, meaning the user cancelled either this
            // prompt or the Save As dialog. No, or no pending changes, returns false.
            if (Program.Changed)
            {
                DialogResult res = MessageBox.Show(this, SettingsManager.getText("MAIN_PROJECT_SAVE_CHANGES_TEXT"), SettingsManager.getText("MAIN_PROJECT_SAVE_CHANGES_TITLE"), MessageBoxButtons.YesNoCancel);
                if (res == DialogResult.Yes)
                {
                    // Choosing Yes always goes through Save As. Cancelling that dialog aborts the
                    // operation, while any saved result lets it continue.
                    return SaveAs()==DialogResult.Cancel;
                }
                else if (res == DialogResult.Cancel)
                {
                    return true;
                }
            }
            return false;
        }

        private void updateRecent(string file)
        {
            if (Settings.Default.RecentProjects == null)
            {
                Settings.Default.RecentProjects = new System.Collections.Specialized.StringCollection();
            }
			
            System.Collections.Specialized.StringCollection sc = Settings.Default.RecentProjects;
            // A null or empty path skips the list update and only rebuilds the drop-down below.
            if (file != null && file != "")
            {
                bool found = false;
                for (int i = 0; i < sc.Count; i++)
                {
                    // Matching is exact and case-sensitive. A hit is moved to the front rather
                    // than added again.
                    if (sc[i] == file)
                    {
                        found = true;
                        sc.RemoveAt(i);
                        sc.Insert(0, file);
                    }
                }
                if (!found)
                {
                    sc.Insert(0, file);
                }
                // The stored list is capped at 10 entries, dropping the oldest at the end.
                while (sc.Count > 10)
                {
                    sc.RemoveAt(10);
                }
				Settings.Default.Save();
            }
            openToolStripButton.DropDown.Items.Clear();
            if (sc != null && sc.Count > 0)
            {
                int nr = 0;
                foreach (string str in sc)
                {
                    // Only paths that still exist are shown, at most 4, in most-recent-first
                    // order.
                    if (File.Exists(str))
                    {
                        openToolStripButton.DropDownItems.Add(str);
                        nr++;
                    }
                    if (nr == 4)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Executa as instrucoes para importar, abrir ou converter um projecto previamente criado.
        /// </summary>
        /// <returns>True - nao existem alteracoes para guardar. False - Ocorreu um erro, aconteceram alteracoes ou foi cancelada a operacao.</returns>
        private bool Open()
        {
            // An aborted changes check returns false without showing the file dialog.
            if (checkForChanges())
            {
                return false;
            }
            OpenFileDialog dlg = new OpenFileDialog();
            // Starts in the last folder a project was loaded from if it still exists, else in the
            // user's documents folder.
            dlg.InitialDirectory = (Directory.Exists(Settings.Default.LastPath)?Settings.Default.LastPath:Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            dlg.Filter = SettingsManager.getText("OPEN_PROJECT_FILTER");
            DialogResult res = dlg.ShowDialog();
            // Lets the form repaint where the dialog was before the possibly long load begins.
            Application.DoEvents();

            if (res == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                // A null result (unknown extension) and false are both treated as failure. Only
                // true sets Filename and runs the size check.
                bool? output = Open(dlg.FileName);
                if (output == true)
                {
                    Filename = dlg.FileName;
                    Program.PROJECTO.VerificaTamanhoBD();
                }
                this.Cursor = Cursors.Default;
                return output == true;
            }
            
            return false;
        }

        private bool? Open(string file)
        {
            // Extensions are compared case-insensitively. .u22 and .csv are imports, and .ub0 is
            // the native format.
            if (file.ToLower().EndsWith(".u22"))
            {
                return ImportU22File(file);
            }
            else if (file.ToLower().EndsWith(".ub0"))
            {
                return OpenUBxFile(file);
            }
            else if (file.ToLower().EndsWith(".csv"))
            {
                return ImportCSVFile(file);
            }
            else
            {
                MessageBox.Show(SettingsManager.getText("MAIN_OPEN_PROJECT_UNKNOWN_FILE_TEXT"), SettingsManager.getText("MAIN_OPEN_PROJECT_UNKNOWN_FILE_TITLE"));
            }

            return null;
        }
        public string RemoveAccents(string s)
        {
            byte[] tempBytes;
            // Bytes from code page 1251 are read back as ASCII, and any byte above 0x7F decodes to
            // '?'. The result therefore contains only ASCII characters.
            tempBytes = System.Text.Encoding.GetEncoding(1251).GetBytes(s);
            return System.Text.Encoding.ASCII.GetString(tempBytes);
        }
        private bool ImportCSVFile(string file)
        {

            System.Text.Encoding enc = System.Text.Encoding.GetEncoding(1252);
            // Read as code page 1252. Rows are added to the current Program.PROJECTO rather than
            // to a fresh project.
            string[] lines = File.ReadAllLines(file, enc);

            if (lines == null)
            {
                return false;
            }

            Projecto prj = Program.PROJECTO;
            int count = 0;
            Destino d;
            InfoIndicador ii;
            Pagina p=null;
            foreach (string line in lines)
            {
                // Any line whose first character is 'c' or 'C' is skipped, as is any line with
                // fewer than two ';'-separated fields.
                if (line.ToLower().StartsWith("c"))
                {
                    continue;
                }
                string[] tokens = line.Split(';');
                if (tokens == null || tokens.GetLength(0) < 2)
                {
                    continue;
                }
                count++;
                d = new Destino();
                // The ID is the first field, or the running row count when that field is empty,
                // left-padded with zeros and cut to 5 characters. "42" becomes "00042", "1234567"
                // becomes "12345", and an empty ID on the third row becomes "00003".
                d.ID = (tokens[0] != "" ? tokens[0] : count.ToString()).PadLeft(5, '0').Substring(0, 5);
                // An empty description falls back to the fourth field, when there is one. Either
                // one is cut to 16 characters before accents are removed.
                d.Descricao = (tokens[1] != "" || tokens.GetLength(0) < 4 ? RemoveAccents(tokens[1].Length > 16 ? tokens[1].Substring(0, 16) : tokens[1]) : RemoveAccents(tokens[3].Length > 16 ? tokens[3].Substring(0, 16) : tokens[3]));
                // Fields from index 2 come in groups of four per indicator: the numeric field of
                // the first page, then its three lines. Example: "7;Desc;N1;a;b;c;N2;d" gives
                // indicator 1 with N1 and lines a, b, c, and indicator 2 with N2 and line d.
                for (int i = 2; i < tokens.GetLength(0); i++)
                {
                    if ((i - 2) % 4 == 0)
                    {
                        ii = new InfoIndicador();
                        d.Add(ii);
                        p = ii[0];
                        p.Num.Text = tokens[i];
                    }
                    else
                    {
                        p[(i - 2) % 4 - 1].Text = tokens[i];
                    }
                }
                prj.grupoDestinos.Add(d);
            }
            FinishReading(prj, true, file);
            return true;
        }

        private bool equalsSequence(byte[] b, int p, byte[] seq)
        {
            // A match that would run past the end of the array is reported as no match, so callers
            // may probe any position.
            if (p + seq.Length > b.Length)
            {
                return false;
            }
            for (int i = 0; p < b.Length && i < seq.Length; i++)
            {
                if (b[p + i] != seq[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// Percent done for each indicator. Worker threads write it and the waiting loop in
        /// ImportU22File reads it.
        /// </summary>
        int[] progress;

        private bool ImportU22File(string file)
        {

            Application.DoEvents();
            bool success = true;
            Projecto prj = null;
            progressBar.Value = 0;

            MemoryStream indicadores1 = new MemoryStream();
            MemoryStream destinos = new MemoryStream();
            
            List<MemoryStream> indicadoresN = new List<MemoryStream>();

            progressBar.Visible = true;
            Application.DoEvents();

            byte numIndicadores = 0;

            Thread[] processingThreads = null;

            try
            {
                Settings.Default.LastPath = Path.GetDirectoryName(file);
                Settings.Default.Save();
                byte[] firstBlockSeq = new byte[] { 0x0d, 0x0a, 0x3b, 0x3b, 0x82 };
                byte[] firstBlock2Seq = new byte[] { 0x0d, 0x0a, 0x3b, 0x3b, 0x3b };

                byte[] file_content = System.IO.File.ReadAllBytes(file);
                for (int i = 0; i < file_content.Length; i++)
                {
                    // The second marker ends the scan. Anything after it is ignored.
                    if (equalsSequence(file_content, i, firstBlock2Seq))
                    {
                        // end of file
                        break;
                    }

                    // Every block except the first starts with the five-byte marker firstBlockSeq.
                    // The first block has no marker and starts at byte 0.
                    if (i == 0 || equalsSequence(file_content, i, firstBlockSeq))
                    {
                        if (i == 0)
                        {
                            // With i at -2, the same offsets as for marked blocks apply. The
                            // length is read from byte 3, the type from byte 4, and the payload
                            // starts at byte 9.
                            i = -2;    // artificially, we need this for "i==0"
                        }

                        // For a marked block at i, the length byte follows the marker and the type
                        // byte follows the length. The payload starts at i+11 and is blockLength-5
                        // bytes long.
                        byte blockLength = file_content[i + 5];
                        byte blockType = file_content[i + 6];

                        if (blockType == 0x70)
                        {
                            indicadores1.Write(file_content, i + 11, blockLength - 5);
                        }
                        else if (blockType == 0x75)
                        {
                            destinos.Write(file_content, i + 11, blockLength - 5);
                        }
                        else if (blockType >= 0x80 && blockType <= 0x8f)
                        {
                            // Types 0x80 to 0x8F carry per-indicator data, and the low four bits
                            // select the indicator. 0x83, for example, goes to stream 3.
                            int indId = blockType & 0xf;
                            if (indicadoresN.Count <= indId)
                            {
                                indicadoresN.Add(new MemoryStream());
                            }

                            indicadoresN[indId].Write(file_content, i + 11, blockLength - 5);
                        }

                        if (i == -2)
                        {
                            // After the first block, scanning resumes at blockLength+1 once the
                            // loop's i++ runs. For marked blocks, i moves on one byte at a time.
                            i = blockLength;   // i now becomes again a zero-base array index
                        }
                    }
                }

                prj = new Projecto();
                byte[] indicadores1ByteArray = indicadores1.ToArray();     // OLD format
                // Byte 0 of the configuration block holds the indicator count. Each indicator then
                // takes 6 bytes, and bytes 2 and 3 of each are passed to ConfigPainel. Indicator
                // 1, for example, reads bytes 9 and 8.
                numIndicadores = indicadores1ByteArray[0];
                for (int i = 0; i < numIndicadores; i++)
                {
                    prj.configs.Add(new ConfigPainel(indicadores1ByteArray[i * 6 + 3], indicadores1ByteArray[i * 6 + 2], DisplayTypes.Mono));
                }

                byte[] destinosByte = destinos.ToArray();
                // Destino records are 21 ASCII bytes: a 5-character ID and a 16-character
                // description, both trimmed. Each destino gets one empty InfoIndicador per
                // indicator so the per-indicator data can fill them.
                for (int i = 0; i < destinosByte.Length; i += 21)
                {
                    String strTmp = System.Text.Encoding.ASCII.GetString(destinosByte, i, 21);
                    Destino d = new Destino(strTmp.Substring(0, 5).Trim(), strTmp.Substring(5, 16).Trim());
                    for (int j = 0; j < numIndicadores; j++)
                        d.Add(new InfoIndicador());
                    prj.grupoDestinos.Add(d);
                }

                System.Text.Encoding enc = System.Text.Encoding.GetEncoding(1252);
                progress = new int[numIndicadores];
                processingThreads = new Thread[numIndicadores];

                for (int idxIndicador = 0; idxIndicador < numIndicadores; idxIndicador++)
                {
                    byte[] indicadoresN_ByteArray = indicadoresN[idxIndicador].ToArray();


                    int destinoIdx = 0;

                    int ctrMsg = 0;
                    // An indicator stream holds one record per destino, in the same order as the
                    // destino block. destinoIdx therefore moves forward once per record.
                    while (ctrMsg < indicadoresN_ByteArray.Length)
                    {
                        byte numPaginas = indicadoresN_ByteArray[ctrMsg++];
                        Destino d = prj.grupoDestinos[destinoIdx];
                        while (d[idxIndicador].Count < numPaginas)
                        {
                            d[idxIndicador].Add(new Pagina());
                        }
                        
                        for (byte i = 0; i < numPaginas; i++)
                        {
                            // Every page after the first is preceded by one extra byte, which is
                            // skipped.
                            if (i > 0) ctrMsg++;
                            Pagina p = d[idxIndicador][i];
                            
                            p.Duracao = indicadoresN_ByteArray[ctrMsg++];
                            byte codification = indicadoresN_ByteArray[ctrMsg++];
                            bool isNum = (codification & 0x01) == 1;
                            int numMsgs = ((codification >> 1) & 0x1) + ((codification >> 2) & 0x1) + ((codification >> 3) & 0x1) + (isNum ? 1 : 0);

                            for (int j = 0; j < numMsgs; j++)
                            {
                                Mensagem m;
                                if (j == 0 & isNum == true)
                                {
                                    m = p.Num;
                                    
                                }
                                else if (isNum == true)
                                {
                                    // Messages fill in order. When a numeric field is present it
                                    // takes the first slot and text lines start at index 0 after
                                    // it.
                                    m = p[j - 1];
                                }
                                else
                                {
                                    m = p[j];
                                }

                                byte maybeFirstChar = indicadoresN_ByteArray[ctrMsg++];
                                // Each message has a three-byte header. The third header byte is
                                // the character count, and that many bytes of code page 1252 text
                                // follow.
                                ctrMsg++;
                                byte charCount = indicadoresN_ByteArray[ctrMsg++];
                                m.Text = enc.GetString(indicadoresN_ByteArray, ctrMsg, charCount);

                                ctrMsg += charCount;
                            }
                        }

                        destinoIdx++;
                    } // while (ctrMsg<indicadoresN_ByteArray.Length)


                    // A for-loop variable is shared by every lambda that captures it. Copying it
                    // gives each thread its own indicator index, even after the loop has moved on.
                    int idx = idxIndicador;   // required due to closure...
                    ThreadStart work = () => FormatarAutomaticamenteDestinosIndicador(prj, idx);
                    processingThreads[idxIndicador] = new Thread(work);
                    processingThreads[idxIndicador].Start();

                }

                progressBar.Value = 10;


                // Waits until the tasks finish (with interface refreshed)
                bool allFinished = false;


                Thread.CurrentThread.Priority = ThreadPriority.Highest;

                // Every 100 ms the UI is pumped and progress is re-summed, until no worker thread
                // is alive.
                while (!allFinished)
                {
                    Thread.Sleep(100);
                    Application.DoEvents();
                    allFinished = true;
                    int progSum = 0;
                    for (int idxIndicador = 0; idxIndicador < numIndicadores; idxIndicador++)
                    {
                        progSum += progress[idxIndicador];
                        if (processingThreads[idxIndicador].IsAlive)
                            allFinished = false;
                    }
                    // The bar runs from 10 to 90. Example: two indicators at 50 and 30 give 80/2 =
                    // 40 (integer division), then 40 × 0.8 = 32, so the bar shows 42.
                    progressBar.Value = (int)(10 + progSum / numIndicadores * 0.8);
                }

                for (int idxIndicador = 0; idxIndicador < numIndicadores; idxIndicador++)
                {
                    // The threads are already finished by now. Join confirms it before the project
                    // is handed over.
                    processingThreads[idxIndicador].Join();
                }

            }
            catch (Exception ex)
            {
                success = false;
                MessageBox.Show(ex.Message);
            }
            // prj can still be null here if the failure came before the Projecto was created.
            // FinishReading accepts that.
            FinishReading(prj, success, file);
            // Set after FinishReading has cleared it, so an imported project counts as unsaved.
            // The same happens when the import failed.
            Program.Changed = true;
            return success;
        }

        private void FormatarAutomaticamenteDestinosIndicador(Projecto prj, int idxIndicador)
        {
            int maxColunas = 0;
            int maxLinhas = 0;
            // Finds the largest column and row counts across all indicators. Only the indicator
            // matching both maxima has its thread raised to highest priority.
            for (int idxIndicadorTmp = 0; idxIndicadorTmp < prj.configs.Count; idxIndicadorTmp++)
            {
                maxColunas = Math.Max(maxColunas, prj.configs[idxIndicadorTmp].Colunas);
                maxLinhas = Math.Max(maxLinhas, prj.configs[idxIndicadorTmp].Linhas);
            }

            int maxColunasIdx = prj.configs[idxIndicador].Colunas;
            int maxLinhasIdx = prj.configs[idxIndicador].Linhas;

            if (maxColunas == maxColunasIdx && maxLinhas == maxLinhasIdx)
                Thread.CurrentThread.Priority = ThreadPriority.Highest;

            int idxDestinos = 0;
            foreach (Destino d in prj.grupoDestinos)
            {
                idxDestinos++;
                for (int idxPagina = 0; idxPagina < d[idxIndicador].Count; idxPagina++)
                {
                    Pagina p = d[idxIndicador][idxPagina];
                    p.ModoAuto = true;
                    // Every page of this indicator, for every destino, is switched to automatic
                    // mode and laid out for this indicator's own size.
                    PainelBuilder.FormatarAuto(maxColunasIdx, maxLinhasIdx, ref p);
                }
                // Progress is published every 10 destinos. With 250 destinos the first update is
                // 4%. The last value can stay below 100, but the waiting loop ends on thread
                // state, not on this number.
                if (idxDestinos % 10 == 0)
                {
                    int percentDone = (idxDestinos * 100) / prj.grupoDestinos.Count;
                    progress[idxIndicador] = percentDone;
                }
            }
        }

        private bool ImportU30File(string file)
        {
            return false;
        }

        private bool OpenUBxFile(string file)
        {
            Application.DoEvents();
            bool success = true;
            Projecto prj = null;
            progressBar.Value = 0;
            try
            {
                Settings.Default.LastPath = Path.GetDirectoryName(file);
                Settings.Default.Save();
                FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(fs);
                // A file shorter than 128 bytes cannot hold the trailer, so it is rejected before
                // any parsing.
                if (reader.BaseStream.Length < 128)
                {
                    reader.Close();
                    fs.Close();
                    if(File.Exists(file))
                        MessageBox.Show(SettingsManager.getText("MAIN_OPEN_PROJECT_LOADING_DAMAGEDFILE_TEXT"), SettingsManager.getText("MAIN_OPEN_PROJECT_LOADING_DAMAGEDFILE_TITLE"));
                    return false;
                }
                progressBar.Value = 0;
                progressBar.Visible = true;
                Application.DoEvents();
                reader.BaseStream.Position = reader.BaseStream.Length - 128;
                // The last 128 bytes are the trailer written by Save. Characters 4 to 12 hold the
                // byte offset where the XML starts, and leading spaces are accepted by the parse.
                string str = StaticFunctions.enc.GetString(reader.ReadBytes(128));
                Int64 pos = 0;
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // With no resolver, the XML loader does not fetch external resources referenced by
                // the document.
                doc.XmlResolver = null;
                if (Int64.TryParse(str.Substring(4, 9), out pos))
                {
                    reader.BaseStream.Position = pos;
                    try
                    {
                        doc.Load(reader.BaseStream);
                    }
                    catch (System.Xml.XmlException)
                    {
                        success = false;
                        reader.BaseStream.Position = 0;
                        // Fallback when the XML at the stored offset does not parse: the whole
                        // file is read as text and loaded from the first "<Project " onward.
                        string content = new StreamReader(reader.BaseStream).ReadToEnd();
                        int startProject = content.IndexOf("<Project ");
                        if (startProject > -1)
                        {
                            try
                            {
                                doc.LoadXml(content.Substring(startProject));
                                success = true;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                                success = false;
                            }
                        }
                    }
                }
                else
                {
                    // Used when the trailer holds no number. The same text search looks for the
                    // start of the XML.
                    reader.BaseStream.Position = 0;
                    string content = new StreamReader(reader.BaseStream).ReadToEnd();
                    int startProject = content.IndexOf("<Project ");
                    if (startProject > -1)
                    {
                        try
                        {
                            doc.LoadXml(content.Substring(startProject));
                            success = true;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                            success = false;
                        }
                    }
                }
                // The file is closed before the project is built, so it is free again during the
                // slower LoadFromXML.
                reader.Close();
                fs.Close();
                progressBar.Value = 10;
                prj = new Projecto();
                // Each loading step the project reports advances the progress bar.
                prj.PerformLoadingStep += new EventHandler(prj_PerformLoadingStep);
                // Undo history is cleared and recording is switched off while the project is built
                // from XML, so loading does not appear as user edits. Recording is turned back on
                // afterwards, also when LoadFromXML throws.
                UndoRedo.Clear();
                UndoRedo.Activated = false;
                prj.LoadFromXML(doc.DocumentElement, null);
                UndoRedo.Activated = true;
            }
            catch (Exception ex)
            {
                success = false;
                // Undo recording is turned back on here as well, so an exception in LoadFromXML
                // does not leave it off.
                UndoRedo.Activated = true;
                MessageBox.Show(ex.Message);
            }
            FinishReading(prj, success, file);
            return success;
        }

        private void FinishReading(Projecto prj, bool success, string file)
        {
            progressBar.Value = 95;
            // Problems the project collected while loading are appended to a log file in the
            // user's documents folder, headed by the file name.
            if (prj != null && prj.Report.Count > 0)
            {
                StreamWriter log = new StreamWriter(Environment.GetFolderPath(
                Environment.SpecialFolder.Personal) + System.IO.Path.DirectorySeparatorChar + "SELTEZA Editor log.txt", true, System.Text.Encoding.ASCII);
                log.WriteLine();
                log.WriteLine();
                log.WriteLine("*******************   " + file + "   *******************");
                log.WriteLine();
                foreach (String str in prj.Report)
                {
                    log.WriteLine(str);
                }
                log.Close();
            }
            progressBar.Visible = false;
            if (success && prj != null)
            {
                // Only a successful load replaces the current project. On failure the previous
                // project stays loaded.
                Program.PROJECTO = prj;
                Program.Changed = false;
                ReconfigPaineis();
                progressBar.Value = 100;
                listaDestinos.NewProject();
                UpdateTitlebar();
                if (prj.Report.Count > 0)
                    MessageBox.Show(SettingsManager.getText("MAIN_OPEN_PROJECT_LOADING_ERRORS_TEXT"), SettingsManager.getText("MAIN_OPEN_PROJECT_LOADING_ERRORS_TITLE"));
            }
            else if (File.Exists(file))
            {
                MessageBox.Show(SettingsManager.getText("MAIN_OPEN_PROJECT_LOADING_DAMAGEDFILE_TEXT"), SettingsManager.getText("MAIN_OPEN_PROJECT_LOADING_DAMAGEDFILE_TITLE"));
            }
            if (prj != null)
            {
                // Clearing after logging means a later load starts with an empty report.
                prj.Report.Clear();
            }
            if (success)
            {
                // Imported .u22 and .csv paths also become Filename. The save button then goes
                // through Save As, because it saves in place only for .ub0 names.
                Filename = file;
                updateRecent(file);
                UpdateTitlebar();
            }
        }

        private void prj_PerformLoadingStep(object sender, EventArgs e)
        {
            // Advances the bar by its Step, which the designer sets to 8.
            progressBar.PerformStep();
        }
        static char DriveMaskToLetter(int mask)
        {
            char letter;
            string drives = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            //1 = A
            //2 = B
            //4 = C...
            int cnt = 0;
            // Counts how many times the mask can be halved, giving the position of the highest set
            // bit. A mask of 4 gives 'C', and 1 or 0 gives 'A'. With several bits set, the highest
            // wins. Positions past 'Z' give '?'.
            int rest = mask / 2;
            while (rest != 0)
            {
                // while there is any bit set in the mask
                // shift it to the right
                rest = rest / 2;
                cnt++;
            }

            if (cnt < drives.Length)
                letter = drives[cnt];
            else
                letter = '?';

            return letter;
        }


        private void configStripButton_Click(object sender, EventArgs e)
        {
            ShowConfigWindow();
        }

        private void ShowConfigWindow()
        {
            ShowConfigWindow(0);
        }

        private void ShowConfigWindow(int page)
        {
            ConfigForm cf = new ConfigForm();
            // Page 0 is used by the settings button and page 1 by the image settings button.
            cf.SetTab(page);
            if (cf.ShowDialog(this) == DialogResult.OK)
            {
                // After OK, panels and the destino list are rebuilt from the possibly changed
                // project settings.
                ReconfigPaineis();
                listaDestinos.NewProject();
            }
        }

        private void newToolStripButton_Click(object sender, EventArgs e)
        {
            // A new project always opens the settings window straight after, unless the changes
            // check aborted.
            if (newProject())
                ShowConfigWindow();
        }

        private bool newProject()
        {
            if (checkForChanges())
            {
                return false;
            }
            // The old project is dropped without saving. checkForChanges above has already given
            // the user the chance to save.
            Program.PROJECTO = new Projecto();
            Program.Changed = false;

            ReconfigPaineis();
            listaDestinos.NewProject();
            Filename = null;
            UpdateTitlebar();
            return true;
        }

        private void CarregaDestino(Destino d)
        {
            for (int i = 0; i < Program.PROJECTO.NumIndicadores; i++)
            {
                // Assumes the controls are in indicator order, which ReconfigPaineis ensures. A
                // null destino is passed on as null to every panel.
                ModuloPainel m = TodosIndicadores.Controls[i] as ModuloPainel;
                m.LoadInfo(d == null ? null : d[i]);
            }
        }

        private DialogResult SaveAs()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.InitialDirectory = (Directory.Exists(Settings.Default.LastPath) ? Settings.Default.LastPath : Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            dlg.Filter = SettingsManager.getText("SAVE_PROJECT_FILTER");
            DialogResult res = dlg.ShowDialog(this);
            if (res == DialogResult.OK)
            {
                // Filename and the title change before saving, so they show the chosen name even
                // if Save then fails.
                Filename = dlg.FileName;
                Save(Filename);
            }
            // checkForChanges treats Cancel from this dialog as an abort.
            return res;
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Open();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saves in place only when the current name ends in .ub0. New projects and imported
            // files go through Save As.
            if (Filename == null || (!Filename.ToLower().EndsWith(".ub0")))
            {
                SaveAs();
            }
            else
            {
                Save(Filename);
            }
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAs();
        }

        private void UpdateTitlebar()
        {
            if (Filename == null)
            {
                this.Text = "SELTEZA Editor";
            }
            else
            {
                Text = string.Format("SELTEZA Editor - {0}", Filename);
            }

        }

        private void listaDestinos_Changed(object sender, UpdateEventArgs e)
        {
            // e.Value is cast to Destino. A null value reaches CarregaDestino as null.
            CarregaDestino((Destino)e.Value);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Exit();
        }

        private void Exit()
        {
            // Closing raises FormClosing, which runs the unsaved-changes check.
            Close();
        }

        private void printToolStripButton_Click(object sender, EventArgs e)
        {
            Print();
        }
        private void Print()
        {
            // Ask for numbers to print
            PrintOptions pOptions = new PrintOptions();
            // Only OK prints. The Impressao instance is created with the chosen options and is not
            // kept.
            if (pOptions.ShowDialog(this) == DialogResult.OK)
            {
                // Print
                new Impressao(Program.PROJECTO.grupoDestinos, pOptions.DoPreview, Filename, pOptions.FullList, pOptions.PrintBitmaps);
            }

        }



        #endregion
        
        #region Interface Implementation

        void IMultiIdioma.SetLanguage()
        {
            // The title is refreshed first. The destino list, every panel, and finally the flag
            // menu are then relabelled for the saved language.
            UpdateTitlebar();
            ((IMultiIdioma)listaDestinos).SetLanguage();

            foreach (ModuloPainel m in TodosIndicadores.Controls)
            {
                ((IMultiIdioma)m).SetLanguage();
            }
            SetFlags();
        }

        #endregion

        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            // All four shortcuts need Ctrl and Shift together, and none fires while Alt is held.
            if (e.Control && e.Shift && !e.Alt && e.KeyCode == Keys.Insert)
            {
                listaDestinos.addDestino();
            }
            if (e.Control && e.Shift && !e.Alt && e.KeyCode == Keys.Delete)
            {
                listaDestinos.deleteDestino();
            }
            if (e.Control && e.Shift && !e.Alt && e.KeyCode == Keys.PageUp)
            {
                listaDestinos.SeleccionarDestinoAnterior();
            }
            if (e.Control && e.Shift && !e.Alt && e.KeyCode == Keys.PageDown)
            {
                listaDestinos.SeleccionarProximoDestino();
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (checkForChanges())
            {
                // Cancelling the save prompt keeps the window open. Card detection is stopped only
                // when the window really closes.
                e.Cancel = true;
            }
            else
            {
                cfDetection.Stop();
            }
        }

        private void openToolStripButton_ButtonClick(object sender, EventArgs e)
        {
            Open();
        }

        private void openToolStripButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (!checkForChanges())
            {
                // Each drop-down item's text is the full path that updateRecent added. The path is
                // checked again in case the file has gone since the list was built.
                String str = (e.ClickedItem as ToolStripMenuItem).Text;
                if (File.Exists(str))
                {
                    Open(str);
                    // Runs whatever the open returned. On success FinishReading has already moved
                    // this path to the front.
                    updateRecent(str);
                }
            }
        }

        private void imageConfigStripButton_Click(object sender, EventArgs e)
        {
            ShowConfigWindow(1);
        }
    }
}
