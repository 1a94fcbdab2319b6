/*
 * A COM-visible user control that hosts an ActiveX report grid and exposes string-in, string-out
 * methods that forward requests to an SRS server client. Each public method takes a service name
 * as Parameter1 and, except LoadAllCompanies, a semicolon-separated argument list as Parameter2.
 * It then creates a new client, calls InitializeService, and wraps the result in an Error element
 * if that result contains "ERROR"; otherwise it returns the server's XML. Exceptions are caught
 * and returned as error XML instead of being thrown. The fields hold the values from the most
 * recent call, so later calls can read what earlier ones stored.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml;
using System.IO;
using AxXtremeReportControl;
using SYSPROSRSServer;
using LanteNo.Classes;

namespace LanteNo
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public partial class ReportInboxMain : UserControl
    {
        //web services to call
        private SYSPROSRSServer.SYSPROSRSServer_Class client;
        private XmlDocument xmlActivity { get; set; }

        /// <summary>
        /// Overwritten with Parameter1 by every public call except LoadAllCompanies, so it holds
        /// the latest service name.
        /// </summary>
        private string SRSServiceName = string.Empty;
        private string OperatorCode = string.Empty;
        private string OperatorNetCode = string.Empty;
        private string CompanyId = string.Empty;
        private string AllowChangePriority = string.Empty;
        private string AllowPurge = string.Empty;
        private XtremeReportControl.ReportControlGlobalSettings c_ReportControl = new XtremeReportControl.ReportControlGlobalSettingsClass();
        public ReportInboxMain()
        {
            // Assigned before InitializeComponent, so the global settings already carry it when
            // ReportControlMain is created.
            c_ReportControl.License = "Report Control Copyright (c) 1998-2016 Codejock Software" +
            System.Environment.NewLine + "PRODUCT-ID: Codejock.ReportControl.ActiveX.v17.3" +
            System.Environment.NewLine + "VALIDATE-CODE: YOUR-VALIDATE-CODE";

            InitializeComponent();
        }
        #region LocalSRSCalls
        /// <summary>
        /// called by the VBA tells us to update the SRS inbox control
        /// </summary>
        public string QueryReportInbox(string Parameter1, string Parameter2)
        {
            try
            {
                string xmlresult = string.Empty;
                this.SRSServiceName = Parameter1;

                // Parameter2 is "operator;company;netcode"; with fewer than three parts the
                // indexing throws, and the catch returns it as ReportInbox/Error. Extra parts are
                // ignored, and a null Parameter2 also ends in the catch.
                string[] parms = Parameter2.Split(';');
                OperatorCode = parms[0];
                // Only the company is trimmed: "ADMIN;0 ;NET1" gives CompanyId "0", while the
                // operator and net code keep any trailing spaces.
                CompanyId = parms[1].TrimEnd();
                OperatorNetCode = parms[2];

                // A new client replaces the field on each call, and it must be initialized before
                // any query is made on it.
                client = new SYSPROSRSServer_Class();
                string initresult = client.InitializeService(SRSServiceName, "");
                // The check is case-sensitive, so an init result that says "error" in lower case
                // falls through to the query.
                if (initresult.Contains("ERROR"))
                {
                    xmlresult = @"<ReportInbox><Error>" + initresult + @"</Error></ReportInbox>";
                }
                else
                {
                    // The server takes operator, net code, then company, which is not the order in
                    // which Parameter2 supplies them.
                    xmlresult = this.client.QueryReportInbox(OperatorCode, OperatorNetCode, CompanyId);
                }
                return xmlresult;
            }
            catch (Exception ex)
            {
                return @"<ReportInbox><Error>" + ex.Message + @"</Error></ReportInbox>";
            }
        }
        /// <summary>
        /// called by the VBA tells us to open a completed report
        /// </summary>
        public string QueryReportData(string Parameter1, string Parameter2)
        {
            try
            {
                string xmlresult = string.Empty;
                this.SRSServiceName = Parameter1;
                
                // Parameter2 here is "date;company;operator", and all three parts are trimmed at
                // the end.
                string[] parms = Parameter2.Split(';');
                string DateCreated = parms[0].TrimEnd();
                CompanyId = parms[1].TrimEnd();
                // This local shadows the field, so opening a report leaves the stored OperatorCode
                // unchanged, while CompanyId is still overwritten.
                string OperatorCode = parms[2].TrimEnd();

                client = new SYSPROSRSServer_Class();
                string initresult = client.InitializeService(SRSServiceName, "");
                if (initresult.Contains("ERROR"))
                {
                    xmlresult = @"<ReportInbox><Error>" + initresult + @"</Error></ReportInbox>";
                }
                else
                {
                    // The server reply is either a file path or XML, and the next check decides
                    // which one it is.
                    xmlresult = this.client.QueryCompletedReport(DateCreated, CompanyId, OperatorCode);
                    
                    // If the reply names an existing file, it is opened with its associated
                    // application and the reply becomes a Success message. Otherwise the reply is
                    // returned as it came.
                    if (File.Exists(xmlresult)) 
                    {
                        System.Diagnostics.Process.Start(xmlresult);
                        xmlresult = @"<ReportInbox><Success>PDF version of report opened</Success></ReportInbox>";
                    }
                }
                return xmlresult;
            }
            catch (Exception ex)
            {
                return @"<ReportInbox><Error>" + ex.Message + @"</Error></ReportInbox>";
            }
        }
        /// <summary>
        /// Parameter2 must be "server;login;password;integrated". The fourth part must parse as a
        /// bool, for example "true" or "False"; anything else throws, and the catch returns it as
        /// SRS/Error. The company sent is the one this pane was last given.
        /// </summary>
        public string TestSQLConnection(string Parameter1, string Parameter2)
        {
            try
            {
                string xmlresult = string.Empty;
                this.SRSServiceName = Parameter1;

                string[] parms = Parameter2.Split(';');
                string sqlserver = parms[0];
                string userlogin = parms[1];
                string password = parms[2];
                bool integratedsecurity = Boolean.Parse(parms[3]);

                client = new SYSPROSRSServer_Class();
                string initresult = client.InitializeService(SRSServiceName, "");
                if (initresult.Contains("ERROR"))
                {
                    // The error root here is SRS, not ReportInbox, so callers must look for both
                    // shapes.
                    xmlresult = @"<SRS><Error>" + initresult + @"</Error></SRS>";
                }
                else
                {
                    xmlresult = client.TestSQLConnection(sqlserver, userlogin, password, integratedsecurity, CompanyId);
                }
                return xmlresult;
            }
            catch (Exception ex)
            {
                return @"<SRS><Error>" + ex.Message + @"</Error></SRS>";
            }
        }
        /// <summary>
        /// Parameter2 is ignored, and SRSServiceName is not updated. The raw InitializeService
        /// result is returned as it is, with no "ERROR" check.
        /// </summary>
        public string LoadAllCompanies(string Parameter1, string Parameter2)
        {
            try
            {
                client = new SYSPROSRSServer_Class();
                return client.InitializeService(Parameter1, "");
            }
            catch (Exception ex)
            {
                return @"<SRS><Error>" + ex.Message + @"</Error></SRS>";
            }
        }
        #endregion LocalSRSCalls
        #region ReportControl
        /// <summary>
        /// Adds column 0 with the translated "Report Name" caption at width 300, hidden and
        /// read-only. Any failure is rethrown to the Load handler.
        /// </summary>
        private void BuildReportControl()
        {
            try
            {
                XtremeReportControl.ReportColumn colreportname;
                colreportname = this.ReportControlMain.Columns.Add(0, Classes.HelperClass.getTranslation("Report Name", false), 300, true);
                colreportname.Visible = false;
                colreportname.Editable = false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs even when adding the column throws, so captions keep their own case either
                // way.
                ReportControlMain.PaintManager.UseUpperCaseCaptions = false;
            }
        }
        private void PopulateReportControl(string srsinboxxml)
        {
            try
            {
                // Clears the grid first so that repeated calls never duplicate rows.
                this.ReportControlMain.Records.DeleteAll(); /// start afresh everytime we do this
                XmlDocument srsinbox = new XmlDocument();
                // With null or empty input the document stays empty, its DocumentElement is null,
                // and the loop is skipped.
                if (!string.IsNullOrEmpty(srsinboxxml))
                {
                    srsinbox.LoadXml(srsinboxxml);
                }
                // SelectNodes with a bare name matches only direct children of the root element.
                if (srsinbox.DocumentElement != null && srsinbox.DocumentElement.SelectNodes("SRSReportQueueQuery") != null)
                {
                    foreach (XmlNode node in srsinbox.DocumentElement.SelectNodes("SRSReportQueueQuery"))
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion ReportControl
        private void ReportInboxMain_Load(object sender, EventArgs e)
        {
            try
            {
                // A failure while building the grid is shown in a message box and not rethrown, so
                // the control still loads.
                BuildReportControl();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "SRS Inbox Load", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

    }
}
