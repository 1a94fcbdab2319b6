/*
 * Exposes COM-callable methods that take a service name and a semicolon-separated parameter
 * string, start a fresh server client for that service and return the client's string result. A
 * failed initialization or any exception is turned into a ReportInbox Error string instead of
 * being thrown. When the document query yields an existing folder, a modal preview opens. On load,
 * a hidden column is added to the report control. A static resolver loads one named DLL from a
 * ManagedAssemblies folder under the startup path.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using SYSPROSRSServer;
using LanteNo.Forms;
using System.IO;
using System.Runtime.InteropServices;
using LanteNo.Classes;

 
namespace LanteNo
{ 
    [ComVisibleAttribute(true), System.Runtime.InteropServices.ClassInterface(ClassInterfaceType.AutoDispatch)]
    public partial class DocumentInboxMain : UserControl 
    {
        /// <summary>
        /// Static, so the AssemblyResolve handler added in each constructor attaches to the same
        /// process-wide domain; each constructor removes it first, so it is subscribed once.
        /// </summary>
        private static AppDomain currentDomain = AppDomain.CurrentDomain;
        /// <summary>
        /// Global report-control settings; its License is assigned in the constructor.
        /// </summary>
        XtremeReportControl.ReportControlGlobalSettings c_ReportControl = new XtremeReportControl.ReportControlGlobalSettingsClass();
         
        SYSPROSRSServer_Class client; 
        string SRSServiceName =string.Empty;
        string OperatorCode= string.Empty;
        string OperatorNetCode=  string.Empty;
        string CompanyId =  string.Empty;


        public DocumentInboxMain()
	    {
            // Assigned before InitializeComponent creates the report control.
            c_ReportControl.License = "Report Control Copyright (c) 1998-2016 Codejock Software" + Environment.NewLine + "PRODUCT-ID: Codejock.ReportControl.ActiveX.v17.3" + Environment.NewLine + "VALIDATE-CODE: XXX-XXX-XXX-XXX";

            InitializeComponent();
            currentDomain.AssemblyResolve -= new ResolveEventHandler(currentDomain_AssemblyResolve);
            currentDomain.AssemblyResolve += new ResolveEventHandler(currentDomain_AssemblyResolve);
	    }

        /// <summary>
        /// Parameter2 is read as operator;company;netcode, e.g. "ADM;C1 ;N7" gives OperatorCode
        /// "ADM", CompanyId "C1" and OperatorNetCode "N7". With fewer than three parts, the
        /// indexing throws, and the catch returns it as an Error string.
        /// </summary>
        public string QueryDocumentInbox(string Parameter1, string Parameter2)
        {
            try
            {
                string str = string.Empty;
                SRSServiceName = Parameter1;
                string[] arrValues = Parameter2.Split(';');
                OperatorCode = arrValues[0];
                // Only trailing whitespace is removed, and only from the company.
                CompanyId = arrValues[1].TrimEnd();
                OperatorNetCode = arrValues[2];

                // A new client is created on each call, replacing the one from any earlier call.
                client = new SYSPROSRSServer_Class();
                string strInitialized = client.InitializeService(SRSServiceName, ""); 
                // Any initialization result containing "ERROR" is wrapped and returned, and the
                // inbox query is skipped.
                if (strInitialized.Contains("ERROR"))
                {
                    str = "<ReportInbox><Error>" + strInitialized + "</Error></ReportInbox>";
                }
                else
                {
                    str = client.QueryDocumentInbox(OperatorCode, OperatorNetCode, CompanyId);
                }
                return str;
            }
            catch (Exception ex)
            {
                // Exceptions become the same ReportInbox Error shape used for failed
                // initialization, so the COM caller gets a string rather than an exception.
                return "<ReportInbox><Error>" + ex.Message + "</Error></ReportInbox>";
            }
        }
         
        /// <summary>
        /// Parameter2 is read as folder;company, and both parts are trimmed at the end.
        /// </summary>
        public string QuerydocumentData(string Parameter1, string Parameter2)
        {
            try
            {
                string str = string.Empty;
                SRSServiceName = Parameter1;
                string[] arrValues = Parameter2.Split(';');
                string DocFolderCode = arrValues[0].TrimEnd();
                CompanyId = arrValues[1].TrimEnd();


                client = new SYSPROSRSServer_Class();
                string strInitialized = client.InitializeService(SRSServiceName, "");
                if (strInitialized.Contains("ERROR"))
                {
                    str = "<ReportInbox><Error>" + strInitialized + "</Error></ReportInbox>";
                }
                else
                {
                    str = client.QueryCompletedDocument(DocFolderCode, CompanyId);
                    // The completed-document result is treated as a path. Only when it names an
                    // existing directory is the preview shown and the result replaced by a Success
                    // message; otherwise the raw result is returned.
                    if (Directory.Exists(str))
                    {
                        frmDocumentPreview frm = new frmDocumentPreview();
                        frm.ExportedDocumentPath = str;
                        frm.DefaultPrinterName = "";
                        frm.DefaultEmailAddress = ""; //not feasible to be send via mobile device.
                        // Printing, sending and reprinting are all disabled for this preview.
                        frm.AllowedToPrintDocument = false;
                        frm.AllowedToSendDocument = false; //not feasible to be send via mobile device.
                        frm.AllowedToReprintDocument = false;
                        frm.DocumentHasBeenSent = false;
                        // ShowDialog blocks until the preview closes, and a form shown modally is
                        // not disposed on close, hence the explicit Dispose.
                        frm.ShowDialog(this);
                        frm.Dispose();
                        str = "<ReportInbox><Success>PDF version of report opened</Success></ReportInbox>";
                    }
                }
                return str;
            }
            catch (Exception ex)
            {
                return "<ReportInbox><Error>" + ex.Message + "</Error></ReportInbox>";
            }
        }

        private void BuildReportControl()
        { 
            try
            {
                // The caption comes from the translation lookup; the column is then hidden and
                // made read-only.
                XtremeReportControl.ReportColumn colName = ReportControlMain.Columns.Add(0, Classes.HelperClass.getTranslation("Report Name", false), 300, true);
                colName.Visible = false;
                colName.Editable = false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
         
        private void DocumentInboxMain_Load(object sender, EventArgs e)
        {
            try
            {
                BuildReportControl();
               
            }
            catch (Exception ex)
            {
                // Load failures are shown in a message box rather than passed up to the hosting
                // container.
                MessageBox.Show(ex.Message, "SRS Inbox Load", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Handles only requests whose name contains sysproma_winui, in any letter case, and only
        /// if the DLL exists. Otherwise it returns null, so resolution fails as usual. Any
        /// exception here is swallowed and also yields null.
        /// </summary>
        static Assembly currentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly foundasm = null;
            try
            {
                string startupPath = System.Windows.Forms.Application.StartupPath;

                // The folder is StartupPath followed by \ManagedAssemblies\.
                string AssemblyFullPath = System.Windows.Forms.Application.StartupPath + "\\ManagedAssemblies\\";

                if (!string.IsNullOrEmpty(startupPath) && args.Name.ToLower().Contains("sysproma_winui"))
                {
                    string path = AssemblyFullPath + "SYSPROMA_WINUI.dll";
                    if (System.IO.File.Exists(path))
                    {
                        foundasm = System.Reflection.Assembly.LoadFrom(path);
                    }
                }

                return foundasm;
            }
            catch (Exception)
            { }
            return foundasm;
        }

    }
}
