/*
 * Drives ReportInboxMain and DocumentInboxMain against queue XML and files written into a
 * temporary SrsData folder, and checks the XML strings their query methods return. Each test
 * writes its data first, then builds and calls a pane inside Ui.Run. The document tests also act
 * on the frmDocumentPreview window those calls open.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LanteNo.Forms;
using Xunit;

namespace LanteNo.Tests
{
    /// <summary>Jobs 18-23: the string results of ReportInboxMain and DocumentInboxMain.</summary>
    public class InboxTests
    {
        /// <summary>
        /// Only R1 belongs to ADMIN with Status 99 and a CompletedDate. R2 is ADMIN's but has
        /// Status 0 and no CompletedDate, and R3 belongs to SMITH, so both must stay out of ADMIN's
        /// inbox.
        /// </summary>
        const string Reports = "<ReportQueue>" +
            "<Report Guid='R1' Name='Sales' Operator='ADMIN' RequestDate='2026-03-01T08:00:00' Status='99' CompletedDate='2026-03-01T08:05:00'/>" +
            "<Report Guid='R2' Name='Stock' Operator='ADMIN' RequestDate='today' Status='0'/>" +
            "<Report Guid='R3' Name='Other' Operator='SMITH' RequestDate='today' Status='99' CompletedDate='today'/></ReportQueue>";

        [Fact]
        public void QueryReportInbox_lists_the_operators_completed_reports_and_an_unknown_service_answers_an_error()
        {
            using (SrsData data = new SrsData())
            {
                data.Write("ReportQueue.xml", Reports);
                Ui.Run(() =>
                {
                    ReportInboxMain pane = new ReportInboxMain();
                    Ui.Host(pane);
                    // The parameters are semicolon-separated, with the operator first. The company
                    // field "0 " carries a trailing space, yet Sales is still expected, so that
                    // field must match after the space.
                    string xml = pane.QueryReportInbox("TEST", "ADMIN;0 ;NET01");
                    Assert.Contains("Sales", xml);
                    Assert.DoesNotContain("Stock", xml);
                    Assert.DoesNotContain("Other", xml);
                    // An unknown service name returns its error inside the ReportInbox wrapper,
                    // not as a bare string.
                    Assert.StartsWith("<ReportInbox><Error>ERROR", pane.QueryReportInbox("NOSUCH", "ADMIN;0;NET01"));
                });
            }
        }

        [Fact]
        public void QueryReportData_opens_the_completed_report_found_by_its_creation_date()
        {
            using (SrsData data = new SrsData())
            {
                data.Write("ReportQueue.xml", Reports);
                string opened = data.Served("Reports/R1.pdf");
                Ui.Run(() =>
                {
                    ReportInboxMain pane = new ReportInboxMain();
                    Ui.Host(pane);
                    // The DateCreated value from the inbox is the key QueryReportData looks
                    // reports up by, passed as "date;company;operator".
                    string created = System.Xml.Linq.XDocument.Parse(pane.QueryReportInbox("TEST", "ADMIN;0;NET01"))
                        .Descendants("DateCreated").Single().Value;
                    Assert.Equal("<ReportInbox><Success>PDF version of report opened</Success></ReportInbox>",
                        pane.QueryReportData("TEST", created + ";0;ADMIN"));
                    // The path from data.Served must exist once the report has been opened.
                    Assert.True(Ui.Until(() => File.Exists(opened)));
                    // A date with no matching report returns a bare ERROR string, not the
                    // ReportInbox wrapper.
                    Assert.StartsWith("ERROR", pane.QueryReportData("TEST", "2020-01-01T00:00:00;0;ADMIN"));
                });
            }
        }

        [Fact]
        public void TestSQLConnection_connects_with_a_real_login_and_passes_on_the_servers_refusal()
        {
            using (new SrsData())
            {
                Ui.Run(() =>
                {
                    ReportInboxMain pane = new ReportInboxMain();
                    // A reachable database server with the srstest login is needed. Its host comes
                    // from SRS_TEST_PGHOST, or localhost when that variable is unset.
                    string host = System.Environment.GetEnvironmentVariable("SRS_TEST_PGHOST") ?? "localhost";
                    Assert.StartsWith("<SRS><Success>", pane.TestSQLConnection("TEST", host + ";srstest;srstest;false"));
                    // A wrong password must come back as an SRS error that carries the server's
                    // own refusal text.
                    string refused = pane.TestSQLConnection("TEST", host + ";srstest;wrong;false");
                    Assert.StartsWith("<SRS><Error>", refused);
                    Assert.Contains("password authentication failed", refused);
                    // The fourth field is expected to be true or false. "maybe" must yield an
                    // error before any login is tried.
                    Assert.StartsWith("<SRS><Error>", pane.TestSQLConnection("TEST", host + ";srstest;srstest;maybe"));
                });
            }
        }

        [Fact]
        public void LoadAllCompanies_hands_back_the_services_companies()
        {
            using (SrsData data = new SrsData())
            {
                // A folder named 7 under the service folder makes company 7 appear in the list,
                // next to company 0.
                Directory.CreateDirectory(Path.Combine(data.Root, "TEST", "7"));
                Ui.Run(() =>
                {
                    string xml = new ReportInboxMain().LoadAllCompanies("TEST", "");
                    Assert.Contains("<Company>0</Company>", xml);
                    Assert.Contains("<Company>7</Company>", xml);
                });
            }
        }

        [Fact]
        public void QueryDocumentInbox_lists_the_operators_completed_documents()
        {
            using (SrsData data = new SrsData())
            {
                // D2 has Status 0, so only D1's folder INV1 may appear in the list.
                data.Write("DocumentQueue.xml", "<DocumentQueue>" +
                    "<Document Guid='D1' Type='Invoice' Folder='INV1' Operator='ADMIN' RequestDate='today' Status='99'/>" +
                    "<Document Guid='D2' Type='Order' Folder='ORD2' Operator='ADMIN' RequestDate='today' Status='0'/></DocumentQueue>");
                Ui.Run(() =>
                {
                    DocumentInboxMain pane = new DocumentInboxMain();
                    Ui.Host(pane);
                    string xml = pane.QueryDocumentInbox("TEST", "ADMIN;0 ;NET01");
                    Assert.Contains("INV1", xml);
                    Assert.DoesNotContain("ORD2", xml);
                    // A parameter string holding only the operator, with no company field, returns
                    // an error.
                    Assert.StartsWith("<ReportInbox><Error>", pane.QueryDocumentInbox("TEST", "ADMIN"));
                });
            }
        }

        [Fact]
        public void QuerydocumentData_previews_one_document_lists_several_and_refuses_print_and_email()
        {
            using (SrsData data = new SrsData())
            {
                // Folder ONE holds a single PDF and folder TWO holds two, so the two calls below
                // take different paths.
                data.Write("Documents/ONE/Invoice1.pdf", "%PDF-1.4");
                data.Write("Documents/TWO/Order1.pdf", "%PDF-1.4");
                data.Write("Documents/TWO/Order2.pdf", "%PDF-1.4");
                Ui.Run(() =>
                {
                    DocumentInboxMain pane = new DocumentInboxMain();
                    Ui.Host(pane);
                    string shown = null, listed = null;
                    // This handler is registered before the call that opens the preview. It
                    // records the previewed file, then clicks Print and Email, and each click is
                    // expected to add a permission message.
                    Ui.OnWindow<frmDocumentPreview>(f =>
                    {
                        shown = Ui.Get<SYSPROMA_WINUI.SRSDocumentPreview>(f, "srsDocumentPreview").DocumentFilePath;
                        Ui.Get<ToolStripSplitButton>(f, "tsbPrint").PerformButtonClick();
                        Ui.Get<ToolStripButton>(f, "tsbEmail").PerformClick();
                        Ui.Pump();
                        f.Close();
                    });
                    Assert.Equal("<ReportInbox><Success>PDF version of report opened</Success></ReportInbox>", pane.QuerydocumentData("TEST", "ONE;0"));
                    Assert.Equal("Invoice1.pdf", Path.GetFileName(shown));
                    Assert.Contains(Ui.Messages, m => m.Contains("permission to print"));
                    Assert.Contains(Ui.Messages, m => m.Contains("permission to send"));

                    // With two PDFs in the folder, a list view is filled instead of one preview.
                    // The item names carry no extension and are sorted, so their order does not
                    // matter.
                    Ui.OnWindow<frmDocumentPreview>(f =>
                    {
                        listed = string.Join(",", Ui.Get<ListView>(f, "lvPreview").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
                        f.Close();
                    });
                    pane.QuerydocumentData("TEST", "TWO;0");
                    Assert.Equal("Order1,Order2", listed);
                    // A folder that does not exist returns a bare ERROR string.
                    Assert.StartsWith("ERROR", pane.QuerydocumentData("TEST", "NONE;0"));
                });
            }
        }
    }
}
