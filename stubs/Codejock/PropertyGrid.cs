// Stand-in for Codejock's ActiveX property grid (AxXtremePropertyGrid.AxPropertyGrid): categories are
// bold caption rows; each item is a row with its caption and an in-place editor named "item" + Id
// (CheckBox for bool, DateTimePicker for date, DropDownList ComboBox of the Constraints for text with
// constraints, TextBox otherwise), disabled while the item is ReadOnly. A person's edit sets Value and
// raises ValueChanged; setting Value from code does not.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AxXtremePropertyGrid;

namespace XtremePropertyGrid
{
    public enum XTPPropertyGridVisualTheme { xtpGridThemeOffice2007 = 4 }
    public enum PropertyItemType { PropertyItemString, PropertyItemBool, PropertyItemDate }

    public class PropertyGridItemConstraints
    {
        internal readonly List<string> List = new List<string>();
        readonly PropertyGridItem item;
        internal PropertyGridItemConstraints(PropertyGridItem item) { this.item = item; }

        public int Count { get { return List.Count; } }
        public void Add(string constraint) { List.Add(constraint); item.SyncEditor(); }
    }

    public class PropertyGridItem
    {
        readonly AxPropertyGrid grid;
        internal readonly PropertyItemType Type;
        internal readonly bool IsCategory;
        internal readonly int Level;
        internal readonly List<PropertyGridItem> Children = new List<PropertyGridItem>();
        internal readonly Label CaptionLabel;
        internal Control Editor;
        object value;
        bool readOnly, expanded = true, syncing;
        int id;

        internal PropertyGridItem(AxPropertyGrid grid, PropertyItemType type, string caption, object value, bool isCategory, int level)
        {
            this.grid = grid; Type = type; Caption = caption; this.value = value; IsCategory = isCategory; Level = level;
            Constraints = new PropertyGridItemConstraints(this);
            CaptionLabel = new Label { Text = caption, AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft };
            if (isCategory) { CaptionLabel.Font = new Font(grid.Font, FontStyle.Bold); CaptionLabel.BackColor = SystemColors.ControlLight; }
            grid.Panel.Controls.Add(CaptionLabel);
            SyncEditor();
        }

        public int Id { get { return id; } set { id = value; if (Editor != null) Editor.Name = "item" + value; } }
        public string Caption { get; private set; }
        public PropertyGridItemConstraints Constraints { get; private set; }
        /// <summary>Setting it from code updates the editor without raising ValueChanged.</summary>
        public object Value { get { return value; } set { this.value = value; SyncEditor(); } }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; if (Editor != null) Editor.Enabled = !value; } }
        public bool Expanded { get { return expanded; } set { expanded = value; grid.Relayout(); } }

        /// <summary>The text shown for the value.</summary>
        public string MaskedText { get { return value is DateTime ? ((DateTime)value).ToShortDateString() : Convert.ToString(value); } }

        public PropertyGridItem AddChildItem(PropertyItemType type, string caption, object value)
        {
            var child = new PropertyGridItem(grid, type, caption, value, false, Level + 1);
            Children.Add(child);
            grid.Relayout();
            return child;
        }

        /// <summary>Makes the editor fit the type and constraints, and show Value.</summary>
        internal void SyncEditor()
        {
            if (IsCategory) return;
            Type kind = Type == PropertyItemType.PropertyItemBool ? typeof(CheckBox) : Type == PropertyItemType.PropertyItemDate ? typeof(DateTimePicker)
                      : Constraints.Count > 0 ? typeof(ComboBox) : typeof(TextBox);
            bool wasSyncing = syncing;
            syncing = true;
            if (Editor == null || Editor.GetType() != kind)
            {
                if (Editor != null) { grid.Panel.Controls.Remove(Editor); Editor.Dispose(); }
                Editor = CreateEditor(kind);
                grid.Panel.Controls.Add(Editor);
                grid.Relayout();
            }
            Editor.Name = "item" + id;
            Editor.Enabled = !readOnly;
            if (Editor is CheckBox) ((CheckBox)Editor).Checked = value is bool ? (bool)value : string.Equals(Convert.ToString(value), "true", StringComparison.OrdinalIgnoreCase);
            else if (Editor is DateTimePicker)
            {
                var picker = (DateTimePicker)Editor;
                DateTime date;
                if (value is DateTime) date = (DateTime)value;
                else if (!DateTime.TryParseExact(Convert.ToString(value), "dd/MM/yyyy", null, System.Globalization.DateTimeStyles.None, out date) &&
                         !DateTime.TryParse(Convert.ToString(value), out date)) date = picker.Value;
                if (date >= picker.MinDate && date <= picker.MaxDate) picker.Value = date;
            }
            else if (Editor is ComboBox)
            {
                var combo = (ComboBox)Editor;
                combo.Items.Clear();
                combo.Items.AddRange(Constraints.List.ToArray());
                combo.SelectedIndex = Constraints.List.IndexOf(Convert.ToString(value));
            }
            else Editor.Text = Convert.ToString(value);
            syncing = wasSyncing;
        }

        Control CreateEditor(Type kind)
        {
            var editor = (Control)Activator.CreateInstance(kind);
            var check = editor as CheckBox; var picker = editor as DateTimePicker; var combo = editor as ComboBox;
            if (check != null) check.CheckedChanged += delegate { Commit(check.Checked); };
            else if (picker != null) { picker.Format = DateTimePickerFormat.Short; picker.ValueChanged += delegate { Commit(picker.Value.Date); }; }
            else if (combo != null)
            {
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                combo.SelectedIndexChanged += delegate { if (combo.SelectedIndex >= 0) Commit(combo.SelectedItem.ToString()); };
            }
            else editor.TextChanged += delegate { Commit(editor.Text); };
            return editor;
        }

        /// <summary>A person's edit: sets Value and raises ValueChanged (a handler may set Value again).</summary>
        void Commit(object newValue)
        {
            if (syncing) return;
            value = newValue;
            syncing = true;
            try { grid.RaiseOnValueChanged(grid, new _DPropertyGridEvents_ValueChangedEvent(this)); }
            finally { syncing = false; }
        }

        internal int Place(int y, int width, int captionWidth, bool shown)
        {
            const int RowHeight = 24, Indent = 14;
            CaptionLabel.Visible = shown;
            if (Editor != null) Editor.Visible = shown;
            if (shown)
            {
                int x = IsCategory ? 0 : Level * Indent;
                CaptionLabel.SetBounds(x, y, (IsCategory ? width : captionWidth) - x, RowHeight - 1);
                if (Editor != null) Editor.SetBounds(captionWidth, y + 1, Math.Max(20, width - captionWidth - 2), RowHeight - 2);
                y += RowHeight;
            }
            foreach (var child in Children) y = child.Place(y, width, captionWidth, shown && expanded);
            return y;
        }
    }
}

namespace AxXtremePropertyGrid
{
    using XtremePropertyGrid;

    public class _DPropertyGridEvents_ValueChangedEvent : EventArgs
    {
        public PropertyGridItem item;
        public _DPropertyGridEvents_ValueChangedEvent(PropertyGridItem item) { this.item = item; }
    }

    public delegate void _DPropertyGridEvents_ValueChangedEventHandler(object sender, _DPropertyGridEvents_ValueChangedEvent e);

    /// <summary>
    /// AxPropertyGrid derives from Control here and lays out ordinary WinForms controls on a Panel,
    /// unlike the wrapper class that aximp generates for an ActiveX control, which derives from
    /// AxHost and hosts the control itself.
    /// </summary>
    public class AxPropertyGrid : Control, ISupportInitialize
    {
        internal readonly Panel Panel = new Panel { Name = "gridPanel", Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.Window };
        readonly List<PropertyGridItem> categories = new List<PropertyGridItem>();

        public AxPropertyGrid() { Controls.Add(Panel); }

        /// <summary>
        /// OcxState is only stored here and nothing in this class reads it, unlike AxHost, where it
        /// carries the persisted state that is applied to the hosted ActiveX control.
        /// </summary>
        public AxHost.State OcxState { get; set; }
        /// <summary>
        /// VisualTheme is a plain stored value here and this class does not read it when drawing
        /// its rows, unlike the real grid, where setting it switches the visual theme.
        /// </summary>
        public XTPPropertyGridVisualTheme VisualTheme { get; set; }
        /// <summary>
        /// BeginInit and EndInit have empty bodies here, unlike AxHost, where they bracket the
        /// designer's initialization of the hosted ActiveX control.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        public event _DPropertyGridEvents_ValueChangedEventHandler ValueChanged;
        internal void RaiseOnValueChanged(object sender, _DPropertyGridEvents_ValueChangedEvent e) { ValueChanged?.Invoke(sender, e); }

        public PropertyGridItem AddCategory(string caption)
        {
            var category = new PropertyGridItem(this, PropertyItemType.PropertyItemString, caption, null, true, 0);
            categories.Add(category);
            Relayout();
            return category;
        }

        /// <summary>The item with this Id at any level, or null.</summary>
        public PropertyGridItem FindItem(int id) { return Find(categories, id); }

        static PropertyGridItem Find(List<PropertyGridItem> items, int id)
        {
            foreach (var item in items)
            {
                if (item.Id == id) return item;
                var found = Find(item.Children, id);
                if (found != null) return found;
            }
            return null;
        }

        internal void Relayout()
        {
            int width = Panel.ClientSize.Width, y = Panel.AutoScrollPosition.Y;
            Panel.SuspendLayout();
            foreach (var category in categories) y = category.Place(y, width, width * 2 / 5, true);
            Panel.AutoScrollMinSize = new Size(0, y - Panel.AutoScrollPosition.Y);
            Panel.ResumeLayout();
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); Relayout(); }
    }
}
