// Replaces the data classes of the reporting server client (BELMEVELReportingService.Classes):
// plain classes holding only the members that the panes in src/ read or set, filled by
// SYSPROSRSServer_Class from the XML files it keeps (see the layout at the top of that file).
using System;
using System.Collections.Generic;

namespace BELMEVELReportingService.Classes
{
    /// <summary>Answer of QueryReportQueue: the reports that passed the filters, or an error.</summary>
    public class SRSReportQueueQueryObject
    {
        public string ErrorMessage = string.Empty;
        public List<Database.SRSReportQueueQuery> ReportQueueQueryList = new List<Database.SRSReportQueueQuery>();
    }

    /// <summary>Answer of QueryDocumentQueue: the company's document queue, or an error.</summary>
    public class SRSDocumentQueueQueryObject
    {
        public string ErrorMessage = string.Empty;
        public List<Database.SRSDocumentQueueQuery> DocumentQueueQueryList = new List<Database.SRSDocumentQueueQuery>();
    }
}

namespace BELMEVELReportingService.Classes.Database
{
    /// <summary>One report of the report queue.</summary>
    public class SRSReportQueueQuery
    {
        public string ReportGuid = string.Empty;
        public string ReportName = string.Empty;
        public string OperatorCode = string.Empty;
        public DateTime RequestDate;
        public DateTime CompletedDate;
        public int Status;
        public string StatusDescription = string.Empty;
        public int Priority;
        /// <summary>1 when the report was exported (ExportExt names the export's extension).</summary>
        public int ExportRequired;
        public string ExportExt = string.Empty;
        /// <summary>1 when the report ran through the XML driver, 0 when SQL optimized.</summary>
        public int XmlDriver;
        /// <summary>1 once the completed report has been opened.</summary>
        public int Viewed;
    }

    /// <summary>One document of the document queue.</summary>
    public class SRSDocumentQueueQuery
    {
        public string DocumentGuid = string.Empty;
        public string DocumentType = string.Empty;
        public string DocumentFolder = string.Empty;
        public string OperatorCode = string.Empty;
        public DateTime RequestDate;
        public int Status;
        public string StatusDescription = string.Empty;
    }
}

namespace BELMEVELReportingService.Classes.Scheduler
{
    /// <summary>One run of a scheduled report.</summary>
    public class SRSScheduleQueueQuery
    {
        public enum Statuses
        {
            InQueue = 0, Started = 1, QueryingDatabase = 2, Processing = 3, Exporting = 4,
            Printing = 5, EMail = 6, Archiving = 7, Failed = 98, Completed = 99
        }

        /// <summary>The run's own id (names its files).</summary>
        public string Guid = string.Empty;
        /// <summary>The scheduled report's id (what DeleteSchdeduleStatus is given).</summary>
        public string ReportGuid = string.Empty;
        public string ScheduleId = string.Empty;
        public string ScheduleSubject = string.Empty;
        public string ReportName = string.Empty;
        public DateTime CompletedDate;
        public int Status;
        public string StatusDescription = string.Empty;
        public string ExportExt = string.Empty;
    }
}

namespace BELMEVELReportingService.Classes.PurgeManager
{
    /// <summary>
    /// Purge request and answer: GetPurgeManagerData fills Operators, ReportStatus (status code to
    /// caption) and the default dates; the caller ticks the filters and fills Operators and
    /// StatusCodesToDelete; the purge answers with RowsDeleted.
    /// </summary>
    public class SRSPurgeManager
    {
        public List<string> Operators = new List<string>();
        public Dictionary<int, string> ReportStatus = new Dictionary<int, string>();
        public List<int> StatusCodesToDelete = new List<int>();
        public bool PurgBydate;
        public bool PurgByOperator;
        public bool PurgByStatus;
        public DateTime FromDate;
        public DateTime ToDate;
        public int RowsDeleted;
        public string ErrorMessage = string.Empty;
    }
}
