// Stand-in for the data objects of Codejock's ActiveX report control (XtremeReportControl):
// columns, records, items, rows and their collections, as plain .NET objects. The grid that
// shows them is AxXtremeReportControl.AxReportControl (AxReportControl.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AxXtremeReportControl;

namespace XtremeReportControl
{
    public enum XTPColumnAlignment { xtpAlignmentLeft = 0, xtpAlignmentCenter = 1, xtpAlignmentRight = 2 }

    /// <summary>What AxReportFieldChooser.GetOcx() returns; handed to AxReportControl.FieldChooser.</summary>
    public interface FieldChooser { }

    /// <summary>A list the callers read by index and count; enumerates a snapshot.</summary>
    public class ReportList<T> : IEnumerable<T>
    {
        internal List<T> List = new List<T>();
        public int Count { get { return List.Count; } }
        public T this[int index] { get { return List[index]; } }
        public IEnumerator<T> GetEnumerator() { return List.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ReportColumn
    {
        readonly AxReportControl owner;
        bool visible = true;
        int width;
        XTPColumnAlignment alignment;
        internal int Order;

        /// <summary>
        /// The resizable argument is ignored and not stored here, unlike the real report control,
        /// where it sets whether a person may resize the column.
        /// </summary>
        internal ReportColumn(AxReportControl owner, int itemIndex, string caption, int width, bool resizable)
        {
            this.owner = owner; ItemIndex = itemIndex; Caption = caption; this.width = width;
        }

        public int ItemIndex { get; private set; }
        /// <summary>Position in the grid's Columns collection.</summary>
        public int Index { get { return owner.Columns.List.IndexOf(this); } }
        public string Caption { get; set; }
        public bool Editable { get; set; } = true;
        public bool AllowRemove { get; set; } = true;
        public bool ShowInFieldChooser { get; set; } = true;
        public bool Sortable { get; set; } = true;
        public bool SortAscending { get; set; } = true;
        public ReportColumnEditOptions EditOptions { get; } = new ReportColumnEditOptions();
        public bool Visible { get { return visible; } set { visible = value; owner.ColumnsChanged(); } }
        public int Width { get { return width; } set { width = Math.Max(10, value); owner.ColumnsChanged(); } }
        public XTPColumnAlignment Alignment { get { return alignment; } set { alignment = value; owner.Invalidate(); } }
        public override string ToString() { return Caption; }
    }

    public class ReportColumns : ReportList<ReportColumn>
    {
        readonly AxReportControl owner;
        internal ReportColumns(AxReportControl owner) { this.owner = owner; }

        public ReportColumn Add(int itemIndex, string caption, int width, bool resizable)
        {
            var c = new ReportColumn(owner, itemIndex, caption, width, resizable) { Order = List.Count };
            List.Add(c);
            owner.ColumnsChanged();
            return c;
        }

        /// <summary>The column showing item <paramref name="itemIndex"/> of each record, or null.</summary>
        public ReportColumn Find(int itemIndex) { return List.FirstOrDefault(c => c.ItemIndex == itemIndex); }
    }

    /// <summary>SortOrder and GroupsOrder: an ordered list of columns.</summary>
    public class ReportColumnOrder : ReportList<ReportColumn>
    {
        public void Add(ReportColumn column) { if (column != null && !List.Contains(column)) List.Add(column); }
        public void DeleteAll() { List.Clear(); }
    }

    public class ReportColumnEditOptions
    {
        public ReportRecordItemConstraints Constraints { get; } = new ReportRecordItemConstraints();
        public bool ConstraintEdit { get; set; }
        /// <summary>
        /// AddComboButton has an empty body here, so the inside argument has no effect, unlike the
        /// real report control, where it adds a drop-down button to the column's in-place editor.
        /// </summary>
        public void AddComboButton(bool inside) { }
    }

    public class ReportRecordItemConstraint
    {
        public string Caption { get; set; }
        public object Value { get; set; }
    }

    public class ReportRecordItemConstraints : ReportList<ReportRecordItemConstraint>
    {
        public ReportRecordItemConstraint Add(string caption, object value)
        {
            var c = new ReportRecordItemConstraint { Caption = caption, Value = value };
            List.Add(c);
            return c;
        }
    }

    public class ReportRecords : ReportList<ReportRecord>
    {
        readonly AxReportControl owner;
        internal ReportRecords(AxReportControl owner) { this.owner = owner; }

        public ReportRecord Add() { var r = new ReportRecord(this); List.Add(r); return r; }
        /// <summary>Removes every record and the rows that show them.</summary>
        public void DeleteAll() { List.Clear(); owner.ClearRows(); }
        /// <summary>Removes a record; the rows stay until the next Populate().</summary>
        public void RemoveAt(int index) { List.RemoveAt(index); }
    }

    public class ReportRecord
    {
        readonly ReportRecords records;
        internal readonly List<ReportRecordItem> Items = new List<ReportRecordItem>();
        internal ReportRecord(ReportRecords records) { this.records = records; }

        public object Tag { get; set; }
        /// <summary>Current position in Records (-1 once removed).</summary>
        public int Index { get { return records.List.IndexOf(this); } }
        public ReportRecordItem this[int index] { get { return Items[index]; } }

        public ReportRecordItem AddItem(object value)
        {
            var item = new ReportRecordItem(this, Items.Count) { Value = value };
            Items.Add(item);
            return item;
        }

        internal ReportRecordItem ItemAt(int index) { return index >= 0 && index < Items.Count ? Items[index] : null; }
    }

    public class ReportRecordItem
    {
        internal ReportRecordItem(ReportRecord record, int index) { Record = record; Index = index; }

        public object Value { get; set; }
        public string Caption { get; set; }
        public string Tooltip { get; set; }
        public object Tag { get; set; }
        public bool Bold { get; set; }
        public bool Editable { get; set; } = true;
        public string GroupCaption { get; set; }
        /// <summary>Position of the item in its record.</summary>
        public int Index { get; private set; }
        public ReportRecord Record { get; private set; }
        public ReportHyperlinks Hyperlinks { get; } = new ReportHyperlinks();
    }

    public class ReportHyperlink
    {
        public int TextStart { get; set; }
        public int TextLength { get; set; }
    }

    public class ReportHyperlinks : ReportList<ReportHyperlink>
    {
        public ReportHyperlink AddHyperlink(int textStart, int textLength)
        {
            var h = new ReportHyperlink { TextStart = textStart, TextLength = textLength };
            List.Add(h);
            return h;
        }
    }

    /// <summary>A line of the grid: a record, or a group row (GroupRow true, Record null).</summary>
    public class ReportRow
    {
        readonly AxReportControl owner;
        internal bool IsSelected, Expanded = true;
        internal readonly string Caption, Key;
        internal readonly int Level;
        internal List<ReportRow> Children = new List<ReportRow>();

        internal ReportRow(AxReportControl owner, ReportRecord record, string caption, string key, int level)
        {
            this.owner = owner; Record = record; Caption = caption; Key = key; Level = level;
        }

        public ReportRecord Record { get; private set; }
        public bool GroupRow { get { return Record == null; } }
        /// <summary>Position in Rows (the lines now shown), -1 when inside a collapsed group.</summary>
        public int Index { get { return owner.Rows.List.IndexOf(this); } }
        public bool Selected { get { return IsSelected; } set { owner.SetSelected(this, value); } }
    }

    public class ReportRows : ReportList<ReportRow> { }

    public class ReportSelectedRows : IEnumerable<ReportRow>
    {
        readonly AxReportControl owner;
        internal ReportSelectedRows(AxReportControl owner) { this.owner = owner; }
        List<ReportRow> Snapshot() { return owner.AllRows.Where(r => r.IsSelected).ToList(); }
        public int Count { get { return Snapshot().Count; } }
        public ReportRow this[int index] { get { return Snapshot()[index]; } }
        public IEnumerator<ReportRow> GetEnumerator() { return Snapshot().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ReportPaintManager
    {
        public bool UseUpperCaseCaptions { get; set; }
    }

    public class ReportMarkupContext
    {
        public object Handler { get; private set; }
        public void SetHandler(object handler) { Handler = handler; }
    }
}
