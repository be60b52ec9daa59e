/*
 * Shows one project image, found by key, as a row with a zoomed preview, its height, width and
 * description, and buttons to save, edit or remove it. Editing writes the new bitmap back to the
 * CustomBitmap and flags it changed. It then re-embeds the keyed pictures found in every project
 * message's RTF. Removal only raises Removed, so the owner must take the row and the image away.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DesignerSerializationVisibility = System.ComponentModel.DesignerSerializationVisibility;
using SELTEZA.Controls;

namespace SELTEZA.Paineis
{
    public partial class ModuloImagem : UserControl, IMultiIdioma
    {
        #region Properties
        CustomBitmap _bmp;
        Bitmap _bitmap;
        string _key;
        public string Key { get { return _key; } }
        #endregion

        public event EventHandler Removed;

        public ModuloImagem(Control parent, string key)
        {
            this.InitializeComponent();

            _key = key;

            // An unknown key throws KeyNotFoundException. changed is cleared here so that only
            // edits made through this row set it.
            _bmp = Program.PROJECTO.imagens[_key];
            _bmp.changed = false;
            _bitmap = _bmp.Bmp;
            
            pic.SizeMode = PictureBoxSizeMode.Zoom;
            pic.Image = _bitmap;
            
            ((IMultiIdioma)this).SetLanguage();
        }

        void IMultiIdioma.SetLanguage()
        {
            lblHeight.Text = _bitmap.Height.ToString();
            lblWidth.Text = _bitmap.Width.ToString();
            this.Description.Text = _bmp.Description;
        }

        private void ModuloImagem_MouseEnter(object sender, EventArgs e)
        {
            BackColor = Color.AliceBlue;
        }

        private void ModuloImagem_MouseLeave(object sender, EventArgs e)
        {
            BackColor = Color.WhiteSmoke;
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            if (Removed != null) Removed(this, EventArgs.Empty);
        }

        private void saveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog fd = new SaveFileDialog();

            fd.Filter = SettingsManager.getText("SAVE_IMAGES_FILTER");
            if (_bmp.Description != null) fd.FileName = _bmp.Description;
            if (fd.ShowDialog() == DialogResult.OK)
            {
                // The file format follows the chosen extension, case-insensitively. Any other
                // extension still writes BMP data.
                switch (Path.GetExtension(fd.FileName).ToLower())
                {
                    case ".bmp": _bitmap.Save(fd.FileName, ImageFormat.Bmp); break;
                    case ".jpg": _bitmap.Save(fd.FileName, ImageFormat.Jpeg); break;
                    case ".png": _bitmap.Save(fd.FileName, ImageFormat.Png); break;
                    case ".gif": _bitmap.Save(fd.FileName, ImageFormat.Gif); break;
                    default: _bitmap.Save(fd.FileName, ImageFormat.Bmp); break;
                }
            }
        }

        private void editImage_Click(object sender, EventArgs e)
        {
            Paineis.UI.EdicaoBitmaps ebmp = new Paineis.UI.EdicaoBitmaps(_bitmap);
            if (ebmp.ShowDialog(this) == DialogResult.OK)
            {
                // Assigning through Bmp re-encodes the edited bitmap as PNG in the CustomBitmap's
                // stored bytes.
                _bmp.Bmp = _bitmap = ebmp.Bmp;
                pic.Image = _bitmap;

                _bmp.changed = true;
                
                 // Replace image strings on messages
                ExRichTextBox rtb = new ExRichTextBox();
                // rx finds wmetafile8 picture groups up to their first closing brace. rx2 cuts the
                // first picture group out of the RTF that GetImageString returns.
                Regex rx = new Regex("{\\\\pict\\\\wmetafile8[^}]*}", RegexOptions.Multiline);
                Regex rx2 = new Regex("{\\\\pict[^}]*}", RegexOptions.Multiline);
                Match m;
                foreach (Mensagem msg in Program.PROJECTO.All_Mensagens)
                {
                    // The matches are taken from the RTF as it was and replaced in a copy, which is
                    // set once, so a new picture group is never matched again.
                    string rtf = msg.RTF;
                    m = rx.Match(rtf);
                    while (m.Success)
                    {
                        string data = m.Value;
                        
                        // The picw value is the image key: "\picw12\" loses five leading
                        // characters and one trailing character, giving "12". Every keyed picture
                        // is rebuilt from its current image, not only the edited one. Pictures
                        // whose key is no longer in the project are dropped.
                        Match foundkey = Regex.Match(data, @"\\picw[0-9]*\\");
                        if (foundkey.Success)
                        {
                            String picw = foundkey.Value;
                            String bmpname = picw.Substring(5, picw.Length - 6);
                            if (Program.PROJECTO.imagens.ContainsKey(bmpname))
                            {
                                String newString = rtb.GetImageString(Program.PROJECTO.imagens[bmpname].Bmp, bmpname);
                                newString = rx2.Match(newString).Value;
                                rtf = rtf.Replace(data, newString);
                            }
                            else
                                rtf = rtf.Replace(data, "");
                        }
                        m = m.NextMatch();
                    }
                    // Text is set only when some replacement changed the RTF.
                    if (rtf != msg.RTF) msg.Text = rtf;
                }
                rtb.Dispose();
            }
            ebmp.Dispose();
        }

        private void Description_Leave(object sender, EventArgs e)
        {
            // The edit is kept in newDescription, and Description itself stays as it was.
            _bmp.newDescription = Description.Text;
        }
    }
}
