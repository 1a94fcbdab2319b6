/*
 * A modal status dialog that hosts a ReportScheduleQueue control. The constructor stores the
 * service, operator and company, and on Load the form creates the queue control, docks it to fill,
 * and passes it those values. Escape or the hidden Cancel button closes the dialog.
 */
using System;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using AxXtremeReportControl;
using Microsoft.Win32;
using System.Xml.XPath;
using SYSPROSRSServer;

using LanteNo.Classes;

namespace LanteNo
{
    public partial class frmScheduleQueue : Form
    {
        private string SRSServiceName { get; set; }
        private string OperatorCode { get; set; }
        private string CompanyId { get; set; }
     
        public ReportScheduleQueue srsscheduleque;
        public frmScheduleQueue(string servicename, string operatorcode, string companyid)
        {
            this.SRSServiceName = servicename;
            this.OperatorCode = operatorcode;
            this.CompanyId = companyid;

            InitializeComponent();
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void frmScheduleQueue_Load(object sender, EventArgs e)
        {
            try
            {
                // If a caller sets srsscheduleque before Load, the form neither adds that control
                // nor calls SetupInformation on it. The same guard keeps a second Load from adding
                // a duplicate.
                if (this.srsscheduleque == null)
                {
                    srsscheduleque = new ReportScheduleQueue(true,this);
                    this.Controls.Add(srsscheduleque);
                    srsscheduleque.Dock = DockStyle.Fill;

                    // Joins operator and company as "operator;company", the format
                    // SetupInformation receives here.
                    srsscheduleque.SetupInformation(this.SRSServiceName, this.OperatorCode + ";" + this.CompanyId);
                }
            }
            catch (Exception ex)
            {
                // Setup errors are shown to the user and do not stop the form from opening.
                MessageBox.Show(ex.Message, "Error on Load Schedule Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
           
        }

        private void btnClose_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }
        private void frmScheduleQueue_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form from this key handler as well.
            if (e.KeyCode == Keys.Escape) this.Close();
        }

        private void frmScheduleQueue_FormClosing(object sender, FormClosingEventArgs e)
        {
           
        }
        private void SavePreferenceToServer()
        {

        }
    }
}
