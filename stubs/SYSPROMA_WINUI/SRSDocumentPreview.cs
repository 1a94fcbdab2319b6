// Plain stand-in for the PDF preview control SYSPROMA_WINUI.SRSDocumentPreview. PDF rendering is not
// rebuilt: the control shows the name of the file it previews and stands in for the printer.
using System.IO;
using System.Windows.Forms;

namespace SYSPROMA_WINUI
{
    public class SRSDocumentPreview : UserControl
    {
        private readonly Label lblDocument = new Label();

        public SRSDocumentPreview()
        {
            lblDocument.Dock = DockStyle.Fill;
            lblDocument.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Controls.Add(lblDocument);
        }

        /// <summary>The path of the document shown last.</summary>
        public string DocumentFilePath { get; private set; }

        public void DocumentQueuePreview(string FilePath, string Options)
        {
            DocumentFilePath = FilePath;
            lblDocument.Text = Path.GetFileName(FilePath);
        }

        public void DocumentQueuePrint(string PrinterName, string Copies)
        {
            // No printer is driven: the stand-in only tells where the document would go.
            lblDocument.Text = Path.GetFileName(DocumentFilePath) + " -> " + PrinterName + " x" + Copies;
        }
    }
}
