namespace Manga
{
    partial class FormDownload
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

        private void InitializeComponent()
        {
            this.labelName = new System.Windows.Forms.Label();
            this.labelNameValue = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelTitleValue = new System.Windows.Forms.Label();
            this.listViewPage = new System.Windows.Forms.ListView();
            this.columnHeaderPage = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderUrl = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderStatus = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonDownload = new System.Windows.Forms.Button();
            this.statusStripDownload = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelDownload = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarDownload = new System.Windows.Forms.ToolStripProgressBar();
            this.statusStripDownload.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 12);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(30, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            // 
            // labelNameValue
            // 
            this.labelNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.labelNameValue.AutoEllipsis = true;
            this.labelNameValue.Location = new System.Drawing.Point(60, 12);
            this.labelNameValue.Name = "labelNameValue";
            this.labelNameValue.Size = new System.Drawing.Size(512, 13);
            this.labelNameValue.TabIndex = 1;
            this.labelNameValue.Text = "Loading...";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(12, 34);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(36, 13);
            this.labelTitle.TabIndex = 2;
            this.labelTitle.Text = "Title:";
            // 
            // labelTitleValue
            // 
            this.labelTitleValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.labelTitleValue.AutoEllipsis = true;
            this.labelTitleValue.Location = new System.Drawing.Point(60, 34);
            this.labelTitleValue.Name = "labelTitleValue";
            this.labelTitleValue.Size = new System.Drawing.Size(512, 13);
            this.labelTitleValue.TabIndex = 3;
            this.labelTitleValue.Text = "Loading...";
            // 
            // listViewPage
            // 
            this.listViewPage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.listViewPage.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderPage,
            this.columnHeaderUrl,
            this.columnHeaderStatus});
            this.listViewPage.FullRowSelect = true;
            this.listViewPage.GridLines = true;
            this.listViewPage.Location = new System.Drawing.Point(12, 56);
            this.listViewPage.Name = "listViewPage";
            this.listViewPage.Size = new System.Drawing.Size(560, 300);
            this.listViewPage.TabIndex = 4;
            this.listViewPage.UseCompatibleStateImageBehavior = false;
            this.listViewPage.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderPage
            // 
            this.columnHeaderPage.Text = "#";
            this.columnHeaderPage.Width = 40;
            // 
            // columnHeaderUrl
            // 
            this.columnHeaderUrl.Text = "URL";
            this.columnHeaderUrl.Width = 420;
            // 
            // columnHeaderStatus
            // 
            this.columnHeaderStatus.Text = "Status";
            this.columnHeaderStatus.Width = 80;
            // 
            // buttonDownload
            // 
            this.buttonDownload.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.buttonDownload.Enabled = false;
            this.buttonDownload.Location = new System.Drawing.Point(497, 364);
            this.buttonDownload.Name = "buttonDownload";
            this.buttonDownload.Size = new System.Drawing.Size(75, 23);
            this.buttonDownload.TabIndex = 5;
            this.buttonDownload.Text = "Download";
            this.buttonDownload.UseVisualStyleBackColor = true;
            this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
            // 
            // statusStripDownload
            // 
            this.statusStripDownload.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelDownload,
            this.toolStripProgressBarDownload});
            this.statusStripDownload.Location = new System.Drawing.Point(0, 395);
            this.statusStripDownload.Name = "statusStripDownload";
            this.statusStripDownload.Size = new System.Drawing.Size(584, 22);
            this.statusStripDownload.TabIndex = 6;
            this.statusStripDownload.Text = "statusStrip1";
            // 
            // toolStripStatusLabelDownload
            // 
            this.toolStripStatusLabelDownload.Name = "toolStripStatusLabelDownload";
            this.toolStripStatusLabelDownload.Size = new System.Drawing.Size(467, 17);
            this.toolStripStatusLabelDownload.Spring = true;
            this.toolStripStatusLabelDownload.Text = "Loading...";
            this.toolStripStatusLabelDownload.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripProgressBarDownload
            // 
            this.toolStripProgressBarDownload.Name = "toolStripProgressBarDownload";
            this.toolStripProgressBarDownload.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBarDownload.Step = 1;
            // 
            // FormDownload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 417);
            this.Controls.Add(this.statusStripDownload);
            this.Controls.Add(this.buttonDownload);
            this.Controls.Add(this.listViewPage);
            this.Controls.Add(this.labelTitleValue);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelNameValue);
            this.Controls.Add(this.labelName);
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "FormDownload";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Download";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDownload_FormClosing);
            this.Load += new System.EventHandler(this.FormDownload_Load);
            this.statusStripDownload.ResumeLayout(false);
            this.statusStripDownload.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelNameValue;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelTitleValue;
        private System.Windows.Forms.ListView listViewPage;
        private System.Windows.Forms.ColumnHeader columnHeaderPage;
        private System.Windows.Forms.ColumnHeader columnHeaderUrl;
        private System.Windows.Forms.ColumnHeader columnHeaderStatus;
        private System.Windows.Forms.Button buttonDownload;
        private System.Windows.Forms.StatusStrip statusStripDownload;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelDownload;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBarDownload;
    }
}
