// Stand-in for Codejock's ActiveX field chooser (AxXtremeReportControl.AxReportFieldChooser): once it
// is handed to a grid's FieldChooser, a ListBox (named "lstFields") lists that grid's hidden columns
// that may be shown (ShowInFieldChooser); choosing one (double click or Enter) shows it again.
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using XtremeReportControl;

namespace AxXtremeReportControl
{
    public class AxReportFieldChooser : Control, ISupportInitialize, FieldChooser
    {
        readonly ListBox list = new ListBox { Name = "lstFields", Dock = DockStyle.Fill, IntegralHeight = false };
        AxReportControl grid;

        public AxReportFieldChooser()
        {
            list.DoubleClick += delegate { ChooseField(list.SelectedItem as ReportColumn); };
            list.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) ChooseField(list.SelectedItem as ReportColumn); };
            Controls.Add(list);
        }

        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>The object to hand to AxReportControl.FieldChooser.</summary>
        public object GetOcx() { return this; }

        /// <summary>What a double click or Enter on a listed column does: shows it in the grid again.</summary>
        internal void ChooseField(ReportColumn column)
        {
            if (grid == null || column == null) return;
            column.Visible = true;
            grid.Populate();
        }

        internal void Attach(AxReportControl grid) { this.grid = grid; RefreshList(); }

        internal void RefreshList()
        {
            if (grid == null || IsDisposed) return;
            list.Items.Clear();
            foreach (var c in grid.Columns.Where(c => !c.Visible && c.ShowInFieldChooser)) list.Items.Add(c);
        }
    }
}
