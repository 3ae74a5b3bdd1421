/*
 * Runs the main window of a manga downloader. At startup it loads saved settings and lists,
 * watches the clipboard for manga links and runs keyword searches. It keeps a checked job list
 * whose chapters are downloaded image by image into folders under the save path. Starting a job
 * moves its Chapter from QUEUE to WAIT and appends it to thread_pool; the Main thread pops
 * chapters from the front and starts a TrackedThread running DownloadJobs while fewer than
 * MAX_DOWNLOAD are alive, and DownloadJobs reports progress back to the row through
 * UpdateListviewJobs. Finished chapters flagged for email go to email_thread_pool for the Email
 * thread. Two polling threads, AutoUpdate and AutoUpdateFollow, add newly found chapters as rows,
 * sharing the follow table under follow_lock and taking turns through update_lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows;
using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using System.Threading;
using Manga.Objects;
using Manga.Common;
using Manga.Website.ENG;
using CustomUIControls;
using System.IO;
using System.Media;
using System.Diagnostics;
using ExifLibrary;
using System.Web;
using System.Text.RegularExpressions;

namespace Manga
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// SetClipboardViewer adds this window's handle to the clipboard viewer chain and returns
        /// the handle of the viewer that was first before it, which WndProc must pass each
        /// clipboard message on to.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        static extern int SetClipboardViewer(int hWndNewViewer);

        /// <summary>
        /// ChangeClipboardChain takes this window out of the viewer chain and links its successor
        /// in its place; FormMain_FormClosed calls it last so the rest of the chain keeps receiving
        /// notices.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);

        /// <summary>
        /// Used by WndProc to forward clipboard change and chain change messages unchanged to the
        /// next viewer in the chain.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Handle of the next window in the clipboard viewer chain; set once in FormMain_Load and
        /// replaced in WndProc when WM_CHANGECBCHAIN reports that this very viewer is leaving.
        /// </summary>
        IntPtr nextClipboardViewer;
        /// <summary>
        /// Time of the last accepted clipboard link; DisplayClipboardData ignores links copied less
        /// than 3 seconds after it and moves it forward only when a link is accepted.
        /// </summary>
        DateTime clipboard_time = DateTime.Now;
        /// <summary>
        /// This form stored as an object; background threads cast it back to FormMain to call
        /// Invoke with ShowMessageEvent, and it is passed by reference to the manga list and queue
        /// windows.
        /// </summary>
        Object parent;
        /// <summary>
        /// Followed manga keyed by URL with MangaInfo values. Search rows whose URL is a key are
        /// coloured lime; the follow menu item adds and removes entries, AutoUpdateFollow rewrites
        /// them, and each change is serialized to FOLLOW_LIST_FILENAME. Public and static, so it is
        /// reachable without an instance; code here takes follow_lock around changes.
        /// </summary>
        public static volatile Hashtable follow = new Hashtable();
        /// <summary>
        /// Sorter for the job list, installed as its ListViewItemSorter in FormMain_Load;
        /// listViewJobs_ColumnClick changes its column and order before calling Sort.
        /// </summary>
        ListViewColumnSorter lvwColumnSorterJob;
        /// <summary>
        /// Sorter for the search list, installed in FormMain_Load and driven by
        /// listViewSearch_ColumnClick the same way.
        /// </summary>
        ListViewColumnSorter lvwColumnSorterSearch;

        /// <summary>
        /// First-in first-out list of chapters in WAIT state. Start, double click and
        /// AutoUpdateFollow append to it, Main takes index 0, and Cancel removes matching entries;
        /// writers here take lock(thread_pool). The queue window receives it by reference.
        /// </summary>
        List<Chapter> thread_pool = new List<Chapter>();
        /// <summary>
        /// Finished chapters whose EMAIL flag is set, appended by DownloadJobs and taken from the
        /// front by the Email thread; also handed by reference to the queue window.
        /// </summary>
        List<Chapter> email_thread_pool = new List<Chapter>();
        /// <summary>
        /// Dispatcher thread running Main; it loops forever and ends only when FormMain_FormClosed
        /// aborts it, after the download threads.
        /// </summary>
        Thread thread_main;
        /// <summary>
        /// Thread running Email, an endless loop aborted in FormMain_FormClosed.
        /// </summary>
        Thread thread_email;

        /// <summary>
        /// Per-name markers for AutoUpdate: the key is a name string and the value is passed to
        /// Agent.GetLastUpdateManga. Loaded from UPDATE_LIST_FILENAME only for the ULTIMATE
        /// release, and each entry is replaced by the newest chapter found.
        /// </summary>
        Hashtable update = new Hashtable();
        /// <summary>
        /// Both AutoUpdate and AutoUpdateFollow hold this for a whole pass over their list, so
        /// their site checks never overlap.
        /// </summary>
        object update_lock = new Object();
        Thread thread_update;
        /// <summary>
        /// Guards follow while it is loaded, cloned, searched or changed; AutoUpdateFollow takes it
        /// while already holding update_lock, so the order is always update_lock first.
        /// </summary>
        object follow_lock = new Object();
        Thread thread_follow;

        /// <summary>
        /// Writer that turns console output into log rows and status text; Console.SetOut in the
        /// constructor routes every Console.Write in the process through it.
        /// </summary>
        TextWriter writer;
        /// <summary>
        /// Site test thread started from Ctrl+F2; a later Ctrl+F2 while it is alive aborts it and
        /// clears the field.
        /// </summary>
        Thread test_website;

        /// <summary>
        /// Each child window here runs on its own thread through ShowDialog. The thread field is
        /// null while the window is closed; clicking the button again while it is open activates
        /// the existing window instead of creating another.
        /// </summary>
        Thread mangalist_thread;
        FormMangaList mangalist;

        Thread follow_thread;
        FormFollowManga followlist;

        Thread option_thread;
        FormOption option;

        Thread queue_thread;
        /// <summary>
        /// Volatile because ShowQueue assigns it on the queue thread while the UI, Main and Email
        /// threads read it; those callers also lock on it around LoadList.
        /// </summary>
        volatile FormQueues form_queues;

        /// <summary>
        /// Pair of flags read by listViewJobs_ItemChecked: job_keydown is true while Ctrl or Shift
        /// is held over the job list, and job_first_change alternates so that each check change
        /// made in that state is flipped straight back.
        /// </summary>
        bool job_first_change = true;
        bool job_keydown = false;

        /// <summary>
        /// Delegates used by the list update methods to call themselves again on the UI thread
        /// through Invoke when called from a worker thread.
        /// </summary>
        private delegate void AddListviewJobCallback(ListViewItem[] items);
        private delegate void UpdateListviewJobCallback(Chapter chap, int i, int error, String success);
        private delegate void AddListviewLogCallback(String message);

        /// <summary>
        /// Builds the controls, redirects console output into the log list, sets up the popup
        /// notifier and loads the stored configuration before Load runs.
        /// </summary>
        public FormMain()
        {
            // Disables the cross-thread check for every control, which lets the worker threads
            // below set status text, item image keys and button states directly without going
            // through Invoke.
            Control.CheckForIllegalCrossThreadCalls = false;

            InitializeComponent();
            // On screens at least 1080 pixels tall the top button bar shrinks from the designer's
            // 64 pixels to 44.
            if (Screen.PrimaryScreen.Bounds.Height >= 1080)
            {
                splitContainerMain.SplitterDistance = 44;
            }
            // Must come after InitializeComponent, since the writer needs the log list and status
            // label to exist.
            writer = new TextBoxStreamWriter(listViewLog, toolStripStatusLabelLog);
            Console.SetOut(writer);
            parent = this;
            // The popup is built in code rather than in the designer; its skin and close images
            // are read from the working folder, and magenta (255,0,255) is passed as their
            // transparent key colour.
            taskbarNotifier = new TaskbarNotifier();
            taskbarNotifier.SetBackgroundBitmap("skin.png", Color.FromArgb(255, 0, 255));
            taskbarNotifier.SetCloseBitmap("close.bmp", Color.FromArgb(255, 0, 255), new Point(328, 8));
            taskbarNotifier.TitleRectangle = new Rectangle(30, 9, 340, 25);
            taskbarNotifier.ContentRectangle = new Rectangle(0, 0, 340, 120);
            // Clicking the popup body goes to taskbarNotifier_ContentClick, which reads the Tag
            // that ShowMessage stored.
            taskbarNotifier.ContentClick += new EventHandler(taskbarNotifier_ContentClick);

            // Loads the stored configuration into Option before FormMain_Load reads its paths,
            // flags and limits.
            Option.LoadConfig();

            // Kept in a field so background threads can marshal a popup onto the UI thread with
            // parent.Invoke(ShowMessageEvent, tag, title, text).
            ShowMessageEvent = new ShowMessagePopup(ShowMessage);

        }
        /// <summary>
        /// Signature of the popup call: a tag object for the click handler, a title and a text.
        /// </summary>
        private delegate void ShowMessagePopup(Object obj, String title, String text);
        ShowMessagePopup ShowMessageEvent;
        /// <summary>
        /// Stores the tag for the click handler and shows the popup with fixed timing arguments;
        /// every caller outside the UI thread reaches it through ShowMessageEvent and Invoke.
        /// </summary>
        private void ShowMessage(Object obj, String title, String text)
        {
            taskbarNotifier.Tag = obj;
            taskbarNotifier.Show(title, text, 500, 3000, 500);
        }

        /// <summary>
        /// Opens the popup's tag only when it is a string. Download popups pass the chapter's save
        /// path, so clicking opens that folder; error, update and detect popups pass "", which the
        /// check below skips; startup popups pass this form, which fails the type test and returns.
        /// </summary>
        private void taskbarNotifier_ContentClick(object sender, EventArgs e)
        {
            if (((TaskbarNotifier)sender).Tag.GetType() != typeof(String))
            {
                return;
            }
            String url = ((TaskbarNotifier)sender).Tag.ToString();
            if (url != "")
            {
                System.Diagnostics.Process.Start(url);
            }
        }
 

        /// <summary>
        /// Asks whether to download the newer version and, if so, starts the separate update
        /// program named by Option.UPDATE_APP with one argument. Returns true only when that
        /// program was started, so callers close the main window; a refusal or a failed start
        /// returns false.
        /// </summary>
        private bool DownloadUpdate()
        {
            if (MessageBox.Show("Update Found [" + Option.LASTEST_VERSION + "] Do you want to download lastest version?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                String url = Option.LASTEST_VERSION_URL;
                // A value that does not begin with "http:" is treated as a file id and appended to
                // a fixed download address.
                if (!Option.LASTEST_VERSION_URL.StartsWith("http:"))
                {
                    url = "https://docs.google.com/uc?export=download&confirm=no_antivirus&id=" + Option.LASTEST_VERSION_URL;
                }
                // Four fields joined by '|': version, help URL, change log URL and download URL,
                // for example "2.1|help|log|file" before encoding.
                String update_info = Option.LASTEST_VERSION + "|" + Option.HELP_URL + "|" + Option.CHANGE_LOG_URL + "|" + url;
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = Application.StartupPath + "\\" + Option.UPDATE_APP;
                // Base64 output has no spaces or quotes, so the joined string reaches the update
                // program as a single command line argument.
                startInfo.Arguments = Utils.EncodeToBase64(update_info);
                try
                {
                    Process.Start(startInfo);
                }
                catch (Exception ex)
                {
                    Utils.ShowError("Start Update Error!: " + ex.Message);
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Startup sequence: checks the user, applies release limits, offers an update, prepares
        /// the save folder, loads plugin and site lists, restores the follow, job and search lists,
        /// then starts the worker threads and joins the clipboard chain. Any failing user check
        /// closes the form before PASS is set.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            this.Text = "Manga v" + Option.VERSION;
            // Codes handled below: 0 gives full access, 1 gives the LIMITED release with reduced
            // caps, 2 offers the update and closes, and -1, -2, -99, 3 or any other value show a
            // message and close.
            int chk_user = Utils.CheckUsers();
            if (chk_user == 0)
            {
                // 99999 serves as a practically unlimited follow cap for full access.
                Option.MAX_FOLLOW = 99999;
            }
            else if (chk_user == -1) // ERROR
            {
                Utils.ShowError("[ERROR001] " + Option.ERR_MESSAGE);
                Close();
                return;
            }
            else if (chk_user == -99) // BLACK_LIST
            {
                Utils.ShowError("[ERROR099] " + Option.ERR_MESSAGE);
                Close();
                return;
            }
            else if (chk_user == -2) // NOT_ACTIVE
            {
                Utils.ShowError("[ERROR002] " + Option.ERR_MESSAGE);
                Close();
                return;
            }
            else if (chk_user == 1) // LIMITED
            {
                // LIMITED caps: 50 waiting downloads, 2 followed manga and 2 sites each for search
                // and detect, 3 retries per image and a 15 minute polling interval; the waiting
                // and follow caps are enforced in the start, double click and follow handlers.
                Option.RELEASE = Option.RELEASE_TYPE.LIMITED;
                Option.SAVE_SEARCH_LIST = false;
                Option.MAX_WAIT_DOWNLOAD = 50;
                Option.MAX_FOLLOW = 2;
                Option.MAX_SEARCH = 2;
                Option.MAX_DETECT = 2;
                Option.MAX_RETRY = 3;
                Option.UPDATE_MINS = 15;
                Option.REMOVE_MANGAFOX_WATERMARK = false;
                Option.ALERT_EMAIL_SEND_DL_FLAG = false;
            }
            else if (chk_user == 2) // OBSOLETE
            {
                // An obsolete version is told so, offered the update, and closed whatever the
                // answer.
                MessageBox.Show("[WARN002] " + Option.ERR_MESSAGE, "Warning (Obsolete)", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DownloadUpdate();
                Close();
                return;
            }
            else if (chk_user == 3) // BLACK_LIST
            {
                MessageBox.Show("[WARN003] " + Option.ERR_MESSAGE, "Warning (Black List)", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Close();
                return;
            }
            else
            {
                Utils.ShowError("[ERROR000]");
                Close();
                return;
            }

            // The -LIMITED switch only changes the release type after a passing check; it does not
            // apply the reduced caps set in the branch above.
            if (Environment.CommandLine.Contains("-LIMITED"))
            {
                Option.RELEASE = Option.RELEASE_TYPE.LIMITED;
            }

            // Goes through the redirected console, so it appears as the first log row and in the
            // status bar.
            Console.Write("Starting...");

            // The update is offered only when checking is enabled and the reported latest version
            // is non-empty and differs from this one; if the update program starts, the form
            // closes.
            if (Option.CHECK_VERSION_UPDATE && Option.VERSION != Option.LASTEST_VERSION && Option.LASTEST_VERSION != "")
            {
                if (DownloadUpdate())
                {
                    Close();
                    return;
                }
            }

            // Marks a completed startup: FormMain_FormClosing saves lists and DisplayClipboardData
            // reacts only when this is true, so the early Close calls above skip both.
            Option.PASS = true;

            try
            {
                // When the folder cannot be created the path falls back to C:\Manga, which is not
                // created at this point.
                if (!Directory.Exists(Option.SAVE_PATH))
                {
                    Directory.CreateDirectory(Option.SAVE_PATH);
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError("Create Save Path Error!: " + ex.Message);
                Option.SAVE_PATH = "C:\\Manga";
            }
            // Each plugin whose file exists and whose name is not yet allowed is added, and its
            // websites join WEBSITE_ALLOW; this must run before the manga list, search and detect
            // files are read, because those drop names missing from WEBSITE_ALLOW.
            if (Option.LOAD_PLUGIN)
            {
                String plugin_path = Option.SAVE_PATH + "\\" + Option.WEBSITE_PLUGIN_FILENAME;
                if (File.Exists(plugin_path))
                {
                    try
                    {
                        ArrayList list = Utils.DeserializeObjectFromFile<ArrayList>(plugin_path);
                        foreach (PluginInfo pi in list)
                        {
                            if (File.Exists(pi.file))
                            {
                                if (!Option.WEBSITE_ALLOW.Contains(pi.name))
                                {
                                    Option.WEBSITE_PLUGIN.Add(pi);
                                    Option.WEBSITE_ALLOW.AddRange(pi.website);
                                }
                            }
                        }
                    }
                    catch
                    {
                        // A corrupt plugin file opens the option window on the PLUGIN page so the
                        // list can be chosen again.
                        Utils.ShowError("Plugin File Error");
                        ShowOption("PLUGIN");
                    }
                }
            }

            // Sorters are attached before the saved lists are loaded, so restored rows follow the
            // current sort state.
            lvwColumnSorterJob = new ListViewColumnSorter();
            listViewJobs.ListViewItemSorter = lvwColumnSorterJob;

            lvwColumnSorterSearch = new ListViewColumnSorter();
            listViewSearch.ListViewItemSorter = lvwColumnSorterSearch;

            // One group per known website in both lists, keyed and titled by name. Handlers
            // elsewhere test Groups[chapter.WEBSITE] == null to skip rows whose site has no group.
            foreach (WEB w in Agent.GetWEBSITE())
            {
                listViewJobs.Groups.Add(new ListViewGroup(w.NAME, w.NAME));
                listViewSearch.Groups.Add(new ListViewGroup(w.NAME, w.NAME));
            }

            // Image keys equal the Chapter.Status names, so item.ImageKey = STATUS.ToString()
            // picks the matching icon; the two EMAIL keys are set only by the Email thread.
            ImageList listImage = new ImageList();
            listImage.Images.Add("QUEUE", Properties.Resources.agt_pause_queue_32);
            listImage.Images.Add("WAIT", Properties.Resources.queue_32);
            listImage.Images.Add("DOWNLOAD", Properties.Resources.download_32);
            listImage.Images.Add("CANCEL", Properties.Resources.Abort_Sign_32);
            listImage.Images.Add("ERROR", Properties.Resources.Error_32);
            listImage.Images.Add("FINISH", Properties.Resources.Folder_32);
            listImage.Images.Add("FINISH_ZIP", Properties.Resources.Zip_Alt_32);
            listImage.Images.Add("EMAIL_SUCCESS", Properties.Resources.Email_Validated_32);
            listImage.Images.Add("EMAIL_FAIL", Properties.Resources.Email_Delete_32);
            listViewJobs.SmallImageList = listImage;

            // Each site file holds site names; names not in WEBSITE_ALLOW are dropped. A missing
            // or unreadable file opens the option window on the matching page.
            String manga_list_path = Option.SAVE_PATH + "\\" + Option.WEBSITE_MANGALIST_FILENAME;

            if (File.Exists(manga_list_path))
            {
                try
                {
                    ArrayList list = Utils.DeserializeObjectFromFile<ArrayList>(manga_list_path);
                    foreach (String name in list)
                    {
                        if (Option.WEBSITE_ALLOW.Contains(name))
                        {
                            Option.WEBSITE_MANGALIST.Add(name);
                        }
                    }
                }
                catch
                {
                    Utils.ShowError("MangaList File Error");
                    ShowOption("MANGA_LIST");
                }
            }
            else {
                // No saved manga list selection: the option window opens on its MANGA_LIST page.
                ShowOption("MANGA_LIST");
            }

            String search_path = Option.SAVE_PATH + "\\" + Option.WEBSITE_SEARCH_FILENAME;
            if (File.Exists(search_path))
            {
                try
                {
                    ArrayList list = Utils.DeserializeObjectFromFile<ArrayList>(search_path);
                    foreach (String name in list)
                    {
                        // Search and detect lists also skip names already present, so a repeated
                        // entry in the file is stored once.
                        if (Option.WEBSITE_ALLOW.Contains(name) && !Option.WEBSITE_SEARCH.Contains(name))
                        {
                            Option.WEBSITE_SEARCH.Add(name);
                        }
                    }
                }
                catch
                {
                    Utils.ShowError("Search File Error");
                    ShowOption("SEARCH");
                }
            }
            else {
                ShowOption("SEARCH");
            }

            String detect_path = Option.SAVE_PATH + "\\" + Option.WEBSITE_DETECT_FILENAME;
            if (File.Exists(detect_path))
            {
                try
                {
                    ArrayList list = Utils.DeserializeObjectFromFile<ArrayList>(detect_path);
                    foreach (String name in list)
                    {
                        if (Option.WEBSITE_ALLOW.Contains(name) && !Option.WEBSITE_DETECT.Contains(name))
                        {
                            Option.WEBSITE_DETECT.Add(name);
                        }
                    }
                }
                catch
                {
                    Utils.ShowError("Detect File Error");
                    ShowOption("DETECT");
                }
            }
            else {
                ShowOption("DETECT");
            }

            // The follow table replaces the empty default only when the file exists and reads
            // without error; otherwise following starts empty.
            String follow_path = Option.SAVE_PATH + "\\" + Option.FOLLOW_LIST_FILENAME;

            if (File.Exists(follow_path))
            {
                try
                {
                    // The lock is taken here too, although the follow thread that also reads the
                    // table starts only after this assignment.
                    lock (follow_lock) {
                        follow = Utils.DeserializeObjectFromFile<Hashtable>(follow_path);
                    }
                }
                catch
                {
                    Utils.ShowError("Follow File Error");
                }
            }

            // The follow thread starts before the job list is loaded; it sleeps 10 seconds before
            // its first check, which gives LoadDownloadList time to fill the list it compares
            // against.
            thread_follow = new Thread(new ThreadStart(AutoUpdateFollow));
            thread_follow.Start();
            // Restored jobs are not put back into thread_pool; saved WAIT and DOWNLOAD jobs become
            // QUEUE and wait for the user to start them.
            LoadDownloadList();
            LoadSearchList();

            thread_email = new Thread(new ThreadStart(Email));
            thread_email.Start();

            thread_main = new Thread(new ThreadStart(Main));
            thread_main.Start();

            // Only the ULTIMATE release always saves the search list and runs AutoUpdate over the
            // stored update markers.
            if (Option.RELEASE == Option.RELEASE_TYPE.ULTIMATE)
            {
                Option.SAVE_SEARCH_LIST = true;

                String update_path = Option.SAVE_PATH + "\\" + Option.UPDATE_LIST_FILENAME;

                if (File.Exists(update_path))
                {
                    try
                    {
                        update = Utils.DeserializeObjectFromFile<Hashtable>(update_path);
                    }
                    catch
                    {
                        Utils.ShowError("Update File Error");
                    }
                }
                thread_update = new Thread(new ThreadStart(AutoUpdate));
                thread_update.Start();
            }
            // Statistics are sent once on a separate thread so startup does not wait for it.
            Thread thread_submit = new Thread(new ThreadStart(Utils.SubmitStat));
            thread_submit.Start();
            // Registration needs the window handle, which exists by Load; the returned handle is
            // the next viewer that WndProc forwards to.
            nextClipboardViewer = (IntPtr)SetClipboardViewer((int)this.Handle);
            // The LIMITED release shows the advert panel and loads its page when a URL is
            // configured.
            if (Option.RELEASE == Option.RELEASE_TYPE.LIMITED)
            {
                if (Option.ADVERTISE_URL != "")
                {
                    webBrowserAdvertise.Navigate(Option.ADVERTISE_URL);
                }
                panelAdvertise.Show();

            }
            // A server message, when present, goes into the title bar and a popup; otherwise a
            // plain started popup is shown. The popup tag is this form, so clicking it opens
            // nothing.
            if (Option.MESSAGE != "")
            {
                this.Text = "Manga v" + Option.VERSION + " [" + Option.RELEASE + "] - " + Option.MESSAGE;
                ShowMessage(this, Option.TITLE, Option.MESSAGE);
            }
            else
            {
                this.Text = "Manga v" + Option.VERSION + " [" + Option.RELEASE + "]";
                ShowMessage(this, "Manga", "Manga Service Started");
            }
        }


        /// <summary>
        /// Finds the row whose chapter has the same URL and NAME and rewrites its status, icon,
        /// percent, counts and save path. Download threads call it directly; InvokeRequired sends
        /// the call back through Invoke to run on the UI thread. Any exception is ignored so
        /// progress display never stops a download.
        /// </summary>
        private void UpdateListviewJobs(Chapter chap, int i, int error, String success)
        {
            try
            {
                if (listViewJobs.InvokeRequired)
                {
                    UpdateListviewJobCallback d = new UpdateListviewJobCallback(UpdateListviewJobs);
                    this.Invoke(d, new object[] { chap, i, error, success });
                }
                else
                {
                    foreach (ListViewItem item in listViewJobs.Items)
                    {
                        Chapter chapter = (Chapter)item.Tag;
                        if (chapter.URL == chap.URL && chapter.NAME == chap.NAME)
                        {
                            item.ImageKey = chapter.STATUS.ToString();
                            item.SubItems[0].Text = chap.STATUS.ToString();
                            // Percent counts only good images: with 40 images, i = 10 processed
                            // and error = 2, (10 - 2) / 40 * 100 gives "20.00%", and the comment
                            // column shows "10/40 ,ERR:2".
                            item.SubItems[3].Text = (Convert.ToDouble(i - error) / chap.IMG_LIST.Count * 100).ToString("0.00") + "%";
                            item.SubItems[4].Text = i + "/" + chap.IMG_LIST.Count;
                            item.SubItems[4].Text += " ,ERR:" + error;
                            // The watermark result text is appended to the percent column for the
                            // site whose watermark is removed.
                            if (Option.REMOVE_MANGAFOX_WATERMARK && chap.WEBSITE == MangaFox.WEBSITE_NAME)
                            {
                                item.SubItems[3].Text += " ,Remove Watermark:" + success;
                            }
                            item.SubItems[5].Text = chap.SAVE_PATH;
                            // Finished rows are unchecked so they drop out of the checked set used
                            // by the Start and Cancel menu items.
                            if (chap.STATUS == Chapter.Status.FINISH || chap.STATUS == Chapter.Status.FINISH_ZIP)
                            {
                                item.Checked = false;
                            }
                            break;
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Inserts rows in one batch on the UI thread, marshalling through Invoke when called from
        /// a polling or dialog thread; exceptions are ignored.
        /// </summary>
        private void AddListviewJobs(ListViewItem[] items)
        {
            try
            {
                if (listViewJobs.InvokeRequired)
                {
                    AddListviewJobCallback d = new AddListviewJobCallback(AddListviewJobs);
                    this.Invoke(d, new object[] { items });
                }
                else
                {
                    // BeginUpdate and EndUpdate hold repainting until the whole batch is in.
                    listViewJobs.BeginUpdate();
                    // When groups are hidden they are switched on only for the insert and then off
                    // again, leaving the visible mode as the user set it.
                    if (listViewJobs.ShowGroups)
                    {
                        listViewJobs.Items.AddRange(items);
                    }
                    else
                    {
                        listViewJobs.ShowGroups = true;
                        listViewJobs.Items.AddRange(items);
                        listViewJobs.ShowGroups = false;
                    }
                    listViewJobs.EndUpdate();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Adds one log row with the current time in dd/MM/yyyy HH:mm format and scrolls to it;
        /// messages starting "ERROR:" get a red background and "WARN:" a yellow one. Called from
        /// any thread, marshalling through the log list's Invoke.
        /// </summary>
        private void AddListviewLog(String message)
        {
            try
            {
                if (listViewLog.InvokeRequired)
                {
                    AddListviewLogCallback d = new AddListviewLogCallback(AddListviewLog);
                    listViewLog.Invoke(d, new object[] { message });
                }
                else
                {
                    ListViewItem item = new ListViewItem();
                    { 
                        if (message.StartsWith("ERROR:"))
                        {
                            item.BackColor = Color.Red;
                        }
                        if (message.StartsWith("WARN:"))
                        {
                            item.BackColor = Color.Yellow;
                        }
                    }
                    item.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm");
                    item.SubItems.Add(message);
                    listViewLog.Items.Add(item);
                    listViewLog.EnsureVisible(item.Index);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Handles the two clipboard viewer chain messages and passes every other message to the
        /// base form.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // 0x308 is WM_DRAWCLIPBOARD, sent to the first viewer when clipboard content changes;
            // each viewer must send it on to the next one.
            const int CLIPBOARD_HAS_CHANGED = 0x308;
            const int WM_CHANGECBCHAIN = 0x030D;
            switch (m.Msg)
            {
                case CLIPBOARD_HAS_CHANGED:
                    // The clipboard is inspected first, then the message is forwarded so other
                    // viewers still see the change.
                    DisplayClipboardData();
                    SendMessage(nextClipboardViewer, m.Msg, m.WParam, m.LParam);
                    break;
                // When the window leaving the chain is this form's next viewer, the pointer moves
                // to the window after it, given in LParam; otherwise the message is passed along.
                case WM_CHANGECBCHAIN:
                    if (m.WParam == nextClipboardViewer)
                    {
                        nextClipboardViewer = m.LParam;
                    }
                    else
                    {
                        SendMessage(nextClipboardViewer, m.Msg, m.WParam, m.LParam);
                    }
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        private void DisplayClipboardData()
        {
            IDataObject iData = new DataObject();
            String text;

            if (!Option.AUTO_DETECT_CLIPBOARD)
            {
                return;
            }
            if (Option.PASS == false)
            {
                return;
            }
            try
            {
                iData = Clipboard.GetDataObject();

                // Check for the various types of data.
                if (iData.GetDataPresent(DataFormats.Text))
                {
                    text = (String)iData.GetData(DataFormats.Text);
                    if (!text.StartsWith("http:") && !text.StartsWith("https:") && !text.StartsWith("www."))
                    {
                        return;
                    }
                    // Example: a link accepted at 10:00:00 blocks one copied at 10:00:02, but one
                    // copied at 10:00:03 is accepted and resets the timer; rejected copies leave
                    // the timer unchanged.
                    TimeSpan ts = DateTime.Now.Subtract(clipboard_time);
                    if (ts.TotalSeconds < 3)
                    {
                        return;
                    }
                    clipboard_time = DateTime.Now;
                    WriteLog("DETECT: " + text);
                    // Detection and any dialog it opens run on a new thread, so WndProc returns at
                    // once and can forward the message to the next viewer.
                    Thread th = new Thread(new ParameterizedThreadStart(ClipboardThread));
                    th.Start(text);
                }
            }
            catch (Exception ex)
            {
                // Any failure reading the clipboard is shown as an error box rather than thrown
                // from WndProc.
                Utils.ShowError(ex.ToString());
            }
        }

        /// <summary>
        /// Asks Agent.Detect what the link is: null ends quietly, a Search opens the manga info
        /// dialog and a Chapter opens the download dialog, each only for sites enabled in
        /// WEBSITE_DETECT. The dialogs run modally on this thread, and their FormClosed handlers
        /// add the chosen jobs.
        /// </summary>
        private void ClipboardThread(Object obj)
        {
            String text = (String)obj;
            Object os = Agent.Detect(text);
            if (os == null)
            {
                return;
            }

            if (os.GetType() == typeof(Search))
            {
                Search search = (Search)os;
                if (Option.WEBSITE_DETECT.Contains(search.WEBSITE))
                {
                    // The popup goes through Invoke on the main form because this runs on a
                    // background thread; its empty tag makes clicking it do nothing.
                    WriteLog("DETECT INFO: " + search.WEBSITE);

                    ((FormMain)parent).Invoke(((FormMain)parent).ShowMessageEvent, "", "DETECT INFO", search.WEBSITE);

                    // The dialog's close handler adds the chosen chapters, so nothing is returned
                    // from here.
                    FormMangaInfo info = new FormMangaInfo(search);
                    info.FormClosed += new FormClosedEventHandler(info_FormClosed);
                    info.ShowDialog();
                }
            }
            else if (os.GetType() == typeof(Chapter))
            {
                Chapter chapter = (Chapter)os;
                if (Option.WEBSITE_DETECT.Contains(chapter.WEBSITE))
                {
                    WriteLog("DETECT CHAPTER: " + chapter.WEBSITE);

                    ((FormMain)parent).Invoke(((FormMain)parent).ShowMessageEvent, "", "DETECT CHAPTER", chapter.WEBSITE);

                    // The close handler queues the chapter if the user confirmed the download.
                    FormDownload dl = new FormDownload(chapter);
                    dl.FormClosed += new FormClosedEventHandler(dl_FormClosed);
                    dl.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Runs when a manga info dialog closes, on that dialog's thread. If the user chose to
        /// download, each chapter not already in the job list, matched by URL and NAME, becomes a
        /// new QUEUE row; each duplicate shows a warning and is skipped. The job list is saved
        /// whether or not anything was added.
        /// </summary>
        public void info_FormClosed(object sender, FormClosedEventArgs e)
        {
            FormMangaInfo info = (FormMangaInfo)sender;
            if (info.download)
            {
                List<ListViewItem> listitems = new List<ListViewItem>();
                foreach (Chapter chap in info.chapter_list)
                {
                    // Compares against every existing row, so a chapter already listed in any
                    // status, including finished ones, is not added again.
                    bool exist = false;
                    foreach (ListViewItem temp in listViewJobs.Items)
                    {
                        Chapter chap2 = (Chapter)temp.Tag;
                        if (chap2.URL == chap.URL && chap2.NAME == chap.NAME)
                        {
                            exist = true;
                            MessageBox.Show("This Job Already Exist!", "Warning");
                            break;
                        }
                    }
                    if (!exist)
                    {
                        chap.STATUS = Chapter.Status.QUEUE;
                        // Row layout follows the job columns: status text, "NAME: URL", website,
                        // "0.00" percent, "0/count" comment and "-" save path; UpdateListviewJobs
                        // later rewrites these by position.
                        ListViewItem item = new ListViewItem();
                        item.Group = listViewJobs.Groups[chap.WEBSITE];
                        item.Tag = chap;
                        item.Text = chap.STATUS.ToString();
                        item.ImageKey = chap.STATUS.ToString();
                        item.SubItems.Add(chap.NAME + ": " + chap.URL);
                        item.SubItems.Add(chap.WEBSITE);
                        item.SubItems.Add("0.00");
                        item.SubItems.Add("0/" + chap.IMG_LIST.Count);
                        item.SubItems.Add("-");
                        listitems.Add(item);
                    }
                }
                // Added through AddListviewJobs because this handler runs on the dialog's thread
                // rather than the UI thread.
                AddListviewJobs(listitems.ToArray());
                this.Activate();
            }
            SaveDownloadList();
            // Clears the status text left by the dialog's progress messages.
            toolStripStatusLabelLog.Text = "-";
        }

        /// <summary>
        /// Runs when a single-chapter download dialog closes. A confirmed chapter becomes a QUEUE
        /// row unless a row with the same URL and NAME exists; then the user may reset that row to
        /// QUEUE, and the handler returns without saving.
        /// </summary>
        private void dl_FormClosed(object sender, FormClosedEventArgs e)
        {
            FormDownload dl = (FormDownload)sender;
            if (dl.download)
            {
                Chapter chap = dl.chap;
                chap.STATUS = Chapter.Status.QUEUE;

                List<ListViewItem> listitems = new List<ListViewItem>();
                foreach (ListViewItem temp in listViewJobs.Items)
                {
                    Chapter chap2 = (Chapter)temp.Tag;
                    if (chap2.URL == chap.URL && chap2.NAME == chap.NAME)
                    {
                        if (MessageBox.Show("This Job Already Exist! Do you want to reload", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            // Only the status and row text are reset; the existing row's icon
                            // keeps its previous key.
                            chap2.STATUS = Chapter.Status.QUEUE;
                            temp.Text = chap2.STATUS.ToString();
                        }
                        return;
                    }
                }
                {
                    ListViewItem item = new ListViewItem();
                    item.Group = listViewJobs.Groups[chap.WEBSITE];
                    item.Tag = chap;
                    item.Text = chap.STATUS.ToString();
                    item.ImageKey = chap.STATUS.ToString();
                    item.SubItems.Add(chap.NAME + ": " + chap.URL);
                    item.SubItems.Add(chap.WEBSITE);
                    item.SubItems.Add("0.00");
                    item.SubItems.Add("0/" + chap.IMG_LIST.Count);
                    item.SubItems.Add("-");
                    listitems.Add(item);
                    AddListviewJobs(listitems.ToArray());
                    this.Activate();
                }
            }
            SaveDownloadList();
            toolStripStatusLabelLog.Text = "-";
        }

        /// <summary>
        /// Runs only after a completed startup: asks for confirmation when CONFIRM_EXIT is set,
        /// then saves the job and search lists, dropping finished jobs first when
        /// REMOVE_FINISH_JOB_ON_EXIT is set. Answering No cancels the close.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Option.PASS == true)
            {
                if (Option.CONFIRM_EXIT)
                {
                    if (MessageBox.Show("Do you want to close this program", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                Option.DISABLE_ALERT = true;
     
                if (Option.REMOVE_FINISH_JOB_ON_EXIT)
                {
                    // The rows are copied into an ArrayList first, because removing from
                    // listViewJobs.Items while enumerating it directly would break the loop.
                    foreach (ListViewItem item in new ArrayList(listViewJobs.Items))
                    {
                        Chapter chapter = (Chapter)item.Tag;
                        if (chapter.STATUS == Chapter.Status.FINISH || chapter.STATUS == Chapter.Status.FINISH_ZIP)
                        {
                            listViewJobs.Items.Remove(item);
                        }
                    }
                }
                SaveDownloadList();
                SaveSearchList();
            }
        }

        /// <summary>
        /// Closes the child windows, each on its own thread and possibly never opened, ignoring
        /// failures; then aborts the polling, email and download threads, aborts the dispatcher
        /// last, and leaves the clipboard chain.
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                form_queues.Close();
            }
            catch
            { 
            
            }
            try
            {
                mangalist.Close();
            }
            catch
            {

            }
            try
            {
                followlist.Close();
            }
            catch
            {

            }
            try
            {
                option.Close();
            }
            catch
            {

            }

            try
            {
                thread_follow.Abort();
            }
            catch { }
            try
            {
                thread_update.Abort();
            }
            catch { }
            try
            {
                thread_email.Abort();
            }
            catch { }
            // Every download thread registered in TrackedThread.ThreadList is aborted, so partly
            // downloaded chapters stop where they are.
            foreach (Thread thread in TrackedThread.ThreadList) {
                try
                {
                    thread.Abort();
                }
                catch { }
            }

            try
            {
                thread_main.Abort();
            }
            catch { }

            ChangeClipboardChain(this.Handle, nextClipboardViewer);
        }

        /// <summary>
        /// On minimize the window hides to the tray icon when MINIMIZE_TO_TRAY is set and the queue
        /// window minimizes with it; restoring or maximizing hides the tray icon again.
        /// </summary>
        private void FormMain_Resize(object sender, EventArgs e)
        {
            if (FormWindowState.Minimized == WindowState)
            {
                if (Option.MINIMIZE_TO_TRAY)
                {
                    notifyIconMain.Visible = true;
                    this.Hide();
                }
                if (form_queues != null)
                {
                    form_queues.WindowState = FormWindowState.Minimized;
                }
            }
            else if (FormWindowState.Normal == WindowState || FormWindowState.Maximized == WindowState)
            {
                notifyIconMain.Visible = false;
            }
        }

        /// <summary>
        /// Form-wide shortcuts, seen before child controls because KeyPreview is on. The ULTIMATE
        /// release also gets Ctrl+F1, F2, F3 and F12, each returning before the plain function keys
        /// are checked.
        /// </summary>
        private void FormMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (Option.RELEASE == Option.RELEASE_TYPE.ULTIMATE)
            {
                if (e.KeyCode == Keys.F1 && e.Modifiers == Keys.Control)
                {
                    TextForm form = new TextForm();
                    form.ShowDialog();
                    return;
                }
                else if (e.KeyCode == Keys.F2 && e.Modifiers == Keys.Control)
                {
                    listViewLog.Items.Clear();
                    SelectWebsiteForm form = new SelectWebsiteForm();
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // Ctrl+F2 toggles a site test: confirming the site dialog starts
                        // Agent.TestWebsite with the chosen site when no test is running, and
                        // aborts a running one otherwise.
                        if (test_website == null || !test_website.IsAlive)
                        {
                            test_website = new Thread(new ParameterizedThreadStart(Agent.TestWebsite));
                            test_website.Start(form.website_selected);
                        }
                        else
                        {
                            test_website.Abort();
                            test_website = null;
                        }
                    }
                    else
                    {
                        // Cancelling the dialog starts a test with "" when none has run yet,
                        // restarts with the dialog's selection when the last test finished, and
                        // aborts one still running.
                        if (test_website == null)
                        {
                            test_website = new Thread(new ParameterizedThreadStart(Agent.TestWebsite));
                            test_website.Start("");
                        }
                        else if (!test_website.IsAlive)
                        {
                            test_website = new Thread(new ParameterizedThreadStart(Agent.TestWebsite));
                            test_website.Start(form.website_selected);
                        }
                        else
                        {
                            test_website.Abort();
                            test_website = null;
                        }
                    }
                    return;
                }
                else if (e.KeyCode == Keys.F3 && e.Modifiers == Keys.Control)
                {
                    // Ctrl+F3 flips Agent.run_test and logs the new value as RUN_TEST=Y or
                    // RUN_TEST=N.
                    if (Agent.run_test)
                    {
                        Agent.run_test = false;
                        Console.WriteLine("RUN_TEST=N");
                    }
                    else
                    {
                        Agent.run_test = true;
                        Console.WriteLine("RUN_TEST=Y");
                    }
                    return;
                }
                else if (e.KeyCode == Keys.F12 && e.Modifiers == Keys.Control)
                {
                    // Ctrl+F12 asks for a folder under the save path and opens the image check
                    // window for it on a separate thread.
                    FolderBrowserDialog dialog = new FolderBrowserDialog();
                    dialog.SelectedPath = Option.SAVE_PATH;
                    dialog.ShowNewFolderButton = false;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        String path = dialog.SelectedPath;
                        Thread th = new Thread(new ParameterizedThreadStart(CheckImageHeight));
                        th.Start(path);
                    }
                    return;
                }
            }

            // Plain keys: F1 shows About, F2 to F5 and F10 click their toolbar buttons, F6 toggles
            // clipboard detection, F11 and F12 clear the search and log lists, and Pause toggles
            // AUTO_UPDATE, which both polling loops check on their next pass.
            if (e.KeyCode == Keys.F1)
            {
                FromAbout about = new FromAbout();
                about.ShowDialog();
            }
            else if (e.KeyCode == Keys.F2)
            {
                buttonOpenDownloadFolder.PerformClick();
            }
            else if (e.KeyCode == Keys.F3)
            {
                buttonMangaList.PerformClick();
            }
            else if (e.KeyCode == Keys.F4)
            {
                buttonEditFollow.PerformClick();
            }
            else if (e.KeyCode == Keys.F5)
            {
                buttonQueue.PerformClick();
            }
            else if (e.KeyCode == Keys.F6)
            {
                if (Option.AUTO_DETECT_CLIPBOARD)
                {
                    Option.AUTO_DETECT_CLIPBOARD = false;
                    WriteLog("AUTO_DETECT_CLIPBOARD=OFF");
                }
                else
                {
                    Option.AUTO_DETECT_CLIPBOARD = true;
                    WriteLog("AUTO_DETECT_CLIPBOARD=ON");
                }
            }
            else if (e.KeyCode == Keys.F10)
            {
                buttonOption.PerformClick();
            }
            else if (e.KeyCode == Keys.F11)
            {
                listViewSearch.Items.Clear();
            }
            else if (e.KeyCode == Keys.F12)
            {
                listViewLog.Items.Clear();
            }
            else if (e.KeyCode == Keys.Pause)
            {
                if (Option.AUTO_UPDATE)
                {
                    Option.AUTO_UPDATE = false;
                    WriteLog("AUTO_UPDATE=OFF");
                }
                else
                {
                    Option.AUTO_UPDATE = true;
                    WriteLog("AUTO_UPDATE=ON");
                }
            }
        }

        /// <summary>
        /// Restores the window from the tray menu, always maximized.
        /// </summary>
        private void showToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Show();
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Double clicking the tray icon restores the window the same way as the Show menu item.
        /// </summary>
        private void notifyIconMain_DoubleClick(object sender, EventArgs e)
        {
            this.Show();
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Dispatcher loop, polling every 10 ms. While thread_pool holds chapters and fewer than
        /// MAX_DOWNLOAD tracked threads are running, it takes the chapter at index 0 and starts
        /// DownloadJobs for it. Example: with MAX_DOWNLOAD = 3 and three downloads running, a
        /// fourth waiting chapter stays in the pool until one of them ends.
        /// </summary>
        private void Main()
        {
            while (true)
            {
                if (thread_pool.Count > 0)
                {
                    if (TrackedThread.Count >= Option.MAX_DOWNLOAD)
                    {
                        Thread.Sleep(10);
                        continue;
                    }
                    Chapter chap = null;
                    // Removal happens under the same lock that the start, cancel and follow code
                    // use when adding or removing entries.
                    lock (thread_pool)
                    {
                        chap = thread_pool[0];
                        thread_pool.RemoveAt(0);
                    }
                    // Tracked threads are what the MAX_DOWNLOAD check, the Cancel handlers and
                    // FormMain_FormClosed look through to count or abort running downloads.
                    TrackedThread th = new TrackedThread(new ParameterizedThreadStart(DownloadJobs));
                    th.Thread.Start(chap);
                    // The queue window, when open, reloads so the taken chapter leaves its waiting
                    // list.
                    if (form_queues != null)
                    {
                        lock (form_queues)
                        {
                            form_queues.LoadList();
                        }
                    }
                }
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Downloads one image, retrying until it succeeds or MAX_RETRY attempts have been made,
        /// with a one second pause between attempts. A false result is turned into an exception so
        /// both failure kinds share one retry count. Example with MAX_RETRY = 3: attempts 1 and 2
        /// fail and sleep, attempt 3 fails and the exception goes up to DownloadJobs, which counts
        /// one image error.
        /// </summary>
        private void DownloadImage(String img_url, String filename, ref Chapter chap)
        {
            int round = 0;
            while (true)
            {
                try
                {
                    round++;

                    if (Utils.HTTPDownload(img_url, chap.URL, filename))
                    {
                        break;
                    }
                    else
                    {
                        throw new Exception("Download Fail! Max Round=" + round);
                    }
                }
                catch (Exception ex)
                {
                    if (round >= Option.MAX_RETRY)
                    {
                        throw ex;
                    }
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Runs one chapter on a tracked thread. If its save path is under the cache folder, that
        /// folder is moved into the site folder; otherwise every image in IMG_LIST is downloaded
        /// into SAVE_PATH\site\title\name\. It then sets FINISH, FINISH_ZIP or ERROR, alerts,
        /// queues the email if requested and saves the job list.
        /// </summary>
        private void DownloadJobs(Object obj)
        {
            Chapter chap = (Chapter)obj;
            {
                chap.STATUS = Chapter.Status.DOWNLOAD;
                // The thread takes the chapter URL as its name; the Cancel handlers compare thread
                // names to this URL to find and abort it.
                Thread.CurrentThread.Name = chap.URL;
                String save_path_new = "";
                String tempfile = "";
                int i = 0;
                int error = 0;
                if (chap.SAVE_PATH.StartsWith(Option.SAVE_PATH + "\\Caches"))
                {

                    // Removes every character invalid in file names or paths, then collapses
                    // double spaces once. Example: "Ch: 1 / End?" becomes "Ch 1  End", then "Ch 1
                    // End".
                    String invalid = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
                    Regex r = new Regex(String.Format("[{0}]", Regex.Escape(invalid)));
                    String name = r.Replace(chap.NAME, "").Replace("  ", " ").Trim();
                    // A name that cleans down to nothing is replaced by the cleaned URL so the
                    // folder still has a name.
                    if (name == "")
                    {
                        name = r.Replace(chap.URL, "");
                    }

                    String dir = Option.SAVE_PATH + "\\" + chap.WEBSITE;
                    if (!Directory.Exists(save_path_new))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    // Any existing folder of that name is deleted first, because Directory.Move
                    // fails when the destination already exists.
                    save_path_new = Option.SAVE_PATH + "\\" + chap.WEBSITE + @"\" + name;
                    if (Directory.Exists(save_path_new))
                    {
                        Utils.DeleteDirectory(save_path_new);
                    }
                    // In this branch the zip entry name given to Utils.Zip is the raw chapter
                    // name; the download branch uses the cleaned one.
                    tempfile = chap.NAME;
                    Directory.Move(chap.SAVE_PATH, save_path_new);
                    chap.SAVE_PATH = save_path_new;
                }
                else
                {
                    String invalid = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
                    Regex r = new Regex(String.Format("[{0}]", Regex.Escape(invalid)));
                    // Names are HTML-decoded before cleaning, so an entity such as &amp; becomes a
                    // character and is then kept or stripped like any other.
                    String name = r.Replace(HttpUtility.HtmlDecode(chap.NAME), "").Replace("  ", " ").Trim();
                    String title = r.Replace(HttpUtility.HtmlDecode(chap.TITLE), "").Trim();
                    // Dots are removed from the title folder only. Example: website "SiteA", title
                    // "Vol. 2" and name "Ch 5" give SAVE_PATH\SiteA\Vol 2\Ch 5\ with a trailing
                    // separator, which the file names below append to.
                    chap.SAVE_PATH = Option.SAVE_PATH + "\\" + chap.WEBSITE + @"\" + title.Replace(".", "") + @"\" + name + @"\";
                    if (!Directory.Exists(chap.SAVE_PATH))
                    {
                        Directory.CreateDirectory(chap.SAVE_PATH);
                    }
                    // The zip base sits directly in the site folder, not under the title, so the
                    // example above zips to SAVE_PATH\SiteA\Ch 5.zip.
                    save_path_new = Option.SAVE_PATH + "\\" + chap.WEBSITE + @"\" + name;
                    tempfile = name;
                    foreach (String img_url in chap.IMG_LIST)
                    {
                        i++;

                        // Files are numbered from 1 and padded to three digits: image 1 is 001.jpg
                        // and image 12 is 012.jpg, while image 1000 becomes 1000.jpg.
                        String filename = chap.SAVE_PATH + i.ToString().PadLeft(3, '0') + ".jpg";
                        try
                        {
                            // With resume on, an existing file that decodes as an image is skipped
                            // with no download and no row update; a missing or broken file falls
                            // through to a fresh download.
                            if (Option.RESUME_DOWNLOAD)
                            {
                                try
                                {
                                    Image img_temp = Image.FromStream(new MemoryStream(File.ReadAllBytes(filename)));
                                    img_temp.Dispose();
                                    continue;
                                }
                                catch
                                {
                                }
                            }
                            // Any exception from this check lands in the per-image catch below and
                            // counts as an error for this image.
                            Utils.HTTPIsContentTypeImage(img_url, chap.URL);
                            DownloadImage(img_url, filename, ref chap);
                            // Releases other than ULTIMATE write an EXIF Software tag into each
                            // image; a file that has no EXIF block or fails to save is left as it
                            // is.
                            if (Option.RELEASE != Option.RELEASE_TYPE.ULTIMATE)
                            {
                                try
                                {
                                    ExifFile newf = ExifFile.Read(filename);
                                    newf.Properties[ExifTag.Software].Value = "(/^_^)/ contact@downloader.example";
                                    newf.Save(filename);
                                }
                                catch
                                {
                                }
                            }
                            // Decoding the saved file checks it is a real image; a file that does
                            // not decode counts as an error but the loop goes on to the next
                            // image.
                            try
                            {
                                Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(filename)));
                                img.Dispose();
                                
                            }
                            catch (Exception exs)
                            {
                                error++;
                                WriteLog("Image File Error:" + exs.Message + ":" + filename);
                            }
                            // The watermark step runs only for that one site when the option is
                            // on; its result is shown in the row as "True" or "False".
                            bool success = false;
                            if (Option.REMOVE_MANGAFOX_WATERMARK && chap.WEBSITE == MangaFox.WEBSITE_NAME)
                            {
                                success = Agent.RemoveWatermark(filename);
                            }
                            UpdateListviewJobs(chap, i, error, success.ToString());
                        }
                        catch (Exception ex)
                        {
                            // A failed download or check counts one error, is logged with its
                            // image URL, and the row is updated with an empty watermark text.
                            error++;
                            WriteLog(ex.Message + ":" + img_url);
                            UpdateListviewJobs(chap, i, error, "");
                        }
                    }
                }
                {
                    // Any image error marks the whole chapter ERROR. With no errors it is FINISH,
                    // or FINISH_ZIP when the global ZIP option or the chapter's EMAIL flag asks
                    // for an archive. Success popups carry the save path as tag so clicking them
                    // opens the folder.
                    if (error == 0)
                    {
                        chap.STATUS = Chapter.Status.FINISH;
                        if (Option.ZIP || chap.EMAIL)
                        {
                            // The zip path is stored on the chapter because the Email thread
                            // attaches ZIP_FILENAME when sending.
                            chap.ZIP_FILENAME = save_path_new + ".zip";
                            Utils.Zip(chap.SAVE_PATH, chap.ZIP_FILENAME, tempfile);
                            chap.STATUS = Chapter.Status.FINISH_ZIP;
                            if (Option.ALERT_DOWNLOAD_MSG)
                            {
                                ((FormMain)parent).Invoke(((FormMain)parent).ShowMessageEvent, chap.SAVE_PATH, "Success [Zip]", chap.NAME);
                            }
                            if (Option.ALERT_DOWNLOAD_SOUND)
                            {
                                SoundPlayer simpleSound = new SoundPlayer("notify.wav");
                                simpleSound.Play();
                            }
                        }
                        else
                        {
                            if (Option.ALERT_DOWNLOAD_MSG)
                            {
                                ((FormMain)parent).Invoke(((FormMain)parent).ShowMessageEvent, chap.SAVE_PATH, "Success", chap.NAME);
                            }
                            if (Option.ALERT_DOWNLOAD_SOUND)
                            {
                                SoundPlayer simpleSound = new SoundPlayer("notify.wav");
                                simpleSound.Play();
                            }
                        }

                    }
                    else
                    {
                        chap.STATUS = Chapter.Status.ERROR;
                        if (Option.ALERT_DOWNLOAD_MSG)
                        {
                            ((FormMain)parent).Invoke(((FormMain)parent).ShowMessageEvent, "", "Error", chap.NAME);
                        }
                        if (Option.ALERT_DOWNLOAD_SOUND)
                        {
                            SoundPlayer simpleSound = new SoundPlayer("notify.wav");
                            simpleSound.Play();
                        }
                    }
                    // A final row update shows the end status and counts, including chapters taken
                    // from the cache that downloaded nothing here.
                    UpdateListviewJobs(chap, i, error, "");
                    // Only finished chapters flagged EMAIL are passed to the Email thread; failed
                    // ones stay in the list as ERROR.
                    if (chap.STATUS == Chapter.Status.FINISH || chap.STATUS == Chapter.Status.FINISH_ZIP)
                    {
                        if (chap.EMAIL)
                        {
                            lock (email_thread_pool)
                            {
                                email_thread_pool.Add(chap);
                            }
                        }
                    }
                    // Shows how many chapters are still waiting in thread_pool once this one ends.
                    toolStripStatusLabelLog.Text = "Total Job Waiting is " + thread_pool.Count;
                    SaveDownloadList();
                }
            }
        }

        /// <summary>
        /// Email loop, polling every 10 ms. It takes the oldest finished chapter, sends its zip
        /// with the website and name as subject and the URL in the body, then sets the matching
        /// row's icon to EMAIL_SUCCESS or EMAIL_FAIL. The status text is not changed, and the queue
        /// window reloads when open.
        /// </summary>
        private void Email()
        {
            while (true)
            {
                if (email_thread_pool.Count > 0)
                {
                    Chapter chap = null;
                    lock (email_thread_pool)
                    {
                        chap = email_thread_pool[0];
                        email_thread_pool.RemoveAt(0);
                    }
                    String title = chap.WEBSITE + " - " + chap.NAME;
                    if (Utils.SendEmail(title, title + " => " + chap.URL, chap.ZIP_FILENAME))
                    {
                        foreach (ListViewItem item in listViewJobs.Items)
                        {
                            Chapter chapter = (Chapter)item.Tag;
                            if (chapter.URL == chap.URL && chapter.NAME == chap.NAME)
                            {
                                item.ImageKey = "EMAIL_SUCCESS";
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (ListViewItem item in listViewJobs.Items)
                        {
                            Chapter chapter = (Chapter)item.Tag;
                            if (chapter.URL == chap.URL && chapter.NAME == chap.NAME)
                            {
                                item.ImageKey = "EMAIL_FAIL";
                                break;
                            }
                        }
                    }
                    if (form_queues != null)
                    {
                        lock (form_queues)
                        {
                            form_queues.LoadList();
                        }
                    }
                }
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Resets every WAIT row whose chapter, matched by URL and NAME, is no longer in
        /// thread_pool back to QUEUE with matching text and icon. The pool lock is held for the
        /// whole scan so entries cannot be taken or added while they are compared.
        /// </summary>
        public void RefreshJobList()
        {
            lock (thread_pool)
            {
                foreach (ListViewItem item in listViewJobs.Items)
                {
                    Chapter chap = (Chapter)item.Tag;
                    if (chap.STATUS == Chapter.Status.WAIT)
                    {
                        bool exist = false;
                        foreach (Chapter chap2 in thread_pool)
                        {
                            if (chap.URL == chap2.URL && chap.NAME == chap2.NAME)
                            {
                                exist = true;
                            }
                        }
                        if (!exist)
                        {
                            chap.STATUS = Chapter.Status.QUEUE;
                            item.SubItems[0].Text = chap.STATUS.ToString();
                            item.ImageKey = chap.STATUS.ToString();
                            continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queues every checked row whose site has a group and whose status is QUEUE, ERROR or
        /// CANCEL: it becomes WAIT and is appended to thread_pool. Each handled row is unchecked
        /// whatever its status. The queue window reloads afterwards.
        /// </summary>
        private void startToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJobs.CheckedItems)
            {
                Chapter chap = (Chapter)item.Tag;
                if (listViewJobs.Groups[chap.WEBSITE] == null)
                {
                    continue;
                }
                if (chap.STATUS == Chapter.Status.QUEUE || chap.STATUS == Chapter.Status.ERROR || chap.STATUS == Chapter.Status.CANCEL)
                {

                    // LIMITED release: when the pool already holds MAX_WAIT_DOWNLOAD chapters the
                    // handler shows the limit and returns at once, leaving the rest checked.
                    // Example: with the cap of 50 and 50 waiting, nothing more is queued.
                    if (Option.RELEASE == Option.RELEASE_TYPE.LIMITED)
                    {
                        if (thread_pool.Count >= Option.MAX_WAIT_DOWNLOAD)
                        {
                            Utils.ShowLimited("Maximum wait download is " + Option.MAX_WAIT_DOWNLOAD + " for LIMITED version!");
                            return;
                        }
                        chap.STATUS = Chapter.Status.WAIT;
                        item.Text = chap.STATUS.ToString();
                        item.ImageKey = chap.STATUS.ToString();
                        lock (thread_pool)
                        {
                            thread_pool.Add(chap);
                        }
                    }
                    else
                    {
                        chap.STATUS = Chapter.Status.WAIT;
                        item.Text = chap.STATUS.ToString();
                        item.ImageKey = chap.STATUS.ToString();
                        lock (thread_pool)
                        {
                            thread_pool.Add(chap);
                        }
                    }
                }
                item.Checked = false;
            }
            if (form_queues != null)
            {
                lock (form_queues)
                {
                    form_queues.LoadList();
                }
            }
        }

        /// <summary>
        /// Cancels every checked row: the chapter is set to CANCEL, and a running download thread
        /// named by its URL is aborted; if none is running, the first waiting pool entry with the
        /// same URL is removed and the row shows that entry's status.
        /// </summary>
        private void cancelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJobs.CheckedItems)
            {
                Chapter chap = (Chapter)item.Tag;
                chap.STATUS = Chapter.Status.CANCEL;
                item.Text = chap.STATUS.ToString();
                item.ImageKey = chap.STATUS.ToString();
                bool abort = false;
                foreach (Thread th in TrackedThread.ThreadList)
                {
                    if (th.Name == chap.URL)
                    {
                        th.Abort();
                        abort = true;
                        break;
                    }
                }
                if (!abort)
                {
                    lock (thread_pool)
                    {
                        Chapter chap2 = null;
                        foreach (Chapter include in thread_pool)
                        {
                            if (include.URL == chap.URL)
                            {
                                chap2 = include;
                                item.Text = include.STATUS.ToString();
                                item.ImageKey = include.STATUS.ToString();
                                break;
                            }
                        }
                        if (chap2 != null)
                        {
                            thread_pool.Remove(chap2);
                        }
                    }
                }
                item.Checked = false;
            }
            if (form_queues != null)
            {
                form_queues.LoadList();
            }
        }

        /// <summary>
        /// Opens the manga list window on its own thread. With no site chosen for the manga list it
        /// offers to open the option window on that page instead, or activates the option window
        /// when it is already open.
        /// </summary>
        private void buttonMangaList_Click(object sender, EventArgs e)
        {

            if (Option.WEBSITE_MANGALIST.Count == 0)
            {
                if (MessageBox.Show("You not select 'MangaList' option. Do you want to select now?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    if (option_thread == null)
                    {
                        option_thread = new Thread(new ParameterizedThreadStart(ShowOption));
                        option_thread.Start("MANGA_LIST");
                    }
                    else
                    {
                        option.Activate();
                    }
                }
                return;
            }

            if (mangalist_thread == null)
            {
                mangalist_thread = new Thread(new ThreadStart(ShowMangaList));
                mangalist_thread.Start();
            }
            else
            {
                mangalist.Activate();
            }
        }

        /// <summary>
        /// Runs on the manga list thread; ShowDialog blocks it until the window closes, after which
        /// the null field lets the button open a new one.
        /// </summary>
        private void ShowMangaList()
        {
            mangalist = new FormMangaList(ref parent);
            mangalist.ShowDialog();
            mangalist_thread = null;
        }

        /// <summary>
        /// Opens the follow editor on its own thread, or activates it when already open.
        /// </summary>
        private void buttonEditFollow_Click(object sender, EventArgs e)
        {
            if (follow_thread == null)
            {
                follow_thread = new Thread(new ThreadStart(ShowFollowList));
                follow_thread.Start();
            }
            else
            {
                followlist.Activate();
            }
        }

        private void ShowFollowList()
        {
            followlist = new FormFollowManga();
            followlist.ShowDialog();
            follow_thread = null;
        }

        /// <summary>
        /// Opens the option window on the general page, or activates the window already open.
        /// </summary>
        private void buttonOption_Click(object sender, EventArgs e)
        {
            if (option_thread == null)
            {
                option_thread = new Thread(new ParameterizedThreadStart(ShowOption));
                option_thread.Start("");
            }
            else
            {
                option.Activate();
            }
        }

        /// <summary>
        /// Thread body for the option window; the mode string selects the page it opens on, ""
        /// giving the default page.
        /// </summary>
        private void ShowOption(Object obj)
        {
            String mode = (String)obj;
            option = new FormOption(mode);
            option.ShowDialog();
            option_thread = null;
        }

        /// <summary>
        /// Opens the queue window on its own thread, which is the only child window thread here set
        /// to single-threaded apartment before it starts.
        /// </summary>
        private void buttonQueue_Click(object sender, EventArgs e)
        {
            if (queue_thread == null)
            {
                queue_thread = new Thread(new ThreadStart(ShowQueue));
                queue_thread.SetApartmentState(ApartmentState.STA);
                queue_thread.Start();
            }
            else
            {
                form_queues.Activate();
            }
        }

        /// <summary>
        /// The queue window receives thread_pool and email_thread_pool by reference, so it works on
        /// the same lists the dispatcher and Email thread use.
        /// </summary>
        private void ShowQueue()
        {
            form_queues = new FormQueues(ref parent, ref thread_pool, ref email_thread_pool);
            form_queues.ShowDialog();
            form_queues.Activate();
            queue_thread = null;
        }

        /// <summary>
        /// Opens the save folder through the shell.
        /// </summary>
        private void buttonOpenDownloadFolder_Click(object sender, EventArgs e)
        {
            Process.Start(Option.SAVE_PATH);
        }

        private void buttonAbout_Click(object sender, EventArgs e)
        {
            FromAbout about = new FromAbout();
            about.ShowDialog();
        }

        /// <summary>
        /// Thread body for Ctrl+F12: shows the image check window for the chosen folder modally on
        /// this thread.
        /// </summary>
        private void CheckImageHeight(Object obj)
        {
            String path = (String)obj;
            CheckImageForm form = new CheckImageForm(path);
            form.ShowDialog();
        }

        /// <summary>
        /// Shows the message in the status bar and adds it as a log row; called from the UI and
        /// from worker threads.
        /// </summary>
        private void WriteLog(String message)
        {
            toolStripStatusLabelLog.Text = message;
            AddListviewLog(message);
        }

        /// <summary>
        /// Restores job rows from the XML file, each tagged with its Chapter. Chapters saved as
        /// WAIT or DOWNLOAD were interrupted, so they return as QUEUE; every row's icon is set from
        /// its status. Errors show one message and leave whatever loaded.
        /// </summary>
        private void LoadDownloadList()
        {
            try
            {
                String path = Option.SAVE_PATH + "\\" + Option.DOWNLOAD_LIST_FILENAME;
                if (File.Exists(path))
                {
                    CXmlFile file = new CXmlFile(path);
                    file.LoadControl<Chapter>(listViewJobs, true, true);
                    file.Load();
                    foreach (ListViewItem item in listViewJobs.Items)
                    {
                        Chapter chap = (Chapter)item.Tag;
                        if (chap.STATUS == Chapter.Status.WAIT || chap.STATUS == Chapter.Status.DOWNLOAD)
                        {
                            chap.STATUS = Chapter.Status.QUEUE;
                            item.Text = chap.STATUS.ToString();
                        }
                        item.ImageKey = chap.STATUS.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError("Init:" + ex.Message);
            }
        }



        /// <summary>
        /// Saves the job rows to XML only when SAVE_JOB_LIST is on. It is called from UI handlers
        /// and from download and polling threads alike.
        /// </summary>
        private void SaveDownloadList()
        {
            if (Option.SAVE_JOB_LIST)
            {
                CXmlFile file = new CXmlFile(Option.SAVE_PATH + "\\" + Option.DOWNLOAD_LIST_FILENAME);
                file.SaveControl<Chapter>(listViewJobs, true, true);
                file.Save();
            }
        }

        /// <summary>
        /// Restores search rows from XML, except for the LIMITED release, and colours rows whose
        /// URL is followed lime.
        /// </summary>
        private void LoadSearchList()
        {
            try
            {
                if (Option.RELEASE == Option.RELEASE_TYPE.LIMITED)
                {
                    return;
                }
                String path = Option.SAVE_PATH + "\\" + Option.SEARCH_LIST_FILENAME;
                if (File.Exists(path))
                {
                    CXmlFile file = new CXmlFile(path);
                    file.LoadControl<Search>(listViewSearch, true, true);
                    file.Load();
                    foreach (ListViewItem item in listViewSearch.Items)
                    {
                        Search search = (Search)item.Tag;
                        if (follow[search.URL] != null)
                        {
                            item.BackColor = Color.Lime;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError("Init:" + ex.Message);
            }
        }

        /// <summary>
        /// Saves the search rows to XML only when SAVE_SEARCH_LIST is on; FormMain_Load turns it on
        /// for ULTIMATE and the LIMITED settings turn it off.
        /// </summary>
        private void SaveSearchList()
        {
            if (Option.SAVE_SEARCH_LIST)
            {
                CXmlFile file = new CXmlFile(Option.SAVE_PATH + "\\" + Option.SEARCH_LIST_FILENAME);
                file.SaveControl<Search>(listViewSearch, true, true);
                file.Save();
            }
        }

        /// <summary>
        /// Tray menu About shows the same dialog as the toolbar button and F1.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FromAbout about = new FromAbout();
            about.ShowDialog();
        }

        /// <summary>
        /// Hides the advert panel for this session; starting a search shows it again in the LIMITED
        /// release.
        /// </summary>
        private void closeAdvertiseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            panelAdvertise.Hide();
        }

        /// <summary>
        /// Starts a search when the keyword has at least 3 characters. With no search sites
        /// selected it offers the option window on the SEARCH page instead. The search itself runs
        /// on a new thread.
        /// </summary>
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            if (textBoxKeyword.Text.Length < 3)
            {
                return;
            }
            if (Option.WEBSITE_SEARCH.Count == 0)
            {
                if (MessageBox.Show("You not select 'Search' option. Do you want to select now?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    if (option_thread == null)
                    {
                        option_thread = new Thread(new ParameterizedThreadStart(ShowOption));
                        option_thread.Start("SEARCH");
                    }
                    else
                    {
                        option.Activate();
                    }
                }
                return;
            }
            if (Option.RELEASE == Option.RELEASE_TYPE.LIMITED)
            {
                panelAdvertise.Show();
            }
            Thread th = new Thread(new ThreadStart(DoSearch));
            th.Start();
        }

        /// <summary>
        /// Runs the search on a background thread: disables the button, asks Agent for results,
        /// builds one row per result in its site group, counts manga against chapter results,
        /// replaces the whole search list and saves it. Followed results are coloured lime.
        /// </summary>
        private void DoSearch()
        {
            listViewSearch.Cursor = Cursors.WaitCursor;
            buttonSearch.Enabled = false;
            int manga = 0;
            int managchapter = 0;
            Agent agent = new Agent();
            // The keyword is lower-cased before searching; the log line below shows it as typed.
            String keyword = textBoxKeyword.Text.ToLower();
            List<Search> list = agent.Search(keyword);
            int i = 0;
            ListViewItem[] items = new ListViewItem[list.Count];
            if (list != null)
            {
                foreach (Search dc in list)
                {
                    // The follow lock is held while each row reads follow, so a follow thread
                    // update cannot change the table mid-check.
                    lock (follow_lock)
                    {
                        items[i] = new ListViewItem();
                        if (follow[dc.URL] != null)
                        {
                            items[i].BackColor = Color.Lime;
                        }
                        items[i].Group = listViewSearch.Groups[dc.WEBSITE];
                        items[i].Tag = dc;
                        items[i].Text = dc.NAME;
                        items[i].SubItems.Add(dc.WEBSITE);
                        items[i].SubItems.Add(dc.TYPE.ToString());
                        i++;
                        if (dc.TYPE == Search.SEARCH_TYPE.MANGA)
                        {
                            manga++;
                        }
                        else
                        {
                            managchapter++;
                        }
                    }
                }
            }
            // Example log: "Search 'abc' Found [3] MangaInfo and [5] Manga Chapter (1.20 secs)
            // from 2 website (...)."; placeholder {5} is the typed keyword and {4} the list
            // returned by Agent.GetSearchWebsite.
            WriteLog(String.Format("Search '{5}' Found [{0}] MangaInfo and [{1}] Manga Chapter ({2:0.00} secs) from {3} website ({4}).", manga, managchapter, agent.total_secs, Option.WEBSITE_SEARCH.Count, Agent.GetSearchWebsite(), textBoxKeyword.Text));
            listViewSearch.BeginUpdate();
            listViewSearch.Items.Clear();
            listViewSearch.Items.AddRange(items);
            listViewSearch.EndUpdate();
            SaveSearchList();
            buttonSearch.Enabled = true;
            listViewSearch.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Thread body for a search double click: a manga result opens the info dialog and a
        /// chapter result opens the download dialog on a new Chapter with status NEW. Both dialogs
        /// add jobs through their close handlers.
        /// </summary>
        private void SearchDoubleClick(Object obj)
        {
            Search search = (Search)obj;
            if (search.TYPE == Search.SEARCH_TYPE.MANGA)
            {
                FormMangaInfo info = new FormMangaInfo(search);
                info.FormClosed += new FormClosedEventHandler(info_FormClosed);
                info.ShowDialog();
                info.Activate();
            }
            else if (search.TYPE == Search.SEARCH_TYPE.MANGA_CHAPTER)
            {
                Chapter chapter = new Chapter();
                chapter.WEBSITE = search.WEBSITE;
                chapter.STATUS = Chapter.Status.NEW;
                chapter.URL = search.URL;
                FormDownload dl = new FormDownload(chapter);
                dl.FormClosed += new FormClosedEventHandler(dl_FormClosed);
                dl.ShowDialog();
                dl.Activate();
            }
        }

        /// <summary>
        /// Prepares the search menu from the first selected row: cancels when nothing is selected
        /// or the site has no group, disables Follow for chapter results, and ticks Follow when the
        /// URL is already followed.
        /// </summary>
        private void contextMenuStripSearch_Opening(object sender, CancelEventArgs e)
        {
            if (listViewSearch.SelectedItems.Count == 0)
            {
                e.Cancel = true;
            }
            foreach (ListViewItem item in listViewSearch.SelectedItems)
            {
                Search search = (Search)item.Tag;
                if (search.TYPE == Search.SEARCH_TYPE.MANGA_CHAPTER)
                {
                    followThisMangaToolStripMenuItem.Enabled = false;
                }
                if (follow[search.URL] == null)
                {
                    followThisMangaToolStripMenuItem.Checked = false;
                }
                else
                {
                    followThisMangaToolStripMenuItem.Checked = true;
                }
                if (listViewSearch.Groups[search.WEBSITE] == null)
                {
                    e.Cancel = true;
                }
                break;
            }
        }

        /// <summary>
        /// Opens each selected result's URL in the default browser; the list allows only one
        /// selection.
        /// </summary>
        private void openLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewSearch.SelectedItems)
            {
                Search search = (Search)item.Tag;
                System.Diagnostics.Process.Start(search.URL);
            }
        }

        /// <summary>
        /// Toggles following for the selected result. Following adds a MangaInfo with status FOLLOW
        /// and colours the row lime; unfollowing removes the entry and restores the list colour.
        /// The table is written to disk after each change, under follow_lock.
        /// </summary>
        private void followThisMangaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewSearch.SelectedItems)
            {
                lock (follow_lock)
                {
                    Search search = (Search)item.Tag;
                    if (follow[search.URL] == null)
                    {
                        // LIMITED release: with MAX_FOLLOW manga already followed the handler
                        // shows the limit and returns. Example: with a cap of 2 and two followed,
                        // a third is refused.
                        if (Option.RELEASE == Option.RELEASE_TYPE.LIMITED)
                        {
                            if (follow.Count >= Option.MAX_FOLLOW)
                            {
                                Utils.ShowLimited("Maximum follow is " + Option.MAX_FOLLOW + " for LIMITED version!");
                                return;
                            }
                        }
                        MangaInfo mi = new MangaInfo();
                        mi.NAME = search.NAME;
                        mi.URL = search.URL;
                        mi.WEBSITE = search.WEBSITE;
                        mi.FOLLOW_STATUS = MangaInfo.FOLLOW_STATUS_TYPE.FOLLOW;
                        follow.Add(mi.URL, mi);
                        Utils.SerializeObjectToFile(Option.SAVE_PATH, Option.FOLLOW_LIST_FILENAME, follow);
                        item.BackColor = Color.Lime;
                    }
                    else
                    {
                        follow.Remove(search.URL);
                        Utils.SerializeObjectToFile(Option.SAVE_PATH, Option.FOLLOW_LIST_FILENAME, follow);
                        item.BackColor = listViewSearch.BackColor;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the search rows; the saved search file keeps its content until the next save.
        /// </summary>
        private void clearSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listViewSearch.Items.Clear();
        }

        /// <summary>
        /// Opens the first selected result on a new thread, so its modal dialog does not block the
        /// main window.
        /// </summary>
        private void listViewSearch_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            foreach (ListViewItem item in listViewSearch.SelectedItems)
            {
                Search search = (Search)item.Tag;
                Console.WriteLine("Opening..." + search.NAME);
                Thread th = new Thread(new ParameterizedThreadStart(SearchDoubleClick));
                th.Start(search);
                break;
            }
        }

        /// <summary>
        /// Clicking the sorted column flips its order; clicking another column sorts it ascending.
        /// </summary>
        private void listViewSearch_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == lvwColumnSorterSearch.SortColumn)
            {
                if (lvwColumnSorterSearch.Order == SortOrder.Ascending)
                {
                    lvwColumnSorterSearch.Order = SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorterSearch.Order = SortOrder.Ascending;
                }
            }
            else
            {
                lvwColumnSorterSearch.SortColumn = e.Column;
                lvwColumnSorterSearch.Order = SortOrder.Ascending;
            }
            this.listViewSearch.Sort();
        }

        /// <summary>
        /// Checks and selects every row whose site has a group; rows without one are skipped by all
        /// the select helpers except None.
        /// </summary>
        private void allToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJobs.Items)
            {
                Chapter chap = (Chapter)item.Tag;
                if (listViewJobs.Groups[chap.WEBSITE] == null)
                {
                    continue;
                }
                item.Checked = true;
                item.Selected = true;
            }
        }

        /// <summary>
        /// Unchecks and deselects every row, including rows without a site group.
        /// </summary>
        private void noneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJobs.Items)
            {
                item.Checked = false;
                item.Selected = false;
            }
        }

        /// <summary>
        /// Inverts check and selection together for rows whose site has a group.
        /// </summary>
        private void inverseSelectToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJobs.Items)
            {
                Chapter chap = (Chapter)item.Tag;
                if (listViewJobs.Groups[chap.WEBSITE] == null)
                {
                    continue;
                }
                if (item.Checked)
                {
                    item.Checked = false;
                    item.Selected = false;
                }
                else
                {
                    item.Checked = true;
                    item.Selected = true;
                }
            }
        }

        /// <summary>
        /// The status helpers check and select rows in one status and leave other rows as they
        /// were, so several statuses can be combined.
        /// </summary>
        private void qUEUEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJobs.Items)
            {
                Chapter chap = (Chapter)item.Tag;
                if (listViewJobs.Groups[chap.WEBSITE] == null)
                {
                    continue;
                }
                if (chap.STATUS == Chapter.Status.QUEUE)
                {
                    item.Checked = true;
                    item.Selected = true;
                }
            }
        }

        private void wAITToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJobs.Items)
            {
                Chapter chap = (Chapter)item.Tag;
                if (listViewJobs.Groups[chap.WEBSITE] == null)
                {
                    continue;
                }
                if (chap.STATUS == Chapter.Status.WAIT)
                {
                    item.Checked = true;
                    item.Selected = true;
                }
            }
        }

        private void dOWNLOADToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJobs.Items)
            {
                Chapter chap = (Chapter)item.Tag;
                if (listViewJobs.Groups[chap.WEBSITE] == null)
                {
                    continue;
                }
                if (chap.STATUS == Chapter.Status.DOWNLOAD)
                {
                    item.Checked = true;
                    item.Selected = true;
                }
            }
        }

        private void cANCELToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJobs.Items)
            {
                Chapter chap = (Chapter)item.Tag;
                if (listViewJobs.Groups[chap.WEBSITE] == null)
                {
                    continue;
                }
                if (chap.STATUS == Chapter.Status.CANCEL)
                {
                    item.Checked = true;
                    item.Selected = true;
                }
            }
        }

        private void eRRORToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJobs.Items)
            {
                Chapter chap = (Chapter)item.Tag;
                if (listViewJobs.Groups[chap.WEBSITE] == null)
                {
                    continue;
                }
                if (chap.STATUS == Chapter.Status.ERROR)
                {
                    item.Checked = true;
                    item.Selected = true;
                }
            }
        }

        private void fINISHToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJobs.Items)
            {
                Chapter chap = (Chapter)item.Tag;
                if (listViewJobs.Groups[chap.WEBSITE] == null)
                {
                    continue;
                }
                if (chap.STATUS == Chapter.Status.FINISH)
                {
                    item.Checked = true;
                    item.Selected = true;
                }
            }
        }

        private void fINISHZIPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJobs.Items)
            {
                Chapter chap = (Chapter)item.Tag;
                if (listViewJobs.Groups[chap.WEBSITE] == null)
                {
                    continue;
                }
                if (chap.STATUS == Chapter.Status.FINISH_ZIP)
                {
                    item.Checked = true;
                    item.Selected = true;
                }
            }
        }

        /// <summary>
        /// After confirmation, removes every row when status is "" or only rows whose status name
        /// matches, such as "ERROR", then saves the job list. Removed chapters are not taken out of
        /// thread_pool.
        /// </summary>
        private void Clear(String status)
        {
            if (MessageBox.Show("Do you want to delete selected?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                if (status == "")
                {
                    listViewJobs.Items.Clear();
                }
                else
                {
                    // Rows are copied first so removal does not disturb the enumeration.
                    foreach (ListViewItem item in new ArrayList(listViewJobs.Items))
                    {
                        Chapter chap = (Chapter)item.Tag;
                        if (chap.STATUS.ToString() == status)
                        {
                            listViewJobs.Items.Remove(item);
                        }
                    }
                }
                SaveDownloadList();
            }
        }

        /// <summary>
        /// Clear All passes "", which empties the whole job list.
        /// </summary>
        private void allToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Clear("");
        }

        private void qUEUEToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Clear(Chapter.Status.QUEUE.ToString());
        }

        private void wAITToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Clear(Chapter.Status.WAIT.ToString());
        }

        private void dOWNLOADToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Clear(Chapter.Status.DOWNLOAD.ToString());
        }

        private void cANCELToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            Clear(Chapter.Status.CANCEL.ToString());
        }

        private void eRRORToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Clear(Chapter.Status.ERROR.ToString());
        }

        private void fINISHToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Clear(Chapter.Status.FINISH.ToString());
        }

        private void fINISHZIPToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Clear(Chapter.Status.FINISH_ZIP.ToString());
        }

        /// <summary>
        /// Exit from the tray menu goes through FormMain_FormClosing, including the exit
        /// confirmation.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void viewQueueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            buttonQueue.PerformClick();
        }

        /// <summary>
        /// Shows the donate window on the UI thread.
        /// </summary>
        private void helpDeveloperToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormDonate form = new FormDonate("DONATE");
            form.ShowDialog();
        }

        /// <summary>
        /// Toggles grouping by website and keeps the menu tick in step with it.
        /// </summary>
        private void showGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewJobs.ShowGroups)
            {
                listViewJobs.ShowGroups = false;
                showGroupToolStripMenuItem.Checked = false;
            }
            else
            {
                listViewJobs.ShowGroups = true;
                showGroupToolStripMenuItem.Checked = true;
            }
        }

        /// <summary>
        /// Opens only the first selected job's URL.
        /// </summary>
        private void openLinkToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJobs.SelectedItems)
            {
                Chapter chapter = (Chapter)item.Tag;
                System.Diagnostics.Process.Start(chapter.URL);
                break;
            }
        }

        /// <summary>
        /// Prepares the job menu from the first selected row: Open Folder is enabled only when that
        /// chapter has a save path, and the menu is cancelled when its site has no group.
        /// </summary>
        private void contextMenuStripJob_Opening(object sender, CancelEventArgs e)
        {
            if (listViewJobs.SelectedItems.Count == 0)
            {
                openLinkToolStripMenuItem.Enabled = false;
                openFolderToolStripMenuItem.Enabled = false;
                return;
            }
            foreach (ListViewItem item in listViewJobs.SelectedItems)
            {
                Chapter chapter = (Chapter)item.Tag;
                if (chapter.SAVE_PATH != "")
                {
                    openFolderToolStripMenuItem.Enabled = true;
                }
                else
                {
                    openFolderToolStripMenuItem.Enabled = false;
                }
                if (listViewJobs.Groups[chapter.WEBSITE] == null)
                {
                    e.Cancel = true;
                    break;
                }
                break;
            }
        }

        /// <summary>
        /// Opens the first selected job's save folder when one is set.
        /// </summary>
        private void openFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJobs.SelectedItems)
            {
                Chapter chapter = (Chapter)item.Tag;
                if (chapter.SAVE_PATH != "")
                {
                    Process.Start(chapter.SAVE_PATH);
                }
                break;
            }
        }

        /// <summary>
        /// Delete removes the selected rows after confirmation and saves the list; Ctrl+A checks
        /// and selects every row, even those without a site group.
        /// </summary>
        private void listViewJobs_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (MessageBox.Show("Do you want to delete selected?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    listViewJobs.BeginUpdate();
                    // Selected rows are copied first so removal does not disturb the enumeration.
                    foreach (ListViewItem item in new ArrayList(listViewJobs.SelectedItems))
                    {
                        listViewJobs.Items.Remove(item);
                    }
                    listViewJobs.EndUpdate();
                    SaveDownloadList();
                }
            }
            else if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                foreach (ListViewItem item in listViewJobs.Items)
                {
                    item.Checked = true;
                    item.Selected = true;
                }
            }
            // Any key pressed while Ctrl or Shift is held sets job_keydown, which
            // listViewJobs_ItemChecked reads; releasing either key clears it in
            // listViewJobs_KeyUp.
            if (e.Modifiers == Keys.Control || e.Modifiers == Keys.Shift)
            {
                job_keydown = true;
            }
        }

        private void listViewJobs_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.ShiftKey)
            {
                job_keydown = false;
            }
        }

        /// <summary>
        /// Double click acts on the first selected row like a toggle: a QUEUE, ERROR or CANCEL
        /// chapter is queued as in Start, and a DOWNLOAD or WAIT chapter is cancelled as in Cancel.
        /// The queue window reloads afterwards.
        /// </summary>
        private void listViewJobs_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            foreach (ListViewItem item in listViewJobs.SelectedItems)
            {
                Chapter chap = (Chapter)item.Tag;
                if (listViewJobs.Groups[chap.WEBSITE] == null)
                {
                    return;
                }
                if (chap.STATUS == Chapter.Status.QUEUE || chap.STATUS == Chapter.Status.ERROR || chap.STATUS == Chapter.Status.CANCEL)
                {
                    if (Option.RELEASE == Option.RELEASE_TYPE.LIMITED)
                    {
                        if (thread_pool.Count >= Option.MAX_WAIT_DOWNLOAD)
                        {
                            Utils.ShowLimited("Maximum wait download is " + Option.MAX_WAIT_DOWNLOAD + " for LIMITED version!");
                            return;
                        }
                        chap.STATUS = Chapter.Status.WAIT;
                        item.Text = chap.STATUS.ToString();
                        item.ImageKey = chap.STATUS.ToString();
                        lock (thread_pool)
                        {
                            thread_pool.Add(chap);
                        }
                    }
                    else
                    {
                        chap.STATUS = Chapter.Status.WAIT;
                        item.Text = chap.STATUS.ToString();
                        item.ImageKey = chap.STATUS.ToString();
                        lock (thread_pool)
                        {
                            thread_pool.Add(chap);
                        }
                    }
                }
                else if (chap.STATUS == Chapter.Status.DOWNLOAD || chap.STATUS == Chapter.Status.WAIT)
                {
                    chap.STATUS = Chapter.Status.CANCEL;
                    item.Text = chap.STATUS.ToString();
                    item.ImageKey = chap.STATUS.ToString();
                    bool abort = false;
                    foreach (Thread th in TrackedThread.ThreadList)
                    {
                        if (th.Name == chap.URL)
                        {
                            th.Abort();
                            abort = true;
                            break;
                        }
                    }
                    if (!abort)
                    {
                        lock (thread_pool)
                        {
                            Chapter chap2 = null;
                            foreach (Chapter include in thread_pool)
                            {
                                if (include.URL == chap.URL)
                                {
                                    chap2 = include;
                                    item.Text = include.STATUS.ToString();
                                    item.ImageKey = include.STATUS.ToString();
                                    break;
                                }
                            }
                            if (chap2 != null)
                            {
                                thread_pool.Remove(chap2);
                            }
                        }
                    }
                }
                if (form_queues != null)
                {
                    lock (form_queues)
                    {
                        form_queues.LoadList();
                    }
                }
                break;
            }

        }

        /// <summary>
        /// Same rule as the search list: the sorted column flips order and a new column sorts
        /// ascending.
        /// </summary>
        private void listViewJobs_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == lvwColumnSorterJob.SortColumn)
            {
                if (lvwColumnSorterJob.Order == SortOrder.Ascending)
                {
                    lvwColumnSorterJob.Order = SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorterJob.Order = SortOrder.Ascending;
                }
            }
            else
            {
                lvwColumnSorterJob.SortColumn = e.Column;
                lvwColumnSorterJob.Order = SortOrder.Ascending;
            }
            this.listViewJobs.Sort();
        }

        /// <summary>
        /// Dragging a row starts a move with the dragged item as data; DragEnter and DragOver
        /// always allow it.
        /// </summary>
        private void listViewJobs_ItemDrag(object sender, ItemDragEventArgs e)
        {
            this.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void listViewJobs_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void listViewJobs_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Moves the selected rows to the row under the drop point by inserting clones there and
        /// removing the originals. Example with rows 0 to 7: dragging row 2 onto row 5 gives
        /// dropIndex 6, the clone goes in at 6, and removing the original leaves it directly after
        /// the former row 5. Dragging upward inserts before the target row.
        /// </summary>
        private void listViewJobs_DragDrop(object sender, DragEventArgs e)
        {
            if (listViewJobs.SelectedItems.Count == 0)
            {
                return;
            }
            Point cp = listViewJobs.PointToClient(new Point(e.X, e.Y));
            ListViewItem dragToItem = listViewJobs.GetItemAt(cp.X, cp.Y);
            if (dragToItem == null)
            {
                return;
            }
            int dropIndex = dragToItem.Index;
            // When moving down, the index is raised by one so the rows land after the target;
            // moving up needs no shift.
            if (dropIndex > listViewJobs.SelectedItems[0].Index)
            {
                dropIndex++;
            }
            ArrayList insertItems =
                new ArrayList(listViewJobs.SelectedItems.Count);
            foreach (ListViewItem item in listViewJobs.SelectedItems)
            {
                insertItems.Add(item.Clone());
            }
            // Clones are inserted in reverse at a fixed index, so they end up in their original
            // order.
            for (int i = insertItems.Count - 1; i >= 0; i--)
            {
                ListViewItem insertItem = (ListViewItem)insertItems[i];
                listViewJobs.Items.Insert(dropIndex, insertItem);
            }
            foreach (ListViewItem removeItem in
                      new ArrayList(listViewJobs.SelectedItems))
            {
                listViewJobs.Items.Remove(removeItem);
            }
        }

        /// <summary>
        /// While Ctrl or Shift is held, each check change is flipped straight back. The flip raises
        /// this event again, which only resets job_first_change, so the next change under the
        /// modifier is undone the same way.
        /// </summary>
        private void listViewJobs_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (job_keydown)
            {
                if (job_first_change)
                {
                    job_first_change = false;
                    e.Item.Checked = !e.Item.Checked;
                    return;
                }
                else
                {
                    job_first_change = true;
                }
            }
        }

        /// <summary>
        /// Polls the ULTIMATE update list: each pass sleeps 10 seconds, checks every entry when
        /// AUTO_UPDATE is on, then sleeps UPDATE_MINS minutes. Example: with 15 minutes, passes
        /// start about 15 minutes 10 seconds apart plus the time the checks take.
        /// </summary>
        private void AutoUpdate()
        {
            while (true)
            {
                Thread.Sleep(1000 * 10);
                if (Option.AUTO_UPDATE)
                {
                    Hashtable temp_update;
                    lock (update_lock)
                    {
                        try
                        {
                            // The loop runs over a clone because update[name] is reassigned during
                            // it, which enumerating the table itself would not allow.
                            temp_update = (Hashtable)update.Clone();
                            foreach (DictionaryEntry entry in temp_update)
                            {
                                string name = entry.Key.ToString();
                                WriteLog("Check Update... " + name);
                                List<ListViewItem> toupdate_item = new List<ListViewItem>();
                                List<Chapter> chapters = Agent.GetLastUpdateManga(name, entry.Value);

                                foreach (Chapter chapter in chapters)
                                {
                                    bool exist = false;
                                    foreach (ListViewItem item in listViewJobs.Items)
                                    {
                                        Chapter chapter2 = (Chapter)item.Tag;
                                        // New chapters are matched against rows by URL only, so a
                                        // chapter with the same URL is never added twice whatever
                                        // its name.
                                        if (chapter2.URL == chapter.URL)
                                        {
                                            exist = true;
                                        }
                                    }
                                    // Chapters with no image list are not added as rows here.
                                    if (!exist && chapter.IMG_LIST.Count > 0)
                                    {
                                        chapter.STATUS = Chapter.Status.QUEUE;
                                        ListViewItem item = new ListViewItem();
                                        item.Group = listViewJobs.Groups[chapter.WEBSITE];
                                        item.Tag = chapter;
                                        item.Text = chapter.STATUS.ToString();
                                        item.ImageKey = chapter.STATUS.ToString();
                                        item.SubItems.Add(chapter.NAME + ": " + chapter.URL);
                                        item.SubItems.Add(chapter.WEBSITE);
                                        item.SubItems.Add("0.00");
                                        item.SubItems.Add("0/" + chapter.IMG_LIST.Count + " [AUTO] [" + name + "]");
                                        item.SubItems.Add("-");
                                        toupdate_item.Add(item);
                                    }
                                }
                                AddListviewJobs(toupdate_item.ToArray());
                                WriteLog("Check Update... " + name + " " + chapters.Count + " found.");
                                if (chapters.Count > 0)
                                {
                                    String title = name + " " + chapters.Count + " found.";
                                    if (Option.ALERT_UPDATE_MSG)
                                    {
                                        ((FormMain)parent).Invoke(((FormMain)parent).ShowMessageEvent, "", "Update", title);
                                    }
                                    if (Option.ALERT_UPDATE_SOUND)
                                    {
                                        SoundPlayer simpleSound = new SoundPlayer("notify.wav");
                                        simpleSound.Play();
                                    }
                                    if (Option.ALERT_EMAIL_FLAG)
                                    {
                                        StringBuilder mail_body = new StringBuilder();
                                        mail_body.AppendLine(title);
                                        mail_body.AppendLine("");
                                        foreach (Chapter chap in chapters)
                                        {
                                            mail_body.AppendLine(chap.NAME + " => " + chap.URL);
                                        }
                                        Utils.SendEmail(title, mail_body.ToString());
                                    }
                                    SaveDownloadList();
                                    // The newest chapter becomes the entry's marker, and the table
                                    // is saved; the next pass hands it back to
                                    // Agent.GetLastUpdateManga.
                                    update[name] = chapters[0];
                                    Utils.SerializeObjectToFile(Option.SAVE_PATH, Option.UPDATE_LIST_FILENAME, update);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure ends the whole pass with a log line; the remaining
                            // entries wait for the next pass.
                            WriteLog("AutoUpdate():" + ex.Message);
                        }
                    }
                }
                Thread.Sleep(Option.UPDATE_MINS * 1000 * 60);
            }
        }

        /// <summary>
        /// Polls followed manga on the same timing as AutoUpdate. Each entry not marked NOT_FOLLOW
        /// is refreshed by Agent.GetUpdateManga, and chapters whose URL is not yet a row are added.
        /// With ALERT_EMAIL_SEND_DL_FLAG on, chapters with images go straight to WAIT with EMAIL
        /// set and into thread_pool, so they download and mail without a user click.
        /// </summary>
        private void AutoUpdateFollow()
        {
            while (true)
            {
                Thread.Sleep(1000 * 10);
                if (Option.AUTO_UPDATE)
                {
                    Hashtable temp_follow;
                    lock (update_lock)
                    {
                        try
                        {
                            temp_follow = null;
                            lock (follow_lock)
                            {
                                // The table is cloned under follow_lock so the slow site checks
                                // run without holding that lock.
                                temp_follow = (Hashtable)follow.Clone();
                            }
                            foreach (DictionaryEntry entry in temp_follow)
                            {
                                string url = entry.Key.ToString();
                                MangaInfo info = (MangaInfo)entry.Value;
                                if (info.FOLLOW_STATUS == MangaInfo.FOLLOW_STATUS_TYPE.NOT_FOLLOW)
                                {
                                    continue;
                                }

                                WriteLog("Check Update... " + info.WEBSITE + " - " + info.NAME + ": " + info.URL_LAST_CHAPTER);
                                List<ListViewItem> toupdate_item = new List<ListViewItem>();
                                List<Chapter> toupdate_chap = new List<Chapter>();

                                Agent.GetUpdateManga(ref info);

                                foreach (Chapter chapter in info.CHAPTER)
                                {
                                    bool exist = false;
                                    foreach (ListViewItem item in listViewJobs.Items)
                                    {
                                        Chapter chapter2 = (Chapter)item.Tag;
                                        if (chapter2.URL == chapter.URL)
                                        {
                                            exist = true;
                                        }
                                    }
                                    if (!exist)
                                    {
                                        // A chapter without images is still added as a row but
                                        // keeps whatever status it came with.
                                        if (chapter.IMG_LIST.Count > 0)
                                        {
                                            chapter.STATUS = Chapter.Status.QUEUE;
                                        }
                                        if (Option.ALERT_EMAIL_SEND_DL_FLAG && chapter.IMG_LIST.Count > 0)
                                        {
                                            ListViewItem item = new ListViewItem();
                                            item.Group = listViewJobs.Groups[chapter.WEBSITE];
                                            chapter.STATUS = Chapter.Status.WAIT;
                                            chapter.EMAIL = true;
                                            item.Tag = chapter;
                                            item.Text = chapter.STATUS.ToString();
                                            item.ImageKey = chapter.STATUS.ToString();
                                            item.SubItems.Add(chapter.NAME + ": " + chapter.URL);
                                            item.SubItems.Add(chapter.WEBSITE);
                                            item.SubItems.Add("0.00");
                                            item.SubItems.Add("0/" + chapter.IMG_LIST.Count + " [FOLLOW][EMAIL]");
                                            item.SubItems.Add("-");
                                            toupdate_item.Add(item);
                                            toupdate_chap.Add(chapter);
                                        }
                                        else
                                        {
                                            ListViewItem item = new ListViewItem();
                                            item.Group = listViewJobs.Groups[chapter.WEBSITE];
                                            item.Tag = chapter;
                                            item.Text = chapter.STATUS.ToString();
                                            item.ImageKey = chapter.STATUS.ToString();
                                            item.SubItems.Add(chapter.NAME + ": " + chapter.URL);
                                            item.SubItems.Add(chapter.WEBSITE);
                                            item.SubItems.Add("0.00");
                                            item.SubItems.Add("0/" + chapter.IMG_LIST.Count + " [FOLLOW]");
                                            item.SubItems.Add("-");
                                            toupdate_item.Add(item);
                                        }
                                    }
                                }
                                AddListviewJobs(toupdate_item.ToArray());
                                // Email chapters are added to the pool only after their rows
                                // exist, so UpdateListviewJobs can find the row when their
                                // download starts.
                                if (Option.ALERT_EMAIL_SEND_DL_FLAG)
                                {
                                    lock (thread_pool)
                                    {
                                        foreach (Chapter chap in toupdate_chap)
                                        {
                                            thread_pool.Add(chap);
                                        }
                                    }
                                }

                                WriteLog("Check Update... " + info.WEBSITE + " - " + info.NAME + " " + info.CHAPTER.Count + " found.");
                                if (info.CHAPTER.Count > 0)
                                {
                                    String title = info.WEBSITE + " - " + info.NAME + " " + info.CHAPTER.Count + " found.";
                                    if (Option.ALERT_UPDATE_MSG)
                                    {
                                        ((FormMain)parent).Invoke(((FormMain)parent).ShowMessageEvent, "", "Update", title);
                                    }
                                    if (Option.ALERT_UPDATE_SOUND)
                                    {
                                        SoundPlayer simpleSound = new SoundPlayer("notify.wav");
                                        simpleSound.Play();
                                    }
                                    if (Option.ALERT_EMAIL_FLAG)
                                    {
                                        StringBuilder mail_body = new StringBuilder();
                                        mail_body.AppendLine(title);
                                        mail_body.AppendLine("");
                                        foreach (Chapter chap in info.CHAPTER)
                                        {
                                            mail_body.AppendLine(chap.NAME + " => " + chap.URL);
                                        }
                                        Utils.SendEmail(title, mail_body.ToString());
                                    }
                                    SaveDownloadList();
                                    // The first chapter's URL becomes the new last-chapter mark,
                                    // and the updated info is written back and saved under
                                    // follow_lock.
                                    info.URL_LAST_CHAPTER = info.CHAPTER[0].URL;
                                    lock (follow_lock)
                                    {
                                        follow[info.URL] = info;
                                        Utils.SerializeObjectToFile(Option.SAVE_PATH, Option.FOLLOW_LIST_FILENAME, follow);
                                    }
                                }
               
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure ends this pass for all followed manga with a log line.
                            WriteLog("AutoUpdateFollow():" + ex.Message);
                        }
                    }                  
                }
                Thread.Sleep(Option.UPDATE_MINS * 1000 * 60);
            }
        }

        /// <summary>
        /// Ctrl+A selects every log row; Ctrl+C copies a header line of column names followed by
        /// each selected row, with a tab after every cell and a newline after every line.
        /// </summary>
        private void listViewLog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                foreach (ListViewItem item in listViewLog.Items)
                {
                    item.Selected = true;
                }
            }
            else if (e.KeyCode == Keys.C && e.Modifiers == Keys.Control)
            {
                Clipboard.Clear();
                StringBuilder sb = new StringBuilder();
                for (var j = 0; j < listViewLog.Columns.Count; j++)
                {
                    sb.Append(listViewLog.Columns[j].Text); sb.Append("\t");
                }
                sb.Append("\n");
                for (var i = 0; i < listViewLog.SelectedItems.Count ; i++)
                {
                    for (var j = 0; j < listViewLog.Columns.Count; j++)
                    {
                        sb.Append(listViewLog.SelectedItems[i].SubItems[j].Text); sb.Append("\t");
                    }
                    sb.Append("\n");
                }
                // The true argument keeps the copied text on the clipboard after this program
                // exits.
                Clipboard.SetDataObject(sb.ToString(), true);
            }
        }

        /// <summary>
        /// Clears the log rows; F12 does the same.
        /// </summary>
        private void clearLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listViewLog.Items.Clear();
        }
    }
}
