namespace Manga
{
    partial class CheckImageForm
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
            this.listViewLog = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.statusStripCheck = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelCheck = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarCheck = new System.Windows.Forms.ToolStripProgressBar();
            this.statusStripCheck.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewLog
            // 
            this.listViewLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listViewLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewLog.FullRowSelect = true;
            this.listViewLog.GridLines = true;
            this.listViewLog.Location = new System.Drawing.Point(0, 0);
            this.listViewLog.Name = "listViewLog";
            this.listViewLog.Size = new System.Drawing.Size(1045, 459);
            this.listViewLog.TabIndex = 0;
            this.listViewLog.UseCompatibleStateImageBehavior = false;
            this.listViewLog.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Filename";
            this.columnHeader1.Width = 500;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "EH";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Type";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Comment";
            this.columnHeader4.Width = 400;
            // 
            // statusStripCheck
            // 
            this.statusStripCheck.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelCheck,
            this.toolStripProgressBarCheck});
            this.statusStripCheck.Location = new System.Drawing.Point(0, 437);
            this.statusStripCheck.Name = "statusStripCheck";
            this.statusStripCheck.Size = new System.Drawing.Size(1045, 22);
            this.statusStripCheck.TabIndex = 1;
            this.statusStripCheck.Text = "statusStrip1";
            // 
            // toolStripStatusLabelCheck
            // 
            this.toolStripStatusLabelCheck.Name = "toolStripStatusLabelCheck";
            this.toolStripStatusLabelCheck.Size = new System.Drawing.Size(11, 17);
            this.toolStripStatusLabelCheck.Text = "-";
            // 
            // toolStripProgressBarCheck
            // 
            this.toolStripProgressBarCheck.Name = "toolStripProgressBarCheck";
            this.toolStripProgressBarCheck.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBarCheck.Step = 1;
            // 
            // CheckImageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1045, 459);
            this.Controls.Add(this.statusStripCheck);
            this.Controls.Add(this.listViewLog);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckImageForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Check Image Width";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CheckImageForm_FormClosing);
            this.Load += new System.EventHandler(this.CheckImageForm_Load);
            this.statusStripCheck.ResumeLayout(false);
            this.statusStripCheck.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView listViewLog;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.StatusStrip statusStripCheck;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCheck;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBarCheck;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
    }
}
