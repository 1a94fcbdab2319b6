/*
 * Dialog that lets an operator delete entries from the server's report queue, filtered by request
 * date, operator and report status. On Load it fetches an SRSPurgeManager object from the server
 * client, then builds the toolbar, the property grid from that object's dates, operators and
 * statuses, and the status bar, in that order. The property grid's switch items unlock their value
 * items as they are toggled. The Purge button copies the grid's choices back into the same object
 * and sends it to the server, which returns it with the deleted-row count or an error message. The
 * result is shown in the status pane, and the owning queue view is requeried when one was
 * supplied.
 */
namespace LanteNo.Forms
{
    using LanteNo.Classes;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using SYSPROSRSServer;
    using BELMEVELReportingService.Classes.PurgeManager;
    using XtremePropertyGrid;
    using XtremeCommandBars;

    public partial class frmPurgeManager : Form
    {
        /// <summary>
        /// Leaves client null, so only the settings objects are prepared here; the server fetch on
        /// Load depends on a client from another constructor.
        /// </summary>
        public frmPurgeManager()
        {
            // The field initializers have already created p_PropertyGrid and C_CommandBar. License
            // and theme images are set on them before InitializeComponent, so they are in place
            // when the controls are created.
            p_PropertyGrid.License = HelperClass.PropertyGrid();
            C_CommandBar.License = HelperClass.CommandBarsLicence();
            p_PropertyGrid.ResourceImages.LoadFromFile(HelperClass.CodeJockThemeDll, HelperClass.CodeJockIniDll);
            C_CommandBar.ResourceImages.LoadFromFile(HelperClass.CodeJockThemeDll, HelperClass.CodeJockIniDll);
            InitializeComponent();
        }

        /// <summary>
        /// Stores the server client and the operator and company identifiers that every server call
        /// in this form passes along.
        /// </summary>
        public frmPurgeManager(SYSPROSRSServer_Class CLIENT, string OPERATORCODE, 
            string COMPID, string OPERNETCODE)
        {
            client = CLIENT;
            OperatorCode = OPERATORCODE;
            OperatorNetCode = OPERNETCODE;
            CompanyId = COMPID;
            p_PropertyGrid.License = HelperClass.PropertyGrid();
            C_CommandBar.License = HelperClass.CommandBarsLicence();
            p_PropertyGrid.ResourceImages.LoadFromFile(HelperClass.CodeJockThemeDll, HelperClass.CodeJockIniDll);
            C_CommandBar.ResourceImages.LoadFromFile(HelperClass.CodeJockThemeDll, HelperClass.CodeJockIniDll);
            InitializeComponent();
        }

        /// <summary>
        /// Adds the queue view that PurgeReportsInReportQueue requeries after a successful purge;
        /// the other constructors leave it null, and the purge then skips that refresh.
        /// </summary>
        public frmPurgeManager(SYSPROSRSServer_Class CLIENT, string OPERATORCODE,
           string COMPID, string OPERNETCODE, ReportQueueMain REPORTQUEUEMAIN)
        {
            client = CLIENT;
            OperatorCode = OPERATORCODE;
            OperatorNetCode = OPERNETCODE;
            CompanyId = COMPID;
            reportQueueMain = REPORTQUEUEMAIN;
            p_PropertyGrid.License = HelperClass.PropertyGrid();
            C_CommandBar.License = HelperClass.CommandBarsLicence();
            p_PropertyGrid.ResourceImages.LoadFromFile(HelperClass.CodeJockThemeDll, HelperClass.CodeJockIniDll);
            C_CommandBar.ResourceImages.LoadFromFile(HelperClass.CodeJockThemeDll, HelperClass.CodeJockIniDll);
            InitializeComponent();
        }
        /// <summary>
        /// Shared between the Load-time fetch, the grid builder and the purge: it is filled by
        /// GetPurgeManagerData and replaced by the object returned from PurgeReportQueue.
        /// </summary>
        private SRSPurgeManager srspurgmanager { get; set; }
        /// <summary>
        /// Reused for each button added in BuildToolBar, so after it runs it refers to the Close
        /// button.
        /// </summary>
        private CommandBarButton cmdToolBarButton;
        public PropertyGridGlobalSettings p_PropertyGrid = new PropertyGridGlobalSettingsClass();
        public CommandBarsGlobalSettings C_CommandBar = new CommandBarsGlobalSettingsClass();
        private CommandBar PurgeToolBar;
        private string OperatorCode = string.Empty;
        private string OperatorNetCode = string.Empty;
        private string CompanyId = string.Empty;
        private PropertyGridItem DateCategory;
        private PropertyGridItem OperatorCategory;
        private PropertyGridItem ReportStatusCategory;
        private SYSPROSRSServer.SYSPROSRSServer_Class client;
        private ReportQueueMain reportQueueMain;
        private XtremeCommandBars.StatusBar StatusBar;
        private StatusBarPane Pane;

        /// <summary>
        /// Order matters: the server data must be loaded before BuildPropertyGrid reads
        /// srspurgmanager, and BuidStatusBar must run before pane 0 can be found. The "0 Item(s)"
        /// text set while building the status bar is then cleared here.
        /// </summary>
        private void frmPurgeManager_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = HelperClass.getTranslation(this.Text, false);
                GetPurgeMangerUIData();
                BuildToolBar();
                BuildPropertyGrid();
                BuidStatusBar();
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

        private void BuildToolBar()
        {
            try
            {
                // The default menu bar is hidden so only the purge toolbar added below is shown.
                CommandBars.ActiveMenuBar.Visible = false;
                CommandBars.ActiveMenuBar.Closeable = false;
                CommandBars.ActiveMenuBar.ShowGripper = true;
                CommandBars.ActiveMenuBar.ShowExpandButton = false;
                CommandBars.Icons = this.axImageManager1.Icons;
                this.PurgeToolBar = CommandBars.Add("SaveForToolbar", 
                    XTPBarPosition.xtpBarTop);
                this.PurgeToolBar.EnableDocking(XTPToolBarFlags.xtpFlagStretched);
                this.PurgeToolBar.DefaultButtonStyle = 
                    XTPButtonStyle.xtpButtonIconAndText;
                this.PurgeToolBar.Visible = true;

                // Id 1 is the Purge command and id 2 the Close command; CommandBars_Execute
                // dispatches on these ids.
                this.cmdToolBarButton = 
                    (CommandBarButton)this.PurgeToolBar.Controls.Add(
                    XTPControlType.xtpControlButton, 1, HelperClass.getTranslation("&Purge", true), -1, false);
                this.cmdToolBarButton.BeginGroup = true;
                this.cmdToolBarButton.Style = XTPButtonStyle.xtpButtonIconAndText;
                // Refers to an icon in axImageManager1, whose icons were attached to CommandBars
                // above; the Close button shows its caption only.
                this.cmdToolBarButton.IconId = 2;
                this.cmdToolBarButton.TooltipText = HelperClass.getTranslation("&Purge", true);

                this.cmdToolBarButton =
                (CommandBarButton)this.PurgeToolBar.Controls.Add(
                XTPControlType.xtpControlButton, 2, HelperClass.getTranslation("&Close", true), -1, false);
                this.cmdToolBarButton.BeginGroup = true;
                this.cmdToolBarButton.Style = XTPButtonStyle.xtpButtonCaption;
                this.cmdToolBarButton.TooltipText = HelperClass.getTranslation("&Close", true);
                CommandBars.Refresh();
            }
            catch (Exception ex)
            {
                
                // A toolbar failure is reported but not rethrown, so Load goes on to build the
                // grid.
                MessageBox.Show(ex.Message, "Error on BuildToolBar", 
                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }

        private void BuildPropertyGrid()
        {
            try
            {
                // Ids 1-3 are the switches and 10-13 their values, as read by the purge and by
                // wndPropertyGrid_ValueChanged. Each value stays read-only until its switch is on.
                wndPropertyGrid.VisualTheme = HelperClass.GetPropertyGridTheme;
                PropertyGridItem item;

                DateCategory = wndPropertyGrid.AddCategory(HelperClass.getTranslation("Request date", false));
                DateCategory.AddChildItem(PropertyItemType.PropertyItemBool, HelperClass.getTranslation("Purge by request date", false), false).Id = 1;
                // The initial From and To dates come from the server data and cannot be edited
                // until switch 1 is ticked.
                item = DateCategory.AddChildItem(PropertyItemType.PropertyItemDate, HelperClass.getTranslation("From date", false), srspurgmanager.FromDate);
                item.Id = 10;
                item.ReadOnly = true;
                item = DateCategory.AddChildItem(PropertyItemType.PropertyItemDate, HelperClass.getTranslation("To date", false), srspurgmanager.ToDate);
                item.Id = 11;
                item.ReadOnly = true;

                OperatorCategory = wndPropertyGrid.AddCategory(HelperClass.getTranslation("Operator", false));
                OperatorCategory.AddChildItem(PropertyItemType.PropertyItemBool, HelperClass.getTranslation("Purge by operator", false), false).Id = 2;
                // Defaults to the first operator the server returned, or to empty text when there
                // are none; the Constraints list then limits the choice to those operator names.
                item = OperatorCategory.AddChildItem(PropertyItemType.PropertyItemString, HelperClass.getTranslation("Operator", false),
                    srspurgmanager.Operators.Count > 0 ? srspurgmanager.Operators[0] : string.Empty);
                foreach (string op in srspurgmanager.Operators)
                { item.Constraints.Add(op); }
                item.Id = 12;
                item.ReadOnly = true;

                ReportStatusCategory = wndPropertyGrid.AddCategory(HelperClass.getTranslation("Report status", false));
                ReportStatusCategory.AddChildItem(PropertyItemType.PropertyItemBool, HelperClass.getTranslation("Purge by status", false), false).Id = 3;
                // Starts empty. The first status text added becomes the default value, because
                // Constraints is still empty at that moment. For statuses {1:"A", 2:"B"} the item
                // shows "A" and offers "A" and "B".
                item = ReportStatusCategory.AddChildItem(PropertyItemType.PropertyItemString, HelperClass.getTranslation("Status", false), string.Empty);
                foreach (KeyValuePair<int, string> kp in srspurgmanager.ReportStatus)
                {
                    if (item.Constraints.Count == 0) { item.Value = kp.Value; }
                    item.Constraints.Add(kp.Value);
                }
                item.Id = 13;
                item.ReadOnly = true;

                DateCategory.Expanded = OperatorCategory.Expanded = ReportStatusCategory.Expanded = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void BuidStatusBar()
        {
            try
            {
                // Keeps a reference to the control's status bar so that Load and the purge can
                // look up pane 0 later.
                StatusBar = CommandBars.StatusBar;
                CommandBars.StatusBar.Visible = true;
                CommandBars.ToolTipContext.Style = XTPToolTipStyle.xtpToolTipOffice2007;

                Pane = StatusBar.AddPane(0);
                Pane.Style = XTPStatusPaneStyle.xtpStatusPaneNoBorders;
                Pane.Text = "0 " + HelperClass.getTranslation("Item(s)", false);
                Pane.Width = 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs from the Purge toolbar button. Only a positive answer to the confirmation goes on,
        /// and the pane text tells the operator that a purge is in progress until a result or an
        /// error replaces it.
        /// </summary>
        private void PurgeReportsInReportQueue()
        {
            DialogResult dialogResult =
            System.Windows.Forms.MessageBox.Show(
            HelperClass.getTranslation("Ok to start purge?", false),
            HelperClass.getTranslation("Start Purge", false),
                 MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            if (dialogResult == DialogResult.No || dialogResult == DialogResult.Cancel)
            { return; };


            // Operators and status codes are cleared each run so those chosen in an earlier purge
            // are not sent again.
            srspurgmanager.Operators.Clear();
            srspurgmanager.StatusCodesToDelete.Clear();
            Pane = StatusBar.FindPane(0);
            Pane.Text = HelperClass.getTranslation("Purging in progress...", false);
            try
            {
                // The three switches are read by their grid ids; FindItem(1) is the date switch.
                srspurgmanager.PurgBydate = (bool)wndPropertyGrid.FindItem(1).Value;
                srspurgmanager.PurgByOperator = (bool)wndPropertyGrid.FindItem(2).Value;
                srspurgmanager.PurgByStatus = (bool)wndPropertyGrid.FindItem(3).Value;
                  if (srspurgmanager.PurgBydate || srspurgmanager.PurgByOperator ||
               srspurgmanager.PurgByStatus)
                {
                    // Both dates are read whenever any switch is on, not only the date switch; the
                    // PurgBydate flag goes to the server with them in the same object.
                    srspurgmanager.FromDate = DateTime.Parse(wndPropertyGrid.FindItem(10).Value.ToString());
                    srspurgmanager.ToDate = DateTime.Parse(wndPropertyGrid.FindItem(11).Value.ToString());
                    if (srspurgmanager.PurgByOperator)
                    { srspurgmanager.Operators.Add(wndPropertyGrid.FindItem(12).MaskedText); }
                    if (srspurgmanager.PurgByStatus)
                    { 
                    // The chosen status text is mapped back to its numeric keys. If two keys share
                    // the same text, both are added; with {1:"Done", 4:"Done"} and "Done" chosen,
                    // StatusCodesToDelete becomes [1, 4].
                    foreach (KeyValuePair<int, string> kp in srspurgmanager.ReportStatus)
                        {
                        if (kp.Value == wndPropertyGrid.FindItem(13).MaskedText)
                            {
                            srspurgmanager.StatusCodesToDelete.Add(kp.Key);
                            }
                      }
                    }
                   // The returned object replaces srspurgmanager, so later purges and the
                   // status-pane text use the server's copy.
                   srspurgmanager =  client.PurgeReportQueue(OperatorCode, OperatorNetCode, CompanyId, srspurgmanager);
                   // A failure comes back in ErrorMessage: it is shown, and nothing is counted.
                   if (!string.IsNullOrEmpty(srspurgmanager.ErrorMessage))
                   {
                       Pane.Text = "";
                       MessageBox.Show(srspurgmanager.ErrorMessage, "Error on PurgeReportQueue",
                       MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                       return;
                   }
                   // Picks the singular text only for exactly one row: 1 shows "1 record purged",
                   // while 0 or 3 show "0 records purged" or "3 records purged".
                   if (srspurgmanager.RowsDeleted == 1)
                   {Pane.Text = srspurgmanager.RowsDeleted.ToString() + " " +
                HelperClass.getTranslation("record purged", false);}
                   else
                   {Pane.Text = srspurgmanager.RowsDeleted.ToString() + " " +
                HelperClass.getTranslation("records purged", false);}
                    Pane.RedrawPane();
                    // The queue view, when this form was given one, is reloaded only after the
                    // server call returns, so it reflects the rows just removed.
                    if (reportQueueMain != null) reportQueueMain.QueryReportQueue();
                }
                else 
                {Pane.Text = "0 " + HelperClass.getTranslation("records purged", false); }
            }
            catch (Exception ex)
            {
                // The progress text is cleared before the error is passed on to
                // CommandBars_Execute.
                Pane.Text = "";
                throw ex;
            }
        }

        /// <summary>
        /// An error message in the returned object is turned into an exception so it goes through
        /// the same message box as a failed call. Load then carries on to build the grid from
        /// whatever srspurgmanager holds.
        /// </summary>
        private void GetPurgeMangerUIData()
        {
            try
            {
                srspurgmanager = client.GetPurgeManagerData(OperatorCode, OperatorNetCode, CompanyId);
                if (!string.IsNullOrEmpty(srspurgmanager.ErrorMessage))
                {throw new Exception(srspurgmanager.ErrorMessage);}
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error on GetPurgeMangerUIData",
                MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Ids match the buttons added in BuildToolBar; any other id is ignored.
        /// </summary>
        private void CommandBars_Execute(object sender, AxXtremeCommandBars._DCommandBarsEvents_ExecuteEvent e)
        {
            try
            {
                switch (e.control.Id)
                {
                    case 1:
                        PurgeReportsInReportQueue();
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

        /// <summary>
        /// Switch 1 controls both date items, 10 and 11, through a chained assignment. Unticking a
        /// switch locks its items again, but the values already entered are kept.
        /// </summary>
        private void wndPropertyGrid_ValueChanged(object sender, AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            try
            {
                switch (e.item.Id)
                {
                    case 1:
                        this.wndPropertyGrid.FindItem(10).ReadOnly =
                        this.wndPropertyGrid.FindItem(11).ReadOnly = !(bool)e.item.Value;
                        break;
                    case 2:
                        this.wndPropertyGrid.FindItem(12).ReadOnly = !(bool)e.item.Value;
                         break;
                    case 3:
                        this.wndPropertyGrid.FindItem(13).ReadOnly = !(bool)e.item.Value;
                        break;

                }
            }
            catch (Exception ex)
            {
                // Errors here are shown and not rethrown, so a failed lookup does not end the
                // edit.
                MessageBox.Show(ex.Message, HelperClass.getTranslation("Error on Value Changed", false),
                MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Fits the grid into the client area that CommandBars leaves free after its bars.
        /// </summary>
        private void CommandBars_ResizeEvent(object sender, EventArgs e)
        {
            try
            {
                int left, top, right, bottom;
                CommandBars.GetClientRect(out left, out top, out right, out bottom);
                // Width is right minus left, but height is bottom minus 28, and top is not
                // subtracted: for a client rect (0, 30, 746, 336) the grid is placed at (0, 30)
                // with size 746 × 308.
                this.wndPropertyGrid.SetBounds(left, top, right - left, bottom - 28);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
