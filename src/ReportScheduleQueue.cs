/*
 * Shows the operator's scheduled report queue in a grid, fetched from a report server client, and
 * lets the user preview finished reports, refresh the list and delete entries. The host must call
 * SetupInformation first. It creates the client, stores the operator and company, and runs the
 * first QueryReportScheduleQueue. That first query adds the columns once, applies the operator's
 * saved grid layout and builds the status bar. Each refresh rebuilds every record in a fixed item
 * order that matches the column indexes, and tags completed records with 99 so GetReportFromServer
 * knows a finished report exists. The column popup, row context menu, toolbar buttons and keys all
 * lead into these few methods, and EnableDisableToolBarButtons resets the button state from the
 * current selection after most of them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using XtremeReportControl;
using XtremeCommandBars;
using AxXtremeReportControl;
using AxXtremeCommandBars;
using LanteNo.Classes;
using SYSPROSRSServer;
using SYSPROMA_WINUI;
using BELMEVELReportingService.Classes.Scheduler;

namespace LanteNo
{
    /// <summary>
    /// Marked visible to COM with an automatically generated dispatch interface, so a COM host can
    /// create the control and call its public members late-bound.
    /// </summary>
    [ComVisible(true),
     ClassInterface(ClassInterfaceType.AutoDispatch)]

    public class ReportScheduleQueue : UserControl
    {

        /// <summary>
        /// Decides whether the Close button and its separator are shown on load, and which of the
        /// two layouts CommandBars_ResizeEvent applies to the grid.
        /// </summary>
        private bool ShowCloseButton { get; set; }

        /// <summary>
        /// Global settings objects for the report and command bar controls; their license text and
        /// resource images are set on them rather than on the individual controls.
        /// </summary>
        ReportControlGlobalSettings c_ReportControl = new ReportControlGlobalSettingsClass();
        public CommandBarsGlobalSettings C_CommandBar = new CommandBarsGlobalSettingsClass();

        /// <summary>
        /// Created only in SetupInformation, so every server call made before that runs against
        /// null and fails inside its caller's catch.
        /// </summary>
        SYSPROSRSServer_Class client;

        string SRSServiceName = string.Empty;
        /// <summary>
        /// OperatorCode and CompanyId are both split out of the second SetupInformation argument
        /// and are sent with every query and delete request.
        /// </summary>
        string OperatorCode = string.Empty;
        string CompanyId = string.Empty;
        /// <summary>
        /// Grid layout string read from the operator's preferences by GetOperatorPreferencces; it
        /// stays empty when no saved layout exists or the read fails, and then AddColumns skips
        /// LoadSettings.
        /// </summary>
        string prefReportControl = string.Empty;
        string AllowChangePriority = string.Empty;
        string AllowPurge = string.Empty;

        /// <summary>
        /// Set once AddColumns has run, so later refreshes reuse the existing columns instead of
        /// adding a second set.
        /// </summary>
        bool ColumnsAdded;

        /// <summary>
        /// Mouse position in this control's coordinates, saved on every mouse down in the grid so
        /// ColumnClick can open the column popup where the user clicked.
        /// </summary>
        public System.Drawing.Point CurrentMousePosition;
        /// <summary>
        /// Column under the last header click; every column popup action works on it, and
        /// SortColumn clears it after use.
        /// </summary>
        public ReportColumn TrackingColumn;

        /// <summary>
        /// Sort choice for TrackingColumn: 0 means none chosen, 1 ascending, 2 descending;
        /// ColumnClick resets it to 0.
        /// </summary>
        public int SORT_BY_COLUMN;
        public bool GROUP_BY_COLUMN;
        public bool REMOVE_COLUMN;
        /// <summary>
        /// Holds -1 cast to the enum as a marker for no alignment chosen, which AlignColumn checks
        /// before applying anything.
        /// </summary>
        public XTPColumnAlignment ALIGN_COLUMN;
        /// <summary>
        /// Single field chooser window, reused while it is visible and created again once it has
        /// been hidden or closed.
        /// </summary>
        public frmFieldChooser afrmFieldChooser;

        /// <summary>
        /// StatusBar and Pane are assigned by BuildXmlStatusBar, and QueryReportScheduleQueue
        /// writes the record count into pane 0.
        /// </summary>
        private XtremeCommandBars.StatusBar StatusBar;
        private XtremeCommandBars.StatusBarPane Pane;

        /// <summary>
        /// Standalone constructor: no host form is stored, so PerformClose, the Escape key and the
        /// Close button have nothing to close.
        /// </summary>
        public ReportScheduleQueue(bool showclosebutton)
        {
            // The license texts are assigned to the global settings before InitializeComponent
            // creates the report and command bar controls.
            c_ReportControl.License = "Report Control Copyright (c) 1998-2016 Codejock Software"
              + Environment.NewLine + "PRODUCT-ID: Codejock.ReportControl.ActiveX.v17.3"
              + Environment.NewLine + "VALIDATE-CODE: <REPORTCONTROL-VALIDATE-CODE>";

            C_CommandBar.License = "CommandBars Control Copyright (c) 1998-2016 Codejock Software"
            + Environment.NewLine + "PRODUCT-ID: Codejock.CommandBars.ActiveX.v17.3"
            + Environment.NewLine + "VALIDATE-CODE: <COMMANDBARS-VALIDATE-CODE>";

            ShowCloseButton = showclosebutton;
            InitializeComponent();
        }

        frmScheduleQueue frmScheduleQueue;

        /// <summary>
        /// Constructor used when the control sits inside frmScheduleQueue; keeping that form lets
        /// PerformClose close it.
        /// </summary>
        public ReportScheduleQueue(bool showclosebutton, frmScheduleQueue frmScheduleQueue)
        {
            this.frmScheduleQueue = frmScheduleQueue;

            c_ReportControl.License = "Report Control Copyright (c) 1998-2016 Codejock Software"
              + Environment.NewLine + "PRODUCT-ID: Codejock.ReportControl.ActiveX.v17.3"
              + Environment.NewLine + "VALIDATE-CODE: <REPORTCONTROL-VALIDATE-CODE>";

            C_CommandBar.License = "CommandBars Control Copyright (c) 1998-2016 Codejock Software"
            + Environment.NewLine + "PRODUCT-ID: Codejock.CommandBars.ActiveX.v17.3"
            + Environment.NewLine + "VALIDATE-CODE: <COMMANDBARS-VALIDATE-CODE>";

            ShowCloseButton = showclosebutton;
            InitializeComponent();
        }

        /// <summary>
        /// Load applies the look of the grid and command bars and sets the initial button state,
        /// but it loads no data; rows appear only after SetupInformation.
        /// </summary>
        private void ReportScheduleQueue_Load(object sender, EventArgs e)
        {
            try
            {
                BuildReportControl();

                EnableDisableToolBarButtons();

                // Shows or hides the Close button and its separator together, according to the
                // flag given to the constructor.
                toolStripSeparator5.Visible = btnClose.Visible = ShowCloseButton;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, HelperClass.getTranslation("Schedule Queue Load"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // This toolbar handler runs a queue query rather than a delete; the designer wires
                // the Delete button to btnDelete_Click_1 instead.
                QueryReportScheduleQueue();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, HelperClass.getTranslation("Delete Schedule Items"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void ReportControlMain_MouseDownEvent(object sender, AxXtremeReportControl._DReportControlEvents_MouseDownEvent e)
        {
            try
            {
                CurrentMousePosition.X = e.x;
                CurrentMousePosition.Y = e.y;
                // Offsets the click point by the grid's Left and Top so the point is in this
                // control's coordinates. For example, a click at (10, 5) inside a grid placed at
                // (15, 46) is stored as (25, 51).
                CurrentMousePosition = new System.Drawing.Point(e.x + ReportControlMain.Left, e.y + ReportControlMain.Top);
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Each completed record's link item carries a tag of the form guid;company;report
        /// name;extension, built in QueryReportScheduleQueue.
        /// </summary>
        private void ReportControlMain_HyperlinkClick(object sender, AxXtremeReportControl._DReportControlEvents_HyperlinkClickEvent e)
        {
            try
            {
                String[] arr = e.item.Tag.ToString().Split(';');

                // Only a tag that splits into exactly four parts is acted on, so a report name
                // that contains a semicolon makes the click do nothing.
                if (arr.Length == 4)
                {
                    // The comparison ignores case. A non-PDF extension asks the server for that
                    // export and opens the returned path with the shell. A PDF link falls back to
                    // GetReportFromServer, which reads the selected row rather than this tag.
                    if (arr[3].ToUpper() != "PDF")
                    {
                        Process.Start(client.QueryScheduledReport(arr[0], arr[1], arr[2], arr[3]));
                    }
                    else
                    {
                        GetReportFromServer(null);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, HelperClass.getTranslation("View Report Hyper Link Click"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// A header click does not sort here; it records the column, clears any earlier choices and
        /// opens the column popup at the position saved on mouse down.
        /// </summary>
        private void ReportControlMain_ColumnClick(object sender, AxXtremeReportControl._DReportControlEvents_ColumnClickEvent e)
        {
            try
            {
                TrackingColumn = e.column;

                SORT_BY_COLUMN = 0;
                GROUP_BY_COLUMN = false;
                REMOVE_COLUMN = false;
                ALIGN_COLUMN = (XTPColumnAlignment)(-1);

                ColumnPopup.Show(this, CurrentMousePosition);
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Double-clicking a row previews its report; GetReportFromServer shows its own errors, so
        /// this catch is seldom reached.
        /// </summary>
        private void ReportControlMain_RowDblClick(object sender, AxXtremeReportControl._DReportControlEvents_RowDblClickEvent e)
        {
            try
            {
                GetReportFromServer(null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Right-clicking a data row opens the row menu; group rows and clicks outside any row only
        /// refresh the button state.
        /// </summary>
        private void ReportControlMain_RowRClick(object sender, AxXtremeReportControl._DReportControlEvents_RowRClickEvent e)
        {
            try
            {
                if (e.row != null && !e.row.GroupRow)
                {
                    // Cursor.Position is in screen coordinates, so it is converted to client
                    // coordinates before the menu is shown relative to this control.
                    Point pos = new Point(Cursor.Position.X, Cursor.Position.Y);
                    pos = PointToClient(pos);

                    cmDeleteScheduled.Visible = true;
                    cmDeleteScheduled.Enabled = true;
                    cmRefreshStatus.Visible = true;
                    cmClearStatus.Visible = true;

                    cmDeleteScheduled.Enabled = true;

                    if (ReportControlMain.Rows.Count > 0)
                    {
                        cmClearStatus.Enabled = true;
                    }
                    else
                    {
                        cmClearStatus.Enabled = false;
                    }

                    // Delete is disabled for a record whose first item (Guid) is empty together
                    // with either its third (schedule id) or its fourth (subject) item. A row with
                    // an empty Guid and an empty schedule id, for example, cannot be deleted from
                    // this menu.
                    if ((e.row.Record[0].Value.ToString() == "" && e.row.Record[2].Value.ToString() == "") || (e.row.Record[3].Value.ToString() == "" && e.row.Record[0].Value.ToString() == ""))
                    {
                        cmDeleteScheduled.Enabled = false;
                    }

                    cmSchedule.Show(this, pos);
                }

                EnableDisableToolBarButtons();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, HelperClass.getTranslation("Error on context menu"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// The three alignment items differ only in the value they store before calling
        /// AlignColumn, which applies it to TrackingColumn.
        /// </summary>
        private void mnuAlignmentAlignLeft_Click(object sender, EventArgs e)
        {
            try
            {
                ALIGN_COLUMN = XTPColumnAlignment.xtpAlignmentLeft;
                AlignColumn();
            }
            catch (Exception)
            {}
        }

        private void mnuAlignmentAlignRight_Click(object sender, EventArgs e)
        {
            try
            {
                ALIGN_COLUMN = XTPColumnAlignment.xtpAlignmentRight;
                AlignColumn();
            }
            catch (Exception)
            {}
        }

        private void mnuAlignmentAlignCenter_Click(object sender, EventArgs e)
        {
            try
            {
                ALIGN_COLUMN = XTPColumnAlignment.xtpAlignmentCenter;
                AlignColumn();
            }
            catch (Exception)
            {}
        }

        private void mnuSortAscending_Click(object sender, EventArgs e)
        {
            try
            {
                SORT_BY_COLUMN = 1;
                SortColumn();
            }
            catch (Exception)
            {}
        }

        private void mnuSortDescending_Click(object sender, EventArgs e)
        {
            // Stores 2 so that SortColumn sorts TrackingColumn descending.
            try{ SORT_BY_COLUMN = 2; SortColumn(); }
            catch (Exception) { }
        }

        /// <summary>
        /// Adds the clicked column to the grouping order, rebuilds the rows, then hides the column
        /// and turns off its sorting, since its values now show in the group headings.
        /// </summary>
        private void mnuGroupByThisField_Click(object sender, EventArgs e)
        {
            try
            {

                if (TrackingColumn != null)
                {
                    //We are grouping this 

                    ReportControlMain.GroupsOrder.Add(TrackingColumn);
                    ReportControlMain.Populate();
                    TrackingColumn.Visible = false;
                    TrackingColumn.Sortable = false;
                }
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// The menu item only forwards to the toggle handler, so the check mark and the grid's
        /// group box stay in step.
        /// </summary>
        private void mnuGroupByBox_Click(object sender, EventArgs e)
        {
            try
            {
                mnuToggleGroupByBox_Click(this, new EventArgs());
            }
            catch (Exception)
            {}
        }

        private void mnuToggleGroupByBox_Click(object sender, EventArgs e)
        {
            try
            {
                // Flips the group box and copies the new state to the check mark. Both start as
                // true: BuildReportControl turns the box on and the designer checks the item.
                ReportControlMain.ShowGroupBox = !ReportControlMain.ShowGroupBox;
                this.mnuGroupByBox.Checked = ReportControlMain.ShowGroupBox;
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Only hides the column; its items stay in every record, so the field chooser can bring it
        /// back.
        /// </summary>
        private void mnuRemoveColumn_Click(object sender, EventArgs e)
        {
            try
            {
                if (TrackingColumn != null)
                {
                    TrackingColumn.Visible = false;
                }
            }
            catch (Exception)
            {}

        }

        /// <summary>
        /// Opens the field chooser 60 pixels above the mouse and connects it to the grid through
        /// its inner ActiveX control, so the grid lists hidden columns there.
        /// </summary>
        private void mnuFieldChooserPopup_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.afrmFieldChooser == null)
                {
                    afrmFieldChooser = new frmFieldChooser();

                    afrmFieldChooser.Owner = this.ParentForm;
                    Point p = new Point(Control.MousePosition.X, Control.MousePosition.Y);
                    p.Y -= 60;
                    afrmFieldChooser.Location = p;

                    afrmFieldChooser.Show();

                    this.ReportControlMain.FieldChooser = (FieldChooser)afrmFieldChooser.wndFieldChooser.GetOcx();
                }
                else
                    if (afrmFieldChooser.Visible == true)
                    {
                        afrmFieldChooser.Select();
                    }
                    else
                    {
                        afrmFieldChooser = new frmFieldChooser();
                        afrmFieldChooser.Owner = this.ParentForm;

                        Point p = new Point(Control.MousePosition.X, Control.MousePosition.Y);
                        p.Y -= 60;
                        afrmFieldChooser.Location = p;

                        afrmFieldChooser.Show();
                        this.ReportControlMain.FieldChooser = (FieldChooser)afrmFieldChooser.wndFieldChooser.GetOcx();
                    }

                // The start position is set after Show has already placed the window, so the
                // Location chosen above is the one used.
                afrmFieldChooser.StartPosition = FormStartPosition.CenterParent;
                afrmFieldChooser.BringToFront();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Each change of selection recomputes which toolbar and menu buttons are enabled.
        /// </summary>
        private void ReportControlMain_SelectionChanged(object sender, EventArgs e)
        {
            try
            {

                EnableDisableToolBarButtons();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Keyboard shortcuts in the grid: Escape closes the host form when there is one, and F5
        /// refreshes the queue.
        /// </summary>
        private void ReportControlMain_KeyDownEvent(object sender, _DReportControlEvents_KeyDownEvent e)
        {
            if (e.keyCode == (int)Keys.Escape)
            {
                PerformClose();
            }

            if (e.keyCode == (int)Keys.F5)
            {
                QueryReportScheduleQueue();
            }

            // The Delete key deletes the selection, as the Delete button does.
            if (e.keyCode == (int)Keys.Delete)
            {
                btnDelete_Click_1(this, EventArgs.Empty);
            }
        }

        #region context menu

        /// <summary>
        /// The context menu's delete, refresh and clear items call the same methods as the toolbar
        /// buttons, and each shows a failure in its own message box.
        /// </summary>
        private void cmDeleteScheduled_Click(object sender, EventArgs e)
        {
            try
            {
                // Deletes the selected rows through the server and removes them locally only if
                // the server accepts the request.
                DeleteSchdeuleStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, HelperClass.getTranslation("Delete Schedule Status Item"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void cmRefreshStatus_Click(object sender, EventArgs e)
        {
            try
            {
                QueryReportScheduleQueue();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, HelperClass.getTranslation("Refresh Schedule Status"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void cmClearStatus_Click(object sender, EventArgs e)
        {
            try
            {
                // Sends every record's key to the server and then empties the grid.
                DeleteAllSchdeuleStatusItems();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, HelperClass.getTranslation("Clear All Schedule Status"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Previews the selected row's report in the same way as a double click or the Preview
        /// button.
        /// </summary>
        private void cmPreview_Click(object sender, EventArgs e)
        {
            try
            {
                GetReportFromServer(null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        /***************************************************/

        void BuildReportControl()
        {
            try
            {
                ReportControlMain.EnableMarkup = true;
                ReportControlMain.ShowGroupBox = true;
                ReportControlMain.PaintManager.UseUpperCaseCaptions = false;

                // A missing or unreadable resource file throws here, and the Load handler reports
                // that in a message box.
                c_ReportControl.ResourceImages.LoadFromFile("controls\\Office2013 - V17.dll", 
                                                                "Office2010Silver.ini");

                this.C_CommandBar.ResourceImages.LoadFromFile("controls\\Office2013 - V17.dll",
                                                   "Office2010Silver.ini");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rebuilds every record from the server's reply for the current operator and company. Each
        /// record gets items in this order: Guid, report Guid, schedule id, subject, completion
        /// date, report name, status, report link and exported link. This order must match the
        /// column indexes created in AddColumns.
        /// </summary>
        public void QueryReportScheduleQueue()
        {

            try
            {
                // Columns are added on the first call only; that first call also creates the
                // status bar pane that the finally block below writes to.
                if (!ColumnsAdded)
                {
                    AddColumns();
                }

                // Existing records are cleared first, so a refresh replaces the list rather than
                // appending to it.
                ReportControlMain.Records.DeleteAll();

                foreach (SRSScheduleQueueQuery s in client.QueryReportScheduleQueue(OperatorCode, CompanyId))
                {
                    ReportRecord Record = ReportControlMain.Records.Add();
                    // A Tag of 0 marks a record that is not finished; the Completed case below
                    // sets 99, and GetReportFromServer previews only records tagged 99.
                    Record.Tag = 0;
                    Record.AddItem(s.Guid);
                    Record.AddItem(s.ReportGuid);
                    Record.AddItem(s.ScheduleId);
                    Record.AddItem(s.ScheduleSubject);

                    // The completion date is shown only for completed entries; every other status
                    // gets an empty string so the items after it keep their positions.
                    if (s.Status == (int)SRSScheduleQueueQuery.Statuses.Completed)
                    {
                        Record.AddItem(s.CompletedDate);
                    }
                    else
                    {
                        Record.AddItem(string.Empty);
                    }

                    Record.AddItem(s.ReportName);

                    switch (s.Status)
                    {
                        case (int)SRSScheduleQueueQuery.Statuses.InQueue:
                            Record.AddItem(HelperClass.getTranslation("In Queue"));
                            break;
                        case (int)SRSScheduleQueueQuery.Statuses.Started:
                            Record.AddItem(HelperClass.getTranslation("Started"));
                            break;
                        case (int)SRSScheduleQueueQuery.Statuses.QueryingDatabase:
                            Record.AddItem(HelperClass.getTranslation("Querying Database"));
                            break;
                        case (int)SRSScheduleQueueQuery.Statuses.Processing:
                            Record.AddItem(HelperClass.getTranslation("Processing"));
                            break;
                        case (int)SRSScheduleQueueQuery.Statuses.Exporting:
                            Record.AddItem(HelperClass.getTranslation("Exporting"));
                            break;
                        case (int)SRSScheduleQueueQuery.Statuses.Printing:
                            Record.AddItem(HelperClass.getTranslation("Printing"));
                            break;
                        case (int)SRSScheduleQueueQuery.Statuses.EMail:
                            Record.AddItem(HelperClass.getTranslation("Emailing"));
                            break;
                        case (int)SRSScheduleQueueQuery.Statuses.Archiving:
                            Record.AddItem(HelperClass.getTranslation("Archiving"));
                            break;
                        case (int)SRSScheduleQueueQuery.Statuses.Failed:
                            // A failed entry shows the server's own status description, passed
                            // through translation, instead of a fixed caption.
                            Record.AddItem(HelperClass.getTranslation(s.StatusDescription));
                            break;
                        case (int)SRSScheduleQueueQuery.Statuses.Completed:
                            Record.AddItem(HelperClass.getTranslation("Completed"));
                            Record.Tag = 99;
                            break;
                    }

                    if (s.Status == (int)SRSScheduleQueueQuery.Statuses.Completed)
                    {
                        // The hyperlink tag must keep exactly four semicolon-separated parts,
                        // because ReportControlMain_HyperlinkClick acts only on a four-part tag.
                        string ReportTag = s.Guid + ";" + CompanyId + ";" + s.ReportName + ";" + "PDF";

                        ReportRecordItem item1 = Record.AddItem(HelperClass.getTranslation("View report"));

                        item1.Caption = HelperClass.getTranslation("View report");
                        item1.Tooltip = HelperClass.getTranslation("View the completed report");  
                        item1.Tag = ReportTag;
                        // Makes the whole caption clickable: from character 0 for the caption's
                        // full length.
                        item1.Hyperlinks.AddHyperlink(0, item1.Caption.Length);
                        
                        
                        // A second link is added only when the server reports an export extension;
                        // otherwise the exported column shows Not Available.
                        if (!string.IsNullOrEmpty(s.ExportExt))
                        {
                            ReportTag = s.Guid + ";" + CompanyId + ";" + s.ReportName + ";" + s.ExportExt;

                            ReportRecordItem item = Record.AddItem(HelperClass.getTranslation("View"));
                            item.Caption = HelperClass.getTranslation("View");
                            item.Tooltip = HelperClass.getTranslation("View the exported report");
                            item.Tag = ReportTag;
                            item.Hyperlinks.AddHyperlink(0, item.Caption.Length);
                        }
                        else
                        {
                            Record.AddItem(HelperClass.getTranslation("Not Available"));
                        }
                    }
                    else
                    {
                        // Unfinished entries get two Not Available items, so they fill the same
                        // report and exported-link columns as completed ones.
                        Record.AddItem(HelperClass.getTranslation("Not Available"));
                        Record.AddItem(HelperClass.getTranslation("Not Available"));
                    }
                }

               // Populate makes the grid rebuild its rows from the records added above; records
               // added to the collection are not shown until this runs.
               ReportControlMain.Populate();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                //Build the Status Bar Text
                this.Pane = StatusBar.FindPane(0);
                this.Pane.Text = ReportControlMain.Records.Count.ToString() + " " + HelperClass.getTranslation("Items");
                CommandBars.Refresh();
                EnableDisableToolBarButtons();
            }
        }

        /// <summary>
        /// Defines the grid's nine columns with item indexes 0 to 8, which match the order of
        /// AddItem calls in QueryReportScheduleQueue. It then applies the operator's saved layout
        /// and builds the status bar in the finally block.
        /// </summary>
        private void AddColumns()
        {
            try
            {

                // The counter gives each column the next item index, so a new column inserted here
                // must also be given a matching AddItem at the same place in
                // QueryReportScheduleQueue.
                int c = 0;

                //Guid - this is used to gain acces to the status file on the server when clicking on report link to preview.
                ReportColumn colGuid = ReportControlMain.Columns.Add(c, HelperClass.getTranslation("Guid"), 100, true);
                colGuid.Visible = false;
                colGuid.ShowInFieldChooser = false;
                colGuid.Editable = false;
                c++;

                //Report Guid - this is used to gain access to report file on the server when clicking on report link to preview.
                ReportColumn colReportGuid = ReportControlMain.Columns.Add(c, HelperClass.getTranslation("Report Guid"), 100, true);
                colReportGuid.Visible = false;
                colReportGuid.ShowInFieldChooser = false;
                colReportGuid.Editable = false;
                c++;

                //Schedule Id
                ReportColumn colScheduleId = ReportControlMain.Columns.Add(c, HelperClass.getTranslation("Schedule Id"), 100, true);
                colScheduleId.Visible = false;
                colScheduleId.Editable = false;
                c++;

                //Subject
                ReportColumn colSubject = ReportControlMain.Columns.Add(c, HelperClass.getTranslation("Subject"), 150, true);
                colSubject.Editable = false;
                c++;


                //Completed Time
                ReportColumn colRunDate = ReportControlMain.Columns.Add(c, HelperClass.getTranslation("Run date"), 100, true);
                colRunDate.Visible = false;
                colRunDate.Editable = false;
                c++;

                //Report name
                ReportColumn colReportName = ReportControlMain.Columns.Add(c, HelperClass.getTranslation("Report name"), 100, true);
                colReportName.Alignment = XTPColumnAlignment.xtpAlignmentLeft;
                colReportName.Editable = false;
                c++;


                //Status
                ReportColumn colStatus = ReportControlMain.Columns.Add(c, HelperClass.getTranslation("Status"), 150, true);
                colStatus.Editable = false;
                c++;

                //Report
                ReportColumn colReport = ReportControlMain.Columns.Add(c, HelperClass.getTranslation("Report"), 100, true);
                colReport.AllowRemove = false;
                colReport.Editable = false;
                c++;

                //Exported
                ReportColumn colExportedReport = ReportControlMain.Columns.Add(c, HelperClass.getTranslation("Exported Report"), 80, true);
                colExportedReport.AllowRemove = false;
                colExportedReport.Editable = false;

                // The flag is set before the preferences are read, so the columns are not added
                // again even if reading the layout fails.
                ColumnsAdded = true;

                GetOperatorPreferencces();

                if (prefReportControl != string.Empty)
                {
                    // A saved layout can change widths, order, grouping and visibility of the
                    // columns defined above.
                    this.ReportControlMain.LoadSettings(prefReportControl);
                }

                ReportControlMain.AllowEdit = false;
                // The two Guid columns are hidden again after the saved layout loads, so the
                // layout cannot make them visible.
                ReportControlMain.Columns[0].Visible = ReportControlMain.Columns[1].Visible = false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                BuildXmlStatusBar();
            }
        }

        // Straight forward bit of code, builds the status bar
        void BuildXmlStatusBar()
        {
            try
            {
                StatusBar = CommandBars.StatusBar;

                StatusBar.Visible = true;
                CommandBars.ToolTipContext.Style = XTPToolTipStyle.xtpToolTipOffice2007;

                this.Pane = StatusBar.AddPane(0);
                Pane.Style = XTPStatusPaneStyle.xtpStatusNoBorders;
                Pane.Text = "0 " + HelperClass.getTranslation("Item(s)");
                Pane.Width = 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Applies the ascending or descending choice stored by the popup. A value of 0 changes
        /// nothing, and TrackingColumn is cleared either way, so the next popup action needs a new
        /// header click.
        /// </summary>
        private void SortColumn()
        {
            try
            {
                if (TrackingColumn != null)
                {
                    if (SORT_BY_COLUMN == 1)
                    {
                        //We are sorting Ascending
                        TrackingColumn.SortAscending = true;
                        Arrange(TrackingColumn.ItemIndex);
                    }
                    else if (SORT_BY_COLUMN == 2)
                    {
                        //We are Sorting Descending
                        TrackingColumn.SortAscending = false;
                        Arrange(TrackingColumn.ItemIndex);
                    }

                    TrackingColumn = null;
                }
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Sorts by one column only: the existing sort order is cleared, the column with the given
        /// item index is added, and the rows are rebuilt. Errors are ignored.
        /// </summary>
        public void Arrange(int Column)
        {
            try
            {
                ReportControlMain.SortOrder.DeleteAll();
                ReportControlMain.SortOrder.Add(ReportControlMain.Columns.Find(Column));
                ReportControlMain.Populate();
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Applies ALIGN_COLUMN to the clicked column unless it still holds the -1 marker set by
        /// ColumnClick.
        /// </summary>
        private void AlignColumn()
        {
            try
            {
                if (TrackingColumn != null)
                {
                    if (ALIGN_COLUMN != (XTPColumnAlignment)(-1))
                    {
                        TrackingColumn.Alignment = ALIGN_COLUMN;
                    }
                }
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Reads the operator's preference XML from the server and keeps the inner text of the
        /// schedule queue settings node as the grid layout.
        /// </summary>
        void GetOperatorPreferencces()
        {
            try
            {
                // ReportQueueMain.ShowScheduleSatus saves this list's layout in the operator's
                // preferences under ServerSide/ScheduleQueue/ScheduleQueueSettings.
                XmlDocument xmlPreference = new XmlDocument();
                xmlPreference.LoadXml(client.QueryOperatorPreference(OperatorCode, string.Empty, CompanyId));
                XmlNode xnSettings = xmlPreference.SelectSingleNode("//OperatorPreferences/ServerSide/ScheduleQueue/ScheduleQueueSettings");
                // With no settings node, prefReportControl keeps its earlier value, so the grid
                // starts with the default column layout.
                if (xnSettings != null)
                {
                    prefReportControl = xnSettings.InnerText;
                }
            }
            catch (Exception)
            {
                // DO NOT RAISE ERROR
            }
        }

        /// <summary>
        /// Sends the report Guid (item 1) of each selected data row to the server and, on success,
        /// removes those records and rebuilds the grid. It returns the server's reply.
        /// </summary>
        public String DeleteSchdeuleStatus()
        {
            try
            {
                string strRes = string.Empty;
                List<string> guids = new List<string>();

                foreach (ReportRow Row in ReportControlMain.SelectedRows)
                {
                    // Group rows carry no record of their own, so they are skipped both when
                    // collecting keys and when removing records.
                    if (!Row.GroupRow)
                    {
                        guids.Add(Row.Record[1].Value.ToString());
                    }
                }
                
                strRes = client.DeleteSchdeduleStatus(OperatorCode, CompanyId, guids);

                // A reply starting with ERROR is raised as an exception after its first seven
                // characters are dropped. For example, "ERROR: no access" becomes "no access". The
                // grid is left unchanged in that case.
                if (strRes.StartsWith("ERROR"))
                {
                    throw new Exception(strRes.Substring(7));
                }
                else
                {
                    foreach (ReportRow Row in ReportControlMain.SelectedRows)
                    {
                        if (!Row.GroupRow)
                            ReportControlMain.Records.RemoveAt(Row.Record.Index);
                    }

                    ReportControlMain.Refresh();
                    ReportControlMain.Populate();
                }

                return strRes;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends the report Guid of every record to the server in one request, then deletes all
        /// records locally. When the grid is empty, an empty list is still sent.
        /// </summary>
        public void DeleteAllSchdeuleStatusItems()
        {
            try
            {
                List<string> guids = new List<string>();

                if (ReportControlMain.Rows.Count > 0)
                {
                    
                    // Every record is collected, including those hidden inside collapsed groups.
                    foreach (ReportRecord Record in ReportControlMain.Records)
                    {
                        guids.Add(Record[1].Value.ToString());
                    }

                }

                // An "ERROR" reply is raised as DeleteSchdeuleStatus does, and the list is kept.
                string strRes = client.DeleteSchdeduleStatus(OperatorCode, CompanyId, guids);
                if (strRes.StartsWith("ERROR"))
                {
                    throw new Exception(strRes.Substring(7));
                }

                // Records are removed only after the server accepts the request; the finally block
                // then disables the buttons, since nothing remains selected.
                ReportControlMain.Records.DeleteAll();
                ReportControlMain.Populate();
                ReportControlMain.Refresh();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                EnableDisableToolBarButtons();
            }
        }

        /// <summary>
        /// Asks the server for the selected row's report and opens the returned file with its
        /// default program, but only when that file exists locally. Passing a null extension is how
        /// the PDF preview is requested by every caller shown.
        /// </summary>
        private void GetReportFromServer(string ExportExtension)
        {
            try
            {
                // With no selection, indexing SelectedRows throws, and the catch below shows that
                // error in a message box.
                if (ReportControlMain.SelectedRows[0].GroupRow)
                {
                    return;
                }

                // Only records tagged 99 (Completed) have a report to fetch. Other rows do
                // nothing, without any message.
                if(ReportControlMain.SelectedRows[0].Record.Tag.ToString() == "99")
                {
                    // Item 0 (Guid) and item 5 (report name) identify the report, matching the
                    // column order built in AddColumns.
                    string strResp = client.QueryScheduledReport(ReportControlMain.SelectedRows[0].Record[0].Value.ToString(), CompanyId,
                        ReportControlMain.SelectedRows[0].Record[5].Value.ToString(), ExportExtension);                 

                    if (File.Exists(strResp))
                    {
                        Process.Start(strResp);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, HelperClass.getTranslation("Preview Report"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Entry point for the host. Parameter1 names the report service and Parameter2 holds
        /// operator and company separated by a semicolon. It creates the client, and when the
        /// service starts without error it loads the queue.
        /// </summary>
        public void SetupInformation(string Parameter1, string Parameter2)
        {
            try
            {
                // Captions are translated first, so an early failure below still leaves a
                // translated toolbar.
                TranslateItems();

                SRSServiceName = Parameter1;
                // For example, a Parameter2 of "ADMIN;1" gives operator ADMIN and company 1. With
                // no semicolon, s[1] throws and the catch shows a warning before any client
                // exists.
                String[] s = Parameter2.Split(';');
                OperatorCode = s[0];
                CompanyId = s[1];

                client = new SYSPROSRSServer_Class();                

                string strRes = client.InitializeService(SRSServiceName, "");
                
                // Any reply containing ERROR disables the preview and delete buttons and skips
                // loading, leaving the grid empty.
                if (strRes.Contains("ERROR"))
                {
                    MessageBox.Show(strRes, HelperClass.getTranslation("Setup Information"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    btnDelete.Enabled = btnDeleteAll.Enabled = btnPreview.Enabled = false;
                    toolStrip1.Refresh();
                }
                else
                {
                    QueryReportScheduleQueue();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR SetupInformation - " + ex.Message, HelperClass.getTranslation("Setup Information"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                btnPreview.Visible = true;
                cmPreview.Enabled = true;
                

                // An empty queue leaves only Refresh enabled, so the user can check again later.
                if (ReportControlMain.Records.Count == 0)
                {
                    cmPreview.Enabled = btnPreview.Enabled = btnDelete.Enabled = btnDeleteAll.Enabled = false;
                    btnRefresh.Enabled = true;
                }
            }
        }

        public string UpdateOperatorPreferences()
        {
            try
            {
                return "";

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the grid's layout as a string, which LoadReportControlSettings can apply again
        /// later.
        /// </summary>
        public string GetReportControlSettings()
        {
            return ReportControlMain.SaveSettings();
        }

        void setSchedulerNode(XmlNode schedulerNode)
        {
        }

        /// <summary>
        /// Applies a layout string of the kind returned by GetReportControlSettings or stored in
        /// the operator preferences.
        /// </summary>
        public void LoadReportControlSettings(string RCSettings)
        {
            try
            {
                this.ReportControlMain.LoadSettings(RCSettings);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Fits the grid into the command bars' client area whenever that area resizes. The two
        /// branches allow for the toolbar strip differently: with the close button shown the height
        /// is reduced by 28, otherwise the top moves up by 25.
        /// </summary>
        private void CommandBars_ResizeEvent(object sender, EventArgs e)
        {
            try
            {
                int Top, Left, Right, Bottom;

                if (ShowCloseButton)
                {
                    // For example, a client rectangle of left 0, top 50, right 700 and bottom 411
                    // gives bounds (0, 50, 700, 383) here, and (0, 25, 700, 411) in the other
                    // branch.
                    CommandBars.GetClientRect(out Left, out Top, out Right, out Bottom);
                    ReportControlMain.SetBounds(Left, Top, Right - Left, Bottom - 28);
                }
                else
                {
                    CommandBars.GetClientRect(out Left, out Top, out Right, out Bottom);
                    ReportControlMain.SetBounds(Left, Top - 25, Right - Left, Bottom);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                QueryReportScheduleQueue();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, HelperClass.getTranslation("Refresh Schedule Status"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// The Delete toolbar button and the Delete key both land here.
        /// </summary>
        private void btnDelete_Click_1(object sender, EventArgs e)
        {
            try
            {
                DeleteSchdeuleStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, HelperClass.getTranslation("Delete Schedule Status Item"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            try
            {
                DeleteAllSchdeuleStatusItems();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, HelperClass.getTranslation("Clear All Schedule Status"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Closes the host form only when this control was built with one; otherwise the click does
        /// nothing.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                PerformClose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            try
            {
                GetReportFromServer(null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Everything starts disabled. Any selection enables Delete and Clear all, and exactly one
        /// selected row also enables Preview. With three rows selected, for example, Delete and
        /// Clear all are enabled but Preview stays off.
        /// </summary>
        private void EnableDisableToolBarButtons()
        {
            cmPreview.Enabled = btnPreview.Enabled = btnDelete.Enabled = btnDeleteAll.Enabled = false;

            if (ReportControlMain.SelectedRows.Count > 0)
            {
                btnDelete.Enabled = btnDeleteAll.Enabled = true;
            }

            if (ReportControlMain.SelectedRows.Count == 1)
            {
                cmPreview.Enabled = btnPreview.Enabled = true;
            }

        }

        /// <summary>
        /// Replaces each toolbar and menu caption and tooltip with its translation, looked up by
        /// its current text.
        /// </summary>
        private void TranslateItems()
        {
            try
            {
                btnPreview.Text = HelperClass.getTranslation(btnPreview.Text, true);
                btnPreview.ToolTipText = HelperClass.getTranslation(btnPreview.ToolTipText);
                btnRefresh.Text = HelperClass.getTranslation(btnRefresh.Text, true);
                btnRefresh.ToolTipText = HelperClass.getTranslation(btnRefresh.ToolTipText);
                btnDelete.Text = HelperClass.getTranslation(btnDelete.Text, true);
                btnDelete.ToolTipText = HelperClass.getTranslation(btnDelete.ToolTipText);
                btnDeleteAll.Text = HelperClass.getTranslation(btnDeleteAll.Text, true);
                btnDeleteAll.ToolTipText = HelperClass.getTranslation(btnDeleteAll.ToolTipText);
                btnClose.Text = HelperClass.getTranslation(btnClose.Text, true);
                btnClose.ToolTipText = HelperClass.getTranslation(btnClose.ToolTipText);

                cmDeleteScheduled.Text = HelperClass.getTranslation(cmDeleteScheduled.Text, true);
                cmClearStatus.Text = HelperClass.getTranslation(cmClearStatus.Text, true);
                cmRefreshStatus.Text = HelperClass.getTranslation(cmRefreshStatus.Text, true);

                cmPreview.Text = HelperClass.getTranslation(cmPreview.Text, true);
                cmPreview.ToolTipText = HelperClass.getTranslation(cmPreview.ToolTipText);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// PerformClose is shared by the Escape key and the Close button.
        /// </summary>
        private void PerformClose()
        {
            if (frmScheduleQueue != null)
            {
                frmScheduleQueue.Close();
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Container for designer-created components such as the row context menu, disposed
        /// together in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelMain;
        private AxXtremeReportControl.AxReportControl ReportControlMain;
        private System.Windows.Forms.ContextMenu ColumnPopup;
        private System.Windows.Forms.MenuItem mnuSortAscending;
        private System.Windows.Forms.MenuItem mnuSortDescending;
        private System.Windows.Forms.MenuItem menuItem20;
        private System.Windows.Forms.MenuItem mnuGroupByThisField;
        private System.Windows.Forms.MenuItem mnuGroupByBox;
        private System.Windows.Forms.MenuItem menuItem23;
        private System.Windows.Forms.MenuItem mnuRemoveColumn;
        private System.Windows.Forms.MenuItem mnuFieldChooserPopup;
        private System.Windows.Forms.MenuItem menuItem26;
        private System.Windows.Forms.MenuItem mnuAlignment;
        private System.Windows.Forms.MenuItem mnuAlignmentAlignLeft;
        private System.Windows.Forms.MenuItem mnuAlignmentAlignRight;
        private System.Windows.Forms.MenuItem mnuAlignmentAlignCenter;
        private System.Windows.Forms.ContextMenuStrip cmSchedule;
        private System.Windows.Forms.ToolStripMenuItem cmDeleteScheduled;
        private System.Windows.Forms.ToolStripMenuItem cmRefreshStatus;
        private System.Windows.Forms.ToolStripMenuItem cmClearStatus;
        private AxXtremeCommandBars.AxCommandBars CommandBars;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnDeleteAll;
        private System.Windows.Forms.ToolStripButton btnPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem cmPreview;

        /// <summary>
        /// Disposes the designer's component container along with the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, command bars host, report grid and both menus inside panelMain, and
        /// connects every event handler this class uses, including the Load handler. The grid's
        /// stored designer state is restored from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportScheduleQueue));
            this.panelMain = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnPreview = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeleteAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.CommandBars = new AxXtremeCommandBars.AxCommandBars();
            this.ReportControlMain = new AxXtremeReportControl.AxReportControl();
            this.ColumnPopup = new System.Windows.Forms.ContextMenu();
            this.mnuSortAscending = new System.Windows.Forms.MenuItem();
            this.mnuSortDescending = new System.Windows.Forms.MenuItem();
            this.menuItem20 = new System.Windows.Forms.MenuItem();
            this.mnuGroupByThisField = new System.Windows.Forms.MenuItem();
            this.mnuGroupByBox = new System.Windows.Forms.MenuItem();
            this.menuItem23 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveColumn = new System.Windows.Forms.MenuItem();
            this.mnuFieldChooserPopup = new System.Windows.Forms.MenuItem();
            this.menuItem26 = new System.Windows.Forms.MenuItem();
            this.mnuAlignment = new System.Windows.Forms.MenuItem();
            this.mnuAlignmentAlignLeft = new System.Windows.Forms.MenuItem();
            this.mnuAlignmentAlignRight = new System.Windows.Forms.MenuItem();
            this.mnuAlignmentAlignCenter = new System.Windows.Forms.MenuItem();
            this.cmSchedule = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.cmRefreshStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.cmDeleteScheduled = new System.Windows.Forms.ToolStripMenuItem();
            this.cmClearStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.panelMain.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CommandBars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReportControlMain)).BeginInit();
            this.cmSchedule.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.toolStrip1);
            this.panelMain.Controls.Add(this.CommandBars);
            this.panelMain.Controls.Add(this.ReportControlMain);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(700, 411);
            this.panelMain.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPreview,
            this.toolStripSeparator4,
            this.btnRefresh,
            this.toolStripSeparator1,
            this.btnDelete,
            this.toolStripSeparator2,
            this.btnDeleteAll,
            this.toolStripSeparator3,
            this.btnClose,
            this.toolStripSeparator5});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(700, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnPreview
            // 
            this.btnPreview.Image = global::LanteNo.Properties.Resources.ReportPreview;
            this.btnPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(106, 22);
            this.btnPreview.Text = "&Preview Report";
            this.btnPreview.ToolTipText = "Previews the PDF format of the scheduled report";
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Image = global::LanteNo.Properties.Resources.Refresh;
            this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(66, 22);
            this.btnRefresh.Text = "&Refresh";
            this.btnRefresh.ToolTipText = "Refreshes the list of scheduled reports";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::LanteNo.Properties.Resources.Delete;
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(60, 22);
            this.btnDelete.Text = "&Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click_1);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnDeleteAll
            // 
            this.btnDeleteAll.Image = global::LanteNo.Properties.Resources.DeleteTable;
            this.btnDeleteAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.Size = new System.Drawing.Size(69, 22);
            this.btnDeleteAll.Text = "&Clear all";
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // btnClose
            // 
            this.btnClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
            this.btnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(40, 22);
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // CommandBars
            // 
            this.CommandBars.Enabled = true;
            this.CommandBars.Location = new System.Drawing.Point(0, 31);
            this.CommandBars.Name = "CommandBars";
            this.CommandBars.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("CommandBars.OcxState")));
            this.CommandBars.Size = new System.Drawing.Size(24, 24);
            this.CommandBars.TabIndex = 2;
            this.CommandBars.ResizeEvent += new System.EventHandler(this.CommandBars_ResizeEvent);
            // 
            // ReportControlMain
            // 
            this.ReportControlMain.Location = new System.Drawing.Point(15, 46);
            this.ReportControlMain.Name = "ReportControlMain";
            this.ReportControlMain.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("ReportControlMain.OcxState")));
            this.ReportControlMain.Size = new System.Drawing.Size(639, 335);
            this.ReportControlMain.TabIndex = 1;
            this.ReportControlMain.ColumnClick += new AxXtremeReportControl._DReportControlEvents_ColumnClickEventHandler(this.ReportControlMain_ColumnClick);
            this.ReportControlMain.RowRClick += new AxXtremeReportControl._DReportControlEvents_RowRClickEventHandler(this.ReportControlMain_RowRClick);
            this.ReportControlMain.RowDblClick += new AxXtremeReportControl._DReportControlEvents_RowDblClickEventHandler(this.ReportControlMain_RowDblClick);
            this.ReportControlMain.SelectionChanged += new System.EventHandler(this.ReportControlMain_SelectionChanged);
            this.ReportControlMain.KeyDownEvent += new AxXtremeReportControl._DReportControlEvents_KeyDownEventHandler(this.ReportControlMain_KeyDownEvent);
            this.ReportControlMain.MouseDownEvent += new AxXtremeReportControl._DReportControlEvents_MouseDownEventHandler(this.ReportControlMain_MouseDownEvent);
            this.ReportControlMain.HyperlinkClick += new AxXtremeReportControl._DReportControlEvents_HyperlinkClickEventHandler(this.ReportControlMain_HyperlinkClick);
            // 
            // ColumnPopup
            // 
            this.ColumnPopup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSortAscending,
            this.mnuSortDescending,
            this.menuItem20,
            this.mnuGroupByThisField,
            this.mnuGroupByBox,
            this.menuItem23,
            this.mnuRemoveColumn,
            this.mnuFieldChooserPopup,
            this.menuItem26,
            this.mnuAlignment});
            // 
            // mnuSortAscending
            // 
            this.mnuSortAscending.Index = 0;
            this.mnuSortAscending.Text = "Sort Ascending";
            this.mnuSortAscending.Click += new System.EventHandler(this.mnuSortAscending_Click);
            // 
            // mnuSortDescending
            // 
            this.mnuSortDescending.Index = 1;
            this.mnuSortDescending.Text = "Sort Descending";
            this.mnuSortDescending.Click += new System.EventHandler(this.mnuSortDescending_Click);
            // 
            // menuItem20
            // 
            this.menuItem20.Index = 2;
            this.menuItem20.Text = "-";
            // 
            // mnuGroupByThisField
            // 
            this.mnuGroupByThisField.Index = 3;
            this.mnuGroupByThisField.Text = "Group by this Field";
            this.mnuGroupByThisField.Click += new System.EventHandler(this.mnuGroupByThisField_Click);
            // 
            // mnuGroupByBox
            // 
            this.mnuGroupByBox.Checked = true;
            this.mnuGroupByBox.Index = 4;
            this.mnuGroupByBox.Text = "Group By Box";
            this.mnuGroupByBox.Click += new System.EventHandler(this.mnuGroupByBox_Click);
            // 
            // menuItem23
            // 
            this.menuItem23.Index = 5;
            this.menuItem23.Text = "-";
            // 
            // mnuRemoveColumn
            // 
            this.mnuRemoveColumn.Index = 6;
            this.mnuRemoveColumn.Text = "Remove Column";
            this.mnuRemoveColumn.Click += new System.EventHandler(this.mnuRemoveColumn_Click);
            // 
            // mnuFieldChooserPopup
            // 
            this.mnuFieldChooserPopup.Index = 7;
            this.mnuFieldChooserPopup.Text = "Field Chooser";
            this.mnuFieldChooserPopup.Click += new System.EventHandler(this.mnuFieldChooserPopup_Click);
            // 
            // menuItem26
            // 
            this.menuItem26.Index = 8;
            this.menuItem26.Text = "-";
            // 
            // mnuAlignment
            // 
            this.mnuAlignment.Index = 9;
            this.mnuAlignment.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAlignmentAlignLeft,
            this.mnuAlignmentAlignRight,
            this.mnuAlignmentAlignCenter});
            this.mnuAlignment.Text = "Alignment";
            // 
            // mnuAlignmentAlignLeft
            // 
            this.mnuAlignmentAlignLeft.Index = 0;
            this.mnuAlignmentAlignLeft.Text = "Align Left";
            this.mnuAlignmentAlignLeft.Click += new System.EventHandler(this.mnuAlignmentAlignLeft_Click);
            // 
            // mnuAlignmentAlignRight
            // 
            this.mnuAlignmentAlignRight.Index = 1;
            this.mnuAlignmentAlignRight.Text = "Align Right";
            this.mnuAlignmentAlignRight.Click += new System.EventHandler(this.mnuAlignmentAlignRight_Click);
            // 
            // mnuAlignmentAlignCenter
            // 
            this.mnuAlignmentAlignCenter.Index = 2;
            this.mnuAlignmentAlignCenter.Text = "Center";
            this.mnuAlignmentAlignCenter.Click += new System.EventHandler(this.mnuAlignmentAlignCenter_Click);
            // 
            // cmSchedule
            // 
            this.cmSchedule.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmPreview,
            this.cmRefreshStatus,
            this.cmDeleteScheduled,
            this.cmClearStatus});
            this.cmSchedule.Name = "cmSchedule";
            this.cmSchedule.Size = new System.Drawing.Size(252, 92);
            // 
            // cmPreview
            // 
            this.cmPreview.Image = global::LanteNo.Properties.Resources.ReportPreview;
            this.cmPreview.Name = "cmPreview";
            this.cmPreview.Size = new System.Drawing.Size(251, 22);
            this.cmPreview.Text = "&Preview Report";
            this.cmPreview.ToolTipText = "Previews the PDF format of the scheduled report";
            this.cmPreview.Click += new System.EventHandler(this.cmPreview_Click);
            // 
            // cmRefreshStatus
            // 
            this.cmRefreshStatus.Image = global::LanteNo.Properties.Resources.Refresh;
            this.cmRefreshStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmRefreshStatus.Name = "cmRefreshStatus";
            this.cmRefreshStatus.Size = new System.Drawing.Size(251, 22);
            this.cmRefreshStatus.Text = "&Refresh Scheduled Status";
            this.cmRefreshStatus.Click += new System.EventHandler(this.cmRefreshStatus_Click);
            // 
            // cmDeleteScheduled
            // 
            this.cmDeleteScheduled.Image = global::LanteNo.Properties.Resources.Delete;
            this.cmDeleteScheduled.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmDeleteScheduled.Name = "cmDeleteScheduled";
            this.cmDeleteScheduled.Size = new System.Drawing.Size(251, 22);
            this.cmDeleteScheduled.Text = "Delete Scheduled Status Item";
            this.cmDeleteScheduled.Click += new System.EventHandler(this.cmDeleteScheduled_Click);
            // 
            // cmClearStatus
            // 
            this.cmClearStatus.Image = global::LanteNo.Properties.Resources.DeleteTable;
            this.cmClearStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmClearStatus.Name = "cmClearStatus";
            this.cmClearStatus.Size = new System.Drawing.Size(251, 22);
            this.cmClearStatus.Text = "&Clear All Scheduled Status Item(s)";
            this.cmClearStatus.Click += new System.EventHandler(this.cmClearStatus_Click);
            // 
            // ReportScheduleQueue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelMain);
            this.Name = "ReportScheduleQueue";
            this.Size = new System.Drawing.Size(700, 411);
            this.Load += new System.EventHandler(this.ReportScheduleQueue_Load);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CommandBars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReportControlMain)).EndInit();
            this.cmSchedule.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }

}
