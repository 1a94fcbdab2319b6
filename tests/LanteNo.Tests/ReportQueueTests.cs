/*
 * Tests the report queue pane end to end. Each fact seeds a stored report queue, and sometimes
 * operator activity rights, through SrsData. It then opens a pane through Open, which hosts it and
 * calls SetupInformation with a service name and a semicolon-separated parameter whose first field
 * is the operator code. The test drives the grid with simulated clicks, keys, combo selections and
 * tool strip items, then checks both the rows shown and what was written back to the store. Rows
 * are located by the guid held in record item 0, and stored values are read by parsing the file
 * again after each action, so assertions see the store as the action left it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using AxXtremeReportControl;
using XtremeReportControl;
using Xunit;

namespace LanteNo.Tests
{
    /// <summary>Jobs 1-8, 11 and 12: ReportQueueMain as the host starts it with SetupInformation.</summary>
    public class ReportQueueTests
    {
        /// <summary>
        /// Grants activities 651, 652 and 655. Going by the test names, 651 governs priority
        /// changes, 652 deletion and 655 seeing every operator's reports.
        /// </summary>
        const string All = "<Activity Code='651'>Y</Activity><Activity Code='652'>Y</Activity><Activity Code='655'>Y</Activity>";
        /// <summary>
        /// An operator granted only 655: it sees all reports, but the delete test expects its
        /// delete items disabled and the priority test expects no editor on its priority cells.
        /// </summary>
        const string Viewer = "<Operator Code='VIEWER'><Activity Code='651'>N</Activity><Activity Code='652'>N</Activity><Activity Code='655'>Y</Activity></Operator>";

        /// <summary>
        /// Wraps the given report elements in the queue root; called with no arguments it yields an
        /// empty queue, which the tests use to make a report vanish from the store between display
        /// and action.
        /// </summary>
        static string Queue(params string[] reports) { return "<ReportQueue>" + string.Concat(reports) + "</ReportQueue>"; }

        /// <summary>
        /// Builds one report element; the Name is "N" plus the guid, so R("Q1", …) gives
        /// Name='NQ1', the value the first test reads from item 2.
        /// </summary>
        static string R(string guid, int status, string date = "today", string more = "")
        {
            // Operator is always ADMIN here; the date is written verbatim and more is spliced in
            // raw, so callers add attributes such as CompletedDate or RequiresInput as ready-made
            // text.
            return "<Report Guid='" + guid + "' Name='N" + guid + "' Operator='ADMIN' RequestDate='" + date + "' Status='" + status + "' " + more + "/>";
        }

        /// <summary>
        /// The default parameter has three fields; the first test passes "ADMIN" alone to reach the
        /// too-few-fields branch, and the preferences test adds a fourth field of true.
        /// </summary>
        static ReportQueueMain Open(string parameter2 = "ADMIN;0;NET01")
        {
            ReportQueueMain pane = new ReportQueueMain();
            Ui.Host(pane);
            // SetupInformation builds the grid columns and loads the queue; the first test shows
            // an unknown service or too few fields leaves the grid with no columns.
            pane.SetupInformation("TEST", parameter2);
            return pane;
        }

        static AxReportControl Grid(ReportQueueMain pane) { return Ui.Get<AxReportControl>(pane, "ReportControlMain"); }

        /// <summary>The guids of the report lines shown, in their order.</summary>
        static string Shown(ReportQueueMain pane) { return string.Join(",", Grid(pane).Rows.Where(r => !r.GroupRow).Select(r => r.Record[0].Value)); }

        /// <summary>
        /// Reads the text of status bar pane 0, which the tests expect in the form "N Items" after
        /// every load, refresh or delete.
        /// </summary>
        static string Count(ReportQueueMain pane) { return Ui.Get<XtremeCommandBars.StatusBar>(pane, "StatusBar").FindPane(0).Text; }

        /// <summary>
        /// Single throws when the guid is missing or repeated, so a report that should be shown
        /// fails the test here rather than yielding null.
        /// </summary>
        static ReportRecord Line(ReportQueueMain pane, string guid) { return Grid(pane).Records.Single(r => (string)r[0].Value == guid); }

        /// <summary>A click on the cell of the report's column showing item <paramref name="item"/>.</summary>
        static void Click(ReportQueueMain pane, string guid, int item = 2, MouseButtons button = MouseButtons.Left, Keys keys = Keys.None)
        {
            AxReportControl grid = Grid(pane);
            // The row is matched by record identity rather than by index, so the helper still hits
            // the right report after sorting or grouping; item defaults to 2, the name column.
            Rectangle cell = grid.CellBounds(grid.Rows.Single(r => r.Record == Line(pane, guid)), grid.Columns.Find(item));
            // The point lies five pixels inside the cell's top-left corner; keys adds Shift or
            // Control so tests can extend or add to the selection.
            grid.MouseAt(button, cell.X + 5, cell.Y + 5, keys);
        }

        static void Press(ReportQueueMain pane, string item) { Ui.Get<ToolStripItem>(pane, item).PerformClick(); }

        /// <summary>An attribute of a stored report, or "gone" when it is no longer stored.</summary>
        static string Stored(SrsData data, string guid, string attribute)
        {
            // Re-parses the whole store on each call; SingleOrDefault gives null when the guid is
            // absent, reported as "gone", while a present element without the attribute returns
            // null, which the priority test relies on.
            XElement e = XDocument.Parse(data.Read("ReportQueue.xml")).Root.Elements().SingleOrDefault(x => (string)x.Attribute("Guid") == guid);
            return e == null ? "gone" : (string)e.Attribute(attribute);
        }

        /// <summary>
        /// ADMIN lacks 655 and so sees only its own Q1 and Q2, while BOSS has all three activities
        /// and also sees SMITH's Q3.
        /// </summary>
        [Fact]
        public void Setup_lists_the_operators_own_reports_or_all_with_655_and_warns_of_an_unknown_service_or_too_few_fields()
        {
            using (SrsData data = new SrsData("<Operator Code='ADMIN'><Activity Code='651'>Y</Activity><Activity Code='652'>Y</Activity></Operator>" +
                "<Operator Code='BOSS'>" + All + "</Operator>"))
            {
                // Q1 was requested at 09:00 and Q2 at 08:00, and the expected order Q1,Q2 shows
                // the default order is newest request first, as the column menu test also shows
                // with M2,M1,M3.
                data.Write("ReportQueue.xml", Queue(R("Q1", 99, "today 09:00", "CompletedDate='today 09:05'"), R("Q2", 0, "today 08:00"),
                    "<Report Guid='Q3' Name='Other' Operator='SMITH' RequestDate='today 07:00' Status='0'/>"));
                Ui.Run(() =>
                {
                    ReportQueueMain pane = Open();
                    Assert.Equal("Q1,Q2", Shown(pane));
                    Assert.Equal("2 Items", Count(pane));
                    Assert.Equal("NQ1", Line(pane, "Q1")[2].Value);
                    Assert.Equal("Completed", Line(pane, "Q1")[5].Value);
                    Assert.Equal("In Queue", Line(pane, "Q2")[5].Value);
                    Assert.Equal("Q1,Q2,Q3", Shown(Open("BOSS;0;NET01")));
                    Assert.Empty(Ui.Messages);

                    // A single-field parameter yields an empty grid, and an unknown service name
                    // yields an empty grid plus two messages: the named-service error and the
                    // general SetupInformation error.
                    Assert.Equal(0, Grid(Open("ADMIN")).Columns.Count);
                    ReportQueueMain unknown = new ReportQueueMain();
                    Ui.Host(unknown);
                    unknown.SetupInformation("NOSUCH", "ADMIN;0;NET01");
                    Assert.Equal(0, Grid(unknown).Columns.Count);
                    Assert.Contains("Setup Information: ERROR: Unknown reporting service 'NOSUCH'.", Ui.Messages);
                    Assert.Contains(Ui.Messages, m => m.StartsWith("Setup Information: ERROR SetupInformation - "));
                });
            }
        }

        /// <summary>
        /// Checks each index of the two filter combos against six reports spread over relative
        /// dates and statuses; Apply filter is the tiRefresh item.
        /// </summary>
        [Fact]
        public void Time_and_status_filter_indexes_choose_the_reports_on_Apply_filter_and_F5_refreshes()
        {
            using (SrsData data = new SrsData())
            {
                data.Write("ReportQueue.xml", Queue(R("T0", 0), R("T1", 3, "today-1"), R("T5", 90, "today-5"), R("T20", 98, "today-20"),
                    R("T200", 99, "today-200"), R("OLD", 0, "2000-01-01T00:00:00")));
                // Each time index widens the window cumulatively: index 0 keeps only today's T0,
                // and each following index adds the next older report, ending with index 5, which
                // also admits the fixed old date.
                string[] byTime = { "T0", "T0,T1", "T0,T1,T5", "T0,T1,T20,T5", "T0,T1,T20,T200,T5", "OLD,T0,T1,T20,T200,T5" };
                // Status indexes: 0 keeps status 0 (OLD and T0), 1 keeps statuses 3 and 90, 2
                // keeps 98, 3 keeps 99 and 4 keeps all; the time combo stays at index 5
                // throughout, so OLD is reachable.
                string[] byStatus = { "OLD,T0", "T1,T5", "T20", "T200", "OLD,T0,T1,T20,T200,T5" };
                Ui.Run(() =>
                {
                    ReportQueueMain pane = Open();
                    ToolStripComboBox time = Ui.Get<ToolStripComboBox>(pane, "cboDateRequested"), status = Ui.Get<ToolStripComboBox>(pane, "cboStatus");
                    // Ordinal sorting makes the expectations independent of display order; note
                    // that it places T20 and T200 before T5.
                    Func<string> shown = () => string.Join(",", Shown(pane).Split(',').OrderBy(g => g, StringComparer.Ordinal));
                    // Only T0 shows on opening, because the default time index is today and the
                    // default status is all.
                    Assert.Equal("T0", Shown(pane)); // today, all statuses: the defaults
                    for (int i = 0; i < byTime.Length; i++)
                    {
                        time.SelectedIndex = i;
                        Press(pane, "tiRefresh");
                        Assert.Equal(byTime[i], shown());
                    }
                    for (int i = 0; i < byStatus.Length; i++)
                    {
                        status.SelectedIndex = i;
                        Press(pane, "tiRefresh");
                        Assert.Equal(byStatus[i], shown());
                    }
                    Assert.Equal("Preparing", Line(pane, "T5")[5].Value); // status 90
                    // F5 re-reads the store with the filters still on all dates and all statuses,
                    // so the replaced content shows as NEW,T1 with a matching count.
                    data.Write("ReportQueue.xml", Queue(R("NEW", 0), R("T1", 3, "today-1")));
                    Grid(pane).KeyAt(Keys.F5);
                    Assert.Equal("NEW,T1", shown());
                    Assert.Equal("2 Items", Count(pane));
                });
            }
        }

        /// <summary>
        /// Deletion is checked through each of its three entry points, and each time the stored
        /// entry is checked as well as the grid.
        /// </summary>
        [Fact]
        public void Delete_by_button_context_menu_and_Delete_key_removes_the_selected_report_only_with_activity_652()
        {
            using (SrsData data = new SrsData("<Operator Code='ADMIN'>" + All + "</Operator>" + Viewer))
            {
                data.Write("ReportQueue.xml", Queue(R("D1", 0), R("D2", 0), R("D3", 0), R("D4", 99)));
                Ui.Run(() =>
                {
                    ReportQueueMain pane = Open();
                    // ADMIN holds 652 here, so both delete items start enabled.
                    Assert.True(Ui.Get<ToolStripItem>(pane, "btnDelete").Enabled && Ui.Get<ToolStripItem>(pane, "cmDelete").Enabled);
                    Click(pane, "D1");
                    Press(pane, "btnDelete");
                    Assert.Equal("gone", Stored(data, "D1", "Guid"));
                    Assert.Equal("D2,D3,D4", Shown(pane));
                    Assert.Equal("3 Items", Count(pane));

                    // A right click selects D2 and opens cmMenu, whose delete item then acts on
                    // that selection.
                    Click(pane, "D2", 2, MouseButtons.Right);
                    Assert.True(Ui.Get<ContextMenuStrip>(pane, "cmMenu").Visible);
                    Press(pane, "cmDelete");
                    Assert.Equal("gone", Stored(data, "D2", "Guid"));

                    Click(pane, "D3");
                    Grid(pane).KeyAt(Keys.Delete);
                    Assert.Equal("gone", Stored(data, "D3", "Guid"));
                    Assert.Equal("D4", Shown(pane));
                    Assert.Empty(Ui.Messages);

                    // The store is emptied behind the pane, so deleting D4, which is still shown,
                    // gets an error answer that the pane shows as a message.
                    data.Write("ReportQueue.xml", Queue()); // deleted meanwhile: the server's ERROR answer is shown
                    Click(pane, "D4");
                    Press(pane, "btnDelete");
                    Assert.Contains("Delete Queue Items: None of the reports is in the queue.", Ui.Messages);

                    ReportQueueMain viewer = Open("VIEWER;0;NET01");
                    Assert.False(Ui.Get<ToolStripItem>(viewer, "btnDelete").Enabled);
                    Assert.False(Ui.Get<ToolStripItem>(viewer, "cmDelete").Enabled);
                });
            }
        }

        /// <summary>
        /// Re-running a completed report puts it back to status 0, both stored and shown; a report
        /// flagged RequiresInput='Y' is refused and keeps status 98.
        /// </summary>
        [Fact]
        public void Rerun_by_button_and_context_menu_queues_the_report_again_and_a_report_needing_input_is_refused()
        {
            using (SrsData data = new SrsData())
            {
                data.Write("ReportQueue.xml", Queue(R("C1", 99, "today", "CompletedDate='today'"), R("C2", 98, "today", "RequiresInput='Y'")));
                Ui.Run(() =>
                {
                    ReportQueueMain pane = Open();
                    Click(pane, "C1");
                    Press(pane, "tsReRunReport");
                    Assert.Equal("0", Stored(data, "C1", "Status"));
                    Assert.Equal("In Queue", Line(pane, "C1")[5].Value);
                    Assert.Empty(Ui.Messages);

                    Click(pane, "C2", 2, MouseButtons.Right);
                    Press(pane, "cmReRunReport");
                    Assert.Equal("98", Stored(data, "C2", "Status"));
                    // Item 4 holds the raw status, which stays 98 because the refusal leaves the
                    // record untouched.
                    Assert.Equal("98", Convert.ToString(Line(pane, "C2")[4].Value)); // still shown as it was
                    Assert.Equal(new[] { "Unable to Re-run Report: Report requires input selections." }, Ui.Messages);

                    // After grouping by status, a click on C1's group header followed by a
                    // Shift-click on C1 puts a group row into the selection; the re-run must still
                    // reach C1.
                    Ui.ColumnMenu(pane, 5, "mnuGroupByThisField"); // C1 with its group row selected
                    // C1 is the only report in its group, so the row just before its record is its
                    // group header.
                    ReportRow group = Grid(pane).Rows.TakeWhile(r => r.Record != Line(pane, "C1")).Last();
                    Grid(pane).MouseAt(MouseButtons.Left, 40, Grid(pane).CellBounds(group, null).Y + 5);
                    Click(pane, "C1", 2, MouseButtons.Left, Keys.Shift);
                    Press(pane, "tsReRunReport");
                    Assert.Equal("In Queue", Line(pane, "C1")[5].Value);
                });
            }
        }

        /// <summary>
        /// Priority is edited through an in-place combo on item 7; choosing index 2 stores Priority
        /// 9, and a completed report opens no editor.
        /// </summary>
        [Fact]
        public void Priority_of_a_queued_report_changes_in_the_grid_only_with_activity_651_and_a_missing_651_is_reported()
        {
            using (SrsData data = new SrsData("<Operator Code='ADMIN'>" + All + "</Operator>" + Viewer +
                "<Operator Code='NONE'><Activity Code='652'>Y</Activity></Operator>"))
            {
                data.Write("ReportQueue.xml", Queue(R("P1", 0), R("P2", 99), R("P3", 0)));
                Ui.Run(() =>
                {
                    ReportQueueMain pane = Open();
                    Func<ReportQueueMain, bool> editing = p => Grid(p).Controls["inplaceEdit"]?.Visible == true;
                    Click(pane, "P1", 7);
                    Assert.True(editing(pane));
                    ((ComboBox)Grid(pane).Controls["inplaceEdit"]).SelectedIndex = 2; // High
                    Assert.Equal("9", Stored(data, "P1", "Priority"));
                    // Control-click adds P3 to the selection; the assertion checks only that P3
                    // received the new priority.
                    Click(pane, "P3", 7, MouseButtons.Left, Keys.Control); // P1 stays selected
                    ((ComboBox)Grid(pane).Controls["inplaceEdit"]).SelectedIndex = 2;
                    Assert.Equal("9", Stored(data, "P3", "Priority"));
                    Click(pane, "P2", 7);
                    Assert.False(editing(pane)); // completed
                    Assert.Empty(Ui.Messages);

                    // P3 now has status 3 in the store, so the change is refused: the message
                    // shows, and the rewritten element has no Priority attribute, hence null.
                    data.Write("ReportQueue.xml", Queue(R("P3", 3))); // started meanwhile: the server's ERROR answer is shown
                    Click(pane, "P3", 7);
                    ((ComboBox)Grid(pane).Controls["inplaceEdit"]).SelectedIndex = 0;
                    Assert.Null(Stored(data, "P3", "Priority"));
                    Assert.Equal(new[] { "Unable to Update Priority: Only a report that is still in the queue can change its priority." }, Ui.Messages);

                    data.Write("ReportQueue.xml", Queue(R("P1", 0)));
                    ReportQueueMain viewer = Open("VIEWER;0;NET01");
                    Click(viewer, "P1", 7);
                    Assert.False(editing(viewer));

                    Ui.Messages.Clear();
                    // NONE lacks 651; its pane loads nothing and reports exactly one Refresh
                    // error.
                    Assert.Equal("", Shown(Open("NONE;0;NET01")));
                    Assert.Single(Ui.Messages, m => m.StartsWith("Refresh: "));
                });
            }
        }

        /// <summary>
        /// V1 has a PDF and an XLS export served for it; Viewed='0' makes its name bold until the
        /// report link, item 8, is used.
        /// </summary>
        [Fact]
        public void Report_and_export_links_open_the_completed_files_and_mark_the_report_viewed()
        {
            using (SrsData data = new SrsData())
            {
                data.Write("ReportQueue.xml", Queue(R("V1", 99, "today", "CompletedDate='today' ExportRequired='1' ExportExt='XLS' Viewed='0'"), R("V2", 99)));
                string pdf = data.Served("Reports/V1.pdf"), xls = data.Served("Reports/V1.XLS");
                Ui.Run(() =>
                {
                    ReportQueueMain pane = Open();
                    Assert.True(Line(pane, "V1")[2].Bold);
                    Click(pane, "V1", 8);
                    // The export file must not appear on the report link; only the export link,
                    // item 9, opens it.
                    Assert.True(Ui.Until(() => File.Exists(pdf)));
                    Assert.False(File.Exists(xls));
                    Assert.Equal("1", Stored(data, "V1", "Viewed"));
                    Assert.False(Line(pane, "V1")[2].Bold);
                    Click(pane, "V1", 9);
                    Assert.True(Ui.Until(() => File.Exists(xls)));
                    Assert.Empty(Ui.Messages);

                    // V2 is completed but has no served files, so its link ends in a single
                    // Loading Report message.
                    Click(pane, "V2", 8);
                    Assert.Single(Ui.Messages, m => m.StartsWith("Loading Report: "));
                });
            }
        }

        /// <summary>
        /// Sorts on the name column, then groups by status, which hides the grouped column and
        /// orders Completed before In Queue; toggles the group box, removes and aligns columns, and
        /// restores a removed column through the field chooser.
        /// </summary>
        [Fact]
        public void Column_menu_sorts_groups_toggles_the_group_box_removes_aligns_and_the_field_chooser_brings_a_column_back()
        {
            using (SrsData data = new SrsData())
            {
                data.Write("ReportQueue.xml", Queue(R("M2", 0, "today 09:00"), R("M1", 99, "today 08:00"), R("M3", 0, "today 07:00")));
                Ui.Run(() =>
                {
                    ReportQueueMain pane = Open();
                    AxReportControl grid = Grid(pane);
                    Assert.Equal("M2,M1,M3", Shown(pane));
                    Ui.ColumnMenu(pane, 2, "mnuSortAscending");
                    Assert.Equal("M1,M2,M3", Shown(pane));
                    Ui.ColumnMenu(pane, 2, "mnuSortDescending");
                    Assert.Equal("M3,M2,M1", Shown(pane));

                    Ui.ColumnMenu(pane, 5, "mnuGroupByThisField");
                    Assert.Equal("Completed,In Queue", string.Join(",", grid.Rows.Where(r => r.GroupRow).Select(r => r.Caption)));
                    Assert.Equal("M1,M3,M2", Shown(pane));
                    Assert.False(grid.Columns.Find(5).Visible);
                    Ui.ColumnMenu(pane, 2, "mnuGroupByBox");
                    Assert.False(grid.ShowGroupBox);

                    Ui.ColumnMenu(pane, 6, "mnuRemoveColumn");
                    Assert.False(grid.Columns.Find(6).Visible);
                    Ui.ColumnMenu(pane, 3, "mnuAlignmentAlignRight");
                    Assert.Equal(XTPColumnAlignment.xtpAlignmentRight, grid.Columns.Find(3).Alignment);

                    Ui.ColumnMenu(pane, 2, "mnuFieldChooserPopup");
                    frmFieldChooser chooser = Application.OpenForms.OfType<frmFieldChooser>().Single();
                    // The chooser lists the hidden "Completed date" column, and choosing item 6
                    // makes it visible again.
                    Assert.Contains("Completed date", ((ListBox)chooser.wndFieldChooser.Controls["lstFields"]).Items.Cast<ReportColumn>().Select(c => c.Caption));
                    chooser.wndFieldChooser.ChooseField(grid.Columns.Find(6));
                    Assert.True(grid.Columns.Find(6).Visible);
                    Assert.Empty(Ui.Messages);

                    // Seven reports at relative day offsets; index 5 of the time combo admits even
                    // the oldest, and grouping on item 3, the requested date, buckets them by age.
                    data.Write("ReportQueue.xml", Queue(new[] { "", "-1", "-3", "-7", "-20", "-100", "-500" }.Select(d => R("D" + d, 0, "today" + d)).ToArray()));
                    ReportQueueMain dates = Open();
                    Ui.Get<ToolStripComboBox>(dates, "cboDateRequested").SelectedIndex = 5;
                    Press(dates, "tiRefresh");
                    Ui.ColumnMenu(dates, 3, "mnuGroupByThisField");
                    string groups = "";
                    // Builds one string with each group caption, minus its "Requested date: "
                    // prefix, followed by the guids in that group, so both the order and the
                    // membership of the buckets are checked at once.
                    foreach (ReportRow row in Grid(dates).Rows) groups += row.GroupRow ? " " + row.Caption.Replace("Requested date: ", "") + ":" : row.Record[0].Value + ",";
                    Assert.Equal(" Older:D-500, This year:D-100, This month:D-20, This week:D-3,D-7, Yesterday:D-1, Today:D,", groups);
                });
            }
        }

        [Fact]
        public void Context_menu_collapses_and_expands_all_groups()
        {
            using (SrsData data = new SrsData())
            {
                data.Write("ReportQueue.xml", Queue(R("E1", 0), R("E2", 99), R("E3", 0)));
                Ui.Run(() =>
                {
                    ReportQueueMain pane = Open();
                    AxReportControl grid = Grid(pane);
                    Ui.ColumnMenu(pane, 5, "mnuGroupByThisField");
                    // Two status groups plus three records give five rows before collapsing.
                    Assert.Equal(5, grid.Rows.Count);
                    Click(pane, "E2", 2, MouseButtons.Right);
                    Press(pane, "cmCollapseAll");
                    Assert.Equal(2, grid.Rows.Count(r => r.GroupRow));
                    Assert.Equal("", Shown(pane));
                    // Right-clicking at x+40 on the first group row opens the same context menu
                    // from a group header, from which Expand all restores every record with the
                    // Completed group first.
                    Rectangle group = grid.CellBounds(grid.Rows[0], null);
                    grid.MouseAt(MouseButtons.Right, group.X + 40, group.Y + 5);
                    Press(pane, "cmExpandAll");
                    Assert.Equal("E2,E1,E3", Shown(pane));
                    Assert.Empty(Ui.Messages);
                });
            }
        }

        /// <summary>
        /// Only a fourth parameter field of true makes disposal save the preferences; the second
        /// pane is opened without it, so its change to cboStatus is not written.
        /// </summary>
        [Fact]
        public void Preferences_are_saved_on_dispose_only_when_the_fourth_field_is_true_and_restored_at_the_next_setup()
        {
            using (SrsData data = new SrsData())
            {
                data.Write("ReportQueue.xml", Queue(R("F1", 0), R("F2", 99, "today-3", "CompletedDate='today-3'")));
                Ui.Run(() =>
                {
                    ReportQueueMain pane = Open("ADMIN;0;NET01;true");
                    Ui.Get<ToolStripComboBox>(pane, "cboDateRequested").SelectedIndex = 5;
                    Ui.Get<ToolStripComboBox>(pane, "cboStatus").SelectedIndex = 3;
                    Ui.ColumnMenu(pane, 6, "mnuRemoveColumn");
                    pane.FindForm().Dispose();
                    string saved = data.Read("Preferences/ADMIN.xml");
                    Assert.Contains("<RequestDateIndex>5</RequestDateIndex><StatusIndex>3</StatusIndex>", saved);

                    ReportQueueMain again = Open();
                    Assert.Equal(5, Ui.Get<ToolStripComboBox>(again, "cboDateRequested").SelectedIndex);
                    Assert.Equal(3, Ui.Get<ToolStripComboBox>(again, "cboStatus").SelectedIndex);
                    // Time index 5 and status index 3, which keeps status 99, are restored from
                    // the saved file, leaving only the completed F2.
                    Assert.Equal("F2", Shown(again));
                    Assert.False(Grid(again).Columns.Find(6).Visible);
                    Ui.Get<ToolStripComboBox>(again, "cboStatus").SelectedIndex = 0;
                    again.FindForm().Dispose();
                    // The file is byte-for-byte unchanged, proving that the pane opened without
                    // the fourth field saved nothing.
                    Assert.Equal(saved, data.Read("Preferences/ADMIN.xml"));
                    Assert.Empty(Ui.Messages);
                });
            }
        }

        [Fact]
        public void Escape_closes_the_host_window()
        {
            using (new SrsData())
            {
                Ui.Run(() =>
                {
                    ReportQueueMain pane = Open();
                    Form window = pane.FindForm();
                    Grid(pane).KeyAt(Keys.Escape);
                    // Escape on the grid should close the hosting form; the test waits until the
                    // form is disposed.
                    Assert.True(Ui.Until(() => window.IsDisposed));
                });
            }
        }
    }
}
