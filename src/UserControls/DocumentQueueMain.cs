using System;
using System.Windows.Forms;
using XtremeCommandBars;
using XtremeReportControl;

using BELMEVELReportingService.Classes.Database;

using LanteNo.Classes;
using LanteNo.Forms;

namespace LanteNo.UserControls
{
    /// <summary>
    /// The document queue pane: lists the server's document queue and opens the document purge
    /// manager, which refreshes this list after a purge.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    public class DocumentQueueMain : UserControl
    {
        #region Class Fields

        private String SRSServiceName = String.Empty;
        private String OperatorCode = String.Empty;
        private String OperatorNetCode = String.Empty;
        private String CompanyId = String.Empty;
        private bool ColumnsAdded;

        private SYSPROSRSServer.SYSPROSRSServer_Class client;
        private ReportControlGlobalSettings c_ReportControl = new ReportControlGlobalSettingsClass();
        private CommandBarsGlobalSettings C_CommandBar = new CommandBarsGlobalSettingsClass();
        private XtremeCommandBars.StatusBar StatusBar;
        private XtremeCommandBars.StatusBarPane Pane;

        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton tsPurgeManager;
        private AxXtremeCommandBars.AxCommandBars CommandBars;
        private AxXtremeReportControl.AxReportControl ReportControlMain;
        #endregion //Class Fields

        public DocumentQueueMain()
        {
            c_ReportControl.License = "Report Control Copyright (c) 1998-2016 Codejock Software" + Environment.NewLine + "PRODUCT-ID: Codejock.ReportControl.ActiveX.v17.3" + Environment.NewLine + "VALIDATE-CODE: XXX-XXX-XXX-XXX";
            C_CommandBar.License = HelperClass.CommandBarsLicence();

            InitializeComponent();
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsPurgeManager = new System.Windows.Forms.ToolStripButton();
            this.CommandBars = new AxXtremeCommandBars.AxCommandBars();
            this.ReportControlMain = new AxXtremeReportControl.AxReportControl();
            ((System.ComponentModel.ISupportInitialize)(this.CommandBars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReportControlMain)).BeginInit();
            this.tsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsPurgeManager});
            this.tsMain.Location = new System.Drawing.Point(0, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(700, 25);
            this.tsMain.TabIndex = 0;
            // 
            // tsPurgeManager
            // 
            this.tsPurgeManager.Image = global::LanteNo.Properties.Resources.RemoveFromList;
            this.tsPurgeManager.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPurgeManager.Name = "tsPurgeManager";
            this.tsPurgeManager.Size = new System.Drawing.Size(108, 22);
            this.tsPurgeManager.Text = "&Purge manager";
            this.tsPurgeManager.Click += new System.EventHandler(this.tsPurgeManager_Click);
            // 
            // CommandBars
            // 
            this.CommandBars.Enabled = true;
            this.CommandBars.Location = new System.Drawing.Point(0, 25);
            this.CommandBars.Name = "CommandBars";
            this.CommandBars.Size = new System.Drawing.Size(24, 24);
            this.CommandBars.TabIndex = 2;
            this.CommandBars.ResizeEvent += new System.EventHandler(this.CommandBars_ResizeEvent);
            // 
            // ReportControlMain
            // 
            this.ReportControlMain.Location = new System.Drawing.Point(0, 25);
            this.ReportControlMain.Name = "ReportControlMain";
            this.ReportControlMain.Size = new System.Drawing.Size(700, 358);
            this.ReportControlMain.TabIndex = 1;
            // 
            // DocumentQueueMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CommandBars);
            this.Controls.Add(this.ReportControlMain);
            this.Controls.Add(this.tsMain);
            this.Name = "DocumentQueueMain";
            this.Size = new System.Drawing.Size(700, 411);
            ((System.ComponentModel.ISupportInitialize)(this.CommandBars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReportControlMain)).EndInit();
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion //Component Designer generated code

        #region Class Methods

        /// <summary>
        /// Parameter2 is "Operator;Company;OperatorNetCode", as for ReportQueueMain.
        /// </summary>
        public void SetupInformation(String Parameter1, String Parameter2)
        {
            try
            {
                tsPurgeManager.Text = HelperClass.getTranslation(tsPurgeManager.Text, true);
                this.SRSServiceName = Parameter1;
                // Operator;Company;OperatorNetCode
                String[] theParameter = Parameter2.Split(';');

                this.OperatorCode = theParameter[0];
                this.CompanyId = theParameter[1];
                this.OperatorNetCode = theParameter[2];

                client = new SYSPROSRSServer.SYSPROSRSServer_Class();

                // if InitializeService returns an error, show it and exit
                String aServiceNameSuccessfulyInitialized = this.client.InitializeService(this.SRSServiceName, "");
                if (aServiceNameSuccessfulyInitialized.Contains("ERROR"))
                {
                    MessageBox.Show(aServiceNameSuccessfulyInitialized, HelperClass.getTranslation("Setup Information"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                this.QueryDocumentQueue();
            }
            catch (Exception exWhat)
            {
                MessageBox.Show("ERROR SetupInformation - " + exWhat.Message, HelperClass.getTranslation("Setup Information"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Rebuilds the list from the server's document queue; also called by the purge manager
        /// after a purge.
        /// </summary>
        public void QueryDocumentQueue()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                if (ColumnsAdded == false)
                    AddColumns();

                ReportControlMain.Records.DeleteAll();

                BELMEVELReportingService.Classes.SRSDocumentQueueQueryObject aDocumentQueueQuery = this.client.QueryDocumentQueue(this.OperatorCode, this.CompanyId);
                if (!String.IsNullOrEmpty(aDocumentQueueQuery.ErrorMessage))
                    throw new Exception(aDocumentQueueQuery.ErrorMessage);

                foreach (SRSDocumentQueueQuery DocumentQueueQuery in aDocumentQueueQuery.DocumentQueueQueryList)
                {
                    XtremeReportControl.ReportRecord aReportRecord = ReportControlMain.Records.Add();
                    aReportRecord.AddItem(DocumentQueueQuery.DocumentGuid);
                    aReportRecord.AddItem(DocumentQueueQuery.DocumentType);
                    aReportRecord.AddItem(DocumentQueueQuery.DocumentFolder);
                    aReportRecord.AddItem(DocumentQueueQuery.OperatorCode);
                    aReportRecord.AddItem(DocumentQueueQuery.RequestDate);
                    aReportRecord.AddItem(HelperClass.getTranslation(DocumentQueueQuery.StatusDescription));
                }

                ReportControlMain.Populate();
            }
            catch (Exception exWhat)
            {
                MessageBox.Show(exWhat.Message, HelperClass.getTranslation("Refresh"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                if (StatusBar != null)
                {
                    Pane = StatusBar.FindPane(0);
                    Pane.Text = (ReportControlMain.Records.Count).ToString() + " " + HelperClass.getTranslation("Items");
                }
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The item order of each record in QueryDocumentQueue follows these column indices.
        /// </summary>
        private void AddColumns()
        {
            try
            {
                XtremeReportControl.ReportColumn column0 = ReportControlMain.Columns.Add(0, HelperClass.getTranslation("Document guid"), 100, true);
                column0.Visible = false;
                column0.Editable = false;
                ReportControlMain.Columns.Add(1, HelperClass.getTranslation("Document type"), 120, true).Editable = false;
                ReportControlMain.Columns.Add(2, HelperClass.getTranslation("Document folder"), 150, true).Editable = false;
                ReportControlMain.Columns.Add(3, HelperClass.getTranslation("Operator"), 80, true).Editable = false;
                ReportControlMain.Columns.Add(4, HelperClass.getTranslation("Request date"), 120, true).Editable = false;
                ReportControlMain.Columns.Add(5, HelperClass.getTranslation("Status"), 150, true).Editable = false;

                ColumnsAdded = true;
                ReportControlMain.PaintManager.UseUpperCaseCaptions = false;

                this.BuidStatusBar();
            }
            catch (Exception exWhat)
            {
                throw exWhat;
            }
        }

        private void BuidStatusBar()
        {
            this.StatusBar = CommandBars.StatusBar;
            CommandBars.StatusBar.Visible = true;
            Pane = StatusBar.AddPane(0);
            Pane.Style = XTPStatusPaneStyle.xtpStatusNoBorders;
            Pane.Text = "0 " + HelperClass.getTranslation("Item(s)");
            Pane.Width = 0;
        }

        #endregion //Class Methods

        private void tsPurgeManager_Click(object sender, EventArgs e)
        {
            try
            {
                frmDocumentPurgeManager afrmDocumentPurgeManager = new frmDocumentPurgeManager(this.client, this.OperatorCode, this.CompanyId, this.OperatorNetCode, this);
                afrmDocumentPurgeManager.ShowDialog();
                afrmDocumentPurgeManager.Dispose();
            }
            catch (Exception exWhat)
            {
                MessageBox.Show(exWhat.Message, HelperClass.getTranslation("Purge Manager Clicked"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void CommandBars_ResizeEvent(object sender, EventArgs e)
        {
            int l, t, r, b;
            CommandBars.GetClientRect(out l, out t, out r, out b);
            ReportControlMain.SetBounds(l, t, r - l, b - t);
        }
    }
}
