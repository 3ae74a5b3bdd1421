namespace Manga
{
    partial class FormFollowManga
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
            this.listViewFollow = new System.Windows.Forms.ListView();
            this.columnHeaderWebsite = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderStatus = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderLastChapter = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonFollow = new System.Windows.Forms.Button();
            this.buttonNotFollow = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listViewFollow
            // 
            this.listViewFollow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.listViewFollow.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderWebsite,
            this.columnHeaderName,
            this.columnHeaderStatus,
            this.columnHeaderLastChapter});
            this.listViewFollow.FullRowSelect = true;
            this.listViewFollow.GridLines = true;
            this.listViewFollow.HideSelection = false;
            this.listViewFollow.Location = new System.Drawing.Point(12, 12);
            this.listViewFollow.Name = "listViewFollow";
            this.listViewFollow.Size = new System.Drawing.Size(710, 380);
            this.listViewFollow.TabIndex = 0;
            this.listViewFollow.UseCompatibleStateImageBehavior = false;
            this.listViewFollow.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderWebsite
            // 
            this.columnHeaderWebsite.Text = "Website";
            this.columnHeaderWebsite.Width = 100;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 200;
            // 
            // columnHeaderStatus
            // 
            this.columnHeaderStatus.Text = "Status";
            this.columnHeaderStatus.Width = 90;
            // 
            // columnHeaderLastChapter
            // 
            this.columnHeaderLastChapter.Text = "Last Chapter";
            this.columnHeaderLastChapter.Width = 300;
            // 
            // buttonFollow
            // 
            this.buttonFollow.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.buttonFollow.Location = new System.Drawing.Point(485, 398);
            this.buttonFollow.Name = "buttonFollow";
            this.buttonFollow.Size = new System.Drawing.Size(75, 23);
            this.buttonFollow.TabIndex = 1;
            this.buttonFollow.Text = "Follow";
            this.buttonFollow.UseVisualStyleBackColor = true;
            this.buttonFollow.Click += new System.EventHandler(this.buttonFollow_Click);
            // 
            // buttonNotFollow
            // 
            this.buttonNotFollow.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.buttonNotFollow.Location = new System.Drawing.Point(566, 398);
            this.buttonNotFollow.Name = "buttonNotFollow";
            this.buttonNotFollow.Size = new System.Drawing.Size(75, 23);
            this.buttonNotFollow.TabIndex = 2;
            this.buttonNotFollow.Text = "Not Follow";
            this.buttonNotFollow.UseVisualStyleBackColor = true;
            this.buttonNotFollow.Click += new System.EventHandler(this.buttonNotFollow_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.buttonRemove.Location = new System.Drawing.Point(647, 398);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonRemove.TabIndex = 3;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // FormFollowManga
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(734, 433);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonNotFollow);
            this.Controls.Add(this.buttonFollow);
            this.Controls.Add(this.listViewFollow);
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "FormFollowManga";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Follow List";
            this.Load += new System.EventHandler(this.FormFollowManga_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ListView listViewFollow;
        private System.Windows.Forms.ColumnHeader columnHeaderWebsite;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderStatus;
        private System.Windows.Forms.ColumnHeader columnHeaderLastChapter;
        private System.Windows.Forms.Button buttonFollow;
        private System.Windows.Forms.Button buttonNotFollow;
        private System.Windows.Forms.Button buttonRemove;
    }
}
