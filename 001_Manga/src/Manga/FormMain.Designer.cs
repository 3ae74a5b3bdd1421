namespace Manga
{
    partial class FormMain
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.textBoxKeyword = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.listViewSearch = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripSearch = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.followThisMangaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.clearSearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripJob = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.viewQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.selectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inverseSelectToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.qUEUEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wAITToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dOWNLOADToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cANCELToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.eRRORToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fINISHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fINISHZIPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.qUEUEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.wAITToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.dOWNLOADToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cANCELToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.eRRORToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fINISHToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fINISHZIPToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.showGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.openLinkToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.helpDeveloperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIconMain = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStripMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.buttonAbout = new System.Windows.Forms.Button();
            this.buttonQueue = new System.Windows.Forms.Button();
            this.buttonMangaList = new System.Windows.Forms.Button();
            this.buttonEditFollow = new System.Windows.Forms.Button();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonOption = new System.Windows.Forms.Button();
            this.buttonOpenDownloadFolder = new System.Windows.Forms.Button();
            this.splitContainerSub1 = new System.Windows.Forms.SplitContainer();
            this.panelAdvertise = new System.Windows.Forms.Panel();
            this.webBrowserAdvertise = new System.Windows.Forms.WebBrowser();
            this.contextMenuStripAdvertise = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.closeAdvertiseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainerSub2 = new System.Windows.Forms.SplitContainer();
            this.listViewJobs = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.listViewLog = new System.Windows.Forms.ListView();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripLog = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelLog = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTipMain = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStripSearch.SuspendLayout();
            this.contextMenuStripJob.SuspendLayout();
            this.contextMenuStripMain.SuspendLayout();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.splitContainerSub1.Panel1.SuspendLayout();
            this.splitContainerSub1.Panel2.SuspendLayout();
            this.splitContainerSub1.SuspendLayout();
            this.panelAdvertise.SuspendLayout();
            this.contextMenuStripAdvertise.SuspendLayout();
            this.splitContainerSub2.Panel1.SuspendLayout();
            this.splitContainerSub2.Panel2.SuspendLayout();
            this.splitContainerSub2.SuspendLayout();
            this.contextMenuStripLog.SuspendLayout();
            this.statusStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxKeyword
            // 
            this.textBoxKeyword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.textBoxKeyword.Location = new System.Drawing.Point(66, 23);
            this.textBoxKeyword.Name = "textBoxKeyword";
            this.textBoxKeyword.Size = new System.Drawing.Size(189, 20);
            this.textBoxKeyword.TabIndex = 1;
            this.toolTipMain.SetToolTip(this.textBoxKeyword, "Please input at least 3 characters");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Keyword";
            // 
            // listViewSearch
            // 
            this.listViewSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.listViewSearch.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listViewSearch.ContextMenuStrip = this.contextMenuStripSearch;
            this.listViewSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewSearch.FullRowSelect = true;
            this.listViewSearch.GridLines = true;
            this.listViewSearch.Location = new System.Drawing.Point(0, 0);
            this.listViewSearch.MultiSelect = false;
            this.listViewSearch.Name = "listViewSearch";
            this.listViewSearch.Size = new System.Drawing.Size(378, 640);
            this.listViewSearch.TabIndex = 3;
            this.toolTipMain.SetToolTip(this.listViewSearch, "Search List (Double click for detail info)");
            this.listViewSearch.UseCompatibleStateImageBehavior = false;
            this.listViewSearch.View = System.Windows.Forms.View.Details;
            this.listViewSearch.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewSearch_ColumnClick);
            this.listViewSearch.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewSearch_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 280;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Website";
            this.columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Type";
            // 
            // contextMenuStripSearch
            // 
            this.contextMenuStripSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openLinkToolStripMenuItem,
            this.followThisMangaToolStripMenuItem,
            this.toolStripSeparator5,
            this.clearSearchToolStripMenuItem});
            this.contextMenuStripSearch.Name = "contextMenuStripSearch";
            this.contextMenuStripSearch.Size = new System.Drawing.Size(175, 76);
            this.contextMenuStripSearch.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripSearch_Opening);
            // 
            // openLinkToolStripMenuItem
            // 
            this.openLinkToolStripMenuItem.Name = "openLinkToolStripMenuItem";
            this.openLinkToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.openLinkToolStripMenuItem.Text = "Open Link";
            this.openLinkToolStripMenuItem.Click += new System.EventHandler(this.openLinkToolStripMenuItem_Click);
            // 
            // followThisMangaToolStripMenuItem
            // 
            this.followThisMangaToolStripMenuItem.CheckOnClick = true;
            this.followThisMangaToolStripMenuItem.Name = "followThisMangaToolStripMenuItem";
            this.followThisMangaToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.followThisMangaToolStripMenuItem.Text = "Follow This Manga";
            this.followThisMangaToolStripMenuItem.Click += new System.EventHandler(this.followThisMangaToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(171, 6);
            // 
            // clearSearchToolStripMenuItem
            // 
            this.clearSearchToolStripMenuItem.Name = "clearSearchToolStripMenuItem";
            this.clearSearchToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.clearSearchToolStripMenuItem.Text = "Clear Search (F11)";
            this.clearSearchToolStripMenuItem.Click += new System.EventHandler(this.clearSearchToolStripMenuItem_Click);
            // 
            // contextMenuStripJob
            // 
            this.contextMenuStripJob.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startToolStripMenuItem,
            this.cancelToolStripMenuItem,
            this.toolStripSeparator1,
            this.viewQueueToolStripMenuItem,
            this.toolStripSeparator2,
            this.selectToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.showGroupToolStripMenuItem,
            this.toolStripSeparator3,
            this.openLinkToolStripMenuItem1,
            this.openFolderToolStripMenuItem,
            this.toolStripSeparator6,
            this.helpDeveloperToolStripMenuItem});
            this.contextMenuStripJob.Name = "contextMenuStripJob";
            this.contextMenuStripJob.Size = new System.Drawing.Size(156, 226);
            this.contextMenuStripJob.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripJob_Opening);
            // 
            // startToolStripMenuItem
            // 
            this.startToolStripMenuItem.Image = global::Manga.Properties.Resources.Play_32;
            this.startToolStripMenuItem.Name = "startToolStripMenuItem";
            this.startToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.startToolStripMenuItem.Text = "Start";
            this.startToolStripMenuItem.Click += new System.EventHandler(this.startToolStripMenuItem_Click);
            // 
            // cancelToolStripMenuItem
            // 
            this.cancelToolStripMenuItem.Image = global::Manga.Properties.Resources.Cancel__red_32;
            this.cancelToolStripMenuItem.Name = "cancelToolStripMenuItem";
            this.cancelToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.cancelToolStripMenuItem.Text = "Cancel";
            this.cancelToolStripMenuItem.Click += new System.EventHandler(this.cancelToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(152, 6);
            // 
            // viewQueueToolStripMenuItem
            // 
            this.viewQueueToolStripMenuItem.Name = "viewQueueToolStripMenuItem";
            this.viewQueueToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.viewQueueToolStripMenuItem.Text = "View Queue";
            this.viewQueueToolStripMenuItem.Click += new System.EventHandler(this.viewQueueToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(152, 6);
            // 
            // selectToolStripMenuItem
            // 
            this.selectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allToolStripMenuItem,
            this.noneToolStripMenuItem,
            this.inverseSelectToolStripMenuItem1,
            this.toolStripSeparator4,
            this.qUEUEToolStripMenuItem,
            this.wAITToolStripMenuItem,
            this.dOWNLOADToolStripMenuItem,
            this.cANCELToolStripMenuItem1,
            this.eRRORToolStripMenuItem,
            this.fINISHToolStripMenuItem,
            this.fINISHZIPToolStripMenuItem});
            this.selectToolStripMenuItem.Name = "selectToolStripMenuItem";
            this.selectToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.selectToolStripMenuItem.Text = "Select";
            // 
            // allToolStripMenuItem
            // 
            this.allToolStripMenuItem.Name = "allToolStripMenuItem";
            this.allToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.allToolStripMenuItem.Text = "All";
            this.allToolStripMenuItem.Click += new System.EventHandler(this.allToolStripMenuItem_Click);
            // 
            // noneToolStripMenuItem
            // 
            this.noneToolStripMenuItem.Name = "noneToolStripMenuItem";
            this.noneToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.noneToolStripMenuItem.Text = "None";
            this.noneToolStripMenuItem.Click += new System.EventHandler(this.noneToolStripMenuItem_Click);
            // 
            // inverseSelectToolStripMenuItem1
            // 
            this.inverseSelectToolStripMenuItem1.Name = "inverseSelectToolStripMenuItem1";
            this.inverseSelectToolStripMenuItem1.Size = new System.Drawing.Size(145, 22);
            this.inverseSelectToolStripMenuItem1.Text = "Inverse Select";
            this.inverseSelectToolStripMenuItem1.Click += new System.EventHandler(this.inverseSelectToolStripMenuItem1_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(142, 6);
            // 
            // qUEUEToolStripMenuItem
            // 
            this.qUEUEToolStripMenuItem.Name = "qUEUEToolStripMenuItem";
            this.qUEUEToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.qUEUEToolStripMenuItem.Text = "QUEUE";
            this.qUEUEToolStripMenuItem.Click += new System.EventHandler(this.qUEUEToolStripMenuItem_Click);
            // 
            // wAITToolStripMenuItem
            // 
            this.wAITToolStripMenuItem.Name = "wAITToolStripMenuItem";
            this.wAITToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.wAITToolStripMenuItem.Text = "WAIT";
            this.wAITToolStripMenuItem.Click += new System.EventHandler(this.wAITToolStripMenuItem_Click);
            // 
            // dOWNLOADToolStripMenuItem
            // 
            this.dOWNLOADToolStripMenuItem.Name = "dOWNLOADToolStripMenuItem";
            this.dOWNLOADToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.dOWNLOADToolStripMenuItem.Text = "DOWNLOAD";
            this.dOWNLOADToolStripMenuItem.Click += new System.EventHandler(this.dOWNLOADToolStripMenuItem_Click);
            // 
            // cANCELToolStripMenuItem1
            // 
            this.cANCELToolStripMenuItem1.Name = "cANCELToolStripMenuItem1";
            this.cANCELToolStripMenuItem1.Size = new System.Drawing.Size(145, 22);
            this.cANCELToolStripMenuItem1.Text = "CANCEL";
            this.cANCELToolStripMenuItem1.Click += new System.EventHandler(this.cANCELToolStripMenuItem1_Click);
            // 
            // eRRORToolStripMenuItem
            // 
            this.eRRORToolStripMenuItem.Name = "eRRORToolStripMenuItem";
            this.eRRORToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.eRRORToolStripMenuItem.Text = "ERROR";
            this.eRRORToolStripMenuItem.Click += new System.EventHandler(this.eRRORToolStripMenuItem_Click);
            // 
            // fINISHToolStripMenuItem
            // 
            this.fINISHToolStripMenuItem.Name = "fINISHToolStripMenuItem";
            this.fINISHToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.fINISHToolStripMenuItem.Text = "FINISH";
            this.fINISHToolStripMenuItem.Click += new System.EventHandler(this.fINISHToolStripMenuItem_Click);
            // 
            // fINISHZIPToolStripMenuItem
            // 
            this.fINISHZIPToolStripMenuItem.Name = "fINISHZIPToolStripMenuItem";
            this.fINISHZIPToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.fINISHZIPToolStripMenuItem.Text = "FINISH ZIP";
            this.fINISHZIPToolStripMenuItem.Click += new System.EventHandler(this.fINISHZIPToolStripMenuItem_Click);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allToolStripMenuItem1,
            this.qUEUEToolStripMenuItem1,
            this.wAITToolStripMenuItem1,
            this.dOWNLOADToolStripMenuItem1,
            this.cANCELToolStripMenuItem2,
            this.eRRORToolStripMenuItem1,
            this.fINISHToolStripMenuItem1,
            this.fINISHZIPToolStripMenuItem1});
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.clearToolStripMenuItem.Text = "Clear";
            // 
            // allToolStripMenuItem1
            // 
            this.allToolStripMenuItem1.Name = "allToolStripMenuItem1";
            this.allToolStripMenuItem1.Size = new System.Drawing.Size(142, 22);
            this.allToolStripMenuItem1.Text = "All";
            this.allToolStripMenuItem1.Click += new System.EventHandler(this.allToolStripMenuItem1_Click);
            // 
            // qUEUEToolStripMenuItem1
            // 
            this.qUEUEToolStripMenuItem1.Name = "qUEUEToolStripMenuItem1";
            this.qUEUEToolStripMenuItem1.Size = new System.Drawing.Size(142, 22);
            this.qUEUEToolStripMenuItem1.Text = "QUEUE";
            this.qUEUEToolStripMenuItem1.Click += new System.EventHandler(this.qUEUEToolStripMenuItem1_Click);
            // 
            // wAITToolStripMenuItem1
            // 
            this.wAITToolStripMenuItem1.Name = "wAITToolStripMenuItem1";
            this.wAITToolStripMenuItem1.Size = new System.Drawing.Size(142, 22);
            this.wAITToolStripMenuItem1.Text = "WAIT";
            this.wAITToolStripMenuItem1.Click += new System.EventHandler(this.wAITToolStripMenuItem1_Click);
            // 
            // dOWNLOADToolStripMenuItem1
            // 
            this.dOWNLOADToolStripMenuItem1.Name = "dOWNLOADToolStripMenuItem1";
            this.dOWNLOADToolStripMenuItem1.Size = new System.Drawing.Size(142, 22);
            this.dOWNLOADToolStripMenuItem1.Text = "DOWNLOAD";
            this.dOWNLOADToolStripMenuItem1.Click += new System.EventHandler(this.dOWNLOADToolStripMenuItem1_Click);
            // 
            // cANCELToolStripMenuItem2
            // 
            this.cANCELToolStripMenuItem2.Name = "cANCELToolStripMenuItem2";
            this.cANCELToolStripMenuItem2.Size = new System.Drawing.Size(142, 22);
            this.cANCELToolStripMenuItem2.Text = "CANCEL";
            this.cANCELToolStripMenuItem2.Click += new System.EventHandler(this.cANCELToolStripMenuItem2_Click);
            // 
            // eRRORToolStripMenuItem1
            // 
            this.eRRORToolStripMenuItem1.Name = "eRRORToolStripMenuItem1";
            this.eRRORToolStripMenuItem1.Size = new System.Drawing.Size(142, 22);
            this.eRRORToolStripMenuItem1.Text = "ERROR";
            this.eRRORToolStripMenuItem1.Click += new System.EventHandler(this.eRRORToolStripMenuItem1_Click);
            // 
            // fINISHToolStripMenuItem1
            // 
            this.fINISHToolStripMenuItem1.Name = "fINISHToolStripMenuItem1";
            this.fINISHToolStripMenuItem1.Size = new System.Drawing.Size(142, 22);
            this.fINISHToolStripMenuItem1.Text = "FINISH";
            this.fINISHToolStripMenuItem1.Click += new System.EventHandler(this.fINISHToolStripMenuItem1_Click);
            // 
            // fINISHZIPToolStripMenuItem1
            // 
            this.fINISHZIPToolStripMenuItem1.Name = "fINISHZIPToolStripMenuItem1";
            this.fINISHZIPToolStripMenuItem1.Size = new System.Drawing.Size(142, 22);
            this.fINISHZIPToolStripMenuItem1.Text = "FINISH ZIP";
            this.fINISHZIPToolStripMenuItem1.Click += new System.EventHandler(this.fINISHZIPToolStripMenuItem1_Click);
            // 
            // showGroupToolStripMenuItem
            // 
            this.showGroupToolStripMenuItem.Name = "showGroupToolStripMenuItem";
            this.showGroupToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.showGroupToolStripMenuItem.Text = "Show Group";
            this.showGroupToolStripMenuItem.Click += new System.EventHandler(this.showGroupToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(152, 6);
            // 
            // openLinkToolStripMenuItem1
            // 
            this.openLinkToolStripMenuItem1.Name = "openLinkToolStripMenuItem1";
            this.openLinkToolStripMenuItem1.Size = new System.Drawing.Size(155, 22);
            this.openLinkToolStripMenuItem1.Text = "Open Link";
            this.openLinkToolStripMenuItem1.Click += new System.EventHandler(this.openLinkToolStripMenuItem1_Click);
            // 
            // openFolderToolStripMenuItem
            // 
            this.openFolderToolStripMenuItem.Name = "openFolderToolStripMenuItem";
            this.openFolderToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.openFolderToolStripMenuItem.Text = "Open Folder";
            this.openFolderToolStripMenuItem.Click += new System.EventHandler(this.openFolderToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(152, 6);
            // 
            // helpDeveloperToolStripMenuItem
            // 
            this.helpDeveloperToolStripMenuItem.Name = "helpDeveloperToolStripMenuItem";
            this.helpDeveloperToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.helpDeveloperToolStripMenuItem.Text = "Help Developer";
            this.helpDeveloperToolStripMenuItem.Click += new System.EventHandler(this.helpDeveloperToolStripMenuItem_Click);
            // 
            // notifyIconMain
            // 
            this.notifyIconMain.ContextMenuStrip = this.contextMenuStripMain;
            this.notifyIconMain.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconMain.Icon")));
            this.notifyIconMain.Visible = true;
            this.notifyIconMain.DoubleClick += new System.EventHandler(this.notifyIconMain_DoubleClick);
            // 
            // contextMenuStripMain
            // 
            this.contextMenuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.showToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.contextMenuStripMain.Name = "contextMenuStripMain";
            this.contextMenuStripMain.Size = new System.Drawing.Size(108, 70);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // showToolStripMenuItem
            // 
            this.showToolStripMenuItem.Name = "showToolStripMenuItem";
            this.showToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.showToolStripMenuItem.Text = "Show";
            this.showToolStripMenuItem.Click += new System.EventHandler(this.showToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.splitContainerMain.Panel1.Controls.Add(this.buttonAbout);
            this.splitContainerMain.Panel1.Controls.Add(this.buttonQueue);
            this.splitContainerMain.Panel1.Controls.Add(this.buttonMangaList);
            this.splitContainerMain.Panel1.Controls.Add(this.buttonEditFollow);
            this.splitContainerMain.Panel1.Controls.Add(this.label1);
            this.splitContainerMain.Panel1.Controls.Add(this.buttonSearch);
            this.splitContainerMain.Panel1.Controls.Add(this.buttonOption);
            this.splitContainerMain.Panel1.Controls.Add(this.textBoxKeyword);
            this.splitContainerMain.Panel1.Controls.Add(this.buttonOpenDownloadFolder);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainerSub1);
            this.splitContainerMain.Size = new System.Drawing.Size(1134, 708);
            this.splitContainerMain.SplitterDistance = 64;
            this.splitContainerMain.TabIndex = 12;
            // 
            // buttonAbout
            // 
            this.buttonAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAbout.BackgroundImage = global::Manga.Properties.Resources.About_48;
            this.buttonAbout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonAbout.Location = new System.Drawing.Point(1009, 4);
            this.buttonAbout.Name = "buttonAbout";
            this.buttonAbout.Size = new System.Drawing.Size(116, 56);
            this.buttonAbout.TabIndex = 15;
            this.buttonAbout.Text = "About      ";
            this.buttonAbout.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTipMain.SetToolTip(this.buttonAbout, "About (F1)");
            this.buttonAbout.UseVisualStyleBackColor = true;
            this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
            // 
            // buttonQueue
            // 
            this.buttonQueue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonQueue.BackgroundImage = global::Manga.Properties.Resources.queue_48;
            this.buttonQueue.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonQueue.Location = new System.Drawing.Point(404, 4);
            this.buttonQueue.Name = "buttonQueue";
            this.buttonQueue.Size = new System.Drawing.Size(116, 56);
            this.buttonQueue.TabIndex = 14;
            this.buttonQueue.Text = "Queue     ";
            this.buttonQueue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTipMain.SetToolTip(this.buttonQueue, "Queue (F5)");
            this.buttonQueue.UseVisualStyleBackColor = true;
            this.buttonQueue.Click += new System.EventHandler(this.buttonQueue_Click);
            // 
            // buttonMangaList
            // 
            this.buttonMangaList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMangaList.BackgroundImage = global::Manga.Properties.Resources.List_Window_48;
            this.buttonMangaList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonMangaList.Location = new System.Drawing.Point(524, 4);
            this.buttonMangaList.Name = "buttonMangaList";
            this.buttonMangaList.Size = new System.Drawing.Size(116, 56);
            this.buttonMangaList.TabIndex = 13;
            this.buttonMangaList.Text = "Manga List";
            this.buttonMangaList.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTipMain.SetToolTip(this.buttonMangaList, "Manga List (F3)");
            this.buttonMangaList.UseVisualStyleBackColor = true;
            this.buttonMangaList.Click += new System.EventHandler(this.buttonMangaList_Click);
            // 
            // buttonEditFollow
            // 
            this.buttonEditFollow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditFollow.BackgroundImage = global::Manga.Properties.Resources.Playlists_48;
            this.buttonEditFollow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonEditFollow.Location = new System.Drawing.Point(643, 4);
            this.buttonEditFollow.Name = "buttonEditFollow";
            this.buttonEditFollow.Size = new System.Drawing.Size(116, 56);
            this.buttonEditFollow.TabIndex = 12;
            this.buttonEditFollow.Text = "Edit Follow";
            this.buttonEditFollow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTipMain.SetToolTip(this.buttonEditFollow, "Edit Follow (F4)");
            this.buttonEditFollow.UseVisualStyleBackColor = true;
            this.buttonEditFollow.Click += new System.EventHandler(this.buttonEditFollow_Click);
            // 
            // buttonSearch
            // 
            this.buttonSearch.BackgroundImage = global::Manga.Properties.Resources.Search_48;
            this.buttonSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonSearch.Location = new System.Drawing.Point(262, 4);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(116, 56);
            this.buttonSearch.TabIndex = 0;
            this.buttonSearch.Text = "Search     ";
            this.buttonSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTipMain.SetToolTip(this.buttonSearch, "Search (Enter)");
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // buttonOption
            // 
            this.buttonOption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOption.BackgroundImage = global::Manga.Properties.Resources.Folder_Options_48;
            this.buttonOption.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonOption.Location = new System.Drawing.Point(765, 4);
            this.buttonOption.Name = "buttonOption";
            this.buttonOption.Size = new System.Drawing.Size(116, 56);
            this.buttonOption.TabIndex = 11;
            this.buttonOption.Text = "Option     ";
            this.buttonOption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTipMain.SetToolTip(this.buttonOption, "Option (F10)");
            this.buttonOption.UseVisualStyleBackColor = true;
            this.buttonOption.Click += new System.EventHandler(this.buttonOption_Click);
            // 
            // buttonOpenDownloadFolder
            // 
            this.buttonOpenDownloadFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOpenDownloadFolder.BackgroundImage = global::Manga.Properties.Resources.Folder_48;
            this.buttonOpenDownloadFolder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonOpenDownloadFolder.Location = new System.Drawing.Point(887, 4);
            this.buttonOpenDownloadFolder.Name = "buttonOpenDownloadFolder";
            this.buttonOpenDownloadFolder.Size = new System.Drawing.Size(116, 56);
            this.buttonOpenDownloadFolder.TabIndex = 9;
            this.buttonOpenDownloadFolder.Text = "Open Folder";
            this.buttonOpenDownloadFolder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTipMain.SetToolTip(this.buttonOpenDownloadFolder, "Open Folder (F2)");
            this.buttonOpenDownloadFolder.UseVisualStyleBackColor = true;
            this.buttonOpenDownloadFolder.Click += new System.EventHandler(this.buttonOpenDownloadFolder_Click);
            // 
            // splitContainerSub1
            // 
            this.splitContainerSub1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerSub1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerSub1.Name = "splitContainerSub1";
            // 
            // splitContainerSub1.Panel1
            // 
            this.splitContainerSub1.Panel1.Controls.Add(this.panelAdvertise);
            this.splitContainerSub1.Panel1.Controls.Add(this.listViewSearch);
            // 
            // splitContainerSub1.Panel2
            // 
            this.splitContainerSub1.Panel2.Controls.Add(this.splitContainerSub2);
            this.splitContainerSub1.Size = new System.Drawing.Size(1134, 640);
            this.splitContainerSub1.SplitterDistance = 378;
            this.splitContainerSub1.TabIndex = 0;
            // 
            // panelAdvertise
            // 
            this.panelAdvertise.Controls.Add(this.webBrowserAdvertise);
            this.panelAdvertise.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelAdvertise.Location = new System.Drawing.Point(0, 424);
            this.panelAdvertise.Name = "panelAdvertise";
            this.panelAdvertise.Size = new System.Drawing.Size(378, 216);
            this.panelAdvertise.TabIndex = 4;
            this.panelAdvertise.Visible = false;
            // 
            // webBrowserAdvertise
            // 
            this.webBrowserAdvertise.ContextMenuStrip = this.contextMenuStripAdvertise;
            this.webBrowserAdvertise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserAdvertise.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserAdvertise.Location = new System.Drawing.Point(0, 0);
            this.webBrowserAdvertise.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserAdvertise.Name = "webBrowserAdvertise";
            this.webBrowserAdvertise.Size = new System.Drawing.Size(378, 216);
            this.webBrowserAdvertise.TabIndex = 0;
            this.toolTipMain.SetToolTip(this.webBrowserAdvertise, "Advertise");
            // 
            // contextMenuStripAdvertise
            // 
            this.contextMenuStripAdvertise.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeAdvertiseToolStripMenuItem});
            this.contextMenuStripAdvertise.Name = "contextMenuStripAdvertise";
            this.contextMenuStripAdvertise.Size = new System.Drawing.Size(156, 26);
            // 
            // closeAdvertiseToolStripMenuItem
            // 
            this.closeAdvertiseToolStripMenuItem.Name = "closeAdvertiseToolStripMenuItem";
            this.closeAdvertiseToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.closeAdvertiseToolStripMenuItem.Text = "Close Advertise";
            this.closeAdvertiseToolStripMenuItem.Click += new System.EventHandler(this.closeAdvertiseToolStripMenuItem_Click);
            // 
            // splitContainerSub2
            // 
            this.splitContainerSub2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerSub2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerSub2.Name = "splitContainerSub2";
            this.splitContainerSub2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerSub2.Panel1
            // 
            this.splitContainerSub2.Panel1.Controls.Add(this.listViewJobs);
            // 
            // splitContainerSub2.Panel2
            // 
            this.splitContainerSub2.Panel2.Controls.Add(this.listViewLog);
            this.splitContainerSub2.Size = new System.Drawing.Size(752, 640);
            this.splitContainerSub2.SplitterDistance = 420;
            this.splitContainerSub2.TabIndex = 0;
            // 
            // listViewJobs
            // 
            this.listViewJobs.AllowColumnReorder = true;
            this.listViewJobs.AllowDrop = true;
            this.listViewJobs.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.listViewJobs.CheckBoxes = true;
            this.listViewJobs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader10,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader11});
            this.listViewJobs.ContextMenuStrip = this.contextMenuStripJob;
            this.listViewJobs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewJobs.FullRowSelect = true;
            this.listViewJobs.GridLines = true;
            this.listViewJobs.Location = new System.Drawing.Point(0, 0);
            this.listViewJobs.Name = "listViewJobs";
            this.listViewJobs.ShowGroups = false;
            this.listViewJobs.Size = new System.Drawing.Size(752, 420);
            this.listViewJobs.TabIndex = 7;
            this.toolTipMain.SetToolTip(this.listViewJobs, "Main Jobs List");
            this.listViewJobs.UseCompatibleStateImageBehavior = false;
            this.listViewJobs.View = System.Windows.Forms.View.Details;
            this.listViewJobs.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewJobs_ColumnClick);
            this.listViewJobs.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewJobs_ItemChecked);
            this.listViewJobs.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewJobs_ItemDrag);
            this.listViewJobs.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewJobs_DragDrop);
            this.listViewJobs.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewJobs_DragEnter);
            this.listViewJobs.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewJobs_DragOver);
            this.listViewJobs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewJobs_KeyDown);
            this.listViewJobs.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewJobs_KeyUp);
            this.listViewJobs.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewJobs_MouseDoubleClick);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Status";
            this.columnHeader4.Width = 105;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Name";
            this.columnHeader5.Width = 300;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Website";
            this.columnHeader10.Width = 100;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Percent";
            this.columnHeader6.Width = 55;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Comment";
            this.columnHeader7.Width = 150;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Save Path";
            this.columnHeader11.Width = 200;
            // 
            // listViewLog
            // 
            this.listViewLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8,
            this.columnHeader9});
            this.listViewLog.ContextMenuStrip = this.contextMenuStripLog;
            this.listViewLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewLog.FullRowSelect = true;
            this.listViewLog.GridLines = true;
            this.listViewLog.Location = new System.Drawing.Point(0, 0);
            this.listViewLog.Name = "listViewLog";
            this.listViewLog.Size = new System.Drawing.Size(752, 216);
            this.listViewLog.TabIndex = 0;
            this.toolTipMain.SetToolTip(this.listViewLog, "Log List");
            this.listViewLog.UseCompatibleStateImageBehavior = false;
            this.listViewLog.View = System.Windows.Forms.View.Details;
            this.listViewLog.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewLog_KeyDown);
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "DTTM";
            this.columnHeader8.Width = 120;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Message";
            this.columnHeader9.Width = 700;
            // 
            // contextMenuStripLog
            // 
            this.contextMenuStripLog.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearLogToolStripMenuItem});
            this.contextMenuStripLog.Name = "contextMenuStripLog";
            this.contextMenuStripLog.Size = new System.Drawing.Size(154, 26);
            // 
            // clearLogToolStripMenuItem
            // 
            this.clearLogToolStripMenuItem.Name = "clearLogToolStripMenuItem";
            this.clearLogToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.clearLogToolStripMenuItem.Text = "Clear Log (F12)";
            this.clearLogToolStripMenuItem.Click += new System.EventHandler(this.clearLogToolStripMenuItem_Click);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(12, 17);
            this.toolStripStatusLabel1.Text = "-";
            // 
            // statusStripMain
            // 
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelLog});
            this.statusStripMain.Location = new System.Drawing.Point(0, 708);
            this.statusStripMain.Name = "statusStripMain";
            this.statusStripMain.Size = new System.Drawing.Size(1134, 22);
            this.statusStripMain.TabIndex = 13;
            this.statusStripMain.Text = "statusStrip1";
            // 
            // toolStripStatusLabelLog
            // 
            this.toolStripStatusLabelLog.Name = "toolStripStatusLabelLog";
            this.toolStripStatusLabelLog.Size = new System.Drawing.Size(12, 17);
            this.toolStripStatusLabelLog.Text = "-";
            // 
            // FormMain
            // 
            this.AcceptButton = this.buttonSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1134, 730);
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.statusStripMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Manga";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
            this.Resize += new System.EventHandler(this.FormMain_Resize);
            this.contextMenuStripSearch.ResumeLayout(false);
            this.contextMenuStripJob.ResumeLayout(false);
            this.contextMenuStripMain.ResumeLayout(false);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel1.PerformLayout();
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.splitContainerSub1.Panel1.ResumeLayout(false);
            this.splitContainerSub1.Panel2.ResumeLayout(false);
            this.splitContainerSub1.ResumeLayout(false);
            this.panelAdvertise.ResumeLayout(false);
            this.contextMenuStripAdvertise.ResumeLayout(false);
            this.splitContainerSub2.Panel1.ResumeLayout(false);
            this.splitContainerSub2.Panel2.ResumeLayout(false);
            this.splitContainerSub2.ResumeLayout(false);
            this.contextMenuStripLog.ResumeLayout(false);
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.TextBox textBoxKeyword;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listViewSearch;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ListView listViewJobs;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripJob;
        private System.Windows.Forms.ToolStripMenuItem startToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cancelToolStripMenuItem;
        private System.Windows.Forms.Button buttonOpenDownloadFolder;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Button buttonOption;
        private System.Windows.Forms.NotifyIcon notifyIconMain;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMain;
        private System.Windows.Forms.ToolStripMenuItem showToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.SplitContainer splitContainerSub1;
        private System.Windows.Forms.SplitContainer splitContainerSub2;
        private System.Windows.Forms.ListView listViewLog;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.Button buttonEditFollow;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripSearch;
        private System.Windows.Forms.ToolStripMenuItem openLinkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openLinkToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem followThisMangaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.Button buttonMangaList;
        private System.Windows.Forms.ToolStripMenuItem selectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inverseSelectToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem qUEUEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wAITToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dOWNLOADToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eRRORToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fINISHToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fINISHZIPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cANCELToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem qUEUEToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem wAITToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem dOWNLOADToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem openFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cANCELToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem eRRORToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem fINISHToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem fINISHZIPToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showGroupToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem viewQueueToolStripMenuItem;
        private System.Windows.Forms.Button buttonQueue;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.StatusStrip statusStripMain;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLog;
        private System.Windows.Forms.ToolTip toolTipMain;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem clearSearchToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripLog;
        private System.Windows.Forms.ToolStripMenuItem clearLogToolStripMenuItem;
        private System.Windows.Forms.Button buttonAbout;
        private System.Windows.Forms.Panel panelAdvertise;
        private System.Windows.Forms.WebBrowser webBrowserAdvertise;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripAdvertise;
        private System.Windows.Forms.ToolStripMenuItem closeAdvertiseToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem helpDeveloperToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private CustomUIControls.TaskbarNotifier taskbarNotifier;
    }
}
