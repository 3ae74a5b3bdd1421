namespace Manga
{
    partial class FormMangaList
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
            this.labelWebsite = new System.Windows.Forms.Label();
            this.comboBoxWebsite = new System.Windows.Forms.ComboBox();
            this.labelFilter = new System.Windows.Forms.Label();
            this.textBoxFilter = new System.Windows.Forms.TextBox();
            this.listViewManga = new System.Windows.Forms.ListView();
            this.columnHeaderName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderUrl = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.statusStripList = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelList = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStripList.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelWebsite
            // 
            this.labelWebsite.AutoSize = true;
            this.labelWebsite.Location = new System.Drawing.Point(12, 15);
            this.labelWebsite.Name = "labelWebsite";
            this.labelWebsite.Size = new System.Drawing.Size(49, 13);
            this.labelWebsite.TabIndex = 0;
            this.labelWebsite.Text = "Website:";
            // 
            // comboBoxWebsite
            // 
            this.comboBoxWebsite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWebsite.FormattingEnabled = true;
            this.comboBoxWebsite.Location = new System.Drawing.Point(67, 12);
            this.comboBoxWebsite.Name = "comboBoxWebsite";
            this.comboBoxWebsite.Size = new System.Drawing.Size(180, 21);
            this.comboBoxWebsite.TabIndex = 1;
            this.comboBoxWebsite.SelectedIndexChanged += new System.EventHandler(this.comboBoxWebsite_SelectedIndexChanged);
            // 
            // labelFilter
            // 
            this.labelFilter.AutoSize = true;
            this.labelFilter.Location = new System.Drawing.Point(262, 15);
            this.labelFilter.Name = "labelFilter";
            this.labelFilter.Size = new System.Drawing.Size(32, 13);
            this.labelFilter.TabIndex = 2;
            this.labelFilter.Text = "Filter:";
            // 
            // textBoxFilter
            // 
            this.textBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxFilter.Location = new System.Drawing.Point(300, 12);
            this.textBoxFilter.Name = "textBoxFilter";
            this.textBoxFilter.Size = new System.Drawing.Size(272, 20);
            this.textBoxFilter.TabIndex = 3;
            this.textBoxFilter.TextChanged += new System.EventHandler(this.textBoxFilter_TextChanged);
            // 
            // listViewManga
            // 
            this.listViewManga.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.listViewManga.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderUrl});
            this.listViewManga.FullRowSelect = true;
            this.listViewManga.GridLines = true;
            this.listViewManga.Location = new System.Drawing.Point(12, 39);
            this.listViewManga.MultiSelect = false;
            this.listViewManga.Name = "listViewManga";
            this.listViewManga.Size = new System.Drawing.Size(560, 389);
            this.listViewManga.TabIndex = 4;
            this.listViewManga.UseCompatibleStateImageBehavior = false;
            this.listViewManga.View = System.Windows.Forms.View.Details;
            this.listViewManga.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewManga_MouseDoubleClick);
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 250;
            // 
            // columnHeaderUrl
            // 
            this.columnHeaderUrl.Text = "URL";
            this.columnHeaderUrl.Width = 290;
            // 
            // statusStripList
            // 
            this.statusStripList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelList});
            this.statusStripList.Location = new System.Drawing.Point(0, 435);
            this.statusStripList.Name = "statusStripList";
            this.statusStripList.Size = new System.Drawing.Size(584, 22);
            this.statusStripList.TabIndex = 5;
            this.statusStripList.Text = "statusStrip1";
            // 
            // toolStripStatusLabelList
            // 
            this.toolStripStatusLabelList.Name = "toolStripStatusLabelList";
            this.toolStripStatusLabelList.Size = new System.Drawing.Size(11, 17);
            this.toolStripStatusLabelList.Text = "-";
            // 
            // FormMangaList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 457);
            this.Controls.Add(this.statusStripList);
            this.Controls.Add(this.listViewManga);
            this.Controls.Add(this.textBoxFilter);
            this.Controls.Add(this.labelFilter);
            this.Controls.Add(this.comboBoxWebsite);
            this.Controls.Add(this.labelWebsite);
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "FormMangaList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Manga List";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMangaList_FormClosing);
            this.Load += new System.EventHandler(this.FormMangaList_Load);
            this.statusStripList.ResumeLayout(false);
            this.statusStripList.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labelWebsite;
        private System.Windows.Forms.ComboBox comboBoxWebsite;
        private System.Windows.Forms.Label labelFilter;
        private System.Windows.Forms.TextBox textBoxFilter;
        private System.Windows.Forms.ListView listViewManga;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderUrl;
        private System.Windows.Forms.StatusStrip statusStripList;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelList;
    }
}
