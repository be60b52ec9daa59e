// Stand-in for the CoolPrintPreview library, which can't be had here: a window that previews a
// PrintDocument with Windows Forms' own PrintPreviewControl.
using System.Drawing.Printing;
using System.Windows.Forms;

namespace CoolPrintPreview
{
    public class CoolPrintPreviewDialog : Form
    {
        private PrintPreviewControl preview = new PrintPreviewControl();

        public CoolPrintPreviewDialog()
        {
            preview.Dock = DockStyle.Fill;
            preview.AutoZoom = true;
            Controls.Add(preview);
        }

        public PrintDocument Document
        {
            get { return preview.Document; }
            set { preview.Document = value; Text = value == null ? "" : value.DocumentName; }
        }
    }
}
