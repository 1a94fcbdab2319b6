/*
 * Tests the schedule list dialog, the report purge manager and the document queue with its own
 * purge manager. Dialogs open modally from a hosted queue pane. Modal registers the per-window
 * callback before calling open, so the assertions run inside the dialog while open is still
 * blocked. It then closes the dialog if the callback has not done so and rethrows any failure once
 * open returns. Each fact seeds an XML store, acts through grid clicks, keys or the numbered
 * command items, and reads the stored guids back with Stored to confirm what the server removed.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using AxXtremeReportControl;
using LanteNo.Forms;
using LanteNo.UserControls;
using Xunit;

namespace LanteNo.Tests
{
    /// <summary>Jobs 9, 10, 13-17 and 24: the schedule list, the two purge managers and the document queue.</summary>
    public class ScheduleAndPurgeTests
    {
        /// <summary>
        /// Four schedules: S4 belongs to SMITH, so ADMIN's list shows three, whose statuses 99, 0
        /// and 98 display as Completed, In Queue and S3's StatusDescription text.
        /// </summary>
        const string Schedules = "<ScheduleQueue>" +
            "<Schedule Guid='S1' ReportGuid='R1' ScheduleId='DAILY' ScheduleSubject='Daily sales' ReportName='Sales' Operator='ADMIN' Status='99' CompletedDate='today 06:00' ExportExt='CSV'/>" +
            "<Schedule Guid='S2' ReportGuid='R2' ScheduleId='WEEKLY' ScheduleSubject='Weekly stock' ReportName='Stock' Operator='ADMIN' Status='0'/>" +
            "<Schedule Guid='S3' ReportGuid='R3' ScheduleId='MONTHLY' ScheduleSubject='Monthly debtors' ReportName='Debtors' Operator='ADMIN' Status='98' StatusDescription='Printer offline'/>" +
            "<Schedule Guid='S4' ReportGuid='R4' ScheduleId='DAILY' ScheduleSubject='Other' ReportName='Other' Operator='SMITH' Status='99' CompletedDate='today'/></ScheduleQueue>";

        /// <summary>
        /// SMITH has 668 set to N, so the purge manager button on its pane is disabled.
        /// </summary>
        const string Smith = "<Operator Code='SMITH'><Activity Code='651'>Y</Activity><Activity Code='652'>Y</Activity><Activity Code='668'>N</Activity></Operator>";
        const string Admin = "<Operator Code='ADMIN'><Activity Code='651'>Y</Activity><Activity Code='652'>Y</Activity><Activity Code='655'>Y</Activity><Activity Code='668'>Y</Activity></Operator>";

        [Fact]
        public void Show_scheduled_reports_opens_the_list_which_reopens_with_the_column_layout_and_size_it_was_closed_with()
        {
            using (SrsData data = new SrsData())
            {
                data.Write("ScheduleQueue.xml", Schedules);
                Ui.Run(() =>
                {
                    // The first opening removes column 5 and resizes the dialog;
                    // UpdateOperatorPreferences then saves them, and reopening from the same pane
                    // must restore both.
                    ReportQueueMain pane = QueuePane("ADMIN");
                    OpenSchedules(pane, (f, ctl, grid) =>
                    {
                        Assert.Equal(3, grid.Rows.Count);
                        Assert.True(grid.Columns.Find(5).Visible);
                        Ui.ColumnMenu(ctl, 5, "mnuRemoveColumn");
                        Assert.False(grid.Columns.Find(5).Visible);
                        f.Size = new Size(900, 520);
                    });
                    pane.UpdateOperatorPreferences();
                    Action<frmScheduleQueue, ReportScheduleQueue, AxReportControl> remembered = (f, ctl, grid) =>
                    {
                        Assert.False(grid.Columns.Find(5).Visible, "the removed column is back");
                        Assert.True(grid.Columns.Find(3).Visible);
                        Assert.Equal(new Size(900, 520), f.Size);
                    };
                    OpenSchedules(pane, remembered);
                    // A fresh pane that never opened the list saves its own preferences, and the
                    // schedule layout must survive that save and be restored by yet another pane.
                    QueuePane("ADMIN").UpdateOperatorPreferences(); // a session that did not open it
                    OpenSchedules(QueuePane("ADMIN"), remembered);
                });
            }
        }

        [Fact]
        public void Schedule_list_shows_the_operators_statuses_and_refreshes_with_the_button_and_F5()
        {
            using (SrsData data = new SrsData())
            {
                data.Write("ScheduleQueue.xml", Schedules);
                Ui.Run(() => OpenSchedules(QueuePane("ADMIN"), (f, ctl, grid) =>
                {
                    Assert.Equal(new[] { "Daily sales", "Weekly stock", "Monthly debtors" }, Texts(grid, 3));
                    Assert.Equal(new[] { "Completed", "In Queue", "Printer offline" }, Texts(grid, 6));
                    Assert.Equal("3 Items", Status(ctl));
                    // Adds S5 with status 3, shown as Processing after btnRefresh; F5 then reloads
                    // the original three.
                    data.Write("ScheduleQueue.xml", Schedules.Replace("</ScheduleQueue>",
                        "<Schedule Guid='S5' ReportGuid='R5' ScheduleSubject='New one' ReportName='New' Operator='ADMIN' Status='3'/></ScheduleQueue>"));
                    Ui.Get<ToolStripButton>(ctl, "btnRefresh").PerformClick();
                    Assert.Equal("Processing", Texts(grid, 6).Last());
                    Assert.Equal("4 Items", Status(ctl));
                    data.Write("ScheduleQueue.xml", Schedules);
                    grid.KeyAt(Keys.F5);
                    Assert.Equal(3, grid.Rows.Count);
                    Assert.Equal("3 Items", Status(ctl));
                }));
            }
        }

        [Fact]
        public void Deleting_the_second_of_three_statuses_removes_only_it_and_an_error_answer_keeps_the_row()
        {
            using (SrsData data = new SrsData())
            {
                data.Write("ScheduleQueue.xml", Schedules);
                Ui.Run(() => OpenSchedules(QueuePane("ADMIN"), (f, ctl, grid) =>
                {
                    // Right-clicking row 1 selects Weekly stock (S2), so the context menu delete
                    // removes only S2; S4 stays in the store because it belongs to SMITH.
                    Click(grid, 1, 3, MouseButtons.Right);
                    ToolStripMenuItem delete = Ui.Get<ToolStripMenuItem>(ctl, "cmDeleteScheduled");
                    Assert.True(delete.Enabled);
                    delete.PerformClick();
                    Assert.Equal(new[] { "Daily sales", "Monthly debtors" }, Texts(grid, 3));
                    Assert.Equal(new[] { "S1", "S3", "S4" }, Stored(data, "ScheduleQueue.xml"));
                    Assert.Empty(Ui.Messages);

                    // the server no longer holds S3: its ERROR answer shows and the row stays
                    data.Write("ScheduleQueue.xml", Schedules.Replace("S3", "S9").Replace("R3", "R9"));
                    // Row 1 is now Monthly debtors, still S3 in the grid but S9 on the server, so
                    // its delete is refused and both rows stay.
                    Click(grid, 1, 3);
                    Ui.Get<ToolStripButton>(ctl, "btnDelete").PerformClick();
                    Assert.Contains(Ui.Messages, m => m.Contains("None of the schedule entries was found"));
                    Assert.Equal(2, grid.Rows.Count);

                    Click(grid, 0, 3);
                    grid.KeyAt(Keys.Delete);
                    Assert.Equal(new[] { "Monthly debtors" }, Texts(grid, 3));
                    // S2 reappears because the store was rewritten from the full list; only S1 has
                    // gone since then.
                    Assert.Equal(new[] { "S2", "S9", "S4" }, Stored(data, "ScheduleQueue.xml"));

                    // a range selected in a grouped list holds group rows, which are not deleted
                    data.Write("ScheduleQueue.xml", Schedules);
                    Ui.Get<ToolStripButton>(ctl, "btnRefresh").PerformClick();
                    Ui.ColumnMenu(ctl, 6, "mnuGroupByThisField");
                    // With the list grouped by status, rows 1 to 3 are Daily sales, a group header
                    // and Weekly stock; the range deletes S1 and S2 and skips the header.
                    Click(grid, 1, 3);
                    Click(grid, 3, 3, MouseButtons.Left, false, Keys.Shift);
                    Ui.Get<ToolStripButton>(ctl, "btnDelete").PerformClick();
                    // The one message left by the refused delete is allowed; the range delete must
                    // add no other.
                    Assert.Empty(Ui.Messages.Skip(1));
                    Assert.Equal(new[] { "S3", "S4" }, Stored(data, "ScheduleQueue.xml"));
                    Assert.Equal(new[] { "Monthly debtors" }, grid.Rows.Where(r => !r.GroupRow).Select(r => (string)r.Record[3].Value));
                }));
            }
        }

        [Fact]
        public void Clear_all_removes_every_status_of_the_operator_from_the_list_and_the_server()
        {
            using (SrsData data = new SrsData())
            {
                data.Write("ScheduleQueue.xml", Schedules);
                Ui.Run(() => OpenSchedules(QueuePane("ADMIN"), (f, ctl, grid) =>
                {
                    Ui.ColumnMenu(ctl, 6, "mnuGroupByThisField");
                    // The double-click on the first group header collapses it, so six rows become
                    // five; Clear all must still remove the collapsed schedule, leaving only
                    // SMITH's S4.
                    Click(grid, 0, 3, MouseButtons.Left, true); // collapses the first group
                    Assert.Equal(5, grid.Rows.Count);
                    Ui.Get<ToolStripButton>(ctl, "btnDeleteAll").PerformClick();
                    Assert.Equal(0, grid.Rows.Count);
                    Assert.Equal(new[] { "S4" }, Stored(data, "ScheduleQueue.xml"));
                }));
            }
        }

        [Fact]
        public void A_completed_schedule_previews_its_PDF_and_export_from_the_links_and_an_unfinished_one_previews_nothing()
        {
            using (SrsData data = new SrsData())
            {
                data.Write("ScheduleQueue.xml", Schedules);
                string pdf = data.Served("Schedules/S1.pdf"), csv = data.Served("Schedules/S1.csv"), unfinished = data.Served("Schedules/S2.pdf");
                Ui.Run(() => OpenSchedules(QueuePane("ADMIN"), (f, ctl, grid) =>
                {
                    // Item 7 of a completed schedule carries the caption "View report"; clicking
                    // it opens the served PDF, and item 8 opens the CSV export named by ExportExt.
                    Assert.Equal("View report", grid.Rows[0].Record[7].Caption);
                    Click(grid, 0, 7);
                    Assert.True(Ui.Until(() => File.Exists(pdf)), "the PDF was not opened");
                    File.Delete(pdf);
                    Click(grid, 0, 8);
                    Assert.True(Ui.Until(() => File.Exists(csv)), "the export was not opened");
                    // Row 1 is S2, which is still queued, so neither the double-click nor
                    // btnPreview may open anything; the test pumps messages for a second before
                    // checking.
                    Click(grid, 1, 3, MouseButtons.Left, true);
                    Ui.Get<ToolStripButton>(ctl, "btnPreview").PerformClick();
                    Ui.Pump(1000);
                    Assert.False(File.Exists(unfinished) || File.Exists(pdf), "a preview was opened");
                    Assert.Empty(Ui.Messages);

                    // A double-click on the completed row previews it, and a file that fails to
                    // open ends in a single Preview Report message.
                    File.Delete(Path.Combine(data.Company, "Schedules", "S1.pdf"));
                    data.Write("Schedules/S1.pdf", "%PDF-1.4"); // not executable: opening it fails
                    Click(grid, 0, 3, MouseButtons.Left, true);
                    Assert.Single(Ui.Messages, m => m.StartsWith("Preview Report: "));
                }));
            }
        }

        [Fact]
        public void Schedule_list_closes_with_its_Close_button_and_with_Escape()
        {
            using (SrsData data = new SrsData())
            {
                data.Write("ScheduleQueue.xml", Schedules);
                Ui.Run(() =>
                {
                    ReportQueueMain pane = QueuePane("ADMIN");
                    bool byButton = false, byEscape = false;
                    OpenSchedules(pane, (f, ctl, grid) =>
                    {
                        // Each closing route is recorded through FormClosed inside the dialog and
                        // checked after Modal returns; Modal closes the form itself only if it is
                        // still open.
                        bool closed = false;
                        f.FormClosed += delegate { closed = true; };
                        Ui.Get<ToolStripButton>(ctl, "btnClose").PerformClick();
                        Ui.Pump(100);
                        byButton = closed;
                    });
                    OpenSchedules(pane, (f, ctl, grid) =>
                    {
                        bool closed = false;
                        f.FormClosed += delegate { closed = true; };
                        grid.KeyAt(Keys.Escape);
                        Ui.Pump(100);
                        byEscape = closed;
                    });
                    Assert.True(byButton, "Close did not close");
                    Assert.True(byEscape, "Escape did not close");
                });
            }
        }

        [Fact]
        public void Purge_manager_needs_activity_668_purges_by_date_operator_and_status_and_shows_the_count()
        {
            using (SrsData data = new SrsData(Smith + Admin))
            {
                data.Write("ReportQueue.xml", "<ReportQueue>" +
                    "<Report Guid='R1' Name='Sales' Operator='ADMIN' RequestDate='today 08:00' Status='99' CompletedDate='today 08:05'/>" +
                    "<Report Guid='R2' Name='Stock' Operator='ADMIN' RequestDate='today 09:00' Status='99' CompletedDate='today 09:05'/>" +
                    "<Report Guid='R3' Name='Queued' Operator='ADMIN' RequestDate='today 10:00' Status='0'/>" +
                    "<Report Guid='R4' Name='Other' Operator='SMITH' RequestDate='today 11:00' Status='99' CompletedDate='today 11:05'/>" +
                    "<Report Guid='R5' Name='Old' Operator='ADMIN' RequestDate='today-5' Status='99' CompletedDate='today-5'/></ReportQueue>");
                Ui.Run(() =>
                {
                    // SMITH's pane disables the button, while ADMIN's queue shows four records,
                    // since SMITH's R4 is hidden.
                    Assert.False(Ui.Get<ToolStripButton>(QueuePane("SMITH"), "tsPurgeManager").Enabled);
                    ReportQueueMain pane = QueuePane("ADMIN");
                    AxReportControl queue = Grid(pane);
                    Assert.Equal(4, queue.Records.Count);
                    Modal<frmPurgeManager>(() => Ui.Get<ToolStripButton>(pane, "tsPurgeManager").PerformClick(), f =>
                    {
                        string before = data.Read("ReportQueue.xml");
                        // With no criterion ticked, cmd1 purges nothing: the count is 0 and the
                        // store is unchanged.
                        Press(f, 1);
                        Assert.Equal("0 records purged", Status(f));
                        Assert.Equal(before, data.Read("ReportQueue.xml"));

                        // Checkbox 1 enables the date range starting from picker 10, checkbox 2
                        // the operator combo 12 and checkbox 3 the status combo 13. From
                        // yesterday, ADMIN and Completed match R1 and R2, while R5 is older, R3 is
                        // queued and R4 is SMITH's.
                        Item<CheckBox>(f, 1).Checked = Item<CheckBox>(f, 2).Checked = Item<CheckBox>(f, 3).Checked = true;
                        Item<DateTimePicker>(f, 10).Value = DateTime.Today.AddDays(-1);
                        Choose(Item<ComboBox>(f, 12), "ADMIN");
                        Choose(Item<ComboBox>(f, 13), "Completed");
                        Press(f, 1);
                        Assert.Equal("2 records purged", Status(f));
                        Assert.Equal(new[] { "R3", "R4", "R5" }, Stored(data, "ReportQueue.xml"));
                        // The owning queue pane is refreshed after the purge and drops to R3 and
                        // R5.
                        Assert.Equal(2, queue.Records.Count);

                        Item<CheckBox>(f, 1).Checked = Item<CheckBox>(f, 2).Checked = false;
                        Choose(Item<ComboBox>(f, 13), "In Queue");
                        // With only the status criterion left, In Queue removes R3; had Completed
                        // still been sent, SMITH's completed R4 would also have gone.
                        Press(f, 1); // sends this status only, not Completed as well
                        Assert.Equal(new[] { "R4", "R5" }, Stored(data, "ReportQueue.xml"));

                        Ui.Messages.Clear();
                        // An unclosed root makes the store unreadable, so the purge shows an error
                        // message and leaves the status text empty.
                        data.Write("ReportQueue.xml", "<ReportQueue>");
                        Press(f, 1);
                        Assert.Equal("", Status(f));
                        Assert.Contains(Ui.Messages, m => m.StartsWith("Error on PurgeReportQueue: "));
                        Press(f, 2);
                    });
                    // A purge asks for confirmation first, and the test expects that question
                    // among the messages.
                    Assert.Contains(Ui.Messages, m => m.Contains("Ok to start purge?"));

                    data.Write("ReportQueue.xml", "<ReportQueue><Report Guid='R6' Operator='ADMIN' RequestDate='today' Status='0'/></ReportQueue>");
                    SYSPROSRSServer.SYSPROSRSServer_Class client = new SYSPROSRSServer.SYSPROSRSServer_Class();
                    client.InitializeService("TEST", "");
                    // Built directly on a service client for the TEST service with no queue pane
                    // behind it, the form must still purge and report the singular "1 record
                    // purged".
                    frmPurgeManager alone = new frmPurgeManager(client, "ADMIN", "0", "NET01"); // with no queue to refresh
                    Modal<frmPurgeManager>(() => alone.ShowDialog(), f =>
                    {
                        Item<CheckBox>(f, 3).Checked = true;
                        Choose(Item<ComboBox>(f, 13), "In Queue");
                        Press(f, 1);
                        Assert.Equal("1 record purged", Status(f));
                    });
                });
            }
        }

        [Fact]
        public void Document_queue_lists_the_documents_and_refreshes_after_its_purge_manager_purged_an_operators_documents()
        {
            using (SrsData data = new SrsData(Admin + Smith))
            {
                data.Write("DocumentQueue.xml", "<DocumentQueue>" +
                    "<Document Guid='D1' Type='Invoice' Folder='INV1' Operator='ADMIN' RequestDate='today 09:00' Status='99'/>" +
                    "<Document Guid='D2' Type='Order' Folder='ORD2' Operator='SMITH' RequestDate='today 08:00' Status='99'/>" +
                    "<Document Guid='D3' Type='Statement' Folder='ST3' Operator='ADMIN' RequestDate='today-1' Status='0'/></DocumentQueue>");
                data.Write("Documents/ORD2/Order.pdf", "%PDF-1.4");
                Ui.Run(() =>
                {
                    DocumentQueueMain pane = new DocumentQueueMain();
                    Ui.Host(pane);
                    pane.SetupInformation("TEST", "ADMIN;0;NET01");
                    AxReportControl grid = Grid(pane);
                    // The document pane lists every operator's documents, and item 2 shows their
                    // folders.
                    Assert.Equal(new[] { "INV1", "ORD2", "ST3" }, Texts(grid, 2));
                    Assert.Equal("3 Items", Status(pane));
                    Modal<frmDocumentPurgeManager>(() => Ui.Get<ToolStripButton>(pane, "tsPurgeManager").PerformClick(), f =>
                    {
                        // The operator combo stays disabled until checkbox 2 is ticked.
                        Assert.False(Item<ComboBox>(f, 12).Enabled);
                        Item<CheckBox>(f, 2).Checked = true;
                        Choose(Item<ComboBox>(f, 12), "SMITH");
                        Press(f, 1);
                        Assert.Equal("1 record purged", Status(f));
                    });
                    Assert.Equal(new[] { "INV1", "ST3" }, Texts(grid, 2));
                    Assert.Equal("2 Items", Status(pane));
                    Assert.Equal(new[] { "D1", "D3" }, Stored(data, "DocumentQueue.xml"));
                    // Purging SMITH's D2 also removes its ORD2 folder from the company's document
                    // area, and the pane refreshes to two items.
                    Assert.False(Directory.Exists(Path.Combine(data.Company, "Documents", "ORD2")));

                    data.Write("DocumentQueue.xml", "<DocumentQueue>" +
                        "<Document Guid='D4' Folder='F4' Operator='ADMIN' RequestDate='2026-03-10T09:00:00' Status='99'/>" +
                        "<Document Guid='D5' Folder='F5' Operator='ADMIN' RequestDate='2026-03-20T09:00:00' Status='99'/>" +
                        "<Document Guid='D6' Folder='F6' Operator='ADMIN' RequestDate='today+1' Status='99'/></DocumentQueue>");
                    CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                    // The culture is switched only around this purge and is restored in finally
                    // even when an assertion inside fails.
                    Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                    try
                    {
                        Modal<frmDocumentPurgeManager>(() => Ui.Get<ToolStripButton>(pane, "tsPurgeManager").PerformClick(), f =>
                        {
                            Item<CheckBox>(f, 1).Checked = true;
                            Item<DateTimePicker>(f, 10).Value = new DateTime(2026, 3, 15); // the To date stays today
                            Press(f, 1);
                        });
                    }
                    finally { Thread.CurrentThread.CurrentCulture = culture; }
                    // Only D5 lies between the picked From date and the To date of today; D4 is
                    // older, and D6, dated tomorrow, falls after To.
                    Assert.Equal(new[] { "D4", "D6" }, Stored(data, "DocumentQueue.xml"));

                    data.Write("DocumentQueue.xml", "<DocumentQueue>" +
                        "<Document Guid='D7' Folder='F7' Operator='ADMIN' RequestDate='today' Status='99'/>" +
                        "<Document Guid='D8' Folder='F8' Operator='ADMIN' RequestDate='today' Status='0'/>" +
                        "<Document Guid='D9' Folder='F9' Operator='SMITH' RequestDate='today' Status='98'/></DocumentQueue>");
                    Modal<frmDocumentPurgeManager>(() => Ui.Get<ToolStripButton>(pane, "tsPurgeManager").PerformClick(), f =>
                    {
                        Item<CheckBox>(f, 2).Checked = Item<CheckBox>(f, 3).Checked = true;
                        Choose(Item<ComboBox>(f, 12), "ADMIN");
                        Choose(Item<ComboBox>(f, 13), "Failed");
                        Press(f, 1);
                        Item<CheckBox>(f, 2).Checked = false;
                        Choose(Item<ComboBox>(f, 13), "In Queue");
                        // ADMIN together with Failed matches nothing, because D9 belongs to SMITH;
                        // the next purge of In Queue alone takes D8, and D9 surviving shows that
                        // Failed was not sent again.
                        Press(f, 1); // sends this status only, not Failed as well
                        Assert.Equal(new[] { "D7", "D9" }, Stored(data, "DocumentQueue.xml"));
                    });
                });
            }
        }

        // ---- helpers ----

        static ReportQueueMain QueuePane(string op)
        {
            ReportQueueMain pane = new ReportQueueMain();
            Ui.Host(pane);
            pane.SetupInformation("TEST", op + ";0;NET01");
            return pane;
        }

        /// <summary>"Show scheduled reports" from the pane; act runs in the dialog, which is closed afterwards.</summary>
        static void OpenSchedules(ReportQueueMain pane, Action<frmScheduleQueue, ReportScheduleQueue, AxReportControl> act)
        {
            Modal<frmScheduleQueue>(() => Ui.Get<ToolStripButton>(pane, "tsScheduleStatus").PerformClick(),
                f => act(f, f.srsscheduleque, Grid(f.srsscheduleque)));
        }

        /// <summary>open shows a modal T; act runs in it, its failure is rethrown once the dialog is closed.</summary>
        static void Modal<T>(Action open, Action<T> act) where T : Form
        {
            // Both flags are captured by the window callback and examined only after open returns,
            // once the modal loop has ended.
            bool ran = false;
            Exception error = null;
            Ui.OnWindow<T>(f =>
            {
                bool closed = false;
                f.FormClosed += delegate { closed = true; };
                // The failure is caught rather than allowed to escape the callback, so that the
                // dialog still gets closed and open can return.
                try { act(f); ran = true; }
                catch (Exception ex) { error = ex; }
                finally { if (!closed) f.Close(); }
            });
            open();
            // Rethrowing through ExceptionDispatchInfo keeps the original stack trace of the
            // failed assertion.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            // If the callback never ran, no window of type T appeared and the test fails with the
            // form's name.
            Assert.True(ran, typeof(T).Name + " was not shown");
        }

        static AxReportControl Grid(Control control) { return Ui.Get<AxReportControl>(control, "ReportControlMain"); }

        static void Click(AxReportControl grid, int row, int item, MouseButtons button = MouseButtons.Left, bool doubleClick = false, Keys keys = Keys.None)
        {
            Rectangle r = grid.CellBounds(grid.Rows[row], grid.Columns.Find(item));
            // The point is five pixels in and vertically centred; doubleClick is how the tests
            // collapse a group or preview a schedule.
            grid.MouseAt(button, r.X + 5, r.Y + r.Height / 2, keys, doubleClick);
        }

        static string[] Texts(AxReportControl grid, int item)
        {
            // Convert.ToString turns a null cell value into an empty string.
            return grid.Rows.Select(r => Convert.ToString(r.Record[item].Value)).ToArray();
        }

        static string Status(Control owner) { return Ui.Get<XtremeCommandBars.StatusBar>(owner, "StatusBar").FindPane(0).Text; }

        static string[] Stored(SrsData data, string file)
        {
            return XDocument.Parse(data.Read(file)).Root.Elements().Select(e => (string)e.Attribute("Guid")).ToArray();
        }

        /// <summary>
        /// Searches nested controls for "item" plus the id; Single fails when the control is absent
        /// or repeated.
        /// </summary>
        static T Item<T>(Form form, int id) where T : Control { return (T)form.Controls.Find("item" + id, true).Single(); }

        /// <summary>
        /// IndexOf returns -1 for a value that is not listed, which clears the selection instead of
        /// failing.
        /// </summary>
        static void Choose(ComboBox combo, string value) { combo.SelectedIndex = combo.Items.IndexOf(value); }

        /// <summary>Clicks toolbar button id of the form's command bars.</summary>
        static void Press(Form form, int id)
        {
            // Only tool strips placed directly on the form are searched, and exactly one item must
            // be named "cmd" plus the id.
            form.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Name == "cmd" + id).PerformClick();
        }
    }
}
