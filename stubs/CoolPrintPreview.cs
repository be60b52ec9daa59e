// Stand-in for the CoolPrintPreview library, which can't be had here: Windows Forms' own print
// preview window, whose tool bar pages through the document.
using System.Windows.Forms;

namespace CoolPrintPreview
{
    public class CoolPrintPreviewDialog : PrintPreviewDialog
    {
    }
}
