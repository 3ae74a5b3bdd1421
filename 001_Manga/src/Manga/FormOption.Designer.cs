namespace Manga
{
    partial class FormOption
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOption));
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxSavePath = new System.Windows.Forms.TextBox();
            this.buttonChangeSavePath = new System.Windows.Forms.Button();
            this.tabControlOption = new System.Windows.Forms.TabControl();
            this.tabPageMain = new System.Windows.Forms.TabPage();
            this.checkBoxLoadPlugin = new System.Windows.Forms.CheckBox();
            this.checkBoxCheckVersionUpdate = new System.Windows.Forms.CheckBox();
            this.checkBoxRemoveFinishJob = new System.Windows.Forms.CheckBox();
            this.checkBoxSaveJobList = new System.Windows.Forms.CheckBox();
            this.checkBoxSaveSearchList = new System.Windows.Forms.CheckBox();
            this.checkBoxAutoDetectClipboard = new System.Windows.Forms.CheckBox();
            this.checkBoxMinToTray = new System.Windows.Forms.CheckBox();
            this.checkBoxConfirmExit = new System.Windows.Forms.CheckBox();
            this.tabPageMangaList = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radioButtonMGroupNone = new System.Windows.Forms.RadioButton();
            this.radioButtonMGroupLAG = new System.Windows.Forms.RadioButton();
            this.radioButtonMGroupG = new System.Windows.Forms.RadioButton();
            this.radioButtonMGroupL = new System.Windows.Forms.RadioButton();
            this.listViewMangaList = new System.Windows.Forms.ListView();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.tabPageSearch = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonSGroupNone = new System.Windows.Forms.RadioButton();
            this.radioButtonSGroupLAG = new System.Windows.Forms.RadioButton();
            this.radioButtonSGroupG = new System.Windows.Forms.RadioButton();
            this.radioButtonSGroupL = new System.Windows.Forms.RadioButton();
            this.listViewSearch = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.tabPageDetect = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButtonDGroupNone = new System.Windows.Forms.RadioButton();
            this.radioButtonDGroupLAG = new System.Windows.Forms.RadioButton();
            this.radioButtonDGroupG = new System.Windows.Forms.RadioButton();
            this.radioButtonDGroupL = new System.Windows.Forms.RadioButton();
            this.listViewDetect = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.tabPageDownload = new System.Windows.Forms.TabPage();
            this.checkBoxResumeDL = new System.Windows.Forms.CheckBox();
            this.trackBarMaxRetry = new System.Windows.Forms.TrackBar();
            this.label4 = new System.Windows.Forms.Label();
            this.labelMaxRetryValue = new System.Windows.Forms.Label();
            this.checkBoxMangafoxWatermark = new System.Windows.Forms.CheckBox();
            this.checkBoxAlertDLSound = new System.Windows.Forms.CheckBox();
            this.checkBoxAlertDLMsg = new System.Windows.Forms.CheckBox();
            this.trackBarMaxDL = new System.Windows.Forms.TrackBar();
            this.label2 = new System.Windows.Forms.Label();
            this.labelMaxDLValue = new System.Windows.Forms.Label();
            this.checkBoxZip = new System.Windows.Forms.CheckBox();
            this.tabPageFollow = new System.Windows.Forms.TabPage();
            this.checkBoxSendDL2Email = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textBoxEmailSMTPPassword = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBoxEmailSMTPUser = new System.Windows.Forms.TextBox();
            this.checkBoxEmailSSL = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxEmailSMTPPort = new System.Windows.Forms.TextBox();
            this.comboBoxEmailSMTPList = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxEmailSMTP = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.checkBoxAlertToEmail = new System.Windows.Forms.CheckBox();
            this.labelUpdateMins = new System.Windows.Forms.Label();
            this.checkBoxAutoUpdate = new System.Windows.Forms.CheckBox();
            this.checkBoxAlertUpdateSound = new System.Windows.Forms.CheckBox();
            this.checkBoxAlertUpdateMsg = new System.Windows.Forms.CheckBox();
            this.trackBarUpdateMins = new System.Windows.Forms.TrackBar();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPageProxy = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxProxyPassword = new System.Windows.Forms.TextBox();
            this.textBoxProxyUser = new System.Windows.Forms.TextBox();
            this.checkBoxUseProxy = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxProxyPort = new System.Windows.Forms.TextBox();
            this.textBoxProxyHost = new System.Windows.Forms.TextBox();
            this.tabPagePlugin = new System.Windows.Forms.TabPage();
            this.listViewPlugin = new System.Windows.Forms.ListView();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.toolTipOption = new System.Windows.Forms.ToolTip(this.components);
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControlOption.SuspendLayout();
            this.tabPageMain.SuspendLayout();
            this.tabPageMangaList.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabPageSearch.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPageDetect.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPageDownload.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMaxRetry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMaxDL)).BeginInit();
            this.tabPageFollow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarUpdateMins)).BeginInit();
            this.tabPageProxy.SuspendLayout();
            this.tabPagePlugin.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(56, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Save Path";
            // 
            // textBoxSavePath
            // 
            this.textBoxSavePath.Location = new System.Drawing.Point(119, 16);
            this.textBoxSavePath.Name = "textBoxSavePath";
            this.textBoxSavePath.ReadOnly = true;
            this.textBoxSavePath.Size = new System.Drawing.Size(519, 20);
            this.textBoxSavePath.TabIndex = 1;
            // 
            // buttonChangeSavePath
            // 
            this.buttonChangeSavePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.buttonChangeSavePath.Location = new System.Drawing.Point(644, 14);
            this.buttonChangeSavePath.Name = "buttonChangeSavePath";
            this.buttonChangeSavePath.Size = new System.Drawing.Size(75, 23);
            this.buttonChangeSavePath.TabIndex = 2;
            this.buttonChangeSavePath.Text = "Change";
            this.buttonChangeSavePath.UseVisualStyleBackColor = true;
            this.buttonChangeSavePath.Click += new System.EventHandler(this.buttonChangeSavePath_Click);
            // 
            // tabControlOption
            // 
            this.tabControlOption.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlOption.Controls.Add(this.tabPageMain);
            this.tabControlOption.Controls.Add(this.tabPageMangaList);
            this.tabControlOption.Controls.Add(this.tabPageSearch);
            this.tabControlOption.Controls.Add(this.tabPageDetect);
            this.tabControlOption.Controls.Add(this.tabPageDownload);
            this.tabControlOption.Controls.Add(this.tabPageFollow);
            this.tabControlOption.Controls.Add(this.tabPageProxy);
            this.tabControlOption.Controls.Add(this.tabPagePlugin);
            this.tabControlOption.Location = new System.Drawing.Point(0, 0);
            this.tabControlOption.Name = "tabControlOption";
            this.tabControlOption.SelectedIndex = 0;
            this.tabControlOption.Size = new System.Drawing.Size(752, 465);
            this.tabControlOption.TabIndex = 12;
            // 
            // tabPageMain
            // 
            this.tabPageMain.Controls.Add(this.checkBoxLoadPlugin);
            this.tabPageMain.Controls.Add(this.checkBoxCheckVersionUpdate);
            this.tabPageMain.Controls.Add(this.checkBoxRemoveFinishJob);
            this.tabPageMain.Controls.Add(this.checkBoxSaveJobList);
            this.tabPageMain.Controls.Add(this.checkBoxSaveSearchList);
            this.tabPageMain.Controls.Add(this.checkBoxAutoDetectClipboard);
            this.tabPageMain.Controls.Add(this.checkBoxMinToTray);
            this.tabPageMain.Controls.Add(this.checkBoxConfirmExit);
            this.tabPageMain.Controls.Add(this.label1);
            this.tabPageMain.Controls.Add(this.textBoxSavePath);
            this.tabPageMain.Controls.Add(this.buttonChangeSavePath);
            this.tabPageMain.Location = new System.Drawing.Point(4, 22);
            this.tabPageMain.Name = "tabPageMain";
            this.tabPageMain.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMain.Size = new System.Drawing.Size(744, 439);
            this.tabPageMain.TabIndex = 0;
            this.tabPageMain.Text = "Main";
            this.tabPageMain.UseVisualStyleBackColor = true;
            // 
            // checkBoxLoadPlugin
            // 
            this.checkBoxLoadPlugin.AutoSize = true;
            this.checkBoxLoadPlugin.Checked = true;
            this.checkBoxLoadPlugin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxLoadPlugin.Location = new System.Drawing.Point(540, 42);
            this.checkBoxLoadPlugin.Name = "checkBoxLoadPlugin";
            this.checkBoxLoadPlugin.Size = new System.Drawing.Size(82, 17);
            this.checkBoxLoadPlugin.TabIndex = 24;
            this.checkBoxLoadPlugin.Text = "Load Plugin";
            this.checkBoxLoadPlugin.UseVisualStyleBackColor = true;
            // 
            // checkBoxCheckVersionUpdate
            // 
            this.checkBoxCheckVersionUpdate.AutoSize = true;
            this.checkBoxCheckVersionUpdate.Checked = true;
            this.checkBoxCheckVersionUpdate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCheckVersionUpdate.Location = new System.Drawing.Point(119, 180);
            this.checkBoxCheckVersionUpdate.Name = "checkBoxCheckVersionUpdate";
            this.checkBoxCheckVersionUpdate.Size = new System.Drawing.Size(185, 17);
            this.checkBoxCheckVersionUpdate.TabIndex = 23;
            this.checkBoxCheckVersionUpdate.Text = "Check Update Version on Startup";
            this.checkBoxCheckVersionUpdate.UseVisualStyleBackColor = true;
            // 
            // checkBoxRemoveFinishJob
            // 
            this.checkBoxRemoveFinishJob.AutoSize = true;
            this.checkBoxRemoveFinishJob.Checked = true;
            this.checkBoxRemoveFinishJob.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRemoveFinishJob.Location = new System.Drawing.Point(119, 157);
            this.checkBoxRemoveFinishJob.Name = "checkBoxRemoveFinishJob";
            this.checkBoxRemoveFinishJob.Size = new System.Drawing.Size(158, 17);
            this.checkBoxRemoveFinishJob.TabIndex = 22;
            this.checkBoxRemoveFinishJob.Text = "Remove FINISH Job on exit";
            this.checkBoxRemoveFinishJob.UseVisualStyleBackColor = true;
            // 
            // checkBoxSaveJobList
            // 
            this.checkBoxSaveJobList.AutoSize = true;
            this.checkBoxSaveJobList.Checked = true;
            this.checkBoxSaveJobList.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSaveJobList.Location = new System.Drawing.Point(119, 134);
            this.checkBoxSaveJobList.Name = "checkBoxSaveJobList";
            this.checkBoxSaveJobList.Size = new System.Drawing.Size(90, 17);
            this.checkBoxSaveJobList.TabIndex = 21;
            this.checkBoxSaveJobList.Text = "Save Job List";
            this.checkBoxSaveJobList.UseVisualStyleBackColor = true;
            // 
            // checkBoxSaveSearchList
            // 
            this.checkBoxSaveSearchList.AutoSize = true;
            this.checkBoxSaveSearchList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.checkBoxSaveSearchList.Location = new System.Drawing.Point(119, 111);
            this.checkBoxSaveSearchList.Name = "checkBoxSaveSearchList";
            this.checkBoxSaveSearchList.Size = new System.Drawing.Size(123, 17);
            this.checkBoxSaveSearchList.TabIndex = 20;
            this.checkBoxSaveSearchList.Text = "Save Search List";
            this.checkBoxSaveSearchList.UseVisualStyleBackColor = true;
            this.checkBoxSaveSearchList.CheckedChanged += new System.EventHandler(this.checkBoxSaveSearchList_CheckedChanged);
            // 
            // checkBoxAutoDetectClipboard
            // 
            this.checkBoxAutoDetectClipboard.AutoSize = true;
            this.checkBoxAutoDetectClipboard.Checked = true;
            this.checkBoxAutoDetectClipboard.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoDetectClipboard.Location = new System.Drawing.Point(119, 42);
            this.checkBoxAutoDetectClipboard.Name = "checkBoxAutoDetectClipboard";
            this.checkBoxAutoDetectClipboard.Size = new System.Drawing.Size(151, 17);
            this.checkBoxAutoDetectClipboard.TabIndex = 19;
            this.checkBoxAutoDetectClipboard.Text = "Auto Clipboard Detect (F6)";
            this.checkBoxAutoDetectClipboard.UseVisualStyleBackColor = true;
            // 
            // checkBoxMinToTray
            // 
            this.checkBoxMinToTray.AutoSize = true;
            this.checkBoxMinToTray.Checked = true;
            this.checkBoxMinToTray.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMinToTray.Location = new System.Drawing.Point(119, 65);
            this.checkBoxMinToTray.Name = "checkBoxMinToTray";
            this.checkBoxMinToTray.Size = new System.Drawing.Size(98, 17);
            this.checkBoxMinToTray.TabIndex = 18;
            this.checkBoxMinToTray.Text = "Minimize to tray";
            this.checkBoxMinToTray.UseVisualStyleBackColor = true;
            // 
            // checkBoxConfirmExit
            // 
            this.checkBoxConfirmExit.AutoSize = true;
            this.checkBoxConfirmExit.Checked = true;
            this.checkBoxConfirmExit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxConfirmExit.Location = new System.Drawing.Point(119, 88);
            this.checkBoxConfirmExit.Name = "checkBoxConfirmExit";
            this.checkBoxConfirmExit.Size = new System.Drawing.Size(81, 17);
            this.checkBoxConfirmExit.TabIndex = 17;
            this.checkBoxConfirmExit.Text = "Confrim Exit";
            this.checkBoxConfirmExit.UseVisualStyleBackColor = true;
            // 
            // tabPageMangaList
            // 
            this.tabPageMangaList.Controls.Add(this.groupBox3);
            this.tabPageMangaList.Controls.Add(this.listViewMangaList);
            this.tabPageMangaList.Location = new System.Drawing.Point(4, 22);
            this.tabPageMangaList.Name = "tabPageMangaList";
            this.tabPageMangaList.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMangaList.Size = new System.Drawing.Size(744, 439);
            this.tabPageMangaList.TabIndex = 6;
            this.tabPageMangaList.Text = "MangaList";
            this.tabPageMangaList.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.radioButtonMGroupNone);
            this.groupBox3.Controls.Add(this.radioButtonMGroupLAG);
            this.groupBox3.Controls.Add(this.radioButtonMGroupG);
            this.groupBox3.Controls.Add(this.radioButtonMGroupL);
            this.groupBox3.Location = new System.Drawing.Point(8, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(728, 54);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            // 
            // radioButtonMGroupNone
            // 
            this.radioButtonMGroupNone.AutoSize = true;
            this.radioButtonMGroupNone.Location = new System.Drawing.Point(536, 19);
            this.radioButtonMGroupNone.Name = "radioButtonMGroupNone";
            this.radioButtonMGroupNone.Size = new System.Drawing.Size(81, 17);
            this.radioButtonMGroupNone.TabIndex = 3;
            this.radioButtonMGroupNone.Text = "Group none";
            this.radioButtonMGroupNone.UseVisualStyleBackColor = true;
            this.radioButtonMGroupNone.CheckedChanged += new System.EventHandler(this.radioButtonMGroupNone_CheckedChanged);
            // 
            // radioButtonMGroupLAG
            // 
            this.radioButtonMGroupLAG.AutoSize = true;
            this.radioButtonMGroupLAG.Location = new System.Drawing.Point(370, 19);
            this.radioButtonMGroupLAG.Name = "radioButtonMGroupLAG";
            this.radioButtonMGroupLAG.Size = new System.Drawing.Size(160, 17);
            this.radioButtonMGroupLAG.TabIndex = 2;
            this.radioButtonMGroupLAG.Text = "Group by Language && Group";
            this.radioButtonMGroupLAG.UseVisualStyleBackColor = true;
            this.radioButtonMGroupLAG.CheckedChanged += new System.EventHandler(this.radioButtonMGroupLAG_CheckedChanged);
            // 
            // radioButtonMGroupG
            // 
            this.radioButtonMGroupG.AutoSize = true;
            this.radioButtonMGroupG.Location = new System.Drawing.Point(237, 19);
            this.radioButtonMGroupG.Name = "radioButtonMGroupG";
            this.radioButtonMGroupG.Size = new System.Drawing.Size(127, 17);
            this.radioButtonMGroupG.TabIndex = 1;
            this.radioButtonMGroupG.Text = "Group by Group Type";
            this.radioButtonMGroupG.UseVisualStyleBackColor = true;
            this.radioButtonMGroupG.CheckedChanged += new System.EventHandler(this.radioButtonMGroupG_CheckedChanged);
            // 
            // radioButtonMGroupL
            // 
            this.radioButtonMGroupL.AutoSize = true;
            this.radioButtonMGroupL.Checked = true;
            this.radioButtonMGroupL.Location = new System.Drawing.Point(112, 19);
            this.radioButtonMGroupL.Name = "radioButtonMGroupL";
            this.radioButtonMGroupL.Size = new System.Drawing.Size(119, 17);
            this.radioButtonMGroupL.TabIndex = 0;
            this.radioButtonMGroupL.TabStop = true;
            this.radioButtonMGroupL.Text = "Group by Language";
            this.radioButtonMGroupL.UseVisualStyleBackColor = true;
            this.radioButtonMGroupL.CheckedChanged += new System.EventHandler(this.radioButtonMGroupL_CheckedChanged);
            // 
            // listViewMangaList
            // 
            this.listViewMangaList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewMangaList.CheckBoxes = true;
            this.listViewMangaList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15});
            this.listViewMangaList.FullRowSelect = true;
            this.listViewMangaList.GridLines = true;
            this.listViewMangaList.Location = new System.Drawing.Point(3, 63);
            this.listViewMangaList.Name = "listViewMangaList";
            this.listViewMangaList.Size = new System.Drawing.Size(738, 373);
            this.listViewMangaList.TabIndex = 4;
            this.toolTipOption.SetToolTip(this.listViewMangaList, "Select website for perform search in main form");
            this.listViewMangaList.UseCompatibleStateImageBehavior = false;
            this.listViewMangaList.View = System.Windows.Forms.View.Details;
            this.listViewMangaList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewMangaList_ItemCheck);
            this.listViewMangaList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView_ItemCheckRefused);
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Website";
            this.columnHeader11.Width = 120;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Status";
            this.columnHeader12.Width = 100;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Language";
            this.columnHeader13.Width = 80;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Group";
            this.columnHeader14.Width = 120;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Description";
            this.columnHeader15.Width = 280;
            // 
            // tabPageSearch
            // 
            this.tabPageSearch.Controls.Add(this.groupBox1);
            this.tabPageSearch.Controls.Add(this.listViewSearch);
            this.tabPageSearch.Location = new System.Drawing.Point(4, 22);
            this.tabPageSearch.Name = "tabPageSearch";
            this.tabPageSearch.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSearch.Size = new System.Drawing.Size(744, 439);
            this.tabPageSearch.TabIndex = 1;
            this.tabPageSearch.Text = "Search";
            this.tabPageSearch.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.radioButtonSGroupNone);
            this.groupBox1.Controls.Add(this.radioButtonSGroupLAG);
            this.groupBox1.Controls.Add(this.radioButtonSGroupG);
            this.groupBox1.Controls.Add(this.radioButtonSGroupL);
            this.groupBox1.Location = new System.Drawing.Point(8, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(728, 54);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // radioButtonSGroupNone
            // 
            this.radioButtonSGroupNone.AutoSize = true;
            this.radioButtonSGroupNone.Location = new System.Drawing.Point(536, 19);
            this.radioButtonSGroupNone.Name = "radioButtonSGroupNone";
            this.radioButtonSGroupNone.Size = new System.Drawing.Size(81, 17);
            this.radioButtonSGroupNone.TabIndex = 3;
            this.radioButtonSGroupNone.Text = "Group none";
            this.radioButtonSGroupNone.UseVisualStyleBackColor = true;
            this.radioButtonSGroupNone.CheckedChanged += new System.EventHandler(this.radioButtonSGroupNone_CheckedChanged);
            // 
            // radioButtonSGroupLAG
            // 
            this.radioButtonSGroupLAG.AutoSize = true;
            this.radioButtonSGroupLAG.Location = new System.Drawing.Point(370, 19);
            this.radioButtonSGroupLAG.Name = "radioButtonSGroupLAG";
            this.radioButtonSGroupLAG.Size = new System.Drawing.Size(160, 17);
            this.radioButtonSGroupLAG.TabIndex = 2;
            this.radioButtonSGroupLAG.Text = "Group by Language && Group";
            this.radioButtonSGroupLAG.UseVisualStyleBackColor = true;
            this.radioButtonSGroupLAG.CheckedChanged += new System.EventHandler(this.radioButtonSGroupLAG_CheckedChanged);
            // 
            // radioButtonSGroupG
            // 
            this.radioButtonSGroupG.AutoSize = true;
            this.radioButtonSGroupG.Location = new System.Drawing.Point(237, 19);
            this.radioButtonSGroupG.Name = "radioButtonSGroupG";
            this.radioButtonSGroupG.Size = new System.Drawing.Size(127, 17);
            this.radioButtonSGroupG.TabIndex = 1;
            this.radioButtonSGroupG.Text = "Group by Group Type";
            this.radioButtonSGroupG.UseVisualStyleBackColor = true;
            this.radioButtonSGroupG.CheckedChanged += new System.EventHandler(this.radioButtonSGroupG_CheckedChanged);
            // 
            // radioButtonSGroupL
            // 
            this.radioButtonSGroupL.AutoSize = true;
            this.radioButtonSGroupL.Checked = true;
            this.radioButtonSGroupL.Location = new System.Drawing.Point(112, 19);
            this.radioButtonSGroupL.Name = "radioButtonSGroupL";
            this.radioButtonSGroupL.Size = new System.Drawing.Size(119, 17);
            this.radioButtonSGroupL.TabIndex = 0;
            this.radioButtonSGroupL.TabStop = true;
            this.radioButtonSGroupL.Text = "Group by Language";
            this.radioButtonSGroupL.UseVisualStyleBackColor = true;
            this.radioButtonSGroupL.CheckedChanged += new System.EventHandler(this.radioButtonSGroupL_CheckedChanged);
            // 
            // listViewSearch
            // 
            this.listViewSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewSearch.CheckBoxes = true;
            this.listViewSearch.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader9,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listViewSearch.FullRowSelect = true;
            this.listViewSearch.GridLines = true;
            this.listViewSearch.Location = new System.Drawing.Point(3, 63);
            this.listViewSearch.Name = "listViewSearch";
            this.listViewSearch.Size = new System.Drawing.Size(738, 373);
            this.listViewSearch.TabIndex = 2;
            this.toolTipOption.SetToolTip(this.listViewSearch, "Select website for perform search in main form");
            this.listViewSearch.UseCompatibleStateImageBehavior = false;
            this.listViewSearch.View = System.Windows.Forms.View.Details;
            this.listViewSearch.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewSearch_ItemCheck);
            this.listViewSearch.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView_ItemCheckRefused);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Website";
            this.columnHeader1.Width = 120;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Status";
            this.columnHeader9.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Language";
            this.columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Group";
            this.columnHeader3.Width = 120;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Description";
            this.columnHeader4.Width = 280;
            // 
            // tabPageDetect
            // 
            this.tabPageDetect.Controls.Add(this.groupBox2);
            this.tabPageDetect.Controls.Add(this.listViewDetect);
            this.tabPageDetect.Location = new System.Drawing.Point(4, 22);
            this.tabPageDetect.Name = "tabPageDetect";
            this.tabPageDetect.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDetect.Size = new System.Drawing.Size(744, 439);
            this.tabPageDetect.TabIndex = 5;
            this.tabPageDetect.Text = "Detect";
            this.tabPageDetect.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.radioButtonDGroupNone);
            this.groupBox2.Controls.Add(this.radioButtonDGroupLAG);
            this.groupBox2.Controls.Add(this.radioButtonDGroupG);
            this.groupBox2.Controls.Add(this.radioButtonDGroupL);
            this.groupBox2.Location = new System.Drawing.Point(8, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(728, 54);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            // 
            // radioButtonDGroupNone
            // 
            this.radioButtonDGroupNone.AutoSize = true;
            this.radioButtonDGroupNone.Location = new System.Drawing.Point(536, 19);
            this.radioButtonDGroupNone.Name = "radioButtonDGroupNone";
            this.radioButtonDGroupNone.Size = new System.Drawing.Size(81, 17);
            this.radioButtonDGroupNone.TabIndex = 3;
            this.radioButtonDGroupNone.Text = "Group none";
            this.radioButtonDGroupNone.UseVisualStyleBackColor = true;
            this.radioButtonDGroupNone.CheckedChanged += new System.EventHandler(this.radioButtonDGroupNone_CheckedChanged);
            // 
            // radioButtonDGroupLAG
            // 
            this.radioButtonDGroupLAG.AutoSize = true;
            this.radioButtonDGroupLAG.Location = new System.Drawing.Point(370, 19);
            this.radioButtonDGroupLAG.Name = "radioButtonDGroupLAG";
            this.radioButtonDGroupLAG.Size = new System.Drawing.Size(160, 17);
            this.radioButtonDGroupLAG.TabIndex = 2;
            this.radioButtonDGroupLAG.Text = "Group by Language && Group";
            this.radioButtonDGroupLAG.UseVisualStyleBackColor = true;
            this.radioButtonDGroupLAG.CheckedChanged += new System.EventHandler(this.radioButtonDGroupLAG_CheckedChanged);
            // 
            // radioButtonDGroupG
            // 
            this.radioButtonDGroupG.AutoSize = true;
            this.radioButtonDGroupG.Location = new System.Drawing.Point(237, 19);
            this.radioButtonDGroupG.Name = "radioButtonDGroupG";
            this.radioButtonDGroupG.Size = new System.Drawing.Size(127, 17);
            this.radioButtonDGroupG.TabIndex = 1;
            this.radioButtonDGroupG.Text = "Group by Group Type";
            this.radioButtonDGroupG.UseVisualStyleBackColor = true;
            this.radioButtonDGroupG.CheckedChanged += new System.EventHandler(this.radioButtonDGroupG_CheckedChanged);
            // 
            // radioButtonDGroupL
            // 
            this.radioButtonDGroupL.AutoSize = true;
            this.radioButtonDGroupL.Checked = true;
            this.radioButtonDGroupL.Location = new System.Drawing.Point(112, 19);
            this.radioButtonDGroupL.Name = "radioButtonDGroupL";
            this.radioButtonDGroupL.Size = new System.Drawing.Size(119, 17);
            this.radioButtonDGroupL.TabIndex = 0;
            this.radioButtonDGroupL.TabStop = true;
            this.radioButtonDGroupL.Text = "Group by Language";
            this.radioButtonDGroupL.UseVisualStyleBackColor = true;
            this.radioButtonDGroupL.CheckedChanged += new System.EventHandler(this.radioButtonDGroupL_CheckedChanged);
            // 
            // listViewDetect
            // 
            this.listViewDetect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewDetect.CheckBoxes = true;
            this.listViewDetect.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader10,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
            this.listViewDetect.FullRowSelect = true;
            this.listViewDetect.GridLines = true;
            this.listViewDetect.Location = new System.Drawing.Point(3, 63);
            this.listViewDetect.Name = "listViewDetect";
            this.listViewDetect.Size = new System.Drawing.Size(738, 370);
            this.listViewDetect.TabIndex = 3;
            this.toolTipOption.SetToolTip(this.listViewDetect, "Select website for clipboard detect");
            this.listViewDetect.UseCompatibleStateImageBehavior = false;
            this.listViewDetect.View = System.Windows.Forms.View.Details;
            this.listViewDetect.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewDetect_ItemCheck);
            this.listViewDetect.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView_ItemCheckRefused);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Website";
            this.columnHeader5.Width = 120;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Status";
            this.columnHeader10.Width = 100;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Language";
            this.columnHeader6.Width = 80;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Group";
            this.columnHeader7.Width = 120;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Description";
            this.columnHeader8.Width = 280;
            // 
            // tabPageDownload
            // 
            this.tabPageDownload.Controls.Add(this.checkBoxResumeDL);
            this.tabPageDownload.Controls.Add(this.trackBarMaxRetry);
            this.tabPageDownload.Controls.Add(this.label4);
            this.tabPageDownload.Controls.Add(this.labelMaxRetryValue);
            this.tabPageDownload.Controls.Add(this.checkBoxMangafoxWatermark);
            this.tabPageDownload.Controls.Add(this.checkBoxAlertDLSound);
            this.tabPageDownload.Controls.Add(this.checkBoxAlertDLMsg);
            this.tabPageDownload.Controls.Add(this.trackBarMaxDL);
            this.tabPageDownload.Controls.Add(this.label2);
            this.tabPageDownload.Controls.Add(this.labelMaxDLValue);
            this.tabPageDownload.Controls.Add(this.checkBoxZip);
            this.tabPageDownload.Location = new System.Drawing.Point(4, 22);
            this.tabPageDownload.Name = "tabPageDownload";
            this.tabPageDownload.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDownload.Size = new System.Drawing.Size(744, 439);
            this.tabPageDownload.TabIndex = 2;
            this.tabPageDownload.Text = "Download";
            this.tabPageDownload.UseVisualStyleBackColor = true;
            // 
            // checkBoxResumeDL
            // 
            this.checkBoxResumeDL.AutoSize = true;
            this.checkBoxResumeDL.Checked = true;
            this.checkBoxResumeDL.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxResumeDL.Location = new System.Drawing.Point(105, 122);
            this.checkBoxResumeDL.Name = "checkBoxResumeDL";
            this.checkBoxResumeDL.Size = new System.Drawing.Size(191, 17);
            this.checkBoxResumeDL.TabIndex = 24;
            this.checkBoxResumeDL.Text = "Resume Download Incomplete Job";
            this.checkBoxResumeDL.UseVisualStyleBackColor = true;
            // 
            // trackBarMaxRetry
            // 
            this.trackBarMaxRetry.Location = new System.Drawing.Point(105, 71);
            this.trackBarMaxRetry.Minimum = 1;
            this.trackBarMaxRetry.Name = "trackBarMaxRetry";
            this.trackBarMaxRetry.Size = new System.Drawing.Size(519, 45);
            this.trackBarMaxRetry.TabIndex = 21;
            this.toolTipOption.SetToolTip(this.trackBarMaxRetry, "Number of retry download");
            this.trackBarMaxRetry.Value = 3;
            this.trackBarMaxRetry.ValueChanged += new System.EventHandler(this.trackBarMaxRetry_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(44, 71);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "Max Retry";
            // 
            // labelMaxRetryValue
            // 
            this.labelMaxRetryValue.AutoSize = true;
            this.labelMaxRetryValue.Location = new System.Drawing.Point(650, 71);
            this.labelMaxRetryValue.Name = "labelMaxRetryValue";
            this.labelMaxRetryValue.Size = new System.Drawing.Size(10, 13);
            this.labelMaxRetryValue.TabIndex = 23;
            this.labelMaxRetryValue.Text = "-";
            // 
            // checkBoxMangafoxWatermark
            // 
            this.checkBoxMangafoxWatermark.AutoSize = true;
            this.checkBoxMangafoxWatermark.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.checkBoxMangafoxWatermark.Location = new System.Drawing.Point(425, 122);
            this.checkBoxMangafoxWatermark.Name = "checkBoxMangafoxWatermark";
            this.checkBoxMangafoxWatermark.Size = new System.Drawing.Size(199, 17);
            this.checkBoxMangafoxWatermark.TabIndex = 20;
            this.checkBoxMangafoxWatermark.Text = "Remove MangaFox Watermark";
            this.checkBoxMangafoxWatermark.UseVisualStyleBackColor = true;
            this.checkBoxMangafoxWatermark.CheckedChanged += new System.EventHandler(this.checkBoxMangafoxWatermark_CheckedChanged);
            // 
            // checkBoxAlertDLSound
            // 
            this.checkBoxAlertDLSound.AutoSize = true;
            this.checkBoxAlertDLSound.Checked = true;
            this.checkBoxAlertDLSound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAlertDLSound.Location = new System.Drawing.Point(105, 191);
            this.checkBoxAlertDLSound.Name = "checkBoxAlertDLSound";
            this.checkBoxAlertDLSound.Size = new System.Drawing.Size(132, 17);
            this.checkBoxAlertDLSound.TabIndex = 19;
            this.checkBoxAlertDLSound.Text = "Alert Download Sound";
            this.checkBoxAlertDLSound.UseVisualStyleBackColor = true;
            // 
            // checkBoxAlertDLMsg
            // 
            this.checkBoxAlertDLMsg.AutoSize = true;
            this.checkBoxAlertDLMsg.Checked = true;
            this.checkBoxAlertDLMsg.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAlertDLMsg.Location = new System.Drawing.Point(105, 168);
            this.checkBoxAlertDLMsg.Name = "checkBoxAlertDLMsg";
            this.checkBoxAlertDLMsg.Size = new System.Drawing.Size(144, 17);
            this.checkBoxAlertDLMsg.TabIndex = 18;
            this.checkBoxAlertDLMsg.Text = "Alert Download Message";
            this.checkBoxAlertDLMsg.UseVisualStyleBackColor = true;
            // 
            // trackBarMaxDL
            // 
            this.trackBarMaxDL.Location = new System.Drawing.Point(105, 20);
            this.trackBarMaxDL.Minimum = 1;
            this.trackBarMaxDL.Name = "trackBarMaxDL";
            this.trackBarMaxDL.Size = new System.Drawing.Size(519, 45);
            this.trackBarMaxDL.TabIndex = 14;
            this.trackBarMaxDL.Value = 3;
            this.trackBarMaxDL.Scroll += new System.EventHandler(this.trackBarMaxDL_Scroll);
            this.trackBarMaxDL.ValueChanged += new System.EventHandler(this.trackBarMaxDL_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Max Download";
            // 
            // labelMaxDLValue
            // 
            this.labelMaxDLValue.AutoSize = true;
            this.labelMaxDLValue.Location = new System.Drawing.Point(650, 20);
            this.labelMaxDLValue.Name = "labelMaxDLValue";
            this.labelMaxDLValue.Size = new System.Drawing.Size(10, 13);
            this.labelMaxDLValue.TabIndex = 17;
            this.labelMaxDLValue.Text = "-";
            // 
            // checkBoxZip
            // 
            this.checkBoxZip.AutoSize = true;
            this.checkBoxZip.Checked = true;
            this.checkBoxZip.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxZip.Location = new System.Drawing.Point(105, 145);
            this.checkBoxZip.Name = "checkBoxZip";
            this.checkBoxZip.Size = new System.Drawing.Size(111, 17);
            this.checkBoxZip.TabIndex = 16;
            this.checkBoxZip.Text = "Zip Download File";
            this.checkBoxZip.UseVisualStyleBackColor = true;
            // 
            // tabPageFollow
            // 
            this.tabPageFollow.Controls.Add(this.checkBoxSendDL2Email);
            this.tabPageFollow.Controls.Add(this.label13);
            this.tabPageFollow.Controls.Add(this.textBoxEmailSMTPPassword);
            this.tabPageFollow.Controls.Add(this.label12);
            this.tabPageFollow.Controls.Add(this.textBoxEmailSMTPUser);
            this.tabPageFollow.Controls.Add(this.checkBoxEmailSSL);
            this.tabPageFollow.Controls.Add(this.label11);
            this.tabPageFollow.Controls.Add(this.textBoxEmailSMTPPort);
            this.tabPageFollow.Controls.Add(this.comboBoxEmailSMTPList);
            this.tabPageFollow.Controls.Add(this.label10);
            this.tabPageFollow.Controls.Add(this.textBoxEmailSMTP);
            this.tabPageFollow.Controls.Add(this.label9);
            this.tabPageFollow.Controls.Add(this.textBoxEmail);
            this.tabPageFollow.Controls.Add(this.checkBoxAlertToEmail);
            this.tabPageFollow.Controls.Add(this.labelUpdateMins);
            this.tabPageFollow.Controls.Add(this.checkBoxAutoUpdate);
            this.tabPageFollow.Controls.Add(this.checkBoxAlertUpdateSound);
            this.tabPageFollow.Controls.Add(this.checkBoxAlertUpdateMsg);
            this.tabPageFollow.Controls.Add(this.trackBarUpdateMins);
            this.tabPageFollow.Controls.Add(this.label3);
            this.tabPageFollow.Location = new System.Drawing.Point(4, 22);
            this.tabPageFollow.Name = "tabPageFollow";
            this.tabPageFollow.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageFollow.Size = new System.Drawing.Size(744, 439);
            this.tabPageFollow.TabIndex = 3;
            this.tabPageFollow.Text = "Follow";
            this.tabPageFollow.UseVisualStyleBackColor = true;
            // 
            // checkBoxSendDL2Email
            // 
            this.checkBoxSendDL2Email.AutoSize = true;
            this.checkBoxSendDL2Email.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.checkBoxSendDL2Email.Location = new System.Drawing.Point(323, 138);
            this.checkBoxSendDL2Email.Name = "checkBoxSendDL2Email";
            this.checkBoxSendDL2Email.Size = new System.Drawing.Size(186, 17);
            this.checkBoxSendDL2Email.TabIndex = 35;
            this.checkBoxSendDL2Email.Text = "Send Download Zip to Email";
            this.toolTipOption.SetToolTip(this.checkBoxSendDL2Email, "if this flag checked\r\nmanga in follow will automatic download \r\nand only success zip will send to your email");
            this.checkBoxSendDL2Email.UseVisualStyleBackColor = true;
            this.checkBoxSendDL2Email.CheckedChanged += new System.EventHandler(this.checkBoxSendDL2Email_CheckedChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(57, 271);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(86, 13);
            this.label13.TabIndex = 34;
            this.label13.Text = "SMTP Password";
            // 
            // textBoxEmailSMTPPassword
            // 
            this.textBoxEmailSMTPPassword.Location = new System.Drawing.Point(149, 268);
            this.textBoxEmailSMTPPassword.Name = "textBoxEmailSMTPPassword";
            this.textBoxEmailSMTPPassword.Size = new System.Drawing.Size(168, 20);
            this.textBoxEmailSMTPPassword.TabIndex = 33;
            this.textBoxEmailSMTPPassword.UseSystemPasswordChar = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(81, 245);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(62, 13);
            this.label12.TabIndex = 32;
            this.label12.Text = "SMTP User";
            // 
            // textBoxEmailSMTPUser
            // 
            this.textBoxEmailSMTPUser.Location = new System.Drawing.Point(149, 242);
            this.textBoxEmailSMTPUser.Name = "textBoxEmailSMTPUser";
            this.textBoxEmailSMTPUser.Size = new System.Drawing.Size(168, 20);
            this.textBoxEmailSMTPUser.TabIndex = 31;
            // 
            // checkBoxEmailSSL
            // 
            this.checkBoxEmailSSL.AutoSize = true;
            this.checkBoxEmailSSL.Location = new System.Drawing.Point(221, 218);
            this.checkBoxEmailSSL.Name = "checkBoxEmailSSL";
            this.checkBoxEmailSSL.Size = new System.Drawing.Size(46, 17);
            this.checkBoxEmailSSL.TabIndex = 30;
            this.checkBoxEmailSSL.Text = "SSL";
            this.checkBoxEmailSSL.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(50, 219);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(93, 13);
            this.label11.TabIndex = 29;
            this.label11.Text = "SMTP Server Port";
            // 
            // textBoxEmailSMTPPort
            // 
            this.textBoxEmailSMTPPort.Location = new System.Drawing.Point(149, 216);
            this.textBoxEmailSMTPPort.Name = "textBoxEmailSMTPPort";
            this.textBoxEmailSMTPPort.Size = new System.Drawing.Size(66, 20);
            this.textBoxEmailSMTPPort.TabIndex = 28;
            this.textBoxEmailSMTPPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxEmailSMTPPort_KeyPress);
            // 
            // comboBoxEmailSMTPList
            // 
            this.comboBoxEmailSMTPList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comboBoxEmailSMTPList.FormattingEnabled = true;
            this.comboBoxEmailSMTPList.Items.AddRange(new object[] {
            "smtp.live.com",
            "smtp.gmail.com"});
            this.comboBoxEmailSMTPList.Location = new System.Drawing.Point(323, 164);
            this.comboBoxEmailSMTPList.Name = "comboBoxEmailSMTPList";
            this.comboBoxEmailSMTPList.Size = new System.Drawing.Size(121, 124);
            this.comboBoxEmailSMTPList.TabIndex = 27;
            this.toolTipOption.SetToolTip(this.comboBoxEmailSMTPList, "Select default here");
            this.comboBoxEmailSMTPList.SelectedIndexChanged += new System.EventHandler(this.comboBoxEmailSMTPList_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(72, 193);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(71, 13);
            this.label10.TabIndex = 26;
            this.label10.Text = "SMTP Server";
            // 
            // textBoxEmailSMTP
            // 
            this.textBoxEmailSMTP.Location = new System.Drawing.Point(149, 190);
            this.textBoxEmailSMTP.Name = "textBoxEmailSMTP";
            this.textBoxEmailSMTP.Size = new System.Drawing.Size(168, 20);
            this.textBoxEmailSMTP.TabIndex = 25;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(111, 167);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(32, 13);
            this.label9.TabIndex = 24;
            this.label9.Text = "Email";
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.Location = new System.Drawing.Point(149, 164);
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(168, 20);
            this.textBoxEmail.TabIndex = 23;
            // 
            // checkBoxAlertToEmail
            // 
            this.checkBoxAlertToEmail.AutoSize = true;
            this.checkBoxAlertToEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.checkBoxAlertToEmail.Location = new System.Drawing.Point(114, 138);
            this.checkBoxAlertToEmail.Name = "checkBoxAlertToEmail";
            this.checkBoxAlertToEmail.Size = new System.Drawing.Size(87, 17);
            this.checkBoxAlertToEmail.TabIndex = 22;
            this.checkBoxAlertToEmail.Text = "Alert to Email";
            this.toolTipOption.SetToolTip(this.checkBoxAlertToEmail, "Alert update information to email");
            this.checkBoxAlertToEmail.UseVisualStyleBackColor = true;
            // 
            // labelUpdateMins
            // 
            this.labelUpdateMins.AutoSize = true;
            this.labelUpdateMins.Location = new System.Drawing.Point(655, 18);
            this.labelUpdateMins.Name = "labelUpdateMins";
            this.labelUpdateMins.Size = new System.Drawing.Size(10, 13);
            this.labelUpdateMins.TabIndex = 21;
            this.labelUpdateMins.Text = "-";
            // 
            // checkBoxAutoUpdate
            // 
            this.checkBoxAutoUpdate.AutoSize = true;
            this.checkBoxAutoUpdate.Checked = true;
            this.checkBoxAutoUpdate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoUpdate.Location = new System.Drawing.Point(114, 69);
            this.checkBoxAutoUpdate.Name = "checkBoxAutoUpdate";
            this.checkBoxAutoUpdate.Size = new System.Drawing.Size(125, 17);
            this.checkBoxAutoUpdate.TabIndex = 20;
            this.checkBoxAutoUpdate.Text = "Auto Update (Pause)";
            this.toolTipOption.SetToolTip(this.checkBoxAutoUpdate, "Enable/Disable auto check follow manga");
            this.checkBoxAutoUpdate.UseVisualStyleBackColor = true;
            // 
            // checkBoxAlertUpdateSound
            // 
            this.checkBoxAlertUpdateSound.AutoSize = true;
            this.checkBoxAlertUpdateSound.Checked = true;
            this.checkBoxAlertUpdateSound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAlertUpdateSound.Location = new System.Drawing.Point(114, 115);
            this.checkBoxAlertUpdateSound.Name = "checkBoxAlertUpdateSound";
            this.checkBoxAlertUpdateSound.Size = new System.Drawing.Size(119, 17);
            this.checkBoxAlertUpdateSound.TabIndex = 19;
            this.checkBoxAlertUpdateSound.Text = "Alert Update Sound";
            this.checkBoxAlertUpdateSound.UseVisualStyleBackColor = true;
            // 
            // checkBoxAlertUpdateMsg
            // 
            this.checkBoxAlertUpdateMsg.AutoSize = true;
            this.checkBoxAlertUpdateMsg.Checked = true;
            this.checkBoxAlertUpdateMsg.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAlertUpdateMsg.Location = new System.Drawing.Point(114, 92);
            this.checkBoxAlertUpdateMsg.Name = "checkBoxAlertUpdateMsg";
            this.checkBoxAlertUpdateMsg.Size = new System.Drawing.Size(131, 17);
            this.checkBoxAlertUpdateMsg.TabIndex = 18;
            this.checkBoxAlertUpdateMsg.Text = "Alert Update Message";
            this.checkBoxAlertUpdateMsg.UseVisualStyleBackColor = true;
            // 
            // trackBarUpdateMins
            // 
            this.trackBarUpdateMins.Location = new System.Drawing.Point(114, 18);
            this.trackBarUpdateMins.Maximum = 30;
            this.trackBarUpdateMins.Minimum = 1;
            this.trackBarUpdateMins.Name = "trackBarUpdateMins";
            this.trackBarUpdateMins.Size = new System.Drawing.Size(519, 45);
            this.trackBarUpdateMins.TabIndex = 17;
            this.toolTipOption.SetToolTip(this.trackBarUpdateMins, "Interval for check update manga");
            this.trackBarUpdateMins.Value = 15;
            this.trackBarUpdateMins.ValueChanged += new System.EventHandler(this.trackBarUpdateMins_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Update in Minute";
            // 
            // tabPageProxy
            // 
            this.tabPageProxy.Controls.Add(this.label5);
            this.tabPageProxy.Controls.Add(this.label8);
            this.tabPageProxy.Controls.Add(this.textBoxProxyPassword);
            this.tabPageProxy.Controls.Add(this.textBoxProxyUser);
            this.tabPageProxy.Controls.Add(this.checkBoxUseProxy);
            this.tabPageProxy.Controls.Add(this.label7);
            this.tabPageProxy.Controls.Add(this.label6);
            this.tabPageProxy.Controls.Add(this.textBoxProxyPort);
            this.tabPageProxy.Controls.Add(this.textBoxProxyHost);
            this.tabPageProxy.Location = new System.Drawing.Point(4, 22);
            this.tabPageProxy.Name = "tabPageProxy";
            this.tabPageProxy.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageProxy.Size = new System.Drawing.Size(744, 439);
            this.tabPageProxy.TabIndex = 4;
            this.tabPageProxy.Text = "Proxy";
            this.tabPageProxy.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(24, 134);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 13);
            this.label5.TabIndex = 24;
            this.label5.Text = "Proxy Password";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(48, 108);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(58, 13);
            this.label8.TabIndex = 23;
            this.label8.Text = "Proxy User";
            // 
            // textBoxProxyPassword
            // 
            this.textBoxProxyPassword.Location = new System.Drawing.Point(112, 131);
            this.textBoxProxyPassword.Name = "textBoxProxyPassword";
            this.textBoxProxyPassword.Size = new System.Drawing.Size(148, 20);
            this.textBoxProxyPassword.TabIndex = 22;
            // 
            // textBoxProxyUser
            // 
            this.textBoxProxyUser.Location = new System.Drawing.Point(112, 105);
            this.textBoxProxyUser.Name = "textBoxProxyUser";
            this.textBoxProxyUser.Size = new System.Drawing.Size(148, 20);
            this.textBoxProxyUser.TabIndex = 21;
            // 
            // checkBoxUseProxy
            // 
            this.checkBoxUseProxy.AutoSize = true;
            this.checkBoxUseProxy.Location = new System.Drawing.Point(112, 30);
            this.checkBoxUseProxy.Name = "checkBoxUseProxy";
            this.checkBoxUseProxy.Size = new System.Drawing.Size(74, 17);
            this.checkBoxUseProxy.TabIndex = 20;
            this.checkBoxUseProxy.Text = "Use Proxy";
            this.toolTipOption.SetToolTip(this.checkBoxUseProxy, "Use proxy for all connections");
            this.checkBoxUseProxy.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(51, 82);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(55, 13);
            this.label7.TabIndex = 5;
            this.label7.Text = "Proxy Port";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(48, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Proxy Host";
            // 
            // textBoxProxyPort
            // 
            this.textBoxProxyPort.Location = new System.Drawing.Point(112, 79);
            this.textBoxProxyPort.Name = "textBoxProxyPort";
            this.textBoxProxyPort.Size = new System.Drawing.Size(148, 20);
            this.textBoxProxyPort.TabIndex = 1;
            this.textBoxProxyPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxProxyPort_KeyPress);
            // 
            // textBoxProxyHost
            // 
            this.textBoxProxyHost.Location = new System.Drawing.Point(112, 53);
            this.textBoxProxyHost.Name = "textBoxProxyHost";
            this.textBoxProxyHost.Size = new System.Drawing.Size(148, 20);
            this.textBoxProxyHost.TabIndex = 0;
            // 
            // tabPagePlugin
            // 
            this.tabPagePlugin.Controls.Add(this.listViewPlugin);
            this.tabPagePlugin.Location = new System.Drawing.Point(4, 22);
            this.tabPagePlugin.Name = "tabPagePlugin";
            this.tabPagePlugin.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePlugin.Size = new System.Drawing.Size(744, 439);
            this.tabPagePlugin.TabIndex = 7;
            this.tabPagePlugin.Text = "Plugin";
            this.tabPagePlugin.UseVisualStyleBackColor = true;
            // 
            // listViewPlugin
            // 
            this.listViewPlugin.CheckBoxes = true;
            this.listViewPlugin.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader16,
            this.columnHeader17,
            this.columnHeader21,
            this.columnHeader18,
            this.columnHeader19,
            this.columnHeader20});
            this.listViewPlugin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewPlugin.FullRowSelect = true;
            this.listViewPlugin.GridLines = true;
            this.listViewPlugin.Location = new System.Drawing.Point(3, 3);
            this.listViewPlugin.Name = "listViewPlugin";
            this.listViewPlugin.ShowItemToolTips = true;
            this.listViewPlugin.Size = new System.Drawing.Size(738, 433);
            this.listViewPlugin.TabIndex = 0;
            this.listViewPlugin.UseCompatibleStateImageBehavior = false;
            this.listViewPlugin.View = System.Windows.Forms.View.Details;
            this.listViewPlugin.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewPlugin_ItemCheck);
            this.listViewPlugin.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView_ItemCheckRefused);
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "File";
            this.columnHeader16.Width = 100;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Name";
            this.columnHeader17.Width = 150;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "Version";
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "By";
            this.columnHeader18.Width = 150;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "#Web";
            this.columnHeader19.Width = 50;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "Comment";
            this.columnHeader20.Width = 300;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Image = global::Manga.Properties.Resources.Save_48;
            this.buttonSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSave.Location = new System.Drawing.Point(456, 467);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(143, 51);
            this.buttonSave.TabIndex = 6;
            this.buttonSave.Text = "        Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Image = global::Manga.Properties.Resources.button_cancel_48;
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(605, 467);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(143, 51);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "        Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormOption
            // 
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(752, 520);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.tabControlOption);
            this.Controls.Add(this.buttonSave);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOption";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Option";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormOption_FormClosing);
            this.Load += new System.EventHandler(this.FormOption_Load);
            this.tabControlOption.ResumeLayout(false);
            this.tabPageMain.ResumeLayout(false);
            this.tabPageMain.PerformLayout();
            this.tabPageMangaList.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPageSearch.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPageDetect.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPageDownload.ResumeLayout(false);
            this.tabPageDownload.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMaxRetry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMaxDL)).EndInit();
            this.tabPageFollow.ResumeLayout(false);
            this.tabPageFollow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarUpdateMins)).EndInit();
            this.tabPageProxy.ResumeLayout(false);
            this.tabPageProxy.PerformLayout();
            this.tabPagePlugin.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxSavePath;
        private System.Windows.Forms.Button buttonChangeSavePath;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.TabControl tabControlOption;
        private System.Windows.Forms.TabPage tabPageMain;
        private System.Windows.Forms.TabPage tabPageSearch;
        private System.Windows.Forms.TabPage tabPageDownload;
        private System.Windows.Forms.CheckBox checkBoxAlertDLSound;
        private System.Windows.Forms.CheckBox checkBoxAlertDLMsg;
        private System.Windows.Forms.TrackBar trackBarMaxDL;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelMaxDLValue;
        private System.Windows.Forms.CheckBox checkBoxZip;
        private System.Windows.Forms.TabPage tabPageFollow;
        private System.Windows.Forms.Label labelUpdateMins;
        private System.Windows.Forms.CheckBox checkBoxAutoUpdate;
        private System.Windows.Forms.CheckBox checkBoxAlertUpdateSound;
        private System.Windows.Forms.CheckBox checkBoxAlertUpdateMsg;
        private System.Windows.Forms.TrackBar trackBarUpdateMins;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBoxMangafoxWatermark;
        private System.Windows.Forms.CheckBox checkBoxAutoDetectClipboard;
        private System.Windows.Forms.CheckBox checkBoxMinToTray;
        private System.Windows.Forms.CheckBox checkBoxConfirmExit;
        private System.Windows.Forms.CheckBox checkBoxRemoveFinishJob;
        private System.Windows.Forms.CheckBox checkBoxSaveJobList;
        private System.Windows.Forms.CheckBox checkBoxSaveSearchList;
        private System.Windows.Forms.TabPage tabPageProxy;
        private System.Windows.Forms.TrackBar trackBarMaxRetry;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelMaxRetryValue;
        private System.Windows.Forms.CheckBox checkBoxCheckVersionUpdate;
        private System.Windows.Forms.ListView listViewSearch;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.TextBox textBoxEmail;
        private System.Windows.Forms.CheckBox checkBoxAlertToEmail;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxProxyPort;
        private System.Windows.Forms.TextBox textBoxProxyHost;
        private System.Windows.Forms.TabPage tabPageDetect;
        private System.Windows.Forms.CheckBox checkBoxUseProxy;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ListView listViewDetect;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBoxProxyPassword;
        private System.Windows.Forms.TextBox textBoxProxyUser;
        private System.Windows.Forms.ComboBox comboBoxEmailSMTPList;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxEmailSMTP;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBoxEmailSMTPPort;
        private System.Windows.Forms.CheckBox checkBoxEmailSSL;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textBoxEmailSMTPPassword;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBoxEmailSMTPUser;
        private System.Windows.Forms.CheckBox checkBoxSendDL2Email;
        private System.Windows.Forms.ToolTip toolTipOption;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxResumeDL;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonSGroupNone;
        private System.Windows.Forms.RadioButton radioButtonSGroupLAG;
        private System.Windows.Forms.RadioButton radioButtonSGroupG;
        private System.Windows.Forms.RadioButton radioButtonSGroupL;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radioButtonDGroupNone;
        private System.Windows.Forms.RadioButton radioButtonDGroupLAG;
        private System.Windows.Forms.RadioButton radioButtonDGroupG;
        private System.Windows.Forms.RadioButton radioButtonDGroupL;
        private System.Windows.Forms.TabPage tabPageMangaList;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButtonMGroupNone;
        private System.Windows.Forms.RadioButton radioButtonMGroupLAG;
        private System.Windows.Forms.RadioButton radioButtonMGroupG;
        private System.Windows.Forms.RadioButton radioButtonMGroupL;
        private System.Windows.Forms.ListView listViewMangaList;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.TabPage tabPagePlugin;
        private System.Windows.Forms.ListView listViewPlugin;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.CheckBox checkBoxLoadPlugin;
    }
}
