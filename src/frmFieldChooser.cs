using System.Windows.Forms;

namespace LanteNo
{
    /// <summary>
    /// The field chooser window opened from the column menu. The grid that opens it takes
    /// wndFieldChooser.GetOcx() as its FieldChooser, and the window then lists that grid's hidden
    /// columns.
    /// </summary>
    public partial class frmFieldChooser : Form
    {
        public frmFieldChooser()
        {
            InitializeComponent();
        }
    }
}
