namespace Manga
{
    partial class FormQueues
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormQueues));
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.listViewJobs = new System.Windows.Forms.ListView();
            this.contextMenuStripJobs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxJobs = new System.Windows.Forms.GroupBox();
            this.groupBoxEmail = new System.Windows.Forms.GroupBox();
            this.listViewEmail = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripEmail = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteSelectedToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripJobs.SuspendLayout();
            this.groupBoxJobs.SuspendLayout();
            this.groupBoxEmail.SuspendLayout();
            this.contextMenuStripEmail.SuspendLayout();
            this.SuspendLayout();
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Status";
            this.columnHeader1.Width = 120;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Name";
            this.columnHeader2.Width = 400;
            // 
            // listViewJobs
            // 
            this.listViewJobs.AllowDrop = true;
            this.listViewJobs.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.listViewJobs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewJobs.ContextMenuStrip = this.contextMenuStripJobs;
            this.listViewJobs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewJobs.FullRowSelect = true;
            this.listViewJobs.GridLines = true;
            this.listViewJobs.Location = new System.Drawing.Point(3, 16);
            this.listViewJobs.Name = "listViewJobs";
            this.listViewJobs.Size = new System.Drawing.Size(553, 270);
            this.listViewJobs.TabIndex = 0;
            this.listViewJobs.UseCompatibleStateImageBehavior = false;
            this.listViewJobs.View = System.Windows.Forms.View.Details;
            this.listViewJobs.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewJobs_ItemDrag);
            this.listViewJobs.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewJobs_DragDrop);
            this.listViewJobs.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewJobs_DragEnter);
            this.listViewJobs.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewJobs_DragOver);
            this.listViewJobs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewJobs_KeyDown);
            // 
            // contextMenuStripJobs
            // 
            this.contextMenuStripJobs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteSelectedToolStripMenuItem,
            this.deleteAllToolStripMenuItem});
            this.contextMenuStripJobs.Name = "contextMenuStripJobs";
            this.contextMenuStripJobs.Size = new System.Drawing.Size(155, 48);
            this.contextMenuStripJobs.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripJobs_Opening);
            // 
            // deleteSelectedToolStripMenuItem
            // 
            this.deleteSelectedToolStripMenuItem.Name = "deleteSelectedToolStripMenuItem";
            this.deleteSelectedToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.deleteSelectedToolStripMenuItem.Text = "Delete Selected";
            this.deleteSelectedToolStripMenuItem.Click += new System.EventHandler(this.deleteSelectedToolStripMenuItem_Click);
            // 
            // deleteAllToolStripMenuItem
            // 
            this.deleteAllToolStripMenuItem.Name = "deleteAllToolStripMenuItem";
            this.deleteAllToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.deleteAllToolStripMenuItem.Text = "Delete All";
            this.deleteAllToolStripMenuItem.Click += new System.EventHandler(this.deleteAllToolStripMenuItem_Click);
            // 
            // groupBoxJobs
            // 
            this.groupBoxJobs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxJobs.Controls.Add(this.listViewJobs);
            this.groupBoxJobs.Location = new System.Drawing.Point(12, 12);
            this.groupBoxJobs.Name = "groupBoxJobs";
            this.groupBoxJobs.Size = new System.Drawing.Size(559, 289);
            this.groupBoxJobs.TabIndex = 1;
            this.groupBoxJobs.TabStop = false;
            this.groupBoxJobs.Text = "Jobs Queue";
            // 
            // groupBoxEmail
            // 
            this.groupBoxEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxEmail.Controls.Add(this.listViewEmail);
            this.groupBoxEmail.Location = new System.Drawing.Point(12, 307);
            this.groupBoxEmail.Name = "groupBoxEmail";
            this.groupBoxEmail.Size = new System.Drawing.Size(559, 154);
            this.groupBoxEmail.TabIndex = 2;
            this.groupBoxEmail.TabStop = false;
            this.groupBoxEmail.Text = "Email Queue";
            // 
            // listViewEmail
            // 
            this.listViewEmail.AllowDrop = true;
            this.listViewEmail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.listViewEmail.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
            this.listViewEmail.ContextMenuStrip = this.contextMenuStripEmail;
            this.listViewEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewEmail.FullRowSelect = true;
            this.listViewEmail.GridLines = true;
            this.listViewEmail.Location = new System.Drawing.Point(3, 16);
            this.listViewEmail.Name = "listViewEmail";
            this.listViewEmail.Size = new System.Drawing.Size(553, 135);
            this.listViewEmail.TabIndex = 1;
            this.listViewEmail.UseCompatibleStateImageBehavior = false;
            this.listViewEmail.View = System.Windows.Forms.View.Details;
            this.listViewEmail.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewEmail_ItemDrag);
            this.listViewEmail.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewEmail_DragDrop);
            this.listViewEmail.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewEmail_DragEnter);
            this.listViewEmail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewEmail_KeyDown);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Status";
            this.columnHeader3.Width = 120;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Name";
            this.columnHeader4.Width = 400;
            // 
            // contextMenuStripEmail
            // 
            this.contextMenuStripEmail.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteSelectedToolStripMenuItem1,
            this.deleteAllToolStripMenuItem1});
            this.contextMenuStripEmail.Name = "contextMenuStripEmail";
            this.contextMenuStripEmail.Size = new System.Drawing.Size(155, 48);
            this.contextMenuStripEmail.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripEmail_Opening);
            // 
            // deleteSelectedToolStripMenuItem1
            // 
            this.deleteSelectedToolStripMenuItem1.Name = "deleteSelectedToolStripMenuItem1";
            this.deleteSelectedToolStripMenuItem1.Size = new System.Drawing.Size(154, 22);
            this.deleteSelectedToolStripMenuItem1.Text = "Delete Selected";
            this.deleteSelectedToolStripMenuItem1.Click += new System.EventHandler(this.deleteSelectedToolStripMenuItem1_Click);
            // 
            // deleteAllToolStripMenuItem1
            // 
            this.deleteAllToolStripMenuItem1.Name = "deleteAllToolStripMenuItem1";
            this.deleteAllToolStripMenuItem1.Size = new System.Drawing.Size(154, 22);
            this.deleteAllToolStripMenuItem1.Text = "Delete All";
            this.deleteAllToolStripMenuItem1.Click += new System.EventHandler(this.deleteAllToolStripMenuItem1_Click);
            // 
            // FormQueues
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(585, 473);
            this.Controls.Add(this.groupBoxEmail);
            this.Controls.Add(this.groupBoxJobs);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormQueues";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Queues";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormQueues_Load);
            this.contextMenuStripJobs.ResumeLayout(false);
            this.groupBoxJobs.ResumeLayout(false);
            this.groupBoxEmail.ResumeLayout(false);
            this.contextMenuStripEmail.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ListView listViewJobs;
        private System.Windows.Forms.GroupBox groupBoxJobs;
        private System.Windows.Forms.GroupBox groupBoxEmail;
        private System.Windows.Forms.ListView listViewEmail;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripJobs;
        private System.Windows.Forms.ToolStripMenuItem deleteSelectedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAllToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripEmail;
        private System.Windows.Forms.ToolStripMenuItem deleteSelectedToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem deleteAllToolStripMenuItem1;
    }
}
