/*
 * Shows the PDF files found in ExportedDocumentPath and lets the user print or email the selected
 * one through the embedded SRSDocumentPreview control. Load fills the list, and selecting an item
 * calls ShowDocument, which queues that file in the preview control; print and email then act on
 * whatever the control currently holds. The public permission flags and defaults must be set by
 * the caller before the form is shown. DocumentSentFromPreview is shared by print and email, so
 * after either one succeeds, a further print or email is refused unless AllowedToReprintDocument
 * is true. Each action saves the process working directory on entry and restores it when it exits.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using LanteNo.Classes;

namespace LanteNo.Forms
{
    public partial class frmDocumentPreview : Form
    {
        /// <summary>
        /// Working directory saved by StoreCurrentLocation and written back by
        /// RestoreCurrentLocation; it only holds a meaningful value between those two calls.
        /// </summary>
        private string CurrentPath = string.Empty;
        public bool AllowedToPrintDocument = false;
        public bool AllowedToSendDocument = false;
        public bool AllowedToReprintDocument = false;
        /// <summary>
        /// Set by the caller when the document was already sent elsewhere; it blocks print and
        /// email in the same way DocumentSentFromPreview does.
        /// </summary>
        public bool DocumentHasBeenSent = false;
        /// <summary>
        /// Reset to false on each Load and set to true after a print is queued or the email client
        /// is started.
        /// </summary>
        public bool DocumentSentFromPreview = false;
        public string ExportedDocumentPath = string.Empty;
        public string DefaultPrinterName = string.Empty;
        public string DefaultEmailAddress = string.Empty;
        /// <summary>
        /// Kept across calls: the copy count picked in the print dialog is reused by later prints
        /// to DefaultPrinterName. For example, choosing 3 copies in "Print to..." makes the next
        /// plain Print also send 3 copies.
        /// </summary>
        short DefaultCopies = 1;

        // Make use of UserControl@SRSDocumentPreview to show the selected EMD document. //
        SYSPROMA_WINUI.SRSDocumentPreview srsDocumentPreview;

        public frmDocumentPreview()
        {
            InitializeComponent();

            // Add off-line document preview for SRSViewer pdf file viewing. From version 6.0.4.0 //
            srsDocumentPreview = new SYSPROMA_WINUI.SRSDocumentPreview();
            // The preview control is added to Panel2 at run time, next to the toolstrip that
            // InitializeComponent placed there, and fills the space that is left.
            scPreview.Panel2.Controls.Add(srsDocumentPreview);
            srsDocumentPreview.Dock = DockStyle.Fill;
        }

        private void frmDocumentPreview_Load(object sender, EventArgs e)
        {
            try
            {
                // Directory.GetFiles throws if ExportedDocumentPath is empty or missing, and the
                // catch below then shows the message and closes the form.
                string[] ImportDocumentList = System.IO.Directory.GetFiles(ExportedDocumentPath, "*.pdf");
                DocumentSentFromPreview = false;

                // With exactly one file, the list panel is collapsed and that file is shown
                // directly; with none or several, the list is shown instead.
                if (ImportDocumentList.Length == 1)
                {
                    scPreview.Panel1Collapsed = true;
                    ShowDocument(ImportDocumentList[0]);
                }
                else
                {
                    scPreview.Panel1Collapsed = false;
                    lvPreview.Items.Clear();
                    for (int i = 0; i < ImportDocumentList.Length; i++)
                    {
                        // Only the name without its extension is listed;
                        // lvPreview_SelectedIndexChanged appends ".pdf" again to rebuild the file
                        // name.
                        lvPreview.Items.Add(Path.GetFileNameWithoutExtension(ImportDocumentList[i])).ImageIndex = 0;
                    }
                    if (lvPreview.Items.Count > 0)
                    {
                        // Selecting the first item raises SelectedIndexChanged, which is what
                        // shows the first document; when the list is empty, nothing is shown.
                        lvPreview.Items[0].Selected = true;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                Close();
            }
        }

        private void lvPreview_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedIndexChanged also fires when an item is deselected, and then the
                // selection is empty, so the shown document is left unchanged.
                if (lvPreview.SelectedItems.Count > 0)
                {
                    ShowDocument(lvPreview.SelectedItems[0].SubItems[0].Text + ".pdf");
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void tsbPrint_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                PrintDocument(DefaultPrinterName);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void tsbPrintClient_Click(object sender, EventArgs e)
        {
            try
            {
                PrintDocument();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void tsbEmail_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                EmailDocument();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void tsbFax_Click(object sender, EventArgs e)
        {
            try
            {
                FaxDocument(true);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        #region PRIVATE METHODS
        private void ShowDocument(string FileName)
        {
            try
            {
                string showFilePath = Path.Combine(ExportedDocumentPath, FileName);
                if (!File.Exists(showFilePath))
                {
                    // The message puts the machine name in front of the full path, so it can be
                    // told which computer the file was missing on.
                    throw new Exception(string.Format("Preview file '{0}\\{1}' not found.", System.Environment.MachineName, showFilePath));
                }

                // Everything after this point reads the file back through
                // srsDocumentPreview.DocumentFilePath, so the file queued here is the one that
                // print and email act on.
                srsDocumentPreview.DocumentQueuePreview(showFilePath, "");
            }
            catch
            {
                throw;
            }
        }

        private void PrintDocument(string PrinterName = "")
        {
            StoreCurrentLocation();
            try
            {
                // First checks the permission to print at all, and then the permission to reprint
                // once the document counts as sent, either from outside the form or from this
                // preview.
                if (AllowedToPrintDocument)
                {
                    if ((DocumentHasBeenSent || DocumentSentFromPreview) && !AllowedToReprintDocument)
                    {
                        System.Windows.Forms.MessageBox.Show(HelperClass.getTranslation("You have not been given permission to reprint documents. \nPlease contact your BELMEVEL administrator.", false), HelperClass.getTranslation("SRS Document Print Preview", false), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(HelperClass.getTranslation("You have not been given permission to print documents. \nPlease contact your BELMEVEL administrator.", false), HelperClass.getTranslation("SRS Document Print Preview", false), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // An empty printer name, as passed by "Print to...", opens the print dialog; a
                // non-empty one, as passed by the Print button with DefaultPrinterName, skips the
                // dialog. If DefaultPrinterName itself is empty, the dialog opens there too.
                if (string.IsNullOrEmpty(PrinterName))
                {
                    System.Windows.Forms.PrintDialog print = new System.Windows.Forms.PrintDialog();
                    print.UseEXDialog = true;

                    if (print.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }

                    PrinterName = print.PrinterSettings.PrinterName;
                    DefaultCopies = print.PrinterSettings.Copies;

                    // Keeps the copy count at one or more before it is passed on as text to
                    // DocumentQueuePrint.
                    if (DefaultCopies <= 0)
                    {
                        DefaultCopies = 1;
                    }
                }

                srsDocumentPreview.DocumentQueuePrint(PrinterName, DefaultCopies.ToString());
                DocumentSentFromPreview = true;
                return;
            }
            catch
            {
                throw;
            }
            finally
            {
                RestoreCurrentLocation();
            }
        }

        private void EmailDocument()
        {
            StringBuilder sb = null;
            StoreCurrentLocation();
            try
            {
                // Sending uses its own permission, but resending is controlled by the same
                // AllowedToReprintDocument flag that printing uses.
                if (AllowedToSendDocument)
                {
                    if ((DocumentHasBeenSent || DocumentSentFromPreview) && !AllowedToReprintDocument)
                    {
                        System.Windows.Forms.MessageBox.Show(HelperClass.getTranslation("You have not been given permission to resend documents. \nPlease contact your BELMEVEL administrator.", false), HelperClass.getTranslation("SRS Document Print Preview", false), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(HelperClass.getTranslation("You have not been given permission to send documents. \nPlease contact your BELMEVEL administrator.", false), HelperClass.getTranslation("SRS Document Print Preview", false), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                string EmailTo = string.Empty;
                // Drops exactly one trailing semicolon, because LastIndexOf finds the final
                // character. For example, "a@x;b@y;" becomes "a@x;b@y", while "a@x;;" becomes
                // "a@x;".
                if (DefaultEmailAddress.EndsWith(";"))
                {
                    EmailTo = DefaultEmailAddress.Substring(0, DefaultEmailAddress.LastIndexOf(';'));
                }
                else
                {
                    EmailTo = DefaultEmailAddress;
                }
                string sFileName = Path.GetFileName(srsDocumentPreview.DocumentFilePath);
                string docFilePath = Path.Combine(Path.GetTempPath(), sFileName);
                // The attachment is a copy in the temp folder under the same file name,
                // overwriting any earlier copy, so the email does not point into the export
                // folder.
                File.Copy(srsDocumentPreview.DocumentFilePath, docFilePath, true);

                sb = new StringBuilder();
                sb.Append("<?xml version=\"1.0\" encoding=\"Windows-1252\"?>");
                // true.ToString() writes "True" into the Show attribute.
                sb.Append("<OutLook><EmailItems><EmailItem Show='" + true.ToString() + "'>");
                sb.Append("<To><![CDATA[" + EmailTo + "]]></To>");
                sb.Append("<CC></CC>");
                sb.Append("<Bcc />");
                sb.Append("<Subject></Subject>");
                sb.Append("<Body></Body>");
                sb.Append("<Attachments>");
                sb.Append("<Attachment><![CDATA[" + docFilePath + "]]></Attachment>");
                sb.Append("</Attachments>");
                sb.Append("</EmailItem></EmailItems></OutLook>");
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // Loading the text into XmlDocument checks that it is well formed before it is
                    // saved; the CDATA sections keep the address and path from being parsed as
                    // markup.
                    xmlDoc.LoadXml(sb.ToString());
                    // Email.xml is written directly into the temp folder and is overwritten on
                    // every send; its quoted path is the only argument passed to the email client.
                    xmlDoc.Save(Path.GetTempPath() + "Email.xml");

                    System.Diagnostics.Process.Start(new ProcessStartInfo(GetEmailClientName(), "\"" + Path.GetTempPath() + "Email.xml" + "\""));
                }
                catch
                {
                    throw;
                }
                finally
                {
                }
                // Reached only once the client process has started; its result is not awaited, so
                // this counts as sent even if the user then discards the email.
                DocumentSentFromPreview = true;
                return;
            }
            catch
            {
                throw;
            }
            finally
            {
                RestoreCurrentLocation();
            }
        }

        private void FaxDocument(bool UseClient)
        {
            try
            {
                StoreCurrentLocation();
                return;
            }
            catch
            {
                throw;
            }
            finally
            {
                RestoreCurrentLocation();
            }
        }

        private void RestoreCurrentLocation()
        {
            try
            {
                // The directory is set only when the current one differs from the saved path.
                if (System.Environment.CurrentDirectory.CompareTo(CurrentPath) != 0)
                {
                    System.IO.Directory.SetCurrentDirectory(CurrentPath);
                }
            }
            catch (Exception)
            {
                throw;
            }
        } // RestoreCurrentLocation //

        private void StoreCurrentLocation()
        {
            try
            {
                CurrentPath = System.Environment.CurrentDirectory;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Picks the email client executable from the application's startup folder.
        /// UserEmailClient.exe is used when it exists. Otherwise the standard client is used, or
        /// its 64-bit variant when the registry key for version 15.0, falling back to 14.0, has a
        /// value whose name starts with "bitness" set to "x64", ignoring case.
        /// </summary>
        internal string GetEmailClientName()
        {
            RegistryKey key = null;
            try
            {
                string ExeFilePath = System.Windows.Forms.Application.StartupPath;
                string FileName = Path.Combine(ExeFilePath, "UserEmailClient.exe");

                if (!File.Exists(FileName))
                {
                    FileName = Path.Combine(ExeFilePath, "BELMEVELEmailClient.exe");
                    key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Office\15.0\Outlook");

                    if (key == null)
                    {
                        key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Office\14.0\Outlook");
                    }

                    if (key != null)
                    {
                        foreach (String item in key.GetValueNames())
                        {
                            if (item.StartsWith("bitness", StringComparison.CurrentCultureIgnoreCase) && (String.Compare(Convert.ToString(key.GetValue(item)), "x64", true) == 0))
                            {
                                FileName = Path.Combine(ExeFilePath, "BELMEVELEmailClient64.exe");
                            }
                        }
                    }
                }
                // The returned path is not checked for existence in the fallback case, so a
                // missing executable only shows up as a failure in Process.Start.
                return FileName;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The registry key is closed here on every exit path, including when the value
                // lookups throw.
                if (key != null)
                {
                    key.Close();
                    key = null;
                }
            }
        }
        #endregion
    }
}
