namespace LanteNo
{
    partial class frmFieldChooser
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.wndFieldChooser = new AxXtremeReportControl.AxReportFieldChooser();
            ((System.ComponentModel.ISupportInitialize)(this.wndFieldChooser)).BeginInit();
            this.SuspendLayout();
            // 
            // wndFieldChooser
            // 
            this.wndFieldChooser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wndFieldChooser.Location = new System.Drawing.Point(0, 0);
            this.wndFieldChooser.Name = "wndFieldChooser";
            this.wndFieldChooser.Size = new System.Drawing.Size(184, 261);
            this.wndFieldChooser.TabIndex = 0;
            // 
            // frmFieldChooser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(184, 261);
            this.Controls.Add(this.wndFieldChooser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frmFieldChooser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Field Chooser";
            ((System.ComponentModel.ISupportInitialize)(this.wndFieldChooser)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        public AxXtremeReportControl.AxReportFieldChooser wndFieldChooser;
    }
}
