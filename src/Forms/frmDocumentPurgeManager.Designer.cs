namespace LanteNo.Forms
{
    partial class frmDocumentPurgeManager
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Clean up any resources being used.</summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocumentPurgeManager));
            this.btnCancel = new System.Windows.Forms.Button();
            this.CommandBars = new AxXtremeCommandBars.AxCommandBars();
            this.wndPropertyGrid = new AxXtremePropertyGrid.AxPropertyGrid();
            this.axImageManager1 = new AxXtremeCommandBars.AxImageManager();
            ((System.ComponentModel.ISupportInitialize)(this.CommandBars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wndPropertyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axImageManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(406, 366);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // CommandBars
            // 
            this.CommandBars.Enabled = true;
            this.CommandBars.Location = new System.Drawing.Point(172, 85);
            this.CommandBars.Name = "CommandBars";
            this.CommandBars.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("CommandBars.OcxState")));
            this.CommandBars.Size = new System.Drawing.Size(24, 24);
            this.CommandBars.TabIndex = 1;
            this.CommandBars.Execute += new AxXtremeCommandBars._DCommandBarsEvents_ExecuteEventHandler(this.CommandBars_Execute);
            this.CommandBars.ResizeEvent += new System.EventHandler(this.CommandBars_ResizeEvent);
            // 
            // wndPropertyGrid
            // 
            this.wndPropertyGrid.Location = new System.Drawing.Point(22, 39);
            this.wndPropertyGrid.Name = "wndPropertyGrid";
            this.wndPropertyGrid.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("wndPropertyGrid.OcxState")));
            this.wndPropertyGrid.Size = new System.Drawing.Size(543, 370);
            this.wndPropertyGrid.TabIndex = 2;
            this.wndPropertyGrid.ValueChanged += new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler(this.wndPropertyGrid_ValueChanged);
            // 
            // axImageManager1
            // 
            this.axImageManager1.Enabled = true;
            this.axImageManager1.Location = new System.Drawing.Point(284, 198);
            this.axImageManager1.Name = "axImageManager1";
            this.axImageManager1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axImageManager1.OcxState")));
            this.axImageManager1.Size = new System.Drawing.Size(24, 24);
            this.axImageManager1.TabIndex = 16;
            // 
            // frmDocumentPurgeManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(746, 336);
            this.Controls.Add(this.wndPropertyGrid);
            this.Controls.Add(this.axImageManager1);
            this.Controls.Add(this.CommandBars);
            this.Controls.Add(this.btnCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmDocumentPurgeManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Purge Manager";
            this.Load += new System.EventHandler(this.frmDocumentPurgeManager_Load);
            ((System.ComponentModel.ISupportInitialize)(this.CommandBars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wndPropertyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axImageManager1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private AxXtremeCommandBars.AxCommandBars CommandBars;
        private AxXtremePropertyGrid.AxPropertyGrid wndPropertyGrid;
        private AxXtremeCommandBars.AxImageManager axImageManager1;
    }
}
