namespace LanteNo.Forms
{
    partial class frmDocumentPreview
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocumentPreview));
            this.scPreview = new System.Windows.Forms.SplitContainer();
            this.lvPreview = new System.Windows.Forms.ListView();
            this.chFileName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.imgPreview = new System.Windows.Forms.ImageList(this.components);
            this.tsPreview = new System.Windows.Forms.ToolStrip();
            this.tsbPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.tsbPrintClient = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbEmail = new System.Windows.Forms.ToolStripButton();
            this.tsbFax = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.scPreview)).BeginInit();
            this.scPreview.Panel1.SuspendLayout();
            this.scPreview.Panel2.SuspendLayout();
            this.scPreview.SuspendLayout();
            this.tsPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // scPreview
            // 
            this.scPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scPreview.Location = new System.Drawing.Point(0, 0);
            this.scPreview.Name = "scPreview";
            // 
            // scPreview.Panel1
            // 
            this.scPreview.Panel1.Controls.Add(this.lvPreview);
            // 
            // scPreview.Panel2
            // 
            this.scPreview.Panel2.Controls.Add(this.tsPreview);
            this.scPreview.Size = new System.Drawing.Size(746, 639);
            this.scPreview.SplitterDistance = 247;
            this.scPreview.TabIndex = 0;
            // 
            // lvPreview
            // 
            this.lvPreview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFileName});
            this.lvPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPreview.HideSelection = false;
            this.lvPreview.Location = new System.Drawing.Point(0, 0);
            this.lvPreview.MultiSelect = false;
            this.lvPreview.Name = "lvPreview";
            this.lvPreview.Size = new System.Drawing.Size(247, 639);
            this.lvPreview.SmallImageList = this.imgPreview;
            this.lvPreview.TabIndex = 0;
            this.lvPreview.UseCompatibleStateImageBehavior = false;
            this.lvPreview.View = System.Windows.Forms.View.Details;
            this.lvPreview.SelectedIndexChanged += new System.EventHandler(this.lvPreview_SelectedIndexChanged);
            // 
            // chFileName
            // 
            this.chFileName.Text = "Document name";
            this.chFileName.Width = 241;
            // 
            // imgPreview
            // 
            this.imgPreview.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgPreview.ImageStream")));
            this.imgPreview.TransparentColor = System.Drawing.Color.Transparent;
            this.imgPreview.Images.SetKeyName(0, "pdf.png");
            // 
            // tsPreview
            // 
            this.tsPreview.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbPrint,
            this.tsbEmail,
            this.tsbFax});
            this.tsPreview.Location = new System.Drawing.Point(0, 0);
            this.tsPreview.Name = "tsPreview";
            this.tsPreview.Size = new System.Drawing.Size(495, 25);
            this.tsPreview.TabIndex = 1;
            this.tsPreview.Text = "toolStrip1";
            // 
            // tsbPrint
            // 
            this.tsbPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbPrintClient});
            this.tsbPrint.Image = ((System.Drawing.Image)(resources.GetObject("tsbPrint.Image")));
            this.tsbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrint.Name = "tsbPrint";
            this.tsbPrint.Size = new System.Drawing.Size(48, 22);
            this.tsbPrint.Text = "Print";
            this.tsbPrint.ButtonClick += new System.EventHandler(this.tsbPrint_ButtonClick);
            // 
            // tsbPrintClient
            // 
            this.tsbPrintClient.Name = "tsbPrintClient";
            this.tsbPrintClient.Size = new System.Drawing.Size(122, 22);
            this.tsbPrintClient.Text = "Print to...";
            this.tsbPrintClient.Click += new System.EventHandler(this.tsbPrintClient_Click);
            // 
            // tsbEmail
            // 
            this.tsbEmail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbEmail.Image = ((System.Drawing.Image)(resources.GetObject("tsbEmail.Image")));
            this.tsbEmail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEmail.Name = "tsbEmail";
            this.tsbEmail.Size = new System.Drawing.Size(49, 22);
            this.tsbEmail.Text = "Email...";
            this.tsbEmail.Click += new System.EventHandler(this.tsbEmail_ButtonClick);
            // 
            // tsbFax
            // 
            this.tsbFax.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbFax.Image = ((System.Drawing.Image)(resources.GetObject("tsbFax.Image")));
            this.tsbFax.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFax.Name = "tsbFax";
            this.tsbFax.Size = new System.Drawing.Size(28, 22);
            this.tsbFax.Text = "Fax";
            this.tsbFax.Visible = false;
            this.tsbFax.Click += new System.EventHandler(this.tsbFax_Click);
            // 
            // frmDocumentPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(746, 639);
            this.Controls.Add(this.scPreview);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmDocumentPreview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Document Preview";
            this.Load += new System.EventHandler(this.frmDocumentPreview_Load);
            this.scPreview.Panel1.ResumeLayout(false);
            this.scPreview.Panel2.ResumeLayout(false);
            this.scPreview.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scPreview)).EndInit();
            this.scPreview.ResumeLayout(false);
            this.tsPreview.ResumeLayout(false);
            this.tsPreview.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer scPreview;
        private System.Windows.Forms.ListView lvPreview;
        private System.Windows.Forms.ToolStrip tsPreview;
        private System.Windows.Forms.ToolStripSplitButton tsbPrint;
        private System.Windows.Forms.ToolStripMenuItem tsbPrintClient;
        private System.Windows.Forms.ToolStripButton tsbFax;
        private System.Windows.Forms.ColumnHeader chFileName;
        private System.Windows.Forms.ImageList imgPreview;
        private System.Windows.Forms.ToolStripButton tsbEmail;
    }
}
