namespace Manga
{
    partial class SelectWebsiteForm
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
            this.buttonSelect = new System.Windows.Forms.Button();
            this.groupedComboBoxWebsite = new Manga.Common.GroupedComboBox();
            this.SuspendLayout();
            // 
            // buttonSelect
            // 
            this.buttonSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSelect.Location = new System.Drawing.Point(256, 12);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(75, 23);
            this.buttonSelect.TabIndex = 0;
            this.buttonSelect.Text = "Select";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // groupedComboBoxWebsite
            // 
            this.groupedComboBoxWebsite.DropDownHeight = 500;
            this.groupedComboBoxWebsite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.groupedComboBoxWebsite.FormattingEnabled = true;
            this.groupedComboBoxWebsite.GroupMember = "";
            this.groupedComboBoxWebsite.IntegralHeight = false;
            this.groupedComboBoxWebsite.Location = new System.Drawing.Point(12, 12);
            this.groupedComboBoxWebsite.Name = "groupedComboBoxWebsite";
            this.groupedComboBoxWebsite.Size = new System.Drawing.Size(238, 21);
            this.groupedComboBoxWebsite.TabIndex = 1;
            // 
            // SelectWebsiteForm
            // 
            this.AcceptButton = this.buttonSelect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(343, 46);
            this.Controls.Add(this.groupedComboBoxWebsite);
            this.Controls.Add(this.buttonSelect);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectWebsiteForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Please select website";
            this.Load += new System.EventHandler(this.SelectWebsiteForm_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button buttonSelect;
        private Manga.Common.GroupedComboBox groupedComboBoxWebsite;
    }
}
