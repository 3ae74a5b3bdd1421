namespace Manga
{
    partial class FormMangaInfo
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
            this.pictureBoxCover = new System.Windows.Forms.PictureBox();
            this.labelName = new System.Windows.Forms.Label();
            this.labelNameValue = new System.Windows.Forms.Label();
            this.labelAltName = new System.Windows.Forms.Label();
            this.labelAltNameValue = new System.Windows.Forms.Label();
            this.labelAuthor = new System.Windows.Forms.Label();
            this.labelAuthorValue = new System.Windows.Forms.Label();
            this.labelArtist = new System.Windows.Forms.Label();
            this.labelArtistValue = new System.Windows.Forms.Label();
            this.labelGenres = new System.Windows.Forms.Label();
            this.labelGenresValue = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelStatusValue = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.labelTypeValue = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.listViewChapter = new System.Windows.Forms.ListView();
            this.columnHeaderTitle = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderDate = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.checkBoxAll = new System.Windows.Forms.CheckBox();
            this.buttonDownload = new System.Windows.Forms.Button();
            this.statusStripInfo = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarInfo = new System.Windows.Forms.ToolStripProgressBar();
            this.statusStripInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxCover
            // 
            this.pictureBoxCover.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxCover.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxCover.Name = "pictureBoxCover";
            this.pictureBoxCover.Size = new System.Drawing.Size(180, 250);
            this.pictureBoxCover.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxCover.TabIndex = 0;
            this.pictureBoxCover.TabStop = false;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(200, 12);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(30, 13);
            this.labelName.TabIndex = 1;
            this.labelName.Text = "Name:";
            // 
            // labelNameValue
            // 
            this.labelNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.labelNameValue.AutoEllipsis = true;
            this.labelNameValue.Location = new System.Drawing.Point(280, 12);
            this.labelNameValue.Name = "labelNameValue";
            this.labelNameValue.Size = new System.Drawing.Size(468, 13);
            this.labelNameValue.TabIndex = 2;
            this.labelNameValue.Text = "-";
            // 
            // labelAltName
            // 
            this.labelAltName.AutoSize = true;
            this.labelAltName.Location = new System.Drawing.Point(200, 34);
            this.labelAltName.Name = "labelAltName";
            this.labelAltName.Size = new System.Drawing.Size(54, 13);
            this.labelAltName.TabIndex = 3;
            this.labelAltName.Text = "Alt Name:";
            // 
            // labelAltNameValue
            // 
            this.labelAltNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.labelAltNameValue.AutoEllipsis = true;
            this.labelAltNameValue.Location = new System.Drawing.Point(280, 34);
            this.labelAltNameValue.Name = "labelAltNameValue";
            this.labelAltNameValue.Size = new System.Drawing.Size(468, 13);
            this.labelAltNameValue.TabIndex = 4;
            this.labelAltNameValue.Text = "-";
            // 
            // labelAuthor
            // 
            this.labelAuthor.AutoSize = true;
            this.labelAuthor.Location = new System.Drawing.Point(200, 56);
            this.labelAuthor.Name = "labelAuthor";
            this.labelAuthor.Size = new System.Drawing.Size(42, 13);
            this.labelAuthor.TabIndex = 5;
            this.labelAuthor.Text = "Author:";
            // 
            // labelAuthorValue
            // 
            this.labelAuthorValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.labelAuthorValue.AutoEllipsis = true;
            this.labelAuthorValue.Location = new System.Drawing.Point(280, 56);
            this.labelAuthorValue.Name = "labelAuthorValue";
            this.labelAuthorValue.Size = new System.Drawing.Size(468, 13);
            this.labelAuthorValue.TabIndex = 6;
            this.labelAuthorValue.Text = "-";
            // 
            // labelArtist
            // 
            this.labelArtist.AutoSize = true;
            this.labelArtist.Location = new System.Drawing.Point(200, 78);
            this.labelArtist.Name = "labelArtist";
            this.labelArtist.Size = new System.Drawing.Size(42, 13);
            this.labelArtist.TabIndex = 7;
            this.labelArtist.Text = "Artist:";
            // 
            // labelArtistValue
            // 
            this.labelArtistValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.labelArtistValue.AutoEllipsis = true;
            this.labelArtistValue.Location = new System.Drawing.Point(280, 78);
            this.labelArtistValue.Name = "labelArtistValue";
            this.labelArtistValue.Size = new System.Drawing.Size(468, 13);
            this.labelArtistValue.TabIndex = 8;
            this.labelArtistValue.Text = "-";
            // 
            // labelGenres
            // 
            this.labelGenres.AutoSize = true;
            this.labelGenres.Location = new System.Drawing.Point(200, 100);
            this.labelGenres.Name = "labelGenres";
            this.labelGenres.Size = new System.Drawing.Size(42, 13);
            this.labelGenres.TabIndex = 9;
            this.labelGenres.Text = "Genres:";
            // 
            // labelGenresValue
            // 
            this.labelGenresValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.labelGenresValue.AutoEllipsis = true;
            this.labelGenresValue.Location = new System.Drawing.Point(280, 100);
            this.labelGenresValue.Name = "labelGenresValue";
            this.labelGenresValue.Size = new System.Drawing.Size(468, 13);
            this.labelGenresValue.TabIndex = 10;
            this.labelGenresValue.Text = "-";
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(200, 122);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(42, 13);
            this.labelStatus.TabIndex = 11;
            this.labelStatus.Text = "Status:";
            // 
            // labelStatusValue
            // 
            this.labelStatusValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.labelStatusValue.AutoEllipsis = true;
            this.labelStatusValue.Location = new System.Drawing.Point(280, 122);
            this.labelStatusValue.Name = "labelStatusValue";
            this.labelStatusValue.Size = new System.Drawing.Size(468, 13);
            this.labelStatusValue.TabIndex = 12;
            this.labelStatusValue.Text = "-";
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(200, 144);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(30, 13);
            this.labelType.TabIndex = 13;
            this.labelType.Text = "Type:";
            // 
            // labelTypeValue
            // 
            this.labelTypeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.labelTypeValue.AutoEllipsis = true;
            this.labelTypeValue.Location = new System.Drawing.Point(280, 144);
            this.labelTypeValue.Name = "labelTypeValue";
            this.labelTypeValue.Size = new System.Drawing.Size(468, 13);
            this.labelTypeValue.TabIndex = 14;
            this.labelTypeValue.Text = "-";
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(200, 166);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(63, 13);
            this.labelDescription.TabIndex = 15;
            this.labelDescription.Text = "Description:";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxDescription.Location = new System.Drawing.Point(200, 182);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDescription.Size = new System.Drawing.Size(548, 80);
            this.textBoxDescription.TabIndex = 16;
            // 
            // listViewChapter
            // 
            this.listViewChapter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.listViewChapter.CheckBoxes = true;
            this.listViewChapter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderTitle,
            this.columnHeaderDate});
            this.listViewChapter.FullRowSelect = true;
            this.listViewChapter.GridLines = true;
            this.listViewChapter.Location = new System.Drawing.Point(12, 270);
            this.listViewChapter.Name = "listViewChapter";
            this.listViewChapter.Size = new System.Drawing.Size(736, 248);
            this.listViewChapter.TabIndex = 17;
            this.listViewChapter.UseCompatibleStateImageBehavior = false;
            this.listViewChapter.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderTitle
            // 
            this.columnHeaderTitle.Text = "Title";
            this.columnHeaderTitle.Width = 580;
            // 
            // columnHeaderDate
            // 
            this.columnHeaderDate.Text = "Date";
            this.columnHeaderDate.Width = 120;
            // 
            // checkBoxAll
            // 
            this.checkBoxAll.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.checkBoxAll.AutoSize = true;
            this.checkBoxAll.Location = new System.Drawing.Point(12, 528);
            this.checkBoxAll.Name = "checkBoxAll";
            this.checkBoxAll.Size = new System.Drawing.Size(70, 17);
            this.checkBoxAll.TabIndex = 18;
            this.checkBoxAll.Text = "Check all";
            this.checkBoxAll.UseVisualStyleBackColor = true;
            this.checkBoxAll.CheckedChanged += new System.EventHandler(this.checkBoxAll_CheckedChanged);
            // 
            // buttonDownload
            // 
            this.buttonDownload.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.buttonDownload.Enabled = false;
            this.buttonDownload.Location = new System.Drawing.Point(673, 524);
            this.buttonDownload.Name = "buttonDownload";
            this.buttonDownload.Size = new System.Drawing.Size(75, 23);
            this.buttonDownload.TabIndex = 19;
            this.buttonDownload.Text = "Download";
            this.buttonDownload.UseVisualStyleBackColor = true;
            this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
            // 
            // statusStripInfo
            // 
            this.statusStripInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelInfo,
            this.toolStripProgressBarInfo});
            this.statusStripInfo.Location = new System.Drawing.Point(0, 555);
            this.statusStripInfo.Name = "statusStripInfo";
            this.statusStripInfo.Size = new System.Drawing.Size(760, 22);
            this.statusStripInfo.TabIndex = 20;
            this.statusStripInfo.Text = "statusStrip1";
            // 
            // toolStripStatusLabelInfo
            // 
            this.toolStripStatusLabelInfo.Name = "toolStripStatusLabelInfo";
            this.toolStripStatusLabelInfo.Size = new System.Drawing.Size(643, 17);
            this.toolStripStatusLabelInfo.Spring = true;
            this.toolStripStatusLabelInfo.Text = "Loading...";
            this.toolStripStatusLabelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripProgressBarInfo
            // 
            this.toolStripProgressBarInfo.Name = "toolStripProgressBarInfo";
            this.toolStripProgressBarInfo.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBarInfo.Step = 1;
            // 
            // FormMangaInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 577);
            this.Controls.Add(this.statusStripInfo);
            this.Controls.Add(this.buttonDownload);
            this.Controls.Add(this.checkBoxAll);
            this.Controls.Add(this.listViewChapter);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelTypeValue);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.labelStatusValue);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelGenresValue);
            this.Controls.Add(this.labelGenres);
            this.Controls.Add(this.labelArtistValue);
            this.Controls.Add(this.labelArtist);
            this.Controls.Add(this.labelAuthorValue);
            this.Controls.Add(this.labelAuthor);
            this.Controls.Add(this.labelAltNameValue);
            this.Controls.Add(this.labelAltName);
            this.Controls.Add(this.labelNameValue);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.pictureBoxCover);
            this.MinimumSize = new System.Drawing.Size(600, 450);
            this.Name = "FormMangaInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Manga Info";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMangaInfo_FormClosing);
            this.Load += new System.EventHandler(this.FormMangaInfo_Load);
            this.statusStripInfo.ResumeLayout(false);
            this.statusStripInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.PictureBox pictureBoxCover;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelNameValue;
        private System.Windows.Forms.Label labelAltName;
        private System.Windows.Forms.Label labelAltNameValue;
        private System.Windows.Forms.Label labelAuthor;
        private System.Windows.Forms.Label labelAuthorValue;
        private System.Windows.Forms.Label labelArtist;
        private System.Windows.Forms.Label labelArtistValue;
        private System.Windows.Forms.Label labelGenres;
        private System.Windows.Forms.Label labelGenresValue;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Label labelStatusValue;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Label labelTypeValue;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.ListView listViewChapter;
        private System.Windows.Forms.ColumnHeader columnHeaderTitle;
        private System.Windows.Forms.ColumnHeader columnHeaderDate;
        private System.Windows.Forms.CheckBox checkBoxAll;
        private System.Windows.Forms.Button buttonDownload;
        private System.Windows.Forms.StatusStrip statusStripInfo;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelInfo;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBarInfo;
    }
}
