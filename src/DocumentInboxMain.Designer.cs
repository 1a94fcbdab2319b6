namespace LanteNo
{
    partial class DocumentInboxMain
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportInboxMain));
            this.ReportControlMain = new AxXtremeReportControl.AxReportControl();
            ((System.ComponentModel.ISupportInitialize)(this.ReportControlMain)).BeginInit();
            this.SuspendLayout();
            // 
            // ReportControlMain
            // 
            this.ReportControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ReportControlMain.Location = new System.Drawing.Point(0, 0);
            this.ReportControlMain.Name = "ReportControlMain";
            this.ReportControlMain.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("ReportControlMain.OcxState")));
            this.ReportControlMain.Size = new System.Drawing.Size(345, 314);
            this.ReportControlMain.TabIndex = 2;
            // 
            // ReportInboxMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ReportControlMain);
            this.Name = "ReportInboxMain";
            this.Size = new System.Drawing.Size(345, 314);
            this.Load += new System.EventHandler(this.DocumentInboxMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ReportControlMain)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AxXtremeReportControl.AxReportControl ReportControlMain;


    }
}
