// Replaces the reporting server client SYSPROSRSServer.SYSPROSRSServer_Class. Instead of calling
// the reporting service it reads and writes plain XML files under the folder named by the
// environment variable SRS_DATA, doing the queue work (filters, deletes, re-runs, priorities,
// purges, inboxes, preferences) itself. Only the members that the panes in src/ call are here.
// TestSQLConnection really connects, to PostgreSQL through Npgsql (SQL Server can't run here).
//
// Data layout (every file is optional; a missing queue file is an empty queue):
//   $SRS_DATA/<service>/                 one folder per service name (Parameter1)
//     <company>/                         one folder per company id (e.g. 0)
//       Operators.xml     <Operators>
//                           <Operator Code="ADMIN"><Activity Code="651">Y</Activity> ...</Operator>
//                         </Operators>   (activities 651, 652, 655, 668; a missing one is left out)
//       ReportQueue.xml   <ReportQueue>
//                           <Report Guid="R1" Name="Sales" Operator="ADMIN" RequestDate="today 08:30"
//                             Status="99" CompletedDate="today 08:31" Priority="5" ExportRequired="1"
//                             ExportExt="XLS" XmlDriver="0" Viewed="0" RequiresInput="N"
//                             StatusDescription="(optional, e.g. the failure text)"/>
//                         </ReportQueue>  defaults: Priority 5, the rest 0/empty; RequiresInput Y/N
//       Reports/<Guid>.pdf, Reports/<Guid>.<ExportExt>   completed report and its export
//       ScheduleQueue.xml <ScheduleQueue>
//                           <Schedule Guid="S1" ReportGuid="R9" ScheduleId="DAILY" ScheduleSubject="..."
//                             ReportName="..." Operator="ADMIN" Status="99" CompletedDate="today 06:00"
//                             ExportExt="CSV" StatusDescription="(optional)"/>
//                         </ScheduleQueue>
//       Schedules/<Guid>.pdf, Schedules/<Guid>.<ExportExt>   a scheduled run's PDF and export
//       DocumentQueue.xml <DocumentQueue>
//                           <Document Guid="D1" Type="Invoice" Folder="INV0001" Operator="ADMIN"
//                             RequestDate="today 07:00" Status="99" StatusDescription="(optional)"/>
//                         </DocumentQueue>
//       Documents/<Folder>/*.pdf          a document folder
//       Preferences/<Operator>.xml        <OperatorPreferences>stored string</OperatorPreferences>
// Dates are "yyyy-MM-ddTHH:mm:ss", or relative to the day they are read: "today", "today-3",
// "today-1 14:30". Dates this class writes are absolute. Statuses: 0 in queue, 1-7 running,
// 98 failed, 99 completed. Codes, guids and operators compare trimmed and case-insensitively.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using BELMEVELReportingService.Classes;
using BELMEVELReportingService.Classes.Database;
using BELMEVELReportingService.Classes.PurgeManager;
using BELMEVELReportingService.Classes.Scheduler;
using Npgsql;

namespace SYSPROSRSServer
{
    public class SYSPROSRSServer_Class
    {
        const string ReportFile = "ReportQueue.xml", ScheduleFile = "ScheduleQueue.xml",
            DocumentFile = "DocumentQueue.xml", OperatorFile = "Operators.xml";
        static readonly object Sync = new object();
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly Regex Relative = new Regex(@"^today\s*([+-]\s*\d+)?\s*(\d{1,2}:\d{2}(:\d{2})?)?$", RegexOptions.IgnoreCase);

        static readonly Dictionary<int, string> ReportStatuses = new Dictionary<int, string> {
            { 0, "In Queue" }, { 1, "Started" }, { 2, "Querying Database" }, { 3, "Processing" },
            { 4, "Exporting" }, { 5, "Printing" }, { 6, "Emailing" }, { 7, "Archiving" },
            { 98, "Failed" }, { 99, "Completed" } };
        static readonly Dictionary<int, string> DocumentStatuses = new Dictionary<int, string> {
            { 0, "In Queue" }, { 1, "Processing" }, { 2, "Printing" }, { 3, "Emailing" },
            { 4, "Archiving" }, { 98, "Failed" }, { 99, "Completed" } };

        string serviceDir;

        #region Service
        /// <summary>Selects the service's data folder; answers its companies, or an ERROR message.</summary>
        public string InitializeService(string ServiceName, string Parameter)
        {
            serviceDir = null;
            string root = Environment.GetEnvironmentVariable("SRS_DATA");
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
                return "ERROR: The reporting service's data folder (SRS_DATA) is not set or does not exist.";
            string name = (ServiceName ?? "").Trim();
            if (!SafeName(name) || !Directory.Exists(Path.Combine(root, name)))
                return "ERROR: Unknown reporting service '" + name + "'.";
            serviceDir = Path.Combine(root, name);
            return new XElement("Companies", new XAttribute("Service", name),
                Directory.GetDirectories(serviceDir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal)
                    .Select(n => new XElement("Company", n))).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>Opens a connection to a PostgreSQL server with the given credentials.</summary>
        public string TestSQLConnection(string Server, string Login, string Password, bool IntegratedSecurity, string CompanyId)
        {
            try
            {
                var b = new NpgsqlConnectionStringBuilder { Database = "postgres", Timeout = 10, Pooling = false };
                string host = (Server ?? "").Trim();
                int cut = host.Count(ch => ch == ':') > 1 ? host.LastIndexOf(',') : host.LastIndexOfAny(new[] { ',', ':' }), port;
                if (cut > 0 && int.TryParse(host.Substring(cut + 1), out port)) { b.Port = port; host = host.Substring(0, cut); }
                b.Host = host;
                if (IntegratedSecurity) b.IntegratedSecurity = true;
                else { b.Username = Login; b.Password = Password; }
                using (var connection = new NpgsqlConnection(b.ConnectionString))
                {
                    connection.Open();
                    return "<SRS><Success>" + SecurityElement.Escape("Connected to PostgreSQL " + connection.ServerVersion +
                        " on " + host + " as " + (IntegratedSecurity ? Environment.UserName : Login) + ".") + "</Success></SRS>";
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                if (!(ex is PostgresException) && ex.InnerException != null) message += ": " + ex.InnerException.Message;
                return "<SRS><Error>" + SecurityElement.Escape(message) + "</Error></SRS>";
            }
        }
        #endregion

        #region Report queue
        public SRSReportQueueQueryObject QueryReportQueue(string OperatorCode, string CompanyId, Dictionary<string, string> Search)
        {
            var answer = new SRSReportQueueQueryObject();
            try
            {
                lock (Sync)
                {
                    string dir = Company(CompanyId), v = null;
                    Search = Search ?? new Dictionary<string, string>();
                    DateTime since = Since(Search.TryGetValue("RequestedDate", out v) ? ToInt(v, 5) : 5);
                    int statusFilter = Search.TryGetValue("Status", out v) ? ToInt(v, 4) : 4;
                    bool all = Search.TryGetValue("Allowed_To_View_All_Reports", out v) && Same(v, "true");
                    answer.ReportQueueQueryList = Load(dir, ReportFile, "ReportQueue").Root.Elements("Report").Select(ToReport)
                        .Where(r => (all || Same(r.OperatorCode, OperatorCode)) && r.RequestDate >= since && StatusIn(statusFilter, r.Status))
                        .OrderByDescending(r => r.RequestDate).ToList();
                }
            }
            catch (Exception ex) { answer.ErrorMessage = ex.Message; }
            return answer;
        }

        public string DeleteItemsFromQueue(string OperatorCode, string CompanyId, List<string> ReportGuids)
        {
            return Run(() =>
            {
                string dir = Company(CompanyId);
                XDocument doc = Load(dir, ReportFile, "ReportQueue");
                var gone = doc.Root.Elements("Report").Where(e => ReportGuids.Any(g => Same(g, S(e, "Guid")))).ToList();
                if (gone.Count == 0) throw new InvalidOperationException("None of the reports is in the queue.");
                foreach (XElement e in gone) { DeleteFiles(Path.Combine(dir, "Reports"), S(e, "Guid")); e.Remove(); }
                Save(doc, dir, ReportFile);
                return gone.Count + " report(s) deleted from the queue.";
            });
        }

        /// <summary>Queues the reports again with the given status, requested now.</summary>
        public string ResetReportStatus(string OperatorCode, string CompanyId, List<string> ReportGuids, int NewStatus)
        {
            return Run(() =>
            {
                string dir = Company(CompanyId);
                XDocument doc = Load(dir, ReportFile, "ReportQueue");
                int reset = 0, needInput = 0, missing = 0;
                foreach (string guid in ReportGuids)
                {
                    XElement e = Find(doc, "Report", guid);
                    if (e == null) missing++;
                    else if (Flag(e, "RequiresInput")) needInput++;
                    else
                    {
                        e.SetAttributeValue("Status", NewStatus);
                        e.SetAttributeValue("RequestDate", Fmt(DateTime.Now));
                        e.SetAttributeValue("Viewed", 0);
                        e.SetAttributeValue("CompletedDate", null);
                        e.SetAttributeValue("StatusDescription", null);
                        reset++;
                    }
                }
                if (reset > 0) Save(doc, dir, ReportFile);
                if (needInput > 0) return "ERROR: Report requires input selections.";
                if (missing > 0) return "ERROR: " + missing + " report(s) are no longer in the queue.";
                return reset + " report(s) queued again.";
            });
        }

        public string UpdateReportPriority(string OperatorCode, string CompanyId, string ReportGuid, int Priority)
        {
            return Run(() =>
            {
                string dir = Company(CompanyId);
                XDocument doc = Load(dir, ReportFile, "ReportQueue");
                XElement e = Find(doc, "Report", ReportGuid);
                if (e == null) throw new InvalidOperationException("The report is no longer in the queue.");
                if (I(e, "Status") != 0) throw new InvalidOperationException("Only a report that is still in the queue can change its priority.");
                if (Priority < 1 || Priority > 9) throw new InvalidOperationException("The priority must be from 1 to 9.");
                e.SetAttributeValue("Priority", Priority);
                Save(doc, dir, ReportFile);
                return "Priority of report " + S(e, "Guid") + " set to " + Priority + ".";
            });
        }

        /// <summary>Key is the report's guid or its creation (request) date as the inbox gives it.
        /// Answers the completed report's full path and marks the report viewed.</summary>
        public string QueryCompletedReport(string Key, string CompanyId, string Name)
        {
            return Run(() =>
            {
                string dir = Company(CompanyId), key = (Key ?? "").Trim();
                XDocument doc = Load(dir, ReportFile, "ReportQueue");
                XElement e = Find(doc, "Report", key) ?? doc.Root.Elements("Report")
                    .Where(x => Fmt(D(x, "RequestDate")) == key).OrderBy(x => Same(S(x, "Operator"), Name) ? 0 : 1).FirstOrDefault();
                return ReportFileOf(doc, dir, e, "pdf", key);
            });
        }

        public string QueryExportedReport(string ReportGuid, string CompanyId, string Name, string Extension)
        {
            return Run(() =>
            {
                string dir = Company(CompanyId);
                XDocument doc = Load(dir, ReportFile, "ReportQueue");
                XElement e = Find(doc, "Report", ReportGuid);
                if (e != null && I(e, "ExportRequired") != 1) throw new InvalidOperationException("Report '" + S(e, "Name") + "' was not exported.");
                return ReportFileOf(doc, dir, e, string.IsNullOrEmpty(Extension) ? S(e, "ExportExt") : Extension, ReportGuid);
            });
        }

        string ReportFileOf(XDocument doc, string dir, XElement e, string extension, string key)
        {
            if (e == null) throw new InvalidOperationException("No report in the queue matches '" + key + "'.");
            if (I(e, "Status") != 99) throw new InvalidOperationException("Report '" + S(e, "Name") + "' has not completed.");
            string file = FindFile(Path.Combine(dir, "Reports"), S(e, "Guid"), extension);
            if (file == null) throw new FileNotFoundException("The " + extension + " file of report '" + S(e, "Name") + "' is missing.");
            e.SetAttributeValue("Viewed", 1);
            Save(doc, dir, ReportFile);
            return file;
        }

        public string QueryReportInbox(string OperatorCode, string OperatorNetCode, string CompanyId)
        {
            return Xml("ReportInbox", dir => Load(dir, ReportFile, "ReportQueue").Root.Elements("Report").Select(ToReport)
                .Where(r => r.Status == 99 && Same(r.OperatorCode, OperatorCode)).OrderByDescending(r => r.CompletedDate)
                .Select(r => Row(r, new XElement("DateCreated", Fmt(r.RequestDate)))), CompanyId);
        }
        #endregion

        #region Operators
        public string QueryOperatorActivity(string OperatorCode, string OperatorNetCode, string CompanyId)
        {
            try
            {
                lock (Sync)
                {
                    XElement op = FindOperator(Company(CompanyId), OperatorCode);
                    return new XElement("Query", new XElement("Activities", op.Elements("Activity").Select(a =>
                        new XElement("Activity", new XAttribute("ActivityCode", S(a, "Code")), a.Value.Trim())))).ToString(SaveOptions.DisableFormatting);
                }
            }
            catch (Exception ex) { return new XElement("Query", new XElement("Error", ex.Message)).ToString(SaveOptions.DisableFormatting); }
        }

        public string QueryOperatorPreference(string OperatorCode, string OperatorNetCode, string CompanyId)
        {
            return Run(() =>
            {
                string file = PreferenceFile(CompanyId, OperatorCode);
                return File.Exists(file) ? File.ReadAllText(file).Trim() : "<OperatorPreferences/>";
            });
        }

        public string UpdateOperatorPreference(string OperatorCode, string OperatorNetCode, string CompanyId, string Preference)
        {
            return Run(() =>
            {
                string file = PreferenceFile(CompanyId, OperatorCode), text = "<OperatorPreferences>" + Preference + "</OperatorPreferences>";
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, text);
                return text;
            });
        }

        string PreferenceFile(string companyId, string operatorCode)
        {
            string dir = Company(companyId), code = (operatorCode ?? "").Trim();
            if (!SafeName(code)) throw new ArgumentException("Invalid operator code '" + code + "'.");
            FindOperator(dir, code);
            return Path.Combine(dir, "Preferences", code + ".xml");
        }

        static XElement FindOperator(string dir, string code)
        {
            XElement op = Find(Load(dir, OperatorFile, "Operators"), "Operator", code, "Code");
            if (op == null) throw new InvalidOperationException("Operator '" + (code ?? "").Trim() + "' is not defined for this company.");
            return op;
        }
        #endregion

        #region Schedule queue
        public List<SRSScheduleQueueQuery> QueryReportScheduleQueue(string OperatorCode, string CompanyId)
        {
            lock (Sync)
                return Load(Company(CompanyId), ScheduleFile, "ScheduleQueue").Root.Elements("Schedule")
                    .Where(e => Same(S(e, "Operator"), OperatorCode)).Select(e => new SRSScheduleQueueQuery
                    {
                        Guid = S(e, "Guid"), ReportGuid = S(e, "ReportGuid"), ScheduleId = S(e, "ScheduleId"),
                        ScheduleSubject = S(e, "ScheduleSubject"), ReportName = S(e, "ReportName"),
                        CompletedDate = D(e, "CompletedDate"), Status = I(e, "Status"),
                        StatusDescription = Describe(e, ReportStatuses), ExportExt = S(e, "ExportExt")
                    }).ToList();
        }

        /// <summary>Deletes the operator's schedule entries whose ReportGuid (or own Guid) is listed.</summary>
        public string DeleteSchdeduleStatus(string OperatorCode, string CompanyId, List<string> ReportGuids)
        {
            return Run(() =>
            {
                string dir = Company(CompanyId);
                XDocument doc = Load(dir, ScheduleFile, "ScheduleQueue");
                var gone = doc.Root.Elements("Schedule").Where(e => Same(S(e, "Operator"), OperatorCode) &&
                    ReportGuids.Any(g => Same(g, S(e, "ReportGuid")) || Same(g, S(e, "Guid")))).ToList();
                if (gone.Count == 0 && ReportGuids.Count > 0) throw new InvalidOperationException("None of the schedule entries was found.");
                foreach (XElement e in gone) { DeleteFiles(Path.Combine(dir, "Schedules"), S(e, "Guid")); e.Remove(); }
                Save(doc, dir, ScheduleFile);
                return gone.Count + " schedule status item(s) deleted.";
            });
        }

        /// <summary>The scheduled run's PDF (Extension null or PDF) or its export.</summary>
        public string QueryScheduledReport(string Guid, string CompanyId, string ReportName, string Extension)
        {
            return Run(() =>
            {
                string dir = Company(CompanyId);
                XDocument doc = Load(dir, ScheduleFile, "ScheduleQueue");
                XElement e = Find(doc, "Schedule", Guid) ?? Find(doc, "Schedule", Guid, "ReportGuid");
                if (e == null) throw new InvalidOperationException("No scheduled run matches '" + Guid + "'.");
                if (I(e, "Status") != 99) throw new InvalidOperationException("The scheduled run of '" + S(e, "ReportName") + "' has not completed.");
                string ext = string.IsNullOrEmpty(Extension) ? "pdf" : Extension;
                string file = FindFile(Path.Combine(dir, "Schedules"), S(e, "Guid"), ext);
                if (file == null) throw new FileNotFoundException("The " + ext + " file of the scheduled run of '" + S(e, "ReportName") + "' is missing.");
                return file;
            });
        }
        #endregion

        #region Purge manager
        public SRSPurgeManager GetPurgeManagerData(string OperatorCode, string OperatorNetCode, string CompanyId)
        {
            return PurgeData(CompanyId, ReportFile, "ReportQueue", "Report", ReportStatuses);
        }

        public SRSPurgeManager PurgeReportQueue(string OperatorCode, string OperatorNetCode, string CompanyId, SRSPurgeManager Purge)
        {
            return Purged(CompanyId, ReportFile, "ReportQueue", "Report", Purge, (dir, e, rest) => DeleteFiles(Path.Combine(dir, "Reports"), S(e, "Guid")));
        }

        public SRSPurgeManager GetDocumentPurgeManagerData(string OperatorCode, string OperatorNetCode, string CompanyId)
        {
            return PurgeData(CompanyId, DocumentFile, "DocumentQueue", "Document", DocumentStatuses);
        }

        /// <summary>Purges documents; a document folder goes when no remaining document uses it.</summary>
        public SRSPurgeManager PurgeDocumentQueue(string OperatorCode, string OperatorNetCode, string CompanyId, SRSPurgeManager Purge)
        {
            return Purged(CompanyId, DocumentFile, "DocumentQueue", "Document", Purge, (dir, e, rest) =>
            {
                string folder = S(e, "Folder"), path = Path.Combine(dir, "Documents", folder);
                if (SafeName(folder) && Directory.Exists(path) && !rest.Any(x => Same(S(x, "Folder"), folder))) Directory.Delete(path, true);
            });
        }

        SRSPurgeManager PurgeData(string companyId, string file, string root, string element, Dictionary<int, string> statuses)
        {
            var p = new SRSPurgeManager { FromDate = DateTime.Today, ToDate = DateTime.Today, ReportStatus = new Dictionary<int, string>(statuses) };
            try
            {
                lock (Sync)
                {
                    string dir = Company(companyId);
                    p.Operators = Load(dir, OperatorFile, "Operators").Root.Elements("Operator").Select(e => S(e, "Code")).ToList();
                    var dates = Load(dir, file, root).Root.Elements(element).Select(e => D(e, "RequestDate").Date).ToList();
                    if (dates.Count > 0 && dates.Min() < p.FromDate) p.FromDate = dates.Min();
                }
            }
            catch (Exception ex) { p.ErrorMessage = ex.Message; }
            return p;
        }

        SRSPurgeManager Purged(string companyId, string file, string root, string element, SRSPurgeManager p, Action<string, XElement, List<XElement>> removeFiles)
        {
            p.RowsDeleted = 0;
            p.ErrorMessage = string.Empty;
            try
            {
                lock (Sync)
                {
                    string dir = Company(companyId);
                    if (!(p.PurgBydate || p.PurgByOperator || p.PurgByStatus)) return p; // no filter ticked: nothing goes
                    XDocument doc = Load(dir, file, root);
                    var gone = doc.Root.Elements(element).Where(e =>
                        (!p.PurgBydate || (D(e, "RequestDate") >= p.FromDate.Date && D(e, "RequestDate") < p.ToDate.Date.AddDays(1))) &&
                        (!p.PurgByOperator || p.Operators.Any(o => Same(o, S(e, "Operator")))) &&
                        (!p.PurgByStatus || p.StatusCodesToDelete.Contains(I(e, "Status")))).ToList();
                    foreach (XElement e in gone) e.Remove();
                    Save(doc, dir, file);
                    var rest = doc.Root.Elements(element).ToList();
                    foreach (XElement e in gone) removeFiles(dir, e, rest);
                    p.RowsDeleted = gone.Count;
                }
            }
            catch (Exception ex) { p.ErrorMessage = ex.Message; }
            return p;
        }
        #endregion

        #region Document queue
        /// <summary>The company's whole document queue (all operators), newest first.</summary>
        public SRSDocumentQueueQueryObject QueryDocumentQueue(string OperatorCode, string CompanyId)
        {
            var answer = new SRSDocumentQueueQueryObject();
            try
            {
                lock (Sync)
                    answer.DocumentQueueQueryList = Load(Company(CompanyId), DocumentFile, "DocumentQueue").Root.Elements("Document")
                        .Select(ToDocument).OrderByDescending(d => d.RequestDate).ToList();
            }
            catch (Exception ex) { answer.ErrorMessage = ex.Message; }
            return answer;
        }

        public string QueryDocumentInbox(string OperatorCode, string OperatorNetCode, string CompanyId)
        {
            return Xml("DocumentInbox", dir => Load(dir, DocumentFile, "DocumentQueue").Root.Elements("Document").Select(ToDocument)
                .Where(d => d.Status == 99 && Same(d.OperatorCode, OperatorCode)).OrderByDescending(d => d.RequestDate)
                .Select(d => Row(d)), CompanyId);
        }

        /// <summary>The full path of the document folder, or an ERROR message when there is none.</summary>
        public string QueryCompletedDocument(string DocumentFolder, string CompanyId)
        {
            return Run(() =>
            {
                string dir = Company(CompanyId), folder = (DocumentFolder ?? "").Trim();
                string path = Path.Combine(dir, "Documents", folder);
                if (!SafeName(folder) || !Directory.Exists(path)) throw new DirectoryNotFoundException("Document folder '" + folder + "' was not found.");
                return Path.GetFullPath(path);
            });
        }
        #endregion

        #region Helpers
        string Company(string companyId)
        {
            if (serviceDir == null)
            {
                string root = Environment.GetEnvironmentVariable("SRS_DATA");
                throw new InvalidOperationException("The reporting service has not been initialized" + (string.IsNullOrEmpty(root) ? " (SRS_DATA is not set)." : "."));
            }
            string id = (companyId ?? "").Trim(), dir = Path.Combine(serviceDir, id);
            if (!SafeName(id) || !Directory.Exists(dir)) throw new InvalidOperationException("Unknown company '" + id + "'.");
            return dir;
        }

        static string Run(Func<string> work)
        {
            try { lock (Sync) return work(); }
            catch (Exception ex) { return "ERROR: " + ex.Message; }
        }

        string Xml(string root, Func<string, IEnumerable<XElement>> rows, string companyId)
        {
            try { lock (Sync) return new XElement(root, rows(Company(companyId))).ToString(SaveOptions.DisableFormatting); }
            catch (Exception ex) { return new XElement(root, new XElement("Error", ex.Message)).ToString(SaveOptions.DisableFormatting); }
        }

        /// <summary>One SRSReportQueueQuery element holding every field of the item.</summary>
        static XElement Row(object item, params XElement[] extra)
        {
            var x = new XElement("SRSReportQueueQuery", item.GetType().GetFields().Select(f =>
            {
                object v = f.GetValue(item);
                return new XElement(f.Name, v is DateTime ? Fmt((DateTime)v) : Convert.ToString(v, Inv));
            }));
            x.Add(extra);
            return x;
        }

        static SRSReportQueueQuery ToReport(XElement e)
        {
            return new SRSReportQueueQuery
            {
                ReportGuid = S(e, "Guid"), ReportName = S(e, "Name"), OperatorCode = S(e, "Operator"),
                RequestDate = D(e, "RequestDate"), CompletedDate = D(e, "CompletedDate"), Status = I(e, "Status"),
                StatusDescription = Describe(e, ReportStatuses), Priority = I(e, "Priority", 5),
                ExportRequired = I(e, "ExportRequired"), ExportExt = S(e, "ExportExt"), XmlDriver = I(e, "XmlDriver"), Viewed = I(e, "Viewed")
            };
        }

        static SRSDocumentQueueQuery ToDocument(XElement e)
        {
            return new SRSDocumentQueueQuery
            {
                DocumentGuid = S(e, "Guid"), DocumentType = S(e, "Type"), DocumentFolder = S(e, "Folder"),
                OperatorCode = S(e, "Operator"), RequestDate = D(e, "RequestDate"), Status = I(e, "Status"),
                StatusDescription = Describe(e, DocumentStatuses)
            };
        }

        static string Describe(XElement e, Dictionary<int, string> captions)
        {
            string text = S(e, "StatusDescription"), caption;
            if (text.Length > 0) return text;
            return captions.TryGetValue(I(e, "Status"), out caption) ? caption : "";
        }

        /// <summary>RequestedDate index: 0 today, 1 yesterday, 2 last week, 3 last month, 4 last year, else all.</summary>
        static DateTime Since(int index)
        {
            DateTime today = DateTime.Today;
            switch (index)
            {
                case 0: return today;
                case 1: return today.AddDays(-1);
                case 2: return today.AddDays(-7);
                case 3: return today.AddMonths(-1);
                case 4: return today.AddYears(-1);
                default: return DateTime.MinValue;
            }
        }

        /// <summary>Status index: 0 in queue, 1 processing (1-7, 90), 2 error (98), 3 completed (99), else all.</summary>
        static bool StatusIn(int index, int status)
        {
            switch (index)
            {
                case 0: return status == 0;
                case 1: return (status >= 1 && status <= 7) || status == 90;
                case 2: return status == 98;
                case 3: return status == 99;
                default: return true;
            }
        }

        static XDocument Load(string dir, string file, string root)
        {
            string path = Path.Combine(dir, file);
            return File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement(root));
        }

        static void Save(XDocument doc, string dir, string file)
        {
            using (XmlWriter w = XmlWriter.Create(Path.Combine(dir, file), new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
                doc.Save(w);
        }

        static XElement Find(XDocument doc, string element, string key, string attribute = "Guid")
        {
            return doc.Root.Elements(element).FirstOrDefault(e => Same(S(e, attribute), key));
        }

        static string FindFile(string dir, string name, string extension)
        {
            if (!Directory.Exists(dir) || string.IsNullOrEmpty(name)) return null;
            string file = Directory.GetFiles(dir).FirstOrDefault(f => Same(Path.GetFileNameWithoutExtension(f), name) &&
                Same(Path.GetExtension(f).TrimStart('.'), (extension ?? "").TrimStart('.')));
            return file == null ? null : Path.GetFullPath(file);
        }

        static void DeleteFiles(string dir, string name)
        {
            if (!Directory.Exists(dir) || string.IsNullOrEmpty(name)) return;
            foreach (string f in Directory.GetFiles(dir).Where(f => Same(Path.GetFileNameWithoutExtension(f), name))) File.Delete(f);
        }

        static bool SafeName(string name)
        {
            return !string.IsNullOrEmpty(name) && name != "." && name != ".." &&
                name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && name.IndexOfAny(new[] { '/', '\\' }) < 0;
        }

        static string S(XElement e, string name) { return ((string)e.Attribute(name) ?? "").Trim(); }
        static int I(XElement e, string name, int fallback = 0) { return ToInt(S(e, name), fallback); }
        static DateTime D(XElement e, string name) { return ParseDate(S(e, name)); }
        static bool Flag(XElement e, string name) { return new[] { "Y", "YES", "1", "TRUE" }.Contains(S(e, name).ToUpperInvariant()); }
        static bool Same(string a, string b) { return string.Equals((a ?? "").Trim(), (b ?? "").Trim(), StringComparison.OrdinalIgnoreCase); }
        static string Fmt(DateTime d) { return d.ToString("yyyy-MM-ddTHH:mm:ss", Inv); }

        static int ToInt(string text, int fallback)
        {
            int v;
            return int.TryParse((text ?? "").Trim(), NumberStyles.Integer, Inv, out v) ? v : fallback;
        }

        /// <summary>"yyyy-MM-ddTHH:mm:ss", or "today[+-N][ HH:mm[:ss]]"; empty is DateTime.MinValue.</summary>
        static DateTime ParseDate(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return DateTime.MinValue;
            Match m = Relative.Match(text.Trim());
            if (!m.Success) return DateTime.Parse(text, Inv, DateTimeStyles.AllowWhiteSpaces);
            DateTime d = DateTime.Today;
            if (m.Groups[1].Success) d = d.AddDays(int.Parse(m.Groups[1].Value.Replace(" ", ""), Inv));
            if (m.Groups[2].Success) d += TimeSpan.Parse(m.Groups[2].Value, Inv);
            return d;
        }
        #endregion
    }
}
