/*
 * Loads purge settings from the server client, shows them in a property grid as three tickable
 * filters (request date, operator and document status), and sends the chosen filters back to purge
 * the document queue. On load the data fetch runs before the grid is built, because the grid reads
 * its dates, operators and status captions from srsPurgeManager. Grid items are found by numeric
 * Id: 1 to 3 are the switches and 10 to 13 their values. ValueChanged unlocks a value when its
 * switch is ticked. The Purge command copies the values back into srsPurgeManager, sends it, shows
 * the deleted count and re-queries the main queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using LanteNo.Classes;
using LanteNo.UserControls;

using XtremeCommandBars;
using AxXtremeCommandBars;
using XtremeDockingPane;
using AxXtremeDockingPane;
using XtremePropertyGrid;
using AxXtremePropertyGrid;

using BELMEVELReportingService.Classes.PurgeManager;

namespace LanteNo.Forms
{
    public partial class frmDocumentPurgeManager : Form
    {
        #region Form level variables
        /// <summary>
        /// Server client used for both calls this form makes: the initial data fetch and the purge
        /// request.
        /// </summary>
        SYSPROSRSServer.SYSPROSRSServer_Class client;

        /// <summary>
        /// Filled on load by GetPurgeMangerUIData and read by BuildPropertyGrid, then replaced by
        /// the server's reply after each purge, so a later purge starts from that reply.
        /// </summary>
        private BELMEVELReportingService.Classes.PurgeManager.SRSPurgeManager srsPurgeManager { get; set; }

        /// <summary>
        /// The constructor sets the licence and images on these two global settings objects before
        /// InitializeComponent creates the grid and toolbar controls.
        /// </summary>
        public PropertyGridGlobalSettings p_PropertyGrid = new PropertyGridGlobalSettingsClass();
        public CommandBarsGlobalSettings C_CommandBar = new CommandBarsGlobalSettingsClass();

        /// <summary>
        /// The three category items are kept so BuildPropertyGrid can expand them all once their
        /// children are added.
        /// </summary>
        private PropertyGridItem DateCategory;
        private PropertyGridItem OperatorCategory;
        private PropertyGridItem DocumentStatusCategory;

        /// <summary>
        /// Owning queue view; it is re-queried after a successful purge so its list no longer shows
        /// the deleted rows.
        /// </summary>
        DocumentQueueMain documentQueueMain;

        private CommandBar PurgeToolBar;
        /// <summary>
        /// Reused for each toolbar button as it is added; it only holds the last button created.
        /// </summary>
        private CommandBarButton cmdToolBarButton;
        XtremeCommandBars.StatusBar StatusBar;
        /// <summary>
        /// Status bar pane 0; load and purge fetch it again by index before writing progress or
        /// result text into it.
        /// </summary>
        StatusBarPane Pane;

        /// <summary>
        /// These three values are passed unchanged to both server calls.
        /// </summary>
        string OperatorCode = string.Empty;
        string OperatorNetCode = string.Empty;
        string CompanyId = string.Empty;
        #endregion


        #region Constructor
        public frmDocumentPurgeManager(SYSPROSRSServer.SYSPROSRSServer_Class CLIENT, string OPERATORCODE, string COMPID, string OPERNETCODE, DocumentQueueMain DOCUMENTQUEUEMAIN)
        {
            client = CLIENT;
            OperatorCode = OPERATORCODE;
            OperatorNetCode = OPERNETCODE;
            CompanyId = COMPID;
            documentQueueMain = DOCUMENTQUEUEMAIN;
            p_PropertyGrid.License = HelperClass.PropertyGrid();
            C_CommandBar.License = HelperClass.CommandBarsLicence();

            p_PropertyGrid.ResourceImages.LoadFromFile(HelperClass.CodeJockThemeDll, HelperClass.CodeJockIniDll);
            C_CommandBar.ResourceImages.LoadFromFile(HelperClass.CodeJockThemeDll, HelperClass.CodeJockIniDll);

            // Called last, after the global grid and toolbar settings have their licence and
            // images.
            InitializeComponent();
        }
        #endregion


        #region Form events

        /// <summary>
        /// The order matters: BuildPropertyGrid needs srsPurgeManager from GetPurgeMangerUIData,
        /// and the pane reset below needs the pane that BuidStatusBar adds.
        /// </summary>
        private void frmDocumentPurgeManager_Load(object sender, EventArgs e)
        {
            try
            {
                //Change the text to user language
                this.Text = HelperClass.getTranslation(this.Text);

                //Get purge menager data from BELMEVEL
                GetPurgeMangerUIData();

                //Build the toolbar
                BuildToolBar();

                //Build up the purge manager property grid
                BuildPropertyGrid();

                //Build the status bar
                BuidStatusBar();

                // Clears the starting "0 Item(s)" text, leaving the pane blank until a purge runs.
                if (StatusBar != null)
                {
                    Pane = StatusBar.FindPane(0);
                    Pane.Text = "";
                    Pane.RedrawPane();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion


        #region ToolBar and StatusBar
        /// <summary>Built the toolbar for this form</summary>
        private void BuildToolBar()
        {
            try
            {
                // Configure the CommandBars controls.
                CommandBars.ActiveMenuBar.Visible = false;
                // The menu bar is hidden; the commands live on the separate toolbar added below.
                CommandBars.ActiveMenuBar.Closeable = false;
                CommandBars.ActiveMenuBar.ShowGripper = true;
                CommandBars.ActiveMenuBar.ShowExpandButton = false;

                // Initialize CommandBars images.
                CommandBars.Icons = axImageManager1.Icons;

                // The toolbar is docked at the top and stretched across the full width of the
                // form.
                this.PurgeToolBar = this.CommandBars.Add("SaveForToolbar", XTPBarPosition.xtpBarTop);
                this.PurgeToolBar.EnableDocking(XTPToolBarFlags.xtpFlagStretched);

                this.PurgeToolBar.DefaultButtonStyle = XTPButtonStyle.xtpButtonIconAndCaption;
                this.PurgeToolBar.Visible = true;

                //Purge button
                this.cmdToolBarButton = (CommandBarButton)PurgeToolBar.Controls.Add(XTPControlType.xtpControlButton, 1, HelperClass.getTranslation("&Purge", true), -1, false);
                // The control Id 1 given in the Add call above is the value CommandBars_Execute
                // switches on to start the purge.
                this.cmdToolBarButton.BeginGroup = true;
                this.cmdToolBarButton.Style = XTPButtonStyle.xtpButtonIconAndCaption;
                this.cmdToolBarButton.IconId = 2;
                this.cmdToolBarButton.TooltipText = HelperClass.getTranslation("&Purge", true);

                //Close button
                this.cmdToolBarButton = (CommandBarButton)PurgeToolBar.Controls.Add(XTPControlType.xtpControlButton, 2, HelperClass.getTranslation("&Close", true), -1, false);
                // Control Id 2 closes the form in CommandBars_Execute; this button shows its
                // caption only.
                this.cmdToolBarButton.BeginGroup = true;
                this.cmdToolBarButton.Style = XTPButtonStyle.xtpButtonCaption;
                this.cmdToolBarButton.TooltipText = HelperClass.getTranslation("&Close", true);

                this.CommandBars.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error on BuildToolBar", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>Build the purge manager property grid: switches 1-3 and their values 10-13</summary>
        private void BuildPropertyGrid()
        {
            try
            {
                this.wndPropertyGrid.VisualTheme = HelperClass.GetPropertyGridTheme;
                PropertyGridItem item;

                //Date category
                DateCategory = this.wndPropertyGrid.AddCategory(HelperClass.getTranslation("Request date"));
                // Each switch starts unticked, and each value item below starts read-only until
                // wndPropertyGrid_ValueChanged unlocks it.
                DateCategory.AddChildItem(PropertyItemType.PropertyItemBool, HelperClass.getTranslation("Purge by request date"), false).Id = 1;
                // The date range starts at the FromDate and ToDate the server returned.
                item = DateCategory.AddChildItem(PropertyItemType.PropertyItemDate, HelperClass.getTranslation("From date"), srsPurgeManager.FromDate);
                item.Id = 10;
                item.ReadOnly = true;
                item = DateCategory.AddChildItem(PropertyItemType.PropertyItemDate, HelperClass.getTranslation("To date"), srsPurgeManager.ToDate);
                item.Id = 11;
                item.ReadOnly = true;

                //Operator category
                OperatorCategory = this.wndPropertyGrid.AddCategory(HelperClass.getTranslation("Operator"));
                OperatorCategory.AddChildItem(PropertyItemType.PropertyItemBool, HelperClass.getTranslation("Purge by operator"), false).Id = 2;
                // The operator item starts at the first operator, or at an empty string when the
                // list is empty, and every operator is added as a choice.
                item = OperatorCategory.AddChildItem(PropertyItemType.PropertyItemString, HelperClass.getTranslation("Operator"), srsPurgeManager.Operators.FirstOrDefault() ?? string.Empty);
                foreach (string op in srsPurgeManager.Operators)
                    item.Constraints.Add(op);
                item.Id = 12;
                item.ReadOnly = true;

                //status of documents category
                DocumentStatusCategory = this.wndPropertyGrid.AddCategory(HelperClass.getTranslation("Document status"));
                DocumentStatusCategory.AddChildItem(PropertyItemType.PropertyItemBool, HelperClass.getTranslation("Purge by status"), false).Id = 3;
                // Status choices are the captions in ReportStatus; the purge step maps the chosen
                // caption back to its integer keys.
                item = DocumentStatusCategory.AddChildItem(PropertyItemType.PropertyItemString, HelperClass.getTranslation("Status"), srsPurgeManager.ReportStatus.Values.FirstOrDefault() ?? string.Empty);
                foreach (string caption in srsPurgeManager.ReportStatus.Values)
                    item.Constraints.Add(caption);
                item.Id = 13;
                item.ReadOnly = true;

                // All three categories open expanded so every switch is visible at once.
                DateCategory.Expanded = OperatorCategory.Expanded = DocumentStatusCategory.Expanded = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>Build the status bar for this form</summary>
        private void BuidStatusBar()
        {
            try
            {
                //Build the status bar
                this.StatusBar = this.CommandBars.StatusBar;
                // The status bar belongs to the CommandBars control; StatusBar keeps a reference
                // to it for later FindPane calls.
                this.CommandBars.StatusBar.Visible = true;
                this.CommandBars.ToolTipContext.Style = XTPToolTipStyle.xtpToolTipResize;

                //Get the send data of the status bar
                Pane = StatusBar.AddPane(0);
                Pane.Style = XTPStatusPaneStyle.xtpStatusPaneNoBorders;
                Pane.Text = "0 " + HelperClass.getTranslation("Item(s)");
                Pane.Width = 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion


        #region Private methods
        /// <summary>Purge the Document Queue transactions</summary>
        private void PurgeDocumentsInDocumentQueue()
        {
            DialogResult result;

            result = MessageBox.Show(HelperClass.getTranslation("Ok to start purge?"), HelperClass.getTranslation("Start Purge"), MessageBoxButtons.OKCancel, MessageBoxIcon.Information);

            // Only OK goes on; cancelling or closing the box returns before the lists are emptied
            // or anything is sent.
            if (result == DialogResult.No || result == DialogResult.Cancel) return;

            // Operators and status codes are emptied before each run so only the operator and
            // status now shown in the grid are sent, not ones left from an earlier purge.
            srsPurgeManager.Operators.Clear();
            srsPurgeManager.StatusCodesToDelete.Clear();

            Pane = StatusBar.FindPane(0);
            Pane.Text = HelperClass.getTranslation("Purging in progress...");

            try
            {
                // The switch items hold bool values, so each cast reads the ticked state of switch
                // Id 1, 2 or 3.
                srsPurgeManager.PurgBydate = (bool)this.wndPropertyGrid.FindItem(1).Value;
                srsPurgeManager.PurgByOperator = (bool)this.wndPropertyGrid.FindItem(2).Value;
                srsPurgeManager.PurgByStatus = (bool)this.wndPropertyGrid.FindItem(3).Value;

                // With no switch ticked, the server is not called and the pane reports 0 records
                // purged.
                if (srsPurgeManager.PurgBydate || srsPurgeManager.PurgByOperator || srsPurgeManager.PurgByStatus)
                {
                    // Both dates are read whenever any category is ticked, even when only operator
                    // or status filtering is on. ValueChanged keeps them as dates, whose text
                    // DateTime.Parse reads back with the current culture.
                    srsPurgeManager.FromDate = DateTime.Parse(this.wndPropertyGrid.FindItem(10).Value.ToString());
                    srsPurgeManager.ToDate = DateTime.Parse(this.wndPropertyGrid.FindItem(11).Value.ToString());

                    // Only the operator shown in item 12 is sent, read from its displayed text.
                    if (srsPurgeManager.PurgByOperator)
                        srsPurgeManager.Operators.Add((this.wndPropertyGrid.FindItem(12)).MaskedText);

                    // Every status code whose caption equals the shown text is added; e.g. with
                    // ReportStatus {3:"Failed", 7:"Failed"} and "Failed" chosen, codes 3 and 7 are
                    // both sent.
                    if (srsPurgeManager.PurgByStatus)
                    {
                        //Need to get the approriageid status codes
                        foreach (KeyValuePair<int,string> Item in srsPurgeManager.ReportStatus)
                        {
                            if (Item.Value == (this.wndPropertyGrid.FindItem(13)).MaskedText)
                                srsPurgeManager.StatusCodesToDelete.Add(Item.Key);
                        }
                    }

                    // The reply replaces srsPurgeManager, so RowsDeleted and ErrorMessage below
                    // come from the server.
                    srsPurgeManager = client.PurgeDocumentQueue(OperatorCode, OperatorNetCode, CompanyId, srsPurgeManager);

                    // A failure comes back in ErrorMessage: it is shown, and nothing is counted.
                    if (!string.IsNullOrEmpty(srsPurgeManager.ErrorMessage))
                    {
                        Pane.Text = "";
                        MessageBox.Show(srsPurgeManager.ErrorMessage, "Error on PurgeDocumentQueue", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }

                    // Chooses singular or plural text: 1 gives "1 record purged", while 0 or 5
                    // gives "0 records purged" or "5 records purged".
                    if (srsPurgeManager.RowsDeleted == 1)
                        Pane.Text = srsPurgeManager.RowsDeleted.ToString() + " " + HelperClass.getTranslation("record purged");
                    else
                        Pane.Text = srsPurgeManager.RowsDeleted.ToString() + " " + HelperClass.getTranslation("records purged");

                    Pane.RedrawPane();

                    //Updtae the main document queue
                    documentQueueMain.QueryDocumentQueue();
                }
                else
                    Pane.Text = "0 " + HelperClass.getTranslation("records purged"); ;
            }
            catch (Exception ex)
            {
                // Clears the "Purging in progress..." text before the exception leaves this
                // method.
                Pane.Text = "";
                throw ex;
            }
        }

        /// <summary>Get the purge manager data</summary>
        private void GetPurgeMangerUIData()
        {
            try
            {
                // Fetches the dates, operator list and status captions that the grid is built
                // from.
                srsPurgeManager = client.GetDocumentPurgeManagerData(OperatorCode, OperatorNetCode, CompanyId);

                // A server-reported error is turned into an exception so the catch below shows it
                // in the same message box as any other failure.
                if (!string.IsNullOrEmpty(srsPurgeManager.ErrorMessage))
                    throw new Exception(srsPurgeManager.ErrorMessage);
            }
            catch (Exception ex)
            {
                // The error is shown and not rethrown, so the form load goes on to build the
                // toolbar and grid.
                MessageBox.Show(ex.Message, "Error on GetPurgeMangerUIData", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        #endregion


        #region Event handlers
        /// <summary>Handle the execute event</summary>
        private void CommandBars_Execute(object sender, AxXtremeCommandBars._DCommandBarsEvents_ExecuteEvent e)
        {
            try
            {
                // The Id is the control Id given when the button was added; any other Id does
                // nothing.
                switch (e.control.Id)
                {
                    case 1:
                        PurgeDocumentsInDocumentQueue();
                        break;
                    case 2:
                        this.Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>Handle the event when a change occurs in the purge manager property grid</summary>
        private void wndPropertyGrid_ValueChanged(object sender, AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            try
            {
                // Switch Ids 1 to 3 lock or unlock their values; value Ids 10 and 11 are the two
                // dates.
                switch (e.item.Id)
                {
                    // Ticking makes both dates editable and unticking locks them again; the values
                    // already entered are kept either way.
                    case 1:
                        //Date category
                        (this.wndPropertyGrid.FindItem(10).ReadOnly) = (this.wndPropertyGrid.FindItem(11).ReadOnly) = !(bool)e.item.Value;
                        break;
                    case 2:
                        //Operator category
                        (this.wndPropertyGrid.FindItem(12)).ReadOnly = !(bool)e.item.Value;
                        break;
                    case 3:
                        //status of documents category
                        (this.wndPropertyGrid.FindItem(13)).ReadOnly = !(bool)e.item.Value;
                        break;
                    case 10:
                    case 11:
                        // Keeps the chosen day as a date, which the purge step later parses.
                        e.item.Value = DateTime.Parse(e.item.Value.ToString()).Date;
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, HelperClass.getTranslation("Error on Value Changed"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void CommandBars_ResizeEvent(object sender, EventArgs e)
        {
            try
            {
                int L, T, R, B;

                this.CommandBars.GetClientRect(out L, out T, out R, out B);
                // Fits the grid to the area inside the command bars, with height B minus 28; e.g.
                // a rect of (0, 30, 746, 336) gives width 746 and height 308.
                this.wndPropertyGrid.SetBounds(L, T, R - L, B - 28);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
