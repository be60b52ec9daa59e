/*
 * Print dialog in which the three radio buttons set FullList and PrintBitmaps and the buttons set
 * DoPreview. The caller reads these public flags after the dialog closes. Print and Preview both
 * close with DialogResult.OK, so DoPreview is what tells them apart. All flags start false, which
 * matches the simple list being checked at first.
 */
using System;
using SELTEZA;
using System.Windows.Forms;

namespace SELTEZA.Paineis
{
    public partial class PrintOptions : Form, IMultiIdioma
    {

        public bool FullList;
        public bool PrintBitmaps;
        public bool DoPreview;
        public PrintOptions()
        {
            // Translated texts replace the designer's texts, so this must run after
            // InitializeComponent.
            InitializeComponent();
            (this as IMultiIdioma).SetLanguage();
        }

        void IMultiIdioma.SetLanguage()
        {
            Text = SettingsManager.getText("PRINT_OPTIONS_TITLE");
            rbSimpleList.Text = SettingsManager.getText("PRINT_OPTIONS_SIMPLE_LIST");
            rbFullList.Text = SettingsManager.getText("PRINT_OPTIONS_FULL_LIST");
            rbFullListBitmaps.Text = SettingsManager.getText("PRINT_OPTIONS_FULL_LIST_BMP");
            Print.Text = SettingsManager.getText("PRINT_OPTIONS_PRINT");
            Preview.Text = SettingsManager.getText("PRINT_OPTIONS_PREVIEW");
            Cancel.Text = SettingsManager.getText("CANCEL");
        }

        private void rbSimpleList_Click(object sender, EventArgs e)
        {
            // The simple list turns off both the full text and the bitmap options.
            FullList = PrintBitmaps = false;
        }

        private void rbFullList_Click(object sender, EventArgs e)
        {
            FullList = true;
            PrintBitmaps = false;
        }

        private void rbFullListBitmaps_Click(object sender, EventArgs e)
        {
            FullList = PrintBitmaps = true;
        }

        private void Print_Click(object sender, EventArgs e)
        {
            DoPreview = false;
        }

        private void Preview_Click(object sender, EventArgs e)
        {
            DoPreview = true;
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            DoPreview = false;
        }
    }
}
