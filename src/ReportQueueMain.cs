/*
 * A user control that lists report requests held by a reporting server client and lets the
 * operator filter, sort, group, re-run, delete and reprioritise them, and open finished reports.
 * SetupInformation reads the operator and company, creates the client and runs QueryReportQueue.
 * The first query builds the twelve columns, reads the operator's rights and saved preferences,
 * and adds the status bar pane. QueryReportQueue adds each record's items in column order, so
 * handlers reach fields by fixed index: 0 guid, 3 request date, 4 status code, 5 status text, 7
 * priority, and 8 and 9 links. Preferences collected in xmlPreference and xnScheduleQueue are sent
 * back by UpdateOperatorPreferences, which Dispose calls when the host flag is set.
 */
using System;
using System.Data;
using System.Drawing;
using System.Xml;
using XtremeCommandBars ;
using XtremeDockingPane ;
using XtremeReportControl ;

using System.Windows.Forms;

using System.Collections.Generic;
using BELMEVELReportingService.Classes.Database;

using System.Linq;
using System.Text;

using LanteNo.Classes;
using LanteNo.Forms;
using LanteNo.UserControls;


namespace LanteNo
{
    /// <summary>
    /// Summary description for ReportQueueMain.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]   
    public class ReportQueueMain : UserControl
    { 
        #region Class Constants

        /// <summary>
        /// Status codes kept as strings. QueryReportQueue stores the server's integer status in
        /// item 4, and SetPriorityFieldEnabled reads it back with Convert.ToString, so the integer
        /// 0 compares equal to STATUS_IN_QUEUE "0". ResetReportStatus writes STATUS_IN_QUEUE into
        /// item 4 directly, so both kinds of value give the same string.
        /// </summary>
        private const String STATUS_IN_QUEUE                    = "0";
        private const String STATUS_STARTED                     = "1";
        private const String STATUS_QUERYING_DATABASE           = "2";
        private const String STATUS_PROCESSING                  = "3";
        private const String STATUS_EXPORTING                   = "4";
        private const String STATUS_PRINTING                    = "5";
        private const String STATUS_EMAILING                    = "6";
        private const String STATUS_ARCHIVING                   = "7";

        /// <summary>
        /// These codes sit apart from the step codes 0 to 7. In QueryReportQueue, 99 is the only
        /// state that gets a completed date, the report links and the bold unviewed highlighting.
        /// 98 shows the server's own status description instead of a fixed text.
        /// </summary>
        private const String STATUS_PREPARING                   = "90";
        private const String STATUS_ERROR                       = "98";
        private const String STATUS_COMPLETED                   = "99";

        #endregion //Class Constants

        #region Class Fields

        private AxXtremeDockingPane.AxDockingPane dpMain;
        private XtremeDockingPane.Pane paneSearch;
        private System.Windows.Forms.Panel panelMain;
        /// <summary>
        /// Set at the end of AddColumns, so the columns, the rights, the preferences and the status
        /// bar are set up by the first QueryReportQueue call only.
        /// </summary>
        private bool ColumnsAdded;
        /// <summary>
        /// Overwritten on every mouse-down in the report control. ReportControlMain_ColumnClick
        /// opens the column popup at this point.
        /// </summary>
        public System.Drawing.Point CurrentMousePosition = new System.Drawing.Point();
        /// <summary>
        /// Column whose header was clicked last. The popup menu handlers act on it, and SortColumn
        /// sets it back to null after sorting.
        /// </summary>
        public XtremeReportControl.ReportColumn TrackingColumn = null;
        /// <summary>
        /// Sort choice read by SortColumn: 0 none, 1 ascending, 2 descending. Each column click
        /// resets it to 0.
        /// </summary>
        public int SORT_BY_COLUMN = 0;
        public bool GROUP_BY_COLUMN = false;
        public bool REMOVE_COLUMN = false;
        /// <summary>
        /// Alignment chosen from the popup. The value cast from -1 means that nothing has been
        /// chosen, and AlignColumn ignores it.
        /// </summary>
        public XtremeReportControl.XTPColumnAlignment ALIGN_COLUMN;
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

        /// <summary>
        /// Filled by SetupInformation and passed to the server calls. SRSServiceName also goes to
        /// the schedule dialog.
        /// </summary>
        private String SRSServiceName = String.Empty;
        private String OperatorCode = String.Empty;
        private String OperatorNetCode = String.Empty;
        private String CompanyId = String.Empty;

        /// <summary>
        /// Created in SetupInformation. Queries, deletes, re-runs, priority changes and preference
        /// reads and writes all go through it, so none of them can run before SetupInformation.
        /// </summary>
        private SYSPROSRSServer.SYSPROSRSServer_Class client;
        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripLabel lblRequestedDate;
        private System.Windows.Forms.ToolStripComboBox cboDateRequested;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel lblStatus;
        private System.Windows.Forms.ToolStripComboBox cboStatus;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tiRefresh;
        /// <summary>
        /// Report control layout read from the operator's preferences. AddColumns applies it with
        /// LoadSettings once the columns exist.
        /// </summary>
        private String prefReportControl = String.Empty;

        private DockingPaneGlobalSettings c_DockingPane = new DockingPaneGlobalSettingsClass();
        private ReportControlGlobalSettings c_ReportControl = new ReportControlGlobalSettingsClass();
        
        /// <summary>
        /// Rights taken from the operator's activity list by GetOperatorActivity. Only the exact
        /// text "Y" enables priority editing, deleting or purging.
        /// </summary>
        private String AllowChangePriority = String.Empty;
        private String AllowDelete = String.Empty;
        private String AllowPurge = String.Empty;

        private System.Windows.Forms.ToolStripButton tsScheduleStatus;
        private System.Windows.Forms.ToolStripButton tsReRunReport;
        private System.Windows.Forms.ContextMenuStrip cmMenu;
        private System.Windows.Forms.ToolStripMenuItem cmReRunReport;
        private System.Windows.Forms.ToolStripMenuItem cmDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        /// <summary>
        /// Set from activity 655. QueryReportQueue sends it to the server as "true" or "false"
        /// under Allowed_To_View_All_Reports.
        /// </summary>
        private bool AllowedToViewAllReportsInCompany = false;

        /// <summary>
        /// Kept so that a field chooser which is still visible is brought forward, not opened a
        /// second time.
        /// </summary>
        public frmFieldChooser afrmFieldChooser = null;
        private AxXtremeCommandBars.AxCommandBars CommandBars;
        private CommandBarsGlobalSettings C_CommandBar = new CommandBarsGlobalSettingsClass();
        private XtremeCommandBars.StatusBar StatusBar;
        private XtremeCommandBars.StatusBarPane Pane;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsPurgeManager;
        private System.Windows.Forms.ToolStripMenuItem cmExpandAll;
        private System.Windows.Forms.ToolStripMenuItem cmCollapseAll;
        private AxXtremeReportControl.AxReportControl ReportControlMain;
        /// <summary>
        /// Created and loaded by GetOperatorPreferencces. ShowScheduleSatus adds the schedule nodes
        /// to it.
        /// </summary>
        private System.Xml.XmlDocument xmlPreference = null;
        private System.Xml.XmlDocument xmlActivity = null;
        /// <summary>
        /// Shared by GetOperatorPreferencces, ShowScheduleSatus and UpdateOperatorPreferences. Its
        /// inner XML is saved as the ScheduleQueue element, and when it is null that element is
        /// left out.
        /// </summary>
        private System.Xml.XmlNode xnScheduleQueue = null;
        public bool IsSOI = true;
        public String SOIBaseDir = String.Empty;
        /// <summary>
        /// Set from the optional fourth part of SetupInformation's second parameter. When true,
        /// Dispose saves the operator preferences once.
        /// </summary>
        private bool CalledFromBELMEVEL = false;
        #endregion //Class Fields

        #region Constructors

        /// <summary>
        /// The three library license strings are assigned to the global settings objects before
        /// InitializeComponent creates the ActiveX controls.
        /// </summary>
        public ReportQueueMain()
        {
            // XtremeDockingPane License Key & Runtime License Key
            ((IDockingPaneGlobalSettings)c_DockingPane).License = "Docking Panes Control Copyright (c) 1998-2016 Codejock Software" + System.Environment.NewLine + "PRODUCT-ID: Codejock.DockingPane.ActiveX.v17.3" + System.Environment.NewLine + "VALIDATE-CODE: XXX-XXX-XXX-XXX";

            // XtremeReportControl License Key & Runtime License Key
            ((IReportControlGlobalSettings)c_ReportControl).License = "Report Control Copyright (c) 1998-2016 Codejock Software" + System.Environment.NewLine + "PRODUCT-ID: Codejock.ReportControl.ActiveX.v17.3" + System.Environment.NewLine + "VALIDATE-CODE: XXX-XXX-XXX-XXX";

            // XtremeCommandBars License Key & Runtime License Key.
            ((ICommandBarsGlobalSettings)C_CommandBar).License = "CommandBars Control Copyright (c) 1998-2016 Codejock Software" + System.Environment.NewLine + "PRODUCT-ID: Codejock.CommandBars.ActiveX.v17.3" + System.Environment.NewLine + "VALIDATE-CODE: XXX-XXX-XXX-XXX";

            InitializeComponent();
        }

        /// <summary>
        /// Same setup as the default constructor, and soibasedir is also kept in SOIBaseDir.
        /// </summary>
        public ReportQueueMain(bool issoi, String soibasedir)
        {
            SOIBaseDir = soibasedir;
            // XtremeDockingPane License Key & Runtime License Key
            ((IDockingPaneGlobalSettings)c_DockingPane).License = "Docking Panes Control Copyright (c) 1998-2016 Codejock Software" + System.Environment.NewLine + "PRODUCT-ID: Codejock.DockingPane.ActiveX.v17.3" + System.Environment.NewLine + "VALIDATE-CODE: XXX-XXX-XXX-XXX";

            // XtremeReportControl License Key & Runtime License Key
            ((IReportControlGlobalSettings)c_ReportControl).License = "Report Control Copyright (c) 1998-2016 Codejock Software" + System.Environment.NewLine + "PRODUCT-ID: Codejock.ReportControl.ActiveX.v17.3" + System.Environment.NewLine + "VALIDATE-CODE: XXX-XXX-XXX-XXX";

            // XtremeCommandBars License Key & Runtime License Key.
            ((ICommandBarsGlobalSettings)C_CommandBar).License = "CommandBars Control Copyright (c) 1998-2016 Codejock Software" + System.Environment.NewLine + "PRODUCT-ID: Codejock.CommandBars.ActiveX.v17.3" + System.Environment.NewLine + "VALIDATE-CODE: XXX-XXX-XXX-XXX";

            InitializeComponent();
        }

        #endregion //Constructors

        #region dpMain_Events

        /// <summary>
        /// Pane 1 is the pane BuildDockingPane creates. Giving it panelMain's window handle makes
        /// that pane show the toolstrip, command bars and report control.
        /// </summary>
        private void dpMain_AttachPaneEvent(object sender, AxXtremeDockingPane._DDockingPaneEvents_AttachPaneEvent e)
        {
            // Update the pane's handle when it changes
            if (e.item.Id == 1) // MessagePane
                e.item.Handle = this.panelMain.Handle.ToInt32();
        }

        #endregion //dpMain_Events

        #region ReportControlMain_Events

        /// <summary>
        /// Stores the latest mouse-down point for the column popup. Any error is ignored, so a
        /// failed update only leaves the previous point.
        /// </summary>
        private void ReportControlMain_MouseDownEvent(object sender, AxXtremeReportControl._DReportControlEvents_MouseDownEvent e)
        {
            try
            {
                CurrentMousePosition.X = e.x;
                CurrentMousePosition.Y = e.y;

                // Adds the report control's Left and Top to the event coordinates.
                // ReportControlMain_ColumnClick then shows the popup relative to this user control
                // at that point.
                CurrentMousePosition = new Point(e.x + ReportControlMain.Left, e.y + ReportControlMain.Top);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Clears the previous sort and alignment choices before the popup opens, so an old choice
        /// cannot be applied to the column clicked now.
        /// </summary>
        private void ReportControlMain_ColumnClick(object sender, AxXtremeReportControl._DReportControlEvents_ColumnClickEvent e)
        {
            try
            {
                SORT_BY_COLUMN = 0;
                GROUP_BY_COLUMN = false;
                REMOVE_COLUMN = false;
                ALIGN_COLUMN = (XTPColumnAlignment)(-1);

                // The menu handlers read TrackingColumn after the popup closes, so it must be set
                // before Show.
                TrackingColumn = e.column;

                ColumnPopup.Show(this, CurrentMousePosition);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs on each selection change. It recomputes which rows may edit their priority, then
        /// calls the re-run check.
        /// </summary>
        private void ReportControlMain_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // changes the enabled status of the Priority field depending on status
                SetPriorityFieldEnabled();

                EnableDisableReRunButton();
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Opens the file behind a clicked link. Column 9 gives the exported copy and column 8 the
        /// completed report.
        /// </summary>
        private void ReportControlMain_HyperlinkClick(object sender, AxXtremeReportControl._DReportControlEvents_HyperlinkClickEvent e)
        {
            try
            {
                // The Tag was built in QueryReportQueue as guid;company;report name;export
                // extension. For example "g1;10;Sales (Q1);pdf" splits into four values and
                // aValues[3] is "pdf".
                String[] aValues = e.item.Tag.ToString().Split(';');
                String aReportGuid = aValues[0];
                String aCompanyId = aValues[1];
                String aReportName = aValues[2];
                // Filled by one of two server calls. Item index 9 is the exported report column
                // and also passes the extension; any other link asks for the completed report.
                // Before the call, every character except letters and digits is removed from the
                // name, so "Sales (Q1)" becomes "SalesQ1".
                String aReportPath = String.Empty;

                // keep only the letters and digits of the report name
                if (!String.IsNullOrEmpty(aReportName))
                    aReportName = new String(aReportName.Where(c => Char.IsLetterOrDigit(c)).ToArray());

                // exported report column
                if (e.item.Index == 9)
                    aReportPath = this.client.QueryExportedReport(aReportGuid, aCompanyId, aReportName, aValues[3]);
                else
                    aReportPath = this.client.QueryCompletedReport(aReportGuid, aCompanyId, aReportName);

                // Process.Start passes the returned path to the shell, which opens it with the
                // program registered for that file type.
                System.Diagnostics.Process.Start(aReportPath);

                // the report has been viewed
                for (int i = 0; i < ReportControlMain.Columns.Count; i++)
                {
                    // Clears the bold that QueryReportQueue set for unviewed completed reports, on
                    // each column of this record.
                    e.item.Record[i].Bold = false;
                }
            }
            catch (Exception exWhat)
            {
                // Any failure, including a bad tag, a server error or a file that cannot be
                // opened, is shown as a message and the row stays bold.
                MessageBox.Show(exWhat.Message, HelperClass.getTranslation("Loading Report", false), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Opens the completed report for a link without the export check or the bold reset that
        /// ReportControlMain_HyperlinkClick does.
        /// </summary>
        private void Hyperlink_ViewReport(object sender, AxXtremeReportControl._DReportControlEvents_HyperlinkClickEvent e)
        {
            try
            {
                String[] aValues = e.item.Tag.ToString().Split(';');
                String aReportGuid = aValues[0];
                String aCompanyId = aValues[1];
                String aReportName = aValues[2];

                System.Diagnostics.Process.Start(this.client.QueryCompletedReport(aReportGuid, aCompanyId, aReportName));
            }
            catch (Exception exWhat)
            {
                MessageBox.Show(exWhat.Message, HelperClass.getTranslation("Loading Report", false), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Right-click on a row: updates the re-run state and opens the row context menu.
        /// </summary>
        private void ReportControlMain_RowRClick(object sender, AxXtremeReportControl._DReportControlEvents_RowRClickEvent e)
        {
            try
            {
                // Takes the cursor's screen position and converts it to this control's
                // coordinates, because cmMenu.Show(this, p) expects a point relative to this
                // control.
                System.Drawing.Point p = new System.Drawing.Point(Cursor.Position.X, Cursor.Position.Y);
                p = this.PointToClient(p);

                EnableDisableReRunButton();

                cmMenu.Show(this, p);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, HelperClass.getTranslation("Error on context menu",false), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Each key is checked on its own. F5 runs the query again, Delete removes the selected
        /// reports, and Escape or Cancel closes the form that contains this control.
        /// </summary>
        private void ReportControlMain_KeyDownEvent(object sender, AxXtremeReportControl._DReportControlEvents_KeyDownEvent e)
        {
            // refresh the queue if F5 is pressed
            if (e.keyCode == (int)Keys.F5)
            {
                // Uses the current filter combos, like the Apply filter button.
                QueryReportQueue();
            }
            //delete the selected report if DELETE is pressed
            if (e.keyCode == (int)Keys.Delete)
            {
                // DeleteReportFromQueue shows its own errors. It does nothing when only group rows
                // are selected.
                DeleteReportFromQueue();
            }

            //close the queue
            if (e.keyCode == (int)Keys.Cancel || e.keyCode == (int)Keys.Escape)
            {
                ((Form)this.TopLevelControl).Close();
            }
        }
        #endregion //ReportControlMain_Events

        #region aMenu_Events
        /// <summary>
        /// Each alignment item stores its choice in ALIGN_COLUMN and applies it to TrackingColumn.
        /// Errors are ignored, and TrackingColumn is kept, unlike after sorting.
        /// </summary>
        private void mnuAlignmentAlignLeft_Click(object sender, EventArgs e)
        {
            try
            {
                ALIGN_COLUMN = XTPColumnAlignment.xtpAlignmentLeft;
                AlignColumn();
            }
            catch (Exception)
            {
            }
        }

        private void mnuAlignmentAlignRight_Click(object sender, EventArgs e)
        {
            try
            {
                ALIGN_COLUMN = XTPColumnAlignment.xtpAlignmentRight;
                AlignColumn();
            }
            catch (Exception)
            {
            }
        }

        private void mnuAlignmentAlignCenter_Click(object sender, EventArgs e)
        {
            try
            {
                ALIGN_COLUMN = XTPColumnAlignment.xtpAlignmentCenter;
                AlignColumn();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Value 1 tells SortColumn to sort ascending.
        /// </summary>
        private void mnuSortAscending_Click(object sender, EventArgs e)
        {
            try
            {
                SORT_BY_COLUMN = 1;
                SortColumn();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Value 2 tells SortColumn to sort descending.
        /// </summary>
        private void mnuSortDescending_Click(object sender, EventArgs e)
        {
            try
            {
                SORT_BY_COLUMN = 2;
                SortColumn();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds the clicked column to GroupsOrder and repopulates so the grouping appears. It then
        /// hides the column and turns off its sorting. Without a clicked column nothing happens.
        /// </summary>
        private void mnuGroupByThisField_Click(object sender, EventArgs e)
        {
            try
            {
                if (TrackingColumn != null)
                {
                    ReportControlMain.GroupsOrder.Add(TrackingColumn);
                    ReportControlMain.Populate();
                    TrackingColumn.Visible = false;
                    TrackingColumn.Sortable = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shares the toggle with mnuToggleGroupByBox_Click, so the menu item and the check mark
        /// change together.
        /// </summary>
        private void mnuGroupByBox_Click(object sender, EventArgs e)
        {
            try
            {
                mnuToggleGroupByBox_Click(this, new System.EventArgs());
            }
            catch (Exception)
            {
            }
        }

        private void mnuToggleGroupByBox_Click(object sender, EventArgs e)
        {
            try
            {
                // Flips the group box and keeps the check mark in step with it. The mark starts
                // checked and BuildDockingPane turns the box on, so both agree from the start.
                ReportControlMain.ShowGroupBox = (ReportControlMain.ShowGroupBox) ? false : true;
                mnuGroupByBox.Checked = ReportControlMain.ShowGroupBox;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only hides the column. Its item stays in each record, so the fixed item indexes used by
        /// the other methods still hold.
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
            {
            }
        }

        /// <summary>
        /// A new chooser form is created when none exists yet or the earlier one is no longer
        /// visible; a visible one is only selected. A new form opens 60 pixels above the cursor, is
        /// owned by the parent form, and its control becomes the report control's field chooser.
        /// </summary>
        private void mnuFieldChooserPopup_Click(object sender, EventArgs e)
        {
            try
            {
                if (afrmFieldChooser == null)
                {
                    afrmFieldChooser = new frmFieldChooser();
                    afrmFieldChooser.Owner = this.ParentForm;
                    System.Drawing.Point pwindow = new Point(Cursor.Position.X, Cursor.Position.Y);
                    pwindow.Y = pwindow.Y - 60;
                    afrmFieldChooser.Location = pwindow;
                    afrmFieldChooser.Show();
                    ReportControlMain.FieldChooser = (XtremeReportControl.FieldChooser)(afrmFieldChooser.wndFieldChooser.GetOcx());
                }
                else if (afrmFieldChooser.Visible)
                {
                    afrmFieldChooser.Select();
                }
                else
                {
                    afrmFieldChooser = new frmFieldChooser();
                    afrmFieldChooser.Owner = this.ParentForm;
                    System.Drawing.Point pwindow = new Point(Cursor.Position.X, Cursor.Position.Y);
                    pwindow.Y = pwindow.Y - 60;
                    afrmFieldChooser.Location = pwindow;
                    afrmFieldChooser.Show();
                    ReportControlMain.FieldChooser = (XtremeReportControl.FieldChooser)(afrmFieldChooser.wndFieldChooser.GetOcx());
                }
                afrmFieldChooser.StartPosition = FormStartPosition.CenterParent;
                afrmFieldChooser.BringToFront();
            }
            catch (Exception exWhat)
            {
                throw exWhat;
            }
        }
        #endregion //aMenu_Events


        /// <summary>
        /// Item 7 is Priority. Only edits in that column are sent to the server, for the edited
        /// row.
        /// </summary>
        private void ReportControlMain_ValueChanged(object sender, AxXtremeReportControl._DReportControlEvents_ValueChangedEvent e)
        {
            // changing priority
            if (e.column.Index == 7) ChangeReportPriority(e.row);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds cmMenu, the row context menu created with it.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            // if its called from BELMEVEL and the form is disposed , if we dont do this="NotExpectedError"...
            if(CalledFromBELMEVEL)
            {
                // With the host flag set, the preferences are sent to the server during disposal.
                // Any error passes to the caller.
                try
                {
                    System.Diagnostics.Trace.WriteLine("ReportQueueMain.Dispose");

                    UpdateOperatorPreferences();
                }
                catch 
                {
                    throw;
                }
                finally
                {
                    // Cleared in finally, so a later Dispose call does not save the preferences
                    // again.
                    CalledFromBELMEVEL = false;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportQueueMain));
            this.panelMain = new System.Windows.Forms.Panel();
            this.CommandBars = new AxXtremeCommandBars.AxCommandBars();
            this.ReportControlMain = new AxXtremeReportControl.AxReportControl();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.lblRequestedDate = new System.Windows.Forms.ToolStripLabel();
            this.cboDateRequested = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.lblStatus = new System.Windows.Forms.ToolStripLabel();
            this.cboStatus = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tiRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsReRunReport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsScheduleStatus = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsPurgeManager = new System.Windows.Forms.ToolStripButton();
            this.dpMain = new AxXtremeDockingPane.AxDockingPane();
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
            this.cmMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmReRunReport = new System.Windows.Forms.ToolStripMenuItem();
            this.cmDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.cmExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CommandBars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReportControlMain)).BeginInit();
            this.tsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dpMain)).BeginInit();
            this.cmMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.CommandBars);
            this.panelMain.Controls.Add(this.ReportControlMain);
            this.panelMain.Controls.Add(this.tsMain);
            this.panelMain.Location = new System.Drawing.Point(3, 63);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(384, 226);
            this.panelMain.TabIndex = 1;
            // 
            // CommandBars
            // 
            this.CommandBars.Enabled = true;
            this.CommandBars.Location = new System.Drawing.Point(0, 0);
            this.CommandBars.Name = "CommandBars";
            this.CommandBars.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("CommandBars.OcxState")));
            this.CommandBars.Size = new System.Drawing.Size(24, 24);
            this.CommandBars.TabIndex = 3;
            this.CommandBars.ResizeEvent += new System.EventHandler(this.CommandBars_ResizeEvent);
            // 
            // ReportControlMain
            // 
            this.ReportControlMain.Location = new System.Drawing.Point(0, 27);
            this.ReportControlMain.Name = "ReportControlMain";
            this.ReportControlMain.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("ReportControlMain.OcxState")));
            this.ReportControlMain.Size = new System.Drawing.Size(384, 199);
            this.ReportControlMain.TabIndex = 1;
            this.ReportControlMain.ColumnClick += new AxXtremeReportControl._DReportControlEvents_ColumnClickEventHandler(this.ReportControlMain_ColumnClick);
            this.ReportControlMain.RowRClick += new AxXtremeReportControl._DReportControlEvents_RowRClickEventHandler(this.ReportControlMain_RowRClick);
            this.ReportControlMain.SelectionChanged += new System.EventHandler(this.ReportControlMain_SelectionChanged);
            this.ReportControlMain.KeyDownEvent += new AxXtremeReportControl._DReportControlEvents_KeyDownEventHandler(this.ReportControlMain_KeyDownEvent);
            this.ReportControlMain.ValueChanged += new AxXtremeReportControl._DReportControlEvents_ValueChangedEventHandler(this.ReportControlMain_ValueChanged);
            this.ReportControlMain.MouseDownEvent += new AxXtremeReportControl._DReportControlEvents_MouseDownEventHandler(this.ReportControlMain_MouseDownEvent);
            this.ReportControlMain.HyperlinkClick += new AxXtremeReportControl._DReportControlEvents_HyperlinkClickEventHandler(this.ReportControlMain_HyperlinkClick);
            // 
            // tsMain
            // 
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblRequestedDate,
            this.cboDateRequested,
            this.toolStripSeparator1,
            this.lblStatus,
            this.cboStatus,
            this.toolStripSeparator3,
            this.tiRefresh,
            this.toolStripSeparator2,
            this.btnDelete,
            this.toolStripSeparator4,
            this.tsReRunReport,
            this.toolStripSeparator6,
            this.tsScheduleStatus,
            this.toolStripSeparator5,
            this.tsPurgeManager});
            this.tsMain.Location = new System.Drawing.Point(0, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(384, 27);
            this.tsMain.TabIndex = 0;
            this.tsMain.Text = "toolStrip1";
            // 
            // lblRequestedDate
            // 
            this.lblRequestedDate.Name = "lblRequestedDate";
            this.lblRequestedDate.Size = new System.Drawing.Size(64, 24);
            this.lblRequestedDate.Text = "Time filter:";
            // 
            // cboDateRequested
            // 
            this.cboDateRequested.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDateRequested.Items.AddRange(new object[] {
            "Today",
            "Yesterday",
            "Last week",
            "Last month",
            "Last year",
            "All"});
            this.cboDateRequested.Name = "cboDateRequested";
            this.cboDateRequested.Size = new System.Drawing.Size(121, 27);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(42, 24);
            this.lblStatus.Text = "Status:";
            // 
            // cboStatus
            // 
            this.cboStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStatus.Items.AddRange(new object[] {
            "In queue",
            "Processing",
            "Error",
            "Completed",
            "All"});
            this.cboStatus.Name = "cboStatus";
            this.cboStatus.Size = new System.Drawing.Size(121, 23);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tiRefresh
            // 
            this.tiRefresh.Image = global::LanteNo.Properties.Resources.Refresh;
            this.tiRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tiRefresh.Name = "tiRefresh";
            this.tiRefresh.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tiRefresh.Size = new System.Drawing.Size(85, 20);
            this.tiRefresh.Text = "&Apply filter";
            this.tiRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.tiRefresh.ToolTipText = "Applies the specified filters and refreshes the queue";
            this.tiRefresh.Click += new System.EventHandler(this.tiRefresh_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(60, 20);
            this.btnDelete.Text = "&Delete";
            this.btnDelete.ToolTipText = "Removes the selected report from the queue";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 6);
            // 
            // tsReRunReport
            // 
            this.tsReRunReport.Image = global::LanteNo.Properties.Resources.FormRun;
            this.tsReRunReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsReRunReport.Name = "tsReRunReport";
            this.tsReRunReport.Size = new System.Drawing.Size(98, 20);
            this.tsReRunReport.Text = "&Re-run report";
            this.tsReRunReport.ToolTipText = "Allows you to re-run the selected report's";
            this.tsReRunReport.Click += new System.EventHandler(this.tsReRunReport_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 6);
            // 
            // tsScheduleStatus
            // 
            this.tsScheduleStatus.Image = global::LanteNo.Properties.Resources.Calendar;
            this.tsScheduleStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsScheduleStatus.Name = "tsScheduleStatus";
            this.tsScheduleStatus.Size = new System.Drawing.Size(153, 20);
            this.tsScheduleStatus.Text = "&Show scheduled reports";
            this.tsScheduleStatus.ToolTipText = "Shows all the reports that have been scheduled";
            this.tsScheduleStatus.Click += new System.EventHandler(this.tsScheduleStatus_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 6);
            // 
            // tsPurgeManager
            // 
            this.tsPurgeManager.Image = global::LanteNo.Properties.Resources.RemoveFromList;
            this.tsPurgeManager.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPurgeManager.Name = "tsPurgeManager";
            this.tsPurgeManager.Size = new System.Drawing.Size(108, 20);
            this.tsPurgeManager.Text = "&Purge manager";
            this.tsPurgeManager.Click += new System.EventHandler(this.tsPurgeManager_Click);
            // 
            // dpMain
            // 
            this.dpMain.Enabled = true;
            this.dpMain.Location = new System.Drawing.Point(3, 3);
            this.dpMain.Name = "dpMain";
            this.dpMain.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("dpMain.OcxState")));
            this.dpMain.Size = new System.Drawing.Size(24, 24);
            this.dpMain.TabIndex = 2;
            this.dpMain.AttachPaneEvent += new AxXtremeDockingPane._DDockingPaneEvents_AttachPaneEventHandler(this.dpMain_AttachPaneEvent);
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
            // cmMenu
            // 
            this.cmMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmReRunReport,
            this.cmDelete,
            this.cmExpandAll,
            this.cmCollapseAll});
            this.cmMenu.Name = "cmMenu";
            this.cmMenu.Size = new System.Drawing.Size(175, 92);
            // 
            // cmReRunReport
            // 
            this.cmReRunReport.Image = global::LanteNo.Properties.Resources.FormRun;
            this.cmReRunReport.Name = "cmReRunReport";
            this.cmReRunReport.Size = new System.Drawing.Size(174, 22);
            this.cmReRunReport.Text = "&Re-run report";
            this.cmReRunReport.Click += new System.EventHandler(this.cmReRunReport_Click);
            // 
            // cmDelete
            // 
            this.cmDelete.Image = global::LanteNo.Properties.Resources.Delete;
            this.cmDelete.Name = "cmDelete";
            this.cmDelete.Size = new System.Drawing.Size(174, 22);
            this.cmDelete.Text = "&Delete";
            this.cmDelete.ToolTipText = "Deletes the selected report from the report queue";
            this.cmDelete.Click += new System.EventHandler(this.cmDelete_Click);
            // 
            // cmExpandAll
            // 
            this.cmExpandAll.Name = "cmExpandAll";
            this.cmExpandAll.Size = new System.Drawing.Size(174, 22);
            this.cmExpandAll.Text = "&Expand all groups";
            this.cmExpandAll.Click += new System.EventHandler(this.cmExpandAll_Click);
            // 
            // cmCollapseAll
            // 
            this.cmCollapseAll.Name = "cmCollapseAll";
            this.cmCollapseAll.Size = new System.Drawing.Size(174, 22);
            this.cmCollapseAll.Text = "Collapse all groups";
            this.cmCollapseAll.Click += new System.EventHandler(this.cmCollapseAll_Click);
            // 
            // ReportQueueMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dpMain);
            this.Controls.Add(this.panelMain);
            this.Name = "ReportQueueMain";
            this.Size = new System.Drawing.Size(700, 411);
            this.Load += new System.EventHandler(this.ReportQueueMain_Load);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CommandBars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReportControlMain)).EndInit();
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dpMain)).EndInit();
            this.cmMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sets the filters to Today (index 0) and All statuses (index 4). Saved preferences can
        /// replace both when AddColumns runs on the first query.
        /// </summary>
        private void ReportQueueMain_Load(object sender, EventArgs e)
        {
            try
            {
                this.cboDateRequested.SelectedIndex = 0;
                this.cboStatus.SelectedIndex = 4;

                // Creates pane 1, whose attach event then puts panelMain into it.
                BuildDockingPane();
            }
            catch (Exception exWhat)
            {
                MessageBox.Show(exWhat.Message, HelperClass.getTranslation("Queue Load",false), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Apply filter: queries again with the chosen filter indexes.
        /// </summary>
        private void tiRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                QueryReportQueue();
            }
            catch (Exception exWhat)
            {
                MessageBox.Show(exWhat.Message, HelperClass.getTranslation("Refresh",false), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

        }

        #endregion //Component Designer generated code

        /// <summary>
        /// Delete button. Errors are already shown inside DeleteReportFromQueue.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                DeleteReportFromQueue();
            }
            catch (Exception exWhat)
            {
                throw exWhat;
            }
        }

        #region Class Methods

        private void EnableDisableReRunButton()
        {
        }

        /// <summary>
        /// Builds the docking pane layout
        /// </summary>
        private void BuildDockingPane()
        {
            // Sets up the docking pane and the report control options. Errors go to
            // ReportQueueMain_Load, which shows them.
            try
            {
                dpMain.Options.AlphaDockingContext = true;
                dpMain.Options.ShowDockingContextStickers = false;
                dpMain.Options.ShowCaptionMaximizeButton = false;
                // HideClient is on, so the pane created below is the only area that shows content.
                dpMain.Options.HideClient = true;

                // Create an Pane and Set the caption, icon, handle, item, and docking options.
                paneSearch = dpMain.CreatePane(1, 200, 120, XtremeDockingPane.DockingDirection.xtpPaneDockLeft);
                paneSearch.Title = HelperClass.getTranslation("Report Queue",false); 
                paneSearch.Selected = true;
                // The pane cannot be closed, hidden or floated, so panelMain stays docked on the
                // left.
                paneSearch.Options = XtremeDockingPane.PaneOptions.xtpPaneNoCloseable | XtremeDockingPane.PaneOptions.xtpPaneNoHideable | XtremeDockingPane.PaneOptions.xtpPaneNoFloatable;

                // Set the theme and enable the Floating frames Caption
                dpMain.Options.ThemedFloatingFrames = true;
                dpMain.Options.LunaColors = false;
                dpMain.Options.FloatingFrameCaption = HelperClass.getTranslation("Panes",false);

                // Enable markup for the report control and allow for the field chooser to work
                ReportControlMain.EnableMarkup = true;
                ReportControlMain.ShowGroupBox = true;
                // Registers this control as the markup handler. The ComVisible and AutoDispatch
                // attributes on the class make it reachable through COM dispatch.
                ReportControlMain.MarkupContext.SetHandler(this);
            }
            catch (Exception exWhat)
            {
                throw exWhat;
            }
        }

        /// <summary>
        /// Rebuilds every row from the server using the current filters and shows the item count in
        /// the status bar. Errors are shown as a message, and the wait cursor and the count are
        /// reset in finally.
        /// </summary>
        public void QueryReportQueue()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // StatusBar stays null until BuidStatusBar runs at the end of AddColumns, so the
                // first call skips this text.
                if (StatusBar != null)
                {
                    Pane = StatusBar.FindPane(0);
                    Pane.Text = (ReportControlMain.Records.Count).ToString() + " " + HelperClass.getTranslation("Refreshing...",false);
                    Pane.RedrawPane();
                }

                // AddColumns runs before the search is built, so filter indexes restored from
                // preferences already apply to the first query.
                if (ColumnsAdded == false)
                    AddColumns();

                // Rows are removed before the server call, so a failed query leaves an empty list
                // and the status bar shows 0 items.
                ReportControlMain.Records.DeleteAll();

                Dictionary<String, String> aSearch = new Dictionary<string, string>();
                // Filters are sent as combo positions. "Last week" is index 2 of Today, Yesterday,
                // Last week, Last month, Last year, All; status "All" is index 4 of In queue,
                // Processing, Error, Completed, All.
                aSearch.Add("RequestedDate", cboDateRequested.SelectedIndex.ToString());
                aSearch.Add("Status", cboStatus.SelectedIndex.ToString());

                if (AllowedToViewAllReportsInCompany)
                    aSearch.Add("Allowed_To_View_All_Reports", "true");
                else
                    aSearch.Add("Allowed_To_View_All_Reports", "false");

                // A non-empty ErrorMessage is thrown further down and shown by the catch below.
                BELMEVELReportingService.Classes.SRSReportQueueQueryObject aReportQueueQuery = this.client.QueryReportQueue(this.OperatorCode,this.CompanyId,aSearch);
                if (String.IsNullOrEmpty(aReportQueueQuery.ErrorMessage))
                {
                    // Items are added in the same order as the columns in AddColumns, and every
                    // other method finds a field by its item position.
                    foreach (SRSReportQueueQuery ReportQueueQuery in aReportQueueQuery.ReportQueueQueryList)
                    {
                        // create record
                        XtremeReportControl.ReportRecord aReportRecord = ReportControlMain.Records.Add();

                        // Report Guid
                        aReportRecord.AddItem(ReportQueueQuery.ReportGuid);
                        // Export Ext
                        aReportRecord.AddItem(ReportQueueQuery.ExportExt);

                        // Report name
                        aReportRecord.AddItem(ReportQueueQuery.ReportName);
                        // Request date
                        XtremeReportControl.ReportRecordItem aReportRecordRequestedDateItem = aReportRecord.AddItem(ReportQueueQuery.RequestDate);
                        
                        //set the group caption text for the request date column
                        bool bOKToday = DateTime.Today.Date == ReportQueueQuery.RequestDate.Date;
                        // Yesterday is an exact gap of 1 day; the others are ranges of up to 7, 30
                        // and 365 days. Any older date keeps the "Older" caption set below.
                        bool bOKYesterday = DateTime.Today.Date - ReportQueueQuery.RequestDate.Date == TimeSpan.FromDays(1);
                        bool bOKLastWeek = DateTime.Today.Date - ReportQueueQuery.RequestDate.Date <= TimeSpan.FromDays(7);
                        bool bOKLastMonth = DateTime.Today.Date - ReportQueueQuery.RequestDate.Date <= TimeSpan.FromDays(30);
                        bool bOKLastYear = DateTime.Today.Date - ReportQueueQuery.RequestDate.Date <= TimeSpan.FromDays(365);

                        // Captions are assigned from widest range to narrowest, so the narrowest
                        // matching range wins. A request 3 days old matches year, month and week
                        // and ends as This week. One 45 days old ends as This year, and one 400
                        // days old keeps Older.
                        aReportRecordRequestedDateItem.GroupCaption = HelperClass.getTranslation("Requested date: Older",false);
                        if (bOKLastYear) aReportRecordRequestedDateItem.GroupCaption = HelperClass.getTranslation("Requested date: This year",false);
                        if (bOKLastMonth) aReportRecordRequestedDateItem.GroupCaption = HelperClass.getTranslation("Requested date: This month", false);
                        if (bOKLastWeek) aReportRecordRequestedDateItem.GroupCaption = HelperClass.getTranslation("Requested date: This week",false);
                        if (bOKYesterday) aReportRecordRequestedDateItem.GroupCaption = HelperClass.getTranslation("Requested date: Yesterday", false);
                        if (bOKToday) aReportRecordRequestedDateItem.GroupCaption = HelperClass.getTranslation("Requested date: Today", false);

                        // Status code
                        aReportRecord.AddItem(ReportQueueQuery.Status);

                        // Status
                        switch (ReportQueueQuery.Status)
                        {
                            // Status text for column 5. Code 98 shows the server's description
                            // passed through translation, and the other codes show fixed texts.
                            case 0:
                                aReportRecord.AddItem(HelperClass.getTranslation("In Queue",false));
                                break;
                            case 1:
                                aReportRecord.AddItem(HelperClass.getTranslation("Started",false));
                                break;
                            case 2:
                                aReportRecord.AddItem(HelperClass.getTranslation("Querying Database",false));
                                break;
                            case 3:
                                aReportRecord.AddItem(HelperClass.getTranslation("Processing",false));
                                break;
                            case 4:
                                aReportRecord.AddItem(HelperClass.getTranslation("Exporting",false));
                                break;
                            case 5:
                                aReportRecord.AddItem(HelperClass.getTranslation("Printing",false));
                                break;
                            case 6:
                                aReportRecord.AddItem(HelperClass.getTranslation("Emailing",false));
                                break;
                            case 7:
                                aReportRecord.AddItem(HelperClass.getTranslation("Archiving",false));
                                break;
                            case 90:
                                aReportRecord.AddItem(HelperClass.getTranslation("Preparing",false));
                                break;
                            case 98:
                                aReportRecord.AddItem(HelperClass.getTranslation(ReportQueueQuery.StatusDescription,false));
                                break;
                            case 99:
                                aReportRecord.AddItem(HelperClass.getTranslation("Completed",false));
                                break;
                        }
                        // Completed date
                        if (ReportQueueQuery.Status == 99)
                            aReportRecord.AddItem(ReportQueueQuery.CompletedDate);
                        else
                            aReportRecord.AddItem(String.Empty);
                        
                        // Priority
                        aReportRecord.AddItem(ReportQueueQuery.Priority);

                        // View report button
                        String aValue = ReportQueueQuery.ReportGuid +";"+
                            CompanyId +";"+
                            ReportQueueQuery.ReportName +";"+
                            ReportQueueQuery.ExportExt;

                        // Only completed reports (99) get the View report link in column 8. The
                        // exported report link in column 9 needs ExportRequired 1; 0 shows Not
                        // Available. Unfinished reports get Not Available in both columns.
                        if (ReportQueueQuery.Status == 99)
                        {
                            //
                            // completed reports
                            //
                            // view report
                            XtremeReportControl.ReportRecordItem ReportRecordItemViewReport = aReportRecord.AddItem(HelperClass.getTranslation("View report", false));
                            ReportRecordItemViewReport.Caption = HelperClass.getTranslation("View report", false);                            
                            ReportRecordItemViewReport.Tooltip = HelperClass.getTranslation("View the completed report", false);
                            // Carries guid;company;name;extension, which
                            // ReportControlMain_HyperlinkClick splits to find the file.
                            ReportRecordItemViewReport.Tag = aValue;
                            // The hyperlink covers the whole caption, starting at 0 and running
                            // its full length.
                            ReportRecordItemViewReport.Hyperlinks.AddHyperlink(0, ReportRecordItemViewReport.Caption.Length);
                            switch(ReportQueueQuery.ExportRequired)
                            {
                                case 0:
                                    //report not exported
                                    aReportRecord.AddItem(HelperClass.getTranslation("Not Available",false));
                                    break;
                                case 1:
                                    //report exported
                                    // view export
                                    ReportRecordItemViewReport = aReportRecord.AddItem(HelperClass.getTranslation("View", false));
                                    ReportRecordItemViewReport.Caption = HelperClass.getTranslation("View",false);                            
                                    ReportRecordItemViewReport.Tooltip = HelperClass.getTranslation("View the completed report",false);
                                    ReportRecordItemViewReport.Tag = aValue;
                                    // Gets the same tag as the report link. The click handler
                                    // tells the two links apart by item index 9.
                                    ReportRecordItemViewReport.Hyperlinks.AddHyperlink(0, (Convert.ToString(ReportRecordItemViewReport.Value)).Length);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // uncompleted reports
                            aReportRecord.AddItem(HelperClass.getTranslation("Not Available",false));
                            aReportRecord.AddItem(HelperClass.getTranslation("Not Available", false));
                        }
                        // Column 10 shows Yes or No, with a tooltip that names the driver behind
                        // it.
                        switch(ReportQueueQuery.XmlDriver)
                        {
                            case 0:
                                // SQL Optimized
                                XtremeReportControl.ReportRecordItem XmlDriverYesNo = aReportRecord.AddItem(HelperClass.getTranslation("No",false));
                                XmlDriverYesNo.Caption = HelperClass.getTranslation("No",false);
                                XmlDriverYesNo.Tooltip = HelperClass.getTranslation("SQL Optimized",false);
                                break;
                            case 1:
                                // Xml driver
                                XtremeReportControl.ReportRecordItem XmlDriveYesNo = aReportRecord.AddItem(HelperClass.getTranslation("Yes",false));
                                XmlDriveYesNo.Caption = HelperClass.getTranslation("Yes",false);
                                XmlDriveYesNo.Tooltip = HelperClass.getTranslation("XML driver",false);
                                break;
                        }
                        // Operator
                        aReportRecord.AddItem(ReportQueueQuery.OperatorCode);
                        // Completed reports not yet viewed are bold on every column until one of
                        // their links is clicked.
                        if ((ReportQueueQuery.Viewed == 0) && (ReportQueueQuery.Status == 99))
                        {
                            for (int i = 0; i < ReportControlMain.Columns.Count; i++)
                            {
                                aReportRecord[i].Bold = true;
                            }
                        }

                    } // for each report in report queue query

                    // Populate makes the records added above appear as rows.
                    ReportControlMain.Populate();

                }
                else
                {
                    // Sends the server's message to the catch below, which shows it with the
                    // Refresh caption.
                    throw new Exception(aReportQueueQuery.ErrorMessage);
                }
            }
            catch (Exception exWhat)
            {
                MessageBox.Show(exWhat.Message, HelperClass.getTranslation("Refresh",false), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                // Runs after success and failure alike, so the count always matches the rows
                // actually loaded.
                if (StatusBar != null)
                {
                    Pane = StatusBar.FindPane(0);
                    Pane.Text = (ReportControlMain.Records.Count).ToString() + " " + HelperClass.getTranslation("Items", false);
                }
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Creates the twelve columns once, after reading the operator's rights, and then applies
        /// the saved layout and the status bar. Item indexes 0 to 11 must match the order in which
        /// QueryReportQueue adds items.
        /// </summary>
        private void AddColumns()
        {
            try
            {
                // find the relevant activities for this operator, to see if he can change the prioriy or delete
                GetOperatorActivity();

                // Delete and purge start disabled and are turned on only by a right of exactly
                // "Y".
                this.btnDelete.Enabled = cmDelete.Enabled = this.tsPurgeManager.Enabled = false;

                if (AllowDelete == "Y")
                {
                    this.btnDelete.Enabled = cmDelete.Enabled = true;
                }

                if (AllowPurge == "Y")
                {
                    this.tsPurgeManager.Enabled = true;
                }

                // nIndex is the item index each column shows from a record. It runs from 0 to 11
                // in step with the items QueryReportQueue adds.
                int nIndex = 0;

                XtremeReportControl.ReportColumn column0 = ReportControlMain.Columns.Add(nIndex, HelperClass.getTranslation("Report guid", false), 100, true);
                // The guid is hidden but still read as item 0 by delete, re-run and priority
                // changes.
                column0.Visible = false;
                column0.Editable = false;

                // export ext
                nIndex = nIndex + 1;
                XtremeReportControl.ReportColumn column1 = ReportControlMain.Columns.Add(nIndex, HelperClass.getTranslation("Export extension", false), 100, true);
                column1.Visible = false;
                column1.Editable = false;

                nIndex = nIndex + 1;
                ReportControlMain.Columns.Add(nIndex, HelperClass.getTranslation("Report name", false), 150, true).Editable = false;

                nIndex = nIndex + 1;
                XtremeReportControl.ReportColumn column3 = ReportControlMain.Columns.Add(nIndex, HelperClass.getTranslation("Request date", false), 100, true);
                column3.Alignment = XTPColumnAlignment.xtpAlignmentLeft;
                column3.Editable = false;

                nIndex = nIndex + 1;
                XtremeReportControl.ReportColumn column4 = ReportControlMain.Columns.Add(nIndex, HelperClass.getTranslation("StatusCode", false), 100, true);
                // Hidden status code. SetPriorityFieldEnabled reads it to allow priority edits
                // only for queued reports.
                column4.Visible = false;
                column4.Editable = false;

                nIndex = nIndex + 1;
                ReportControlMain.Columns.Add(nIndex, HelperClass.getTranslation("Status", false), 150, true).Editable = false;

                nIndex = nIndex + 1;
                XtremeReportControl.ReportColumn column6 = ReportControlMain.Columns.Add(nIndex, HelperClass.getTranslation("Completed date", false), 100, true);
                column6.Alignment = XTPColumnAlignment.xtpAlignmentLeft;
                column6.Editable = false;

                nIndex = nIndex + 1;
                XtremeReportControl.ReportColumn column7 = ReportControlMain.Columns.Add(nIndex, HelperClass.getTranslation("Priority", false), 100, true);
                // Priority is chosen from a combo: Low 1, Medium 5, High 9. The column is editable
                // only with the "Y" right, and per row SetPriorityFieldEnabled allows it only
                // while the report is queued.
                column7.EditOptions.Constraints.Add(HelperClass.getTranslation("Low", false), 1);
                column7.EditOptions.Constraints.Add(HelperClass.getTranslation("Medium", false), 5);
                column7.EditOptions.Constraints.Add(HelperClass.getTranslation("High", false), 9);
                column7.EditOptions.ConstraintEdit = true;
                column7.EditOptions.AddComboButton(true);
                column7.Editable = false;
                if (AllowChangePriority == "Y") column7.Editable = true;

                nIndex = nIndex + 1;
                XtremeReportControl.ReportColumn column8 = ReportControlMain.Columns.Add(nIndex, HelperClass.getTranslation("Report", false), 80, true);
                // The two link columns cannot be removed by the user.
                column8.AllowRemove = false;
                column8.Editable = false;

                nIndex = nIndex + 1;
                XtremeReportControl.ReportColumn column9 = ReportControlMain.Columns.Add(nIndex, HelperClass.getTranslation("Exported report", false), 80, true);
                column9.AllowRemove = false;
                column9.Editable = false;

                nIndex = nIndex + 1;
                XtremeReportControl.ReportColumn column10 = ReportControlMain.Columns.Add(nIndex, HelperClass.getTranslation("Xml driver used", false), 50, true);
                column10.Alignment = XTPColumnAlignment.xtpAlignmentLeft;
                column10.Editable = false;
                column10.Visible = false;

                nIndex = nIndex + 1;
                XtremeReportControl.ReportColumn column11 = ReportControlMain.Columns.Add(nIndex, HelperClass.getTranslation("Operator", false), 50, true);
                column11.Alignment = XTPColumnAlignment.xtpAlignmentLeft;
                column11.Editable = false;
                column11.Visible = false;

                ColumnsAdded = true;

                // Preferences are read after the columns exist, so LoadSettings has columns to
                // apply the saved layout to.
                GetOperatorPreferencces();

                if (!String.IsNullOrEmpty(prefReportControl))
                    ReportControlMain.LoadSettings(prefReportControl);

                // Editing must be allowed on the control, or no column edit, priority included,
                // could start.
                ReportControlMain.AllowEdit = true;

                // Adds pane 0, which QueryReportQueue finds with FindPane(0).
                this.BuidStatusBar();
            }
            catch (Exception exWhat)
            {
                throw exWhat;
            }
            finally
            {
                // Runs in finally, so captions keep their case even when setup fails.
                this.ReportControlMain.PaintManager.UseUpperCaseCaptions = false;
            }

        }

        /// <summary>
        /// Shows the command bars' status bar and adds pane 0 with the item count text. StatusBar
        /// is kept for QueryReportQueue.
        /// </summary>
        private void BuidStatusBar()
        {
            try
            {
                this.StatusBar = CommandBars.StatusBar;
                CommandBars.StatusBar.Visible = true;
                CommandBars.ToolTipContext.Style = XTPToolTipStyle.xtpToolTipOffice2007;
                Pane = StatusBar.AddPane(0);
                Pane.Style = XTPStatusPaneStyle.xtpStatusNoBorders;
                Pane.Text = "0 " + HelperClass.getTranslation("Item(s)", false);
                Pane.Width = 0;
            }
            catch (Exception exWhat)
            {
                throw exWhat;
            }

        }

        //Arranges columns in correct order
        private void SortColumn()
        {
            try
            {
                // Does nothing without a clicked column. After any choice, including 0,
                // TrackingColumn is cleared, so the next sort needs a new header click.
                if (TrackingColumn != null)
                {
                    if (SORT_BY_COLUMN == 1)
                    {
                        TrackingColumn.SortAscending = true;
                        // ItemIndex is passed because Arrange finds the column by item index.
                        Arrange(TrackingColumn.ItemIndex);

                    }
                    else if (SORT_BY_COLUMN == 2)
                    {
                        TrackingColumn.SortAscending = false;
                        Arrange(TrackingColumn.ItemIndex);
                    }
                    TrackingColumn = null;
                }
            }
            catch (Exception)
            {
            }
        }

        public void Arrange(int Column)
        {
            try
            {
                // Replaces any earlier sort, so only this one column orders the rows.
                ReportControlMain.SortOrder.DeleteAll();
                ReportControlMain.SortOrder.Add(ReportControlMain.Columns.Find(Column));
                ReportControlMain.Populate();
            }
            catch (Exception)
            {
            }
        }

        private void AlignColumn()
        {
            try
            {
                // Applies only when a column was clicked and an alignment other than the -1 marker
                // was chosen.
                if (TrackingColumn != null && ALIGN_COLUMN != (XTPColumnAlignment)(-1))
                {
                    TrackingColumn.Alignment = ALIGN_COLUMN;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads the operator's preferences into xmlPreference and restores the filter indexes, the
        /// report layout and the schedule node. Any error, such as bad XML or a non-numeric index,
        /// is swallowed and leaves the defaults.
        /// </summary>
        private void GetOperatorPreferencces()
        {
            try
            {
                xmlPreference = new System.Xml.XmlDocument();

                this.client.QueryOperatorPreference(this.OperatorCode, this.OperatorNetCode, this.CompanyId);
                xmlPreference.LoadXml(client.QueryOperatorPreference(this.OperatorCode, this.OperatorNetCode, this.CompanyId));


                // All the settings come from the ServerSide element under OperatorPreferences, as
                // written by UpdateOperatorPreferences.
                if (xmlPreference.SelectSingleNode("//OperatorPreferences/ServerSide") != null)
                {
                    System.Xml.XmlNode oNode = xmlPreference.SelectSingleNode("//OperatorPreferences/ServerSide");

                    if (oNode.SelectSingleNode("RequestDateIndex") != null)
                        this.cboDateRequested.SelectedIndex = Int32.Parse(oNode.SelectSingleNode("RequestDateIndex").InnerText);
                    if (oNode.SelectSingleNode("StatusIndex") != null)
                        this.cboStatus.SelectedIndex = Int32.Parse(oNode.SelectSingleNode("StatusIndex").InnerText);

                    if (oNode.SelectSingleNode("ReportControl") != null)
                        prefReportControl = oNode.SelectSingleNode("ReportControl").InnerText;                

                    // Saved again as loaded, unless the schedule dialog replaces it in this session.
                    xnScheduleQueue = oNode.SelectSingleNode("ScheduleQueue");
                }
            }
            catch (System.Exception)
            {
                // DO NOT RAISE ERROR
            }
        }

        /// <summary>
        /// Reads the operator's activity rights: 651 change priority, 652 delete, 668 purge, 655
        /// view all reports in the company. Errors go to the caller.
        /// </summary>
        private void GetOperatorActivity()
        {
            try
            {
                xmlActivity = new System.Xml.XmlDocument();
                xmlActivity.LoadXml(client.QueryOperatorActivity(OperatorCode, OperatorNetCode, CompanyId));

                if (xmlActivity.SelectSingleNode("//Query/Activities") != null)
                {
                    AllowChangePriority = xmlActivity.SelectSingleNode("//Query/Activities/Activity[@ActivityCode='651']").InnerText; //--Change Report Priority
                    AllowDelete = xmlActivity.SelectSingleNode("//Query/Activities/Activity[@ActivityCode='652']").InnerText; //--Delete Report From Queue

                    // Activity 668 is optional. Without it AllowPurge stays empty and purge stays
                    // disabled.
                    if(xmlActivity.SelectSingleNode("//Query/Activities/Activity[@ActivityCode='668']")!=null)
                        AllowPurge = xmlActivity.SelectSingleNode("//Query/Activities/Activity[@ActivityCode='668']").InnerText; //--Purge Report History

                    // Activity 655 is compared after ToUpper, so "y" or "Y" both grant the
                    // view-all right.
                    if ((xmlActivity.SelectSingleNode("//Query/Activities/Activity[@ActivityCode='655']") != null) &&
                        (xmlActivity.SelectSingleNode("//Query/Activities/Activity[@ActivityCode='655']").InnerText.ToUpper() == "Y"))
                    {
                        AllowedToViewAllReportsInCompany = true;
                    }
                }
            }
            catch (Exception exWhat)
            {
                throw exWhat;
            }
        }

        /// <summary>
        /// Collects the guids of the selected records and asks the server to reset them, passing 0
        /// as the last argument. A response containing ERROR is shown as a warning and the rows
        /// stay unchanged.
        /// </summary>
        private void ResetReportStatus()
        {
            try
            {
                List<String> aReportList = new List<string>();
                
                foreach(XtremeReportControl.ReportRow xRow in ReportControlMain.SelectedRows)
                {
                    if(!xRow.GroupRow)
                    {
                        aReportList.Add(Convert.ToString(xRow.Record[0].Value));
                    }
                }

                // allow for only the exported reports to be run again
                String aResponse = this.client.ResetReportStatus(OperatorCode, CompanyId, aReportList, 0);

                //"ERROR Report requires input selections.  ERROR Unable to verify input selections."
                //"ERROR Report requires input selections"
                if (aResponse.Contains("ERROR"))
                {
                    // remove ERROR
                    String aMessage = aResponse.Substring(7).Trim();
                    // A known message, compared without case, switches to the re-run caption and a
                    // translated text. Any other message is shown as received.
                    String captionError = "Unable to Reset Report Status";
                    if (String.Compare(aMessage, "Report requires input selections.", true) == 0)
                    {
                        captionError = "Unable to Re-run Report";
                        aMessage = HelperClass.getTranslation(aMessage,false);
                    }
                    
                    MessageBox.Show(aMessage, HelperClass.getTranslation(captionError,false), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                // Once the server accepted the re-run, the selected rows are updated in place rather
                // than re-queried. They show as requested now, status 0 "In Queue", with no priority
                // and no links. Group rows have no record and are skipped.
                foreach (XtremeReportControl.ReportRow xRow in ReportControlMain.SelectedRows)
                {
                    // Group rows have no record and are skipped.
                    if (xRow.GroupRow) continue;
                    xRow.Record[3].Value = System.DateTime.Now.ToString(); // the request date
                    xRow.Record[4].Value = STATUS_IN_QUEUE;
                    xRow.Record[5].Value = HelperClass.getTranslation("In Queue",false); // status inqueue
                    xRow.Record[7].Value = "";
                    // Items 8 and 9 get plain text with no hyperlink until the next query rebuilds
                    // the row.
                    xRow.Record[8].Value = xRow.Record[9].Value = HelperClass.getTranslation("Not available",false);
                    xRow.Selected = true;
                    xRow.Record[0].Bold = false;
                }

                // Refresh and Populate show the values changed in place without querying the
                // server.
                ReportControlMain.Refresh();
                ReportControlMain.Populate();
            }
            catch (Exception exWhat)
            { 
                throw exWhat;
            }
        }

        /// <summary>
        /// Sends the edited row's numeric priority for its guid. An ERROR response or a value that
        /// cannot be converted is shown as a message, and the row keeps the edited value in both
        /// cases.
        /// </summary>
        private void ChangeReportPriority(XtremeReportControl.ReportRow xRow)
        {
            try
            {
                // The row just edited, which need not be the first selected row.
                String aReportGuid = Convert.ToString(xRow.Record[0].Value);
                int    aPriority   = System.Convert.ToInt32(xRow.Record[7].Value);

                String aResponse = this.client.UpdateReportPriority(OperatorCode, CompanyId, aReportGuid, aPriority);

                // The first seven characters are dropped before the server's message is shown.
                if (aResponse.Contains("ERROR"))
                {
                    // remove ERROR
                    String aMessage = aResponse.Substring(7);

                    MessageBox.Show(aMessage, HelperClass.getTranslation("Unable to Update Priority",false), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception excWhat)
            {
                MessageBox.Show(excWhat.Message, HelperClass.getTranslation("Unable to change Priority", false), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);                
            }
        }

        /// <summary>
        /// Deletes the selected reports on the server, queries again, and selects one row near the
        /// first deleted position. Errors are shown as a message.
        /// </summary>
        private void DeleteReportFromQueue()
        {
            try
            {
                List<String> aReportList = new List<string>();

                foreach (XtremeReportControl.ReportRow xRow in ReportControlMain.SelectedRows)
                {
                    if (!xRow.GroupRow)
                    {
                        aReportList.Add(Convert.ToString(xRow.Record[0].Value));
                    }
                }

                // Group rows have no record, so a selection of group rows only sends nothing.
                if (aReportList.Count > 0)
                {
                    String aResponse = this.client.DeleteItemsFromQueue(OperatorCode, CompanyId, aReportList);

                    // A response starting with ERROR is thrown without its first seven characters
                    // and shown by the catch below.
                    if (aResponse.StartsWith("ERROR"))
                    {
                        throw new Exception(aResponse.Substring(7));
                    }
                    else
                    {
                        // The index is read before the query again, because that query rebuilds
                        // every row.
                        int nSelectedRowIndex = ReportControlMain.SelectedRows[0].Index;

                        // show the index of the row in the row control
                        QueryReportQueue();
                        this.Refresh();
                        // Multiple selection is turned off around SelectRow so the reselected row
                        // ends as the only selection, then turned back on.
                        ReportControlMain.MultipleSelection = false;
                        SelectRow(nSelectedRowIndex);
                        ReportControlMain.MultipleSelection = true;
                    }

                }
            }
            catch (Exception exWhat)
            {
                MessageBox.Show(exWhat.Message, HelperClass.getTranslation("Delete Queue Items",false), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

        }

        /// <summary>
        /// Makes sure xmlPreference holds ServerSide, ScheduleQueue and ScheduleQueueForm, then
        /// shows the schedule dialog at its stored size and location. Afterwards it stores the
        /// dialog's report settings and final size and location, which UpdateOperatorPreferences
        /// saves later. It relies on xmlPreference already having a root element from
        /// GetOperatorPreferencces.
        /// </summary>
        private void ShowScheduleSatus()
        {
            try
            {
                //  Check to see if scheduler node already exists in operator preferences
                System.Xml.XmlNode nServerSide = this.xmlPreference.DocumentElement.SelectSingleNode("//ServerSide");
                // "//ServerSide" searches the whole document. Each missing level is created:
                // ServerSide under the root, then ScheduleQueue, then ScheduleQueueForm.
                if (nServerSide == null)
                {
                    nServerSide = this.xmlPreference.CreateNode(System.Xml.XmlNodeType.Element, "ServerSide", null);
                    this.xmlPreference.DocumentElement.AppendChild(nServerSide);
                }

                System.Xml.XmlNode xnScheduleQueueForm = null;
                if (nServerSide.SelectSingleNode("ScheduleQueue") == null)
                {
                    xnScheduleQueue = this.xmlPreference.CreateNode(System.Xml.XmlNodeType.Element, "ScheduleQueue", null);
                    nServerSide.AppendChild(xnScheduleQueue);
                }
                else
                {
                    // xnScheduleQueue points at this node from here on, so the save in
                    // UpdateOperatorPreferences includes the changes made below.
                    xnScheduleQueue = nServerSide.SelectSingleNode("ScheduleQueue");
                }

                if (this.xmlPreference.DocumentElement.SelectSingleNode("//ServerSide/ScheduleQueue/ScheduleQueueForm") != null)
                {
                    xnScheduleQueueForm = this.xmlPreference.DocumentElement.SelectSingleNode("//ServerSide/ScheduleQueue/ScheduleQueueForm");
                }
                else
                {
                    xnScheduleQueueForm = this.xmlPreference.CreateNode(System.Xml.XmlNodeType.Element, "ScheduleQueueForm", null);
                    xnScheduleQueue.AppendChild(xnScheduleQueueForm);
                }

                frmScheduleQueue frmScheduleQueue = new frmScheduleQueue(this.SRSServiceName, this.OperatorCode, this.CompanyId);

                // call the frmScheduleQueue window to show
                // based on the settings found in the operpref node;if they're not found the default sizes and locations are used
                // On first use the form's default size and location are recorded. Later calls
                // restore the stored values instead. Both attributes therefore exist when they are
                // updated after the dialog closes.
                if (xnScheduleQueueForm.Attributes.GetNamedItem("Size") == null)
                {
                    System.Xml.XmlAttribute aSizeAttribute = this.xmlPreference.CreateAttribute("Size");
                    aSizeAttribute.Value = frmScheduleQueue.Size.ToString();
                    xnScheduleQueueForm.Attributes.Append(aSizeAttribute);
                    aSizeAttribute = null;
                }
                else
                {
                    // getSize turns the stored Size.ToString text back into a Size, for example
                    // "{Width=300, Height=200}" into 300 by 200.
                    frmScheduleQueue.Size = this.getSize(xnScheduleQueueForm.Attributes.GetNamedItem("Size").InnerText.Trim());
                }

                if (xnScheduleQueueForm.Attributes.GetNamedItem("Location") == null)
                {
                    System.Xml.XmlAttribute aLocationAttribute = this.xmlPreference.CreateAttribute("Location");
                    aLocationAttribute.Value = frmScheduleQueue.Location.ToString();
                    xnScheduleQueueForm.Attributes.Append(aLocationAttribute);
                    aLocationAttribute = null;
                }
                else
                {
                    // The location is read from the Location attribute of the ScheduleQueueForm
                    // node, where it is stored after the dialog closes.
                    frmScheduleQueue.Location = this.getLocation(this.getLocationfromPreference(xnScheduleQueueForm, frmScheduleQueue.Location));
                }

                // show the frmScheduleQueue
                frmScheduleQueue.ShowDialog();

                //append scheduled queue settings element to the operator preferences node
                if (xnScheduleQueue.SelectSingleNode("ScheduleQueueSettings") != null)
                {
                    // The dialog's report settings replace any settings saved earlier.
                    System.Xml.XmlNode xnScheduleQueueSettings = xnScheduleQueue.SelectSingleNode("ScheduleQueueSettings");
                    System.Xml.XmlCDataSection cds = xmlPreference.CreateCDataSection(frmScheduleQueue.srsscheduleque.GetReportControlSettings());
                    // Clearing the node and then setting InnerXml to the CDATA markup leaves one
                    // CDATA child, so the settings text is kept as text and not parsed into
                    // elements.
                    xnScheduleQueueSettings.InnerXml = "";
                    xnScheduleQueueSettings.InnerText = "";
                    xnScheduleQueueSettings.InnerXml = cds.OuterXml;
                }
                else
                {
                    // First use: the settings node is created the same way and added to
                    // ScheduleQueue.
                    System.Xml.XmlNode xnScheduleQueueSettings = xmlPreference.CreateNode(System.Xml.XmlNodeType.Element, "ScheduleQueueSettings", null);
                    System.Xml.XmlCDataSection cds = xmlPreference.CreateCDataSection(frmScheduleQueue.srsscheduleque.GetReportControlSettings());
                    xnScheduleQueueSettings.InnerXml = "";
                    xnScheduleQueueSettings.InnerText = "";
                    xnScheduleQueueSettings.InnerXml = cds.OuterXml;
                    xnScheduleQueue.AppendChild(xnScheduleQueueSettings);
                }

                // update the size and position attributes
                xnScheduleQueueForm.Attributes.GetNamedItem("Location").Value = frmScheduleQueue.Location.ToString();
                // Both attributes exist here, since they are created above on first use, so
                // setting Value does not meet a null.
                xnScheduleQueueForm.Attributes.GetNamedItem("Size").Value = frmScheduleQueue.Size.ToString();

                // clean up
                frmScheduleQueue.Dispose();
                // The dialog has closed by now, so its settings have already been read.
                frmScheduleQueue = null;
                nServerSide = null;
                xnScheduleQueueForm = null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Parses Point.ToString text. "{X=10,Y=20}" loses its braces, splits at the comma into
        /// "X=10" and "Y=20", and each part's text after "=" gives X 10 and Y 20. Text without two
        /// such parts throws to the caller.
        /// </summary>
        private System.Drawing.Point getLocation(String XmlPointString)
        {
            try
            {
                System.Drawing.Point aPoint = new Point();
                String[] aPointString = XmlPointString.Trim('{', '}').Split(',');
                String[] aPartString = aPointString[0].Split('=');
                aPoint.X = Int32.Parse(aPartString[1]);
                aPartString = aPointString[1].Split('=');
                aPoint.Y = Int32.Parse(aPartString[1]);

                // cleanup
                aPointString = null;
                aPartString = null;
                XmlPointString = null;

                return aPoint;
            }
            catch (Exception exWhat)
            {
                throw exWhat;
            }
        }

        /// <summary>
        /// Returns the node's Location attribute, trimmed. When it is missing, the attribute is
        /// created from CurrentLocation and that text is returned, so the result is never null.
        /// </summary>
        private String getLocationfromPreference(System.Xml.XmlNode schedulerNode, System.Drawing.Point CurrentLocation)
        {
            try
            {
                String aLocationString = null;

                if (schedulerNode.Attributes.GetNamedItem("Location") == null)
                {
                    System.Xml.XmlAttribute aLocationAttribute = this.xmlPreference.CreateAttribute("Location");
                    aLocationAttribute.Value = aLocationString = CurrentLocation.ToString();
                    schedulerNode.Attributes.Append(aLocationAttribute);
                    aLocationAttribute = null;
                }
                else
                {
                    aLocationString = schedulerNode.Attributes.GetNamedItem("Location").InnerText.Trim();
                }

                schedulerNode = null;

                return aLocationString;
            }
            catch (Exception exWhat)
            {
                throw exWhat;
            }
        }

        /// <summary>
        /// Parses Size.ToString text. "{Width=300, Height=200}" splits at the comma into
        /// "Width=300" and " Height=200", and the text after "=" gives 300 and 200, with the
        /// leading space falling before the "=".
        /// </summary>
        private System.Drawing.Size getSize(String XmlSizeString)
        {
            try
            {
                System.Drawing.Size aSize = new Size();
                String[] aSizeString = XmlSizeString.Trim('{', '}').Split(',');
                String[] aPartString = aSizeString[0].Split('=');
                aSize.Width = Int32.Parse(aPartString[1]);
                aPartString = aSizeString[1].Split('=');
                aSize.Height = Int32.Parse(aPartString[1]);

                // cleanup
                aSizeString = null;
                aPartString = null;
                XmlSizeString = null;

                return aSize;
            }
            catch (Exception exWhat)
            {
                throw exWhat;
            }
        }

        /// <summary>
        /// Selects the row at the given index, or the row before it when the index is past the end.
        /// With five rows left after deleting the sixth (index 5), 5 is not below 5, so row 4 is
        /// selected. An empty list selects nothing.
        /// </summary>
        private void SelectRow(int selectedrowindex)
        {
            try
            {
                if (ReportControlMain.Rows.Count == 0) return;
                //select the previous row
                if (selectedrowindex >= ReportControlMain.Rows.Count)
                {
                    ReportControlMain.Rows[selectedrowindex - 1].Selected = true;
                    return;
                }
                //select the next row
                else
                    if (ReportControlMain.Rows.Count > 0)
                        ReportControlMain.Rows[selectedrowindex].Selected = true;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Parameter2 is "Operator;Company;OperatorNetCode[;CalledFromBELMEVEL]". Example:
        /// "ADM;0;NET;true". Fewer than three parts throws, and the error is shown below.
        /// </summary>
        public void SetupInformation(String Parameter1, String Parameter2)
        {
            // Labels and buttons are translated before anything else, so the texts are translated
            // even if setup fails later.
            try
            {
                TranslateFromItems();
                this.SRSServiceName = Parameter1;
                // Operator;Company;OperatorNetCode[;CalledFromBELMEVEL]
                String[] theParameter = Parameter2.Split(';');

                // Split gives Operator, Company and OperatorNetCode as parts 0 to 2. A missing
                // part throws, and the catch below shows the error.
                this.OperatorCode = theParameter[0];
                this.CompanyId = theParameter[1];
                this.OperatorNetCode = theParameter[2];

                // "true" in any case sets the flag. Any other text makes TryParse return false and
                // the flag stays false.
                this.CalledFromBELMEVEL = false;
                if(theParameter.Length>3)
                    bool.TryParse(theParameter[3], out this.CalledFromBELMEVEL);

                client = new SYSPROSRSServer.SYSPROSRSServer_Class();

                // if InitializeService returns an error, show it and exit
                String aServiceNameSuccessfulyInitialized = this.client.InitializeService(this.SRSServiceName, "");

                // An initialisation reply containing ERROR is shown and the queue is not queried.
                if (aServiceNameSuccessfulyInitialized.Contains("ERROR"))
                {
                    MessageBox.Show(aServiceNameSuccessfulyInitialized, HelperClass.getTranslation("Setup Information",false), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
                else
                {
                    // The first query also builds the columns and reads the rights and
                    // preferences, through AddColumns.
                    this.QueryReportQueue();
                }
            }
            catch (Exception exWhat)
            {
                MessageBox.Show("ERROR SetupInformation - " + exWhat.Message, HelperClass.getTranslation("Setup Information",false), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Builds the ServerSide preference XML, sends it to the server and returns it. With
        /// defaults and no schedule node it starts with
        /// "&lt;ServerSide&gt;&lt;RequestDateIndex&gt;0&lt;/RequestDateIndex&gt;&lt;StatusIndex&gt;4&lt;/StatusIndex&gt;&lt;ReportControl&gt;"
        /// and ends with the saved layout and "&lt;/ServerSide&gt;". GetOperatorPreferencces reads
        /// the same element names back.
        /// </summary>
        public String UpdateOperatorPreferences()
        {
            try
            {
                System.Text.StringBuilder strPreferences = new System.Text.StringBuilder();

                strPreferences.Append("<ServerSide>");
                strPreferences.Append("<RequestDateIndex>" + this.cboDateRequested.SelectedIndex + "</RequestDateIndex>");
                strPreferences.Append("<StatusIndex>" + this.cboStatus.SelectedIndex + "</StatusIndex>");
                strPreferences.Append("<ReportControl>" + this.ReportControlMain.SaveSettings() + "</ReportControl>");
                // Schedule settings are those loaded with the preferences, or those of the schedule
                // dialog when it was opened in this session.
                if (xnScheduleQueue != null)
                    strPreferences.Append("<ScheduleQueue>" + xnScheduleQueue.InnerXml + "</ScheduleQueue>");
                strPreferences.Append("</ServerSide>");

                // Errors go to the caller, which is Dispose when the host flag is set.
                this.client.UpdateOperatorPreference(this.OperatorCode, this.OperatorNetCode, this.CompanyId, strPreferences.ToString());

                return strPreferences.ToString();
            }
            catch (System.Exception exWhat)
            {
                throw exWhat;
            }
        }
        #endregion //Class Methods

        /// <summary>
        /// Context menu re-run. Same path as the toolbar Re-run button.
        /// </summary>
        private void cmReRunReport_Click(object sender, EventArgs e)
        {
            try
            {
                ResetReportStatus();
            }
            catch (Exception exWhat)
            {
                throw exWhat;
            }
        }

        /// <summary>
        /// Context menu delete. Same path as the toolbar Delete button and the Delete key.
        /// </summary>
        private void cmDelete_Click(object sender, EventArgs e)
        {
            try
            {
                DeleteReportFromQueue();
            }
            catch (Exception exWhat)
            {
                throw exWhat;
            }
        }

        private void tsRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                QueryReportQueue();
            }
            catch (Exception exWhat)
            {
                MessageBox.Show(exWhat.Message, HelperClass.getTranslation("Refresh",false), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Schedule dialog errors, such as preferences that were never loaded, are shown here.
        /// </summary>
        private void tsScheduleStatus_Click(object sender, EventArgs e)
        {
            try
            {
                ShowScheduleSatus();
            }
            catch (Exception exWhat)
            {
                MessageBox.Show(exWhat.Message, HelperClass.getTranslation("Show Schedule Status",false), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Toolbar re-run. Warnings from the server are shown inside ResetReportStatus.
        /// </summary>
        private void tsReRunReport_Click(object sender, EventArgs e)
        {
            try
            {
                ResetReportStatus();
            }
            catch (Exception exWhat)
            {
                throw exWhat;
            }
        }

        /// <summary>
        /// Expands every group row, and a failure is shown as an error message.
        /// </summary>
        private void cmExpandAll_Click(object sender, EventArgs e)
        {
            try
            {
                this.ReportControlMain.ExpandAll(true);
            }
            catch (Exception exWhat)
            {
                MessageBox.Show(exWhat.Message, HelperClass.getTranslation("Error on Expand All",false), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Collapses every group row, and a failure is shown as an error message.
        /// </summary>
        private void cmCollapseAll_Click(object sender, EventArgs e)
        {
            try
            {
                this.ReportControlMain.CollapseAll();
            }
            catch (Exception exWhat)
            {
                MessageBox.Show(exWhat.Message, HelperClass.getTranslation("Error on Collapse All",false), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Replaces each visible text with HelperClass's translation of its current text. Button
        /// captions pass true as the second argument; labels, tooltips and context menu items pass
        /// false.
        /// </summary>
        private void TranslateFromItems()
        {
            try
            {
                this.lblRequestedDate.Text = HelperClass.getTranslation(this.lblRequestedDate.Text, false);
                this.lblStatus.Text = HelperClass.getTranslation(this.lblStatus.Text,false);

                tiRefresh.Text = HelperClass.getTranslation(tiRefresh.Text, true);
                tiRefresh.ToolTipText = HelperClass.getTranslation(tiRefresh.ToolTipText, false);
                btnDelete.Text = HelperClass.getTranslation(btnDelete.Text, true);
                btnDelete.ToolTipText = HelperClass.getTranslation(btnDelete.ToolTipText, false);                
                tsReRunReport.Text = HelperClass.getTranslation(tsReRunReport.Text, true);
                tsReRunReport.ToolTipText = HelperClass.getTranslation(tsReRunReport.ToolTipText, false); ;
                tsScheduleStatus.Text = HelperClass.getTranslation(tsScheduleStatus.Text, true);
                tsScheduleStatus.ToolTipText = HelperClass.getTranslation(tsScheduleStatus.ToolTipText, false); ;

                this.cmReRunReport.Text = HelperClass.getTranslation(this.cmReRunReport.Text,false);
                this.cmDelete.Text = HelperClass.getTranslation(this.cmDelete.Text, false);
            }
            catch (Exception exWhat)
            {
                throw exWhat;
            }

        }

        /// <summary>
        /// Fits the report control into the command bars' client area, 28 pixels shorter. With l 0,
        /// t 0, r 384 and b 226, the bounds are x 0, y 0, width 384 and height 198.
        /// </summary>
        private void CommandBars_ResizeEvent(object sender, EventArgs e)
        {
            try
            {
                int l, t, r, b;
                l = 0;
                t = 0;
                r = 0;
                b = 0;
                CommandBars.GetClientRect(out l, out t, out r, out b);
                ReportControlMain.SetBounds(l, t, r - l, b - 28);
            }
            catch (Exception exWhat)
            {
                throw exWhat;
            }
        }

        /// <summary>
        /// Opens the purge manager as a modal dialog with the client, the operator details and this
        /// control, then disposes it when it closes.
        /// </summary>
        private void tsPurgeManager_Click(object sender, EventArgs e)
        {
            try
            {
                frmPurgeManager afrmPurgeManager = new frmPurgeManager(this.client, this.OperatorCode, this.CompanyId, this.OperatorNetCode, this);
                afrmPurgeManager.ShowDialog();
                afrmPurgeManager.Dispose();
            }
            catch (Exception exWhat)
            {
                MessageBox.Show(exWhat.Message, HelperClass.getTranslation("Purge Manager Clicked",false), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Allows priority editing only on rows whose status code is "0", in queue. It leaves at
        /// once when nothing is selected, and any error is swallowed.
        /// </summary>
        private void SetPriorityFieldEnabled()
        {
            // added this check to prevent exception at runtime from the designer
            if (null == ReportControlMain || null == ReportControlMain.SelectedRows || ReportControlMain.SelectedRows.Count <= 0) return;

            try
            {
                // Every row is checked, not only the selected ones, so a row's edit state stays
                // correct when its status changes after a query or a re-run.
                foreach(XtremeReportControl.ReportRow xRow in ReportControlMain.Rows)
                {
                    if(!xRow.GroupRow)
                    {
                        // The value is read before the edit state changes, and the finally below
                        // writes it back whatever happens.
                        String aValue = Convert.ToString(xRow.Record[7].Value);
                        try
                        {
                            xRow.Record[7].Editable = true;
                            // only queued reports may change priority
                            if (Convert.ToString(xRow.Record[4].Value) != STATUS_IN_QUEUE)
                            {
                                // Convert.ToString covers both kinds of value: the integer from
                                // the query and the string written by ResetReportStatus.
                                xRow.Record[7].Editable = false;
                            }
                        }
                        finally
                        {
                            // Writes back the value read before the edit state was toggled.
                            xRow.Record[7].Value = aValue;
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
