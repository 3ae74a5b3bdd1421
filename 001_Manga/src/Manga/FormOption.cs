/*
 * Edits the application's settings in a tabbed dialog. On load it copies the static Option values
 * into the controls and fills four lists: one each for manga-list, search and detect websites, and
 * one for plugin assemblies found on disk. The three website lists are rebuilt by DrawMangaList,
 * DrawSearch and DrawDetect whenever a grouping radio button is chosen, and the static TEMP_ lists
 * carry the user's ticks across each rebuild. ItemCheck and CheckedChanged handlers refuse choices
 * that Option.RELEASE or the allow list forbid. Save writes every value to the executable's config
 * file, serializes the chosen website and plugin lists under the save path, and copies all values
 * back into Option; closing is blocked until the search and detect list files exist there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;
using System.Reflection;
using System.IO;
using Manga.Common;
using Manga.Objects;

namespace Manga
{
    public partial class FormOption : Form
    {
        /// <summary>
        /// Names ticked in the manga-list view just before it is redrawn. DrawMangaList fills it
        /// from CheckedItems and then reads it back to re-tick the rebuilt items. Being static it
        /// outlives the form, but each redraw clears it first. An empty list is read as "no earlier
        /// ticks", so the saved Option.WEBSITE_MANGALIST decides instead.
        /// </summary>
        public static System.Collections.ArrayList TEMP_WEBSITE_MANGALIST = new System.Collections.ArrayList();
        /// <summary>
        /// Same snapshot role as the list above, for the search view; filled and read by
        /// DrawSearch.
        /// </summary>
        public static System.Collections.ArrayList TEMP_WEBSITE_SEARCH = new System.Collections.ArrayList();
        /// <summary>
        /// Same snapshot role for the detect view; filled and read by DrawDetect.
        /// </summary>
        public static System.Collections.ArrayList TEMP_WEBSITE_DETECT = new System.Collections.ArrayList();

        /// <summary>
        /// Tab key chosen by the caller. FormOption_Load compares it with MANGA_LIST, SEARCH,
        /// DETECT and PLUGIN; any other value, including this empty default, leaves the first tab
        /// selected.
        /// </summary>
        string page = "";

        public FormOption()
        {
            InitializeComponent();            
        }

        /// <summary>
        /// Opens the dialog on a given tab. The value is only stored here and is acted on at the
        /// end of FormOption_Load, after the controls are filled.
        /// </summary>
        public FormOption(string page)
        {
            InitializeComponent();
            this.page = page;
        }

        /// <summary>
        /// Fills the dialog from Option. Groups must exist before the Draw methods run, because
        /// items find their group by key, and a key that is not present gives no group, so the item
        /// shows ungrouped.
        /// </summary>
        private void FormOption_Load(object sender, EventArgs e)
        {            
            // Every language gets a group, and for each language every group type gets both a
            // plain group and a combined "language - group" group, matching the three key forms
            // the Draw methods look up. Example: language X and group type Y give keys X, Y and "X
            // - Y".
            foreach (WEB.LANGUAGE_TYPE lang in Enum.GetValues(typeof(WEB.LANGUAGE_TYPE)))
            {
                listViewMangaList.Groups.Add(new ListViewGroup(lang.ToString(), lang.ToString()));
                listViewSearch.Groups.Add(new ListViewGroup(lang.ToString(), lang.ToString()));
                listViewDetect.Groups.Add(new ListViewGroup(lang.ToString(), lang.ToString()));
                foreach (WEB.GROUP_TYPE group in Enum.GetValues(typeof(WEB.GROUP_TYPE)))
                {
                    listViewMangaList.Groups.Add(new ListViewGroup(group.ToString(), group.ToString()));
                    listViewMangaList.Groups.Add(new ListViewGroup(lang.ToString()+" - "+group.ToString(),lang.ToString()+" - "+group.ToString()));

                    listViewSearch.Groups.Add(new ListViewGroup(group.ToString(), group.ToString()));
                    listViewSearch.Groups.Add(new ListViewGroup(lang.ToString() + " - " + group.ToString(), lang.ToString() + " - " + group.ToString()));

                    listViewDetect.Groups.Add(new ListViewGroup(group.ToString(), group.ToString()));
                    listViewDetect.Groups.Add(new ListViewGroup(lang.ToString() + " - " + group.ToString(), lang.ToString() + " - " + group.ToString()));
                }
            }

            // Plugin languages and groups are added only when plugins were enabled as the form
            // opens. Toggling the Load Plugin box in this dialog changes these groups only the
            // next time it is opened.
            if (Option.LOAD_PLUGIN)
            {
                foreach (string lang in Plugin.GetLanguage())
                {
                    listViewMangaList.Groups.Add(new ListViewGroup(lang, lang));
                    listViewSearch.Groups.Add(new ListViewGroup(lang, lang));
                    listViewDetect.Groups.Add(new ListViewGroup(lang, lang));
                    foreach (string group in Plugin.GetGroup())
                    {
                        listViewMangaList.Groups.Add(new ListViewGroup(group, group));
                        listViewMangaList.Groups.Add(new ListViewGroup(lang + " - " + group, lang + " - " + group));

                        listViewSearch.Groups.Add(new ListViewGroup(group, group));
                        listViewSearch.Groups.Add(new ListViewGroup(lang + " - " + group, lang + " - " + group));

                        listViewDetect.Groups.Add(new ListViewGroup(group, group));
                        listViewDetect.Groups.Add(new ListViewGroup(lang + " - " + group, lang + " - " + group));
                    }
                }
            }

            // Assigning Checked here raises CheckedChanged. The LIMITED-release handlers below can
            // therefore untick a saved true value and show their message while the form is still
            // loading.
            textBoxSavePath.Text = Option.SAVE_PATH;
            checkBoxAutoDetectClipboard.Checked = Option.AUTO_DETECT_CLIPBOARD;
            checkBoxMinToTray.Checked = Option.MINIMIZE_TO_TRAY;
            checkBoxConfirmExit.Checked = Option.CONFIRM_EXIT;
            checkBoxSaveSearchList.Checked = Option.SAVE_SEARCH_LIST;
            checkBoxSaveJobList.Checked = Option.SAVE_JOB_LIST;
            checkBoxRemoveFinishJob.Checked = Option.REMOVE_FINISH_JOB_ON_EXIT;
            checkBoxCheckVersionUpdate.Checked = Option.CHECK_VERSION_UPDATE;
            checkBoxLoadPlugin.Checked = Option.LOAD_PLUGIN;
                 
            // Language grouping matches the radio buttons checked by default in
            // InitializeComponent; their CheckedChanged handlers were attached after Checked was
            // set, so nothing was drawn yet. On this first draw the views hold no ticks, the TEMP
            // lists come out empty and the saved Option lists decide.
            DrawMangaList("LANG");
            DrawSearch("LANG");
            DrawDetect("LANG");
            DrawPlugin();
                        
            // The TrackBar throws if the stored value lies outside its Minimum to Maximum range.
            // The label is also set directly, because ValueChanged does not fire when the stored
            // value equals the designer default of 3.
            trackBarMaxDL.Value = Option.MAX_DOWNLOAD;
            labelMaxDLValue.Text = trackBarMaxDL.Value.ToString();
            trackBarMaxRetry.Value = Option.MAX_RETRY;
            labelMaxRetryValue.Text = trackBarMaxRetry.Value.ToString();
            checkBoxResumeDL.Checked = Option.RESUME_DOWNLOAD;
            checkBoxZip.Checked = Option.ZIP;

            checkBoxAlertDLMsg.Checked = Option.ALERT_DOWNLOAD_MSG;
            checkBoxAlertDLSound.Checked = Option.ALERT_DOWNLOAD_SOUND;
            // The watermark box has a LIMITED-release CheckedChanged rule, so a saved true value
            // may be unticked at this point.
            checkBoxMangafoxWatermark.Checked = Option.REMOVE_MANGAFOX_WATERMARK;

            // The interval bar runs from 1 to 30 with a designer default of 15; the label is set
            // directly for the same reason as the download bar.
            trackBarUpdateMins.Value = Option.UPDATE_MINS;
			labelUpdateMins.Text = trackBarUpdateMins.Value.ToString();
            checkBoxAutoUpdate.Checked = Option.AUTO_UPDATE;
            checkBoxAlertUpdateMsg.Checked = Option.ALERT_UPDATE_MSG;
            checkBoxAlertUpdateSound.Checked = Option.ALERT_UPDATE_SOUND;

            // Both email flags raise CheckedChanged here too, but only the send-download box has a
            // LIMITED-release rule.
            checkBoxAlertToEmail.Checked = Option.ALERT_EMAIL_FLAG;
            checkBoxSendDL2Email.Checked = Option.ALERT_EMAIL_SEND_DL_FLAG;
            textBoxEmail.Text = Option.ALERT_EMAIL;
            textBoxEmailSMTP.Text = Option.ALERT_EMAIL_SMTP_HOST;
            textBoxEmailSMTPPort.Text = Option.ALERT_EMAIL_SMTP_PORT;
            textBoxEmailSMTPUser.Text = Option.ALERT_EMAIL_SMTP_USER;
            textBoxEmailSMTPPassword.Text = Option.ALERT_EMAIL_SMTP_PASSWORD;
            checkBoxEmailSSL.Checked = Option.ALERT_EMAIL_SMTP_SSL;

            checkBoxUseProxy.Checked = Option.USE_PROXY;
            textBoxProxyHost.Text = Option.PROXY_HOST;
            // PROXY_PORT is numeric in Option and shown as text; buttonSave_Click parses it back
            // into a number.
            textBoxProxyPort.Text = Option.PROXY_PORT.ToString();
            textBoxProxyUser.Text = Option.PROXY_USER;
            textBoxProxyPassword.Text = Option.PROXY_PASSWORD; 

            // Runs after every control is filled, so the chosen page opens already populated.
            if (page == "MANGA_LIST")
            {
                this.tabControlOption.SelectedTab = tabPageMangaList;
            }
            else if (page == "SEARCH")
            {
                this.tabControlOption.SelectedTab = tabPageSearch;
            }
            else if (page == "DETECT")
            {
                this.tabControlOption.SelectedTab = tabPageDetect;
            }
            else if (page == "PLUGIN")
            {
                this.tabControlOption.SelectedTab = tabPagePlugin;
            }
        }

        /// <summary>
        /// Cancels the close while either the search or the detect list file is missing under
        /// Option.SAVE_PATH, as on a first run. A Save whose writes succeed creates both files
        /// before it calls Close, so the check then passes. Cancel or the close box keep the dialog
        /// open until that has happened.
        /// </summary>
        private void FormOption_FormClosing(object sender, FormClosingEventArgs e)
        {
            /* WEBSITE SEARCH */
            string search_path = Option.SAVE_PATH + "\\" + Option.WEBSITE_SEARCH_FILENAME;
            if (!File.Exists(search_path))
            {
                Utils.ShowInfo("Invalid Config! (First time use). Please save your config");
                e.Cancel = true;
                return;
            }
            /* WEBSITE DETECT */
            string detect_path = Option.SAVE_PATH + "\\" + Option.WEBSITE_DETECT_FILENAME;
            if (!File.Exists(detect_path))
            {
                Utils.ShowInfo("Invalid Config! (First time use). Please save your config");
                e.Cancel = true;
                return;
            }
        }

        #region "Function"
        /// <summary>
        /// Rebuilds the manga-list view for one grouping mode: LANG, GROUP, LANG_AND_GROUP or NONE.
        /// It snapshots the ticked names, clears the view, builds one item per website and adds
        /// them all at once. Any other mode string leaves items without a group while groups stay
        /// shown.
        /// </summary>
        private void DrawMangaList(string group)
        {
            // The snapshot must be taken before Items.Clear, or the ticks are lost. Example: with
            // A and B ticked under LANG, switching to GROUP stores [A, B] here and re-ticks
            // exactly those two.
            TEMP_WEBSITE_MANGALIST.Clear();
            foreach (ListViewItem item in listViewMangaList.CheckedItems)
            {
                TEMP_WEBSITE_MANGALIST.Add(item.Text);
            }

            listViewMangaList.Items.Clear();

            // NONE hides the groups; every other mode shows them.
            if (group != "NONE")
            {
                listViewMangaList.ShowGroups = true;
            }
            else
            {
                listViewMangaList.ShowGroups = false;
            }

            List<ListViewItem> items = new List<ListViewItem>();
            ListViewItem item2;
            // One item per website, in the order Agent.GetWEBSITE() returns them; items are
            // gathered in a list and added in one batch at the end.
            foreach (WEB d in Agent.GetWEBSITE())
            {
                item2 = new ListViewItem();
                // The WEB object is kept in Tag; the ItemCheck handler and Save read it back
                // rather than parsing row text.
                item2.Tag = d;
                if (group == "LANG")
                {
                    // A lookup by language name; it matches the keys built in FormOption_Load.
                    item2.Group = listViewMangaList.Groups[d.LANGUAGE.ToString()];
                }
                else if (group == "GROUP")
                {
                    item2.Group = listViewMangaList.Groups[d.GROUP.ToString()];
                }
                else if (group == "LANG_AND_GROUP")
                {
                    item2.Group = listViewMangaList.Groups[d.LANGUAGE.ToString() + " - " + d.GROUP.ToString()];
                }

                // Yellow marks sites flagged LIMITED. The light gray set below for sites missing
                // from the allow list is assigned later and wins when both apply.
                if (d.LIMITED)
                {
                    item2.BackColor = Color.Yellow;
                }

                // Checked is set while the item is not yet in the view, so the ItemCheck rules do
                // not run for it; the LIMITED-release rule is repeated here instead. With no
                // snapshot, a saved site is ticked unless it is LIMITED and the release is
                // LIMITED, in which case it stays unticked.
                if (TEMP_WEBSITE_MANGALIST.Count == 0)
                {
                    if (Option.WEBSITE_MANGALIST.Contains(d.NAME))
                    {
                        if (d.LIMITED)
                        {
                            if (Option.RELEASE != Option.RELEASE_TYPE.LIMITED)
                            {
                                item2.Checked = true;
                            }
                        }
                        else
                        {
                            item2.Checked = true;
                        }
                    }
                    else
                    {
                        item2.Checked = false;
                    }
                }
                else
                {
                    // After a regroup only the snapshot counts: unsaved ticks survive, and the
                    // saved list is not consulted.
                    if (TEMP_WEBSITE_MANGALIST.Contains(d.NAME))
                    {
                        item2.Checked = true;
                    }
                    else
                    {
                        item2.Checked = false;
                    }
                }

                // Column order is fixed: the text is the site name, followed by status, language,
                // group and description. The description is therefore SubItems[4], the index the
                // ItemCheck handlers read.
                item2.Text = d.NAME;
                // Sites absent from Option.WEBSITE_ALLOW are greyed and marked Not Ready;
                // listViewMangaList_ItemCheck refuses to tick them.
                if (!Option.WEBSITE_ALLOW.Contains(d.NAME))
                {
                    item2.BackColor = Color.LightGray;
                    item2.SubItems.Add("Not Ready");
                }
                else
                {
                    item2.SubItems.Add("Ready");
                }
                item2.SubItems.Add(d.LANGUAGE.ToString());
                item2.SubItems.Add(d.GROUP.ToString()); 
                // A non-empty entry in Option.WEBSITE_DESC for the site replaces the site's own
                // DESCRIPTION; a missing or empty entry falls back to it.
                if (Option.WEBSITE_DESC[d.NAME] != null)
                {
                    string desc;
                    desc=Option.WEBSITE_DESC[d.NAME].ToString();
                    if (desc != "")
                    {
                        item2.SubItems.Add(desc);
                    }
                    else
                    {
                        item2.SubItems.Add(d.DESCRIPTION);
                    }
                }
                else
                {
                    item2.SubItems.Add(d.DESCRIPTION);
                } 
                items.Add(item2);
            }

            // Adding the whole batch inside BeginUpdate/EndUpdate repaints the view once rather
            // than once per item.
            listViewMangaList.BeginUpdate();
            listViewMangaList.Items.AddRange(items.ToArray());
            listViewMangaList.EndUpdate();
        }

        /// <summary>
        /// Builds the search view like DrawMangaList. When it rebuilds from the saved list under a
        /// LIMITED release, it also caps the number of ticked sites at Option.MAX_SEARCH.
        /// </summary>
        private void DrawSearch(string group)
        {
            TEMP_WEBSITE_SEARCH.Clear();
            foreach (ListViewItem item in listViewSearch.CheckedItems)
            {
                TEMP_WEBSITE_SEARCH.Add(item.Text);
            }

            listViewSearch.Items.Clear();

            if (group != "NONE")
            {
                listViewSearch.ShowGroups = true;
            }
            else
            {
                listViewSearch.ShowGroups = false;
            }

            // Counts saved non-LIMITED sites met under a LIMITED release; only the first
            // MAX_SEARCH of them, in Agent.GetWEBSITE() order, get ticked. Example: MAX_SEARCH 2
            // and saved sites A, B, C tick A and B but not C.
            Int32 count = 0;
            List<ListViewItem> items = new List<ListViewItem>();
            ListViewItem item2;
            foreach (WEB d in Agent.GetWEBSITE())
            {
                item2 = new ListViewItem();
                item2.Tag = d;
                if (group == "LANG")
                {
                    item2.Group = listViewSearch.Groups[d.LANGUAGE.ToString()];
                }
                else if (group == "GROUP")
                {
                    item2.Group = listViewSearch.Groups[d.GROUP.ToString()];
                }
                else if (group == "LANG_AND_GROUP")
                {
                    item2.Group = listViewSearch.Groups[d.LANGUAGE.ToString() + " - " + d.GROUP.ToString()];
                }

                if (d.LIMITED)
                {
                    item2.BackColor = Color.Yellow;
                }

                // As in DrawMangaList, Checked is set before the item joins the view, so this
                // branch stands in for the ItemCheck limits on the first draw.
                if (TEMP_WEBSITE_SEARCH.Count == 0)
                {
                    if (Option.WEBSITE_SEARCH.Contains(d.NAME))
                    {
                        if (d.LIMITED)
                        {
                            if (Option.RELEASE != Option.RELEASE_TYPE.LIMITED)
                            {
                                item2.Checked = true;
                            }
                        }
                        else if (Option.RELEASE != Option.RELEASE_TYPE.LIMITED)
                        {
                            item2.Checked = true;
                        }
                        else
                        {
                            count = count + 1;
                            if (count <= Option.MAX_SEARCH)
                            {
                                item2.Checked = true;
                            }
                        }
                    }
                    else
                    {
                        item2.Checked = false;
                    }
                }
                else
                {
                    // The snapshot path applies no cap, since those ticks came either from a
                    // capped first draw or through listViewSearch_ItemCheck.
                    if (TEMP_WEBSITE_SEARCH.Contains(d.NAME))
                    {
                        item2.Checked = true;
                    }
                    else
                    {
                        item2.Checked = false;
                    }
                }
                item2.Text = d.NAME;
                if (!Option.WEBSITE_ALLOW.Contains(d.NAME))
                {
                    item2.BackColor = Color.LightGray;
                    item2.SubItems.Add("Not Ready");
                }
                else
                {
                    item2.SubItems.Add("Ready");
                }
                item2.SubItems.Add(d.LANGUAGE.ToString());
                item2.SubItems.Add(d.GROUP.ToString());
                if (Option.WEBSITE_DESC[d.NAME] != null)
                {
                    string desc;
                    desc=Option.WEBSITE_DESC[d.NAME].ToString();
                    if (desc != "")
                    {
                        item2.SubItems.Add(desc);
                    }
                    else
                    {
                        item2.SubItems.Add(d.DESCRIPTION);
                    }
                }
                else
                {
                    item2.SubItems.Add(d.DESCRIPTION);
                } 
                items.Add(item2);
            }

            listViewSearch.BeginUpdate();
            listViewSearch.Items.AddRange(items.ToArray());
            listViewSearch.EndUpdate();
        }

        /// <summary>
        /// Same as DrawSearch but for the detect view, with Option.MAX_DETECT as the cap.
        /// </summary>
        private void DrawDetect(string group)
        {
            TEMP_WEBSITE_DETECT.Clear();
            foreach (ListViewItem item in listViewDetect.CheckedItems)
            {
                TEMP_WEBSITE_DETECT.Add(item.Text);
            }

            listViewDetect.Items.Clear();

            if (group != "NONE")
            {
                listViewDetect.ShowGroups = true;
            }
            else
            {
                listViewDetect.ShowGroups = false;
            }

            // Example: MAX_DETECT 1 and saved non-LIMITED sites A then B under a LIMITED release
            // tick only A, the first one met.
            Int32 count = 0;
            List<ListViewItem> items=new List<ListViewItem>();
            ListViewItem item2;
            foreach (WEB d in Agent.GetWEBSITE())
            {
                item2 = new ListViewItem();
                item2.Tag = d;
                if (group == "LANG")
                {
                    item2.Group = listViewDetect.Groups[d.LANGUAGE.ToString()];
                }
                else if (group == "GROUP")
                {
                    item2.Group = listViewDetect.Groups[d.GROUP.ToString()];
                }
                else if (group == "LANG_AND_GROUP")
                {
                    item2.Group = listViewDetect.Groups[d.LANGUAGE.ToString() + " - " + d.GROUP.ToString()];
                }

                if (d.LIMITED)
                {
                    item2.BackColor = Color.Yellow;
                }

                if (TEMP_WEBSITE_DETECT.Count == 0)
                {
                    if (Option.WEBSITE_DETECT.Contains(d.NAME))
                    {
                        if (d.LIMITED)
                        {
                            if (Option.RELEASE != Option.RELEASE_TYPE.LIMITED)
                            {
                                item2.Checked = true;
                            }
                        }
                        else if (Option.RELEASE != Option.RELEASE_TYPE.LIMITED)
                        {
                            item2.Checked = true;
                        }
                        else
                        {
                            count = count + 1;
                            if (count <= Option.MAX_DETECT)
                            {
                                item2.Checked = true;
                            }
                        }
                    }
                    else
                    {
                        item2.Checked = false;
                    }
                }
                else
                {
                    if (TEMP_WEBSITE_DETECT.Contains(d.NAME))
                    {
                        item2.Checked = true;
                    }
                    else
                    {
                        item2.Checked = false;
                    }
                }
                item2.Text = d.NAME;
                if (!Option.WEBSITE_ALLOW.Contains(d.NAME))
                {
                    item2.BackColor = Color.LightGray;
                    item2.SubItems.Add("Not Ready");
                }
                else
                {
                    item2.SubItems.Add("Ready");
                }
                item2.SubItems.Add(d.LANGUAGE.ToString());
                item2.SubItems.Add(d.GROUP.ToString());
                if (Option.WEBSITE_DESC[d.NAME] != null)
                {
                    string desc;
                    desc=Option.WEBSITE_DESC[d.NAME].ToString();
                    if (desc != "")
                    {
                        item2.SubItems.Add(desc);
                    }
                    else
                    {
                        item2.SubItems.Add(d.DESCRIPTION);
                    }
                }
                else
                {
                    item2.SubItems.Add(d.DESCRIPTION);
                }                
                items.Add(item2);
            }

            listViewDetect.BeginUpdate();
            listViewDetect.Items.AddRange(items.ToArray());
            listViewDetect.EndUpdate();
        }

        /// <summary>
        /// Lists every DLL directly inside the Plugin folder under the startup path, reads its
        /// assembly attributes and counts the website types it contains. Each row keeps a
        /// PluginInfo in Tag, which listViewPlugin_ItemCheck and Save use. Rows that share a
        /// website name with the main application are colored red.
        /// </summary>
        private void DrawPlugin()
        {
            // Fetched once before the loop for the name-clash test; the false argument is passed
            // as given to Agent.GetWEBSITE.
            List<WEB> websiteInMainApp=Agent.GetWEBSITE(false);

            listViewPlugin.Items.Clear();

            // The folder must exist, since Directory.GetFiles throws DirectoryNotFoundException
            // otherwise; subfolders are not searched.
            string path = Application.StartupPath + "\\Plugin";
            string[] dllFiles=Directory.GetFiles(path, "*.dll", SearchOption.TopDirectoryOnly);
            foreach (string file in dllFiles)
            {
                PluginInfo info=new PluginInfo();
                ListViewItem item=new ListViewItem();

                // Strips the folder prefix so only the file name is shown. info.file keeps the
                // full path, which is what the match against saved plugins uses.
                string fileName = file.Replace(path + @"\", "");
                item.Text = fileName;

                // Assembly.LoadFrom loads each file into the running process just to read it; a
                // file that is not a valid assembly throws here.
                Assembly asm = Assembly.LoadFrom(file);

                info.file = file;
                // Missing attributes read as empty strings through the null-conditional and
                // null-coalescing operators; the same holds for version, company and description
                // below.
                string name = asm.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? "";
                item.SubItems.Add(name);
                info.name = name;
                string version = asm.GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version ?? "";
                item.SubItems.Add(version);
                info.version = version;
                string by = asm.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company ?? "";
                item.SubItems.Add(by);
                info.by = by;

                Int32 count = 0;
                string websites = "";
                string dup = "";
                // A type counts as a website when its namespace contains ".Website", and its
                // simple name is taken as the website name. Example: two such types named P and Q
                // give a count of 2, a tooltip of "P, Q, " and info.website [P, Q].
                foreach (Type t in asm.GetTypes())
                {
                    if (t.Namespace.Contains(".Website"))
                    {
                        websites = websites + t.Name + ", ";
                        info.website.Add(t.Name);

                        // The clash test compares names only. Any website name that the main
                        // application also returns turns the row red and is appended to dup.
                        foreach (WEB web in websiteInMainApp)
                        {
                            if (web.NAME == t.Name)
                            {
                                item.BackColor = Color.Red;
                                dup = dup + t.Name + ", ";
                            }
                        }
                        count++;
                    }
                }

                // The #Web column shows the number of website types found.
                item.SubItems.Add(count.ToString());
                item.ToolTipText = websites;
                string comment = asm.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description ?? "";
                item.SubItems.Add(comment);
                info.comment = comment;

                // The conflict text is appended as a further subitem after the comment.
                if (dup != "") // if website duplicate;
                {
                    item.SubItems.Add("Website Conflict:" + dup);
                }

                item.Tag = info;

                // A plugin is pre-ticked when a saved PluginInfo has the same full path. Ticking
                // happens before Items.Add, so listViewPlugin_ItemCheck does not run for it.
                foreach (PluginInfo info2 in Option.WEBSITE_PLUGIN)
                { 
                    if (info2.file==info.file)
                    {
                        item.Checked = true;
                        break;
                    }
                }

                listViewPlugin.Items.Add(item);
            }
        }

        #endregion

        #region "Event"
        // Mono's ListView ignores e.NewValue: a tick refused by the handlers below is unticked once the event is over
        private void listView_ItemCheckRefused(object sender, ItemCheckEventArgs e)
        {
            // The designer attaches this handler after each view's own ItemCheck handler, so
            // e.NewValue here already holds their verdict. Unchecked on both sides means a tick
            // was turned down, and the untick is posted with BeginInvoke so it runs after the
            // event has finished.
            if (e.CurrentValue == CheckState.Unchecked && e.NewValue == CheckState.Unchecked)
            {
                ListViewItem item = ((ListView)sender).Items[e.Index];
                // The item object itself is captured for the deferred call, so the delegate does
                // not depend on e.Index.
                BeginInvoke(new MethodInvoker(delegate { item.Checked = false; }));
            }
        }

        /// <summary>
        /// ItemCheck fires before the check state changes, so setting e.NewValue decides the
        /// outcome. Sites missing from the allow list are refused and their description, when not
        /// blank, is shown as the reason. LIMITED sites are refused only when being ticked under a
        /// LIMITED release.
        /// </summary>
        private void listViewMangaList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            WEB web = (WEB)listViewMangaList.Items[e.Index].Tag;
            if (!Option.WEBSITE_ALLOW.Contains(web.NAME))
            {
                e.NewValue = CheckState.Unchecked;
                // SubItems[4] is the description column built by DrawMangaList.
                if (listViewMangaList.Items[e.Index].SubItems[4].Text.Trim() != "")
                {
                    Utils.ShowInfo(listViewMangaList.Items[e.Index].SubItems[4].Text);
                }
            }
            else if (Option.RELEASE == Option.RELEASE_TYPE.LIMITED && e.NewValue == CheckState.Checked && web.LIMITED)
            {
                e.NewValue = CheckState.Unchecked;
                Utils.ShowLimited("");
            }
        }

        /// <summary>
        /// The manga-list rules plus a count cap under a LIMITED release.
        /// </summary>
        private void listViewSearch_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            WEB web = (WEB)listViewSearch.Items[e.Index].Tag;
            if (!Option.WEBSITE_ALLOW.Contains(web.NAME))
            {
                e.NewValue = CheckState.Unchecked;
                if (listViewSearch.Items[e.Index].SubItems[4].Text.Trim() != "")
                {
                    Utils.ShowInfo(listViewSearch.Items[e.Index].SubItems[4].Text);
                }
            }
            else if (Option.RELEASE == Option.RELEASE_TYPE.LIMITED && e.NewValue == CheckState.Checked)
            {
                if (web.LIMITED)
                {
                    e.NewValue = CheckState.Unchecked;
                    Utils.ShowLimited("");
                }
                else if (listViewSearch.CheckedItems.Count>=Option.MAX_SEARCH)
                {
                    // CheckedItems does not yet include the item being ticked, hence the >= test.
                    // Example: MAX_SEARCH 3 with three ticked refuses a fourth, while two ticked
                    // still allows a third.
                    e.NewValue = CheckState.Unchecked;
                    Utils.ShowLimited("Maximum search is "+Option.MAX_SEARCH+" for LIMITED version!");
                }
            }
        }

        /// <summary>
        /// Same rules as listViewSearch_ItemCheck, with Option.MAX_DETECT as the cap.
        /// </summary>
        private void listViewDetect_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            WEB web = (WEB)listViewDetect.Items[e.Index].Tag;
            if (!Option.WEBSITE_ALLOW.Contains(web.NAME))
            {
                e.NewValue = CheckState.Unchecked;
                if (listViewDetect.Items[e.Index].SubItems[4].Text.Trim() != "")
                {
                    Utils.ShowInfo(listViewDetect.Items[e.Index].SubItems[4].Text);
                }
            }
            else if (Option.RELEASE == Option.RELEASE_TYPE.LIMITED && e.NewValue == CheckState.Checked)
            {
                if (web.LIMITED)
                {
                    e.NewValue = CheckState.Unchecked;
                    Utils.ShowLimited("");
                }
                else if (listViewDetect.CheckedItems.Count >= Option.MAX_DETECT)
                {
                    e.NewValue = CheckState.Unchecked;
                    Utils.ShowLimited("Maximum detect website is " + Option.MAX_DETECT + " for LIMITED version!");
                }
            }
        }

        /// <summary>
        /// Only ticking is checked; unticking always passes. Three tests run in order, and the
        /// first failure refuses the tick with a warning. They catch a website name shared with the
        /// main application, a name already claimed by another ticked plugin, and, under a LIMITED
        /// release, a count already at Option.MAX_PLUGIN.
        /// </summary>
        private void listViewPlugin_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.NewValue == CheckState.Checked)
            {
                // check if website conflict with main app
                List<WEB> websiteInMainApp = Agent.GetWEBSITE(false);
                foreach (WEB web in websiteInMainApp)
                {
                    // The PluginInfo that DrawPlugin placed in Tag carries the website names found
                    // in the assembly.
                    PluginInfo info2 = (PluginInfo)listViewPlugin.Items[e.Index].Tag;
                    foreach (string website in info2.website)
                    {
                        if (web.NAME == website)
                        {
                            Utils.ShowWarn("Website [" + website + "] conflict with main application");
                            e.NewValue = CheckState.Unchecked;
                            return;
                        }
                    }
                }

                // check if website conflict with currently checked item
                foreach (ListViewItem item in listViewPlugin.CheckedItems)
                {
                    // The item being ticked is not yet in CheckedItems, so it is never compared
                    // with itself.
                    PluginInfo info1 = (PluginInfo)item.Tag;
                    PluginInfo info2 = (PluginInfo)listViewPlugin.Items[e.Index].Tag;
                    foreach (string website in info2.website)
                    {
                        if (info1.website.Contains(website))
                        {
                            Utils.ShowWarn("Website [" + website + "] conflict with plugin '" + info1.name + "'");
                            e.NewValue = CheckState.Unchecked;
                            return;
                        }
                    }
                }

                // check plugin limit
                if (Option.RELEASE == Option.RELEASE_TYPE.LIMITED && listViewPlugin.CheckedItems.Count >= Option.MAX_PLUGIN)
                {
                    // Same >= reasoning as the search cap: with MAX_PLUGIN 1 and one plugin
                    // ticked, a second is refused.
                    e.NewValue = CheckState.Unchecked;
                    Utils.ShowLimited("Maximum plugin website is " + Option.MAX_PLUGIN + " for LIMITED version!");
                }
            }
        }

        /// <summary>
        /// Each radio handler redraws only for the button that became checked. Unchecking the
        /// previous button in the same group also raises CheckedChanged, and the Checked test stops
        /// that from causing a second redraw.
        /// </summary>
        private void radioButtonMGroupL_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMGroupL.Checked)
            {
                DrawMangaList("LANG");
            }
        }

        private void radioButtonMGroupG_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMGroupG.Checked)
            {
                DrawMangaList("GROUP");
            }
        }

        private void radioButtonMGroupLAG_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMGroupLAG.Checked)
            {
                DrawMangaList("LANG_AND_GROUP");
            }
        }

        private void radioButtonMGroupNone_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMGroupNone.Checked)
            {
                DrawMangaList("NONE");
            }
        }

        /// <summary>
        /// Same pattern as the manga-list buttons, for the search view.
        /// </summary>
        private void radioButtonSGroupL_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSGroupL.Checked)
            {
                DrawSearch("LANG");
            }
        }

        private void radioButtonSGroupG_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSGroupG.Checked)
            {
                DrawSearch("GROUP");
            }
        }

        private void radioButtonSGroupLAG_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSGroupLAG.Checked)
            {
                DrawSearch("LANG_AND_GROUP");
            }
        }

        private void radioButtonSGroupNone_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSGroupNone.Checked)
            {
                DrawSearch("NONE");
            }
        }

        /// <summary>
        /// Same pattern again, for the detect view.
        /// </summary>
        private void radioButtonDGroupL_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDGroupL.Checked)
            {
                DrawDetect("LANG");
            }
        }

        private void radioButtonDGroupG_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDGroupG.Checked)
            {
                DrawDetect("GROUP");
            }
        }

        private void radioButtonDGroupLAG_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDGroupLAG.Checked)
            {
                DrawDetect("LANG_AND_GROUP");
            }
        }

        private void radioButtonDGroupNone_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDGroupNone.Checked)
            {
                DrawDetect("NONE");
            }
        }

        /// <summary>
        /// Only the text box changes here; Option.SAVE_PATH is updated on Save. The dialog starts
        /// at the current saved path and offers no new-folder button.
        /// </summary>
        private void buttonChangeSavePath_Click(object sender, EventArgs e)
        {
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.SelectedPath = Option.SAVE_PATH;
            folderBrowserDialog.ShowNewFolderButton = false;
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				textBoxSavePath.Text = folderBrowserDialog.SelectedPath;
			}
        }

        /// <summary>
        /// Under a LIMITED release a tick is undone at once. Setting Checked to false raises this
        /// handler again, which then does nothing because the box is unticked.
        /// </summary>
        private void checkBoxSaveSearchList_CheckedChanged(object sender, EventArgs e)
        {
            if (Option.RELEASE == Option.RELEASE_TYPE.LIMITED && checkBoxSaveSearchList.Checked)
            {
                checkBoxSaveSearchList.Checked = false;
                Utils.ShowLimited("");
            }
        }

        private void trackBarMaxDL_ValueChanged(object sender, EventArgs e)
        {
            labelMaxDLValue.Text = trackBarMaxDL.Value.ToString();
        }

        /// <summary>
        /// Scroll fires for user moves, unlike ValueChanged, so loading a saved value does not
        /// trigger it. Under a LIMITED release any move snaps back to 1, and that assignment
        /// updates the label through ValueChanged.
        /// </summary>
        private void trackBarMaxDL_Scroll(object sender, EventArgs e)
        {
            if (Option.RELEASE == Option.RELEASE_TYPE.LIMITED)
            {
                trackBarMaxDL.Value = 1;
                Utils.ShowLimited("");
            }
        }

        private void trackBarMaxRetry_ValueChanged(object sender, EventArgs e)
        {
            labelMaxRetryValue.Text = trackBarMaxRetry.Value.ToString();
        }

        /// <summary>
        /// Same LIMITED-release rule as checkBoxSaveSearchList_CheckedChanged.
        /// </summary>
        private void checkBoxMangafoxWatermark_CheckedChanged(object sender, EventArgs e)
        {
            if (Option.RELEASE == Option.RELEASE_TYPE.LIMITED && checkBoxMangafoxWatermark.Checked)
            {
                checkBoxMangafoxWatermark.Checked = false;
                Utils.ShowLimited("");
            }
        }

        private void trackBarUpdateMins_ValueChanged(object sender, EventArgs e)
        {
            labelUpdateMins.Text = trackBarUpdateMins.Value.ToString();
        }

        /// <summary>
        /// Same LIMITED-release rule again, for sending downloads by email.
        /// </summary>
        private void checkBoxSendDL2Email_CheckedChanged(object sender, EventArgs e)
        {
            if (Option.RELEASE == Option.RELEASE_TYPE.LIMITED && checkBoxSendDL2Email.Checked)
            {
                checkBoxSendDL2Email.Checked = false;
                Utils.ShowLimited("");
            }
        }

        /// <summary>
        /// For the two entries listed in the designer, it fills server, port 587 and SSL on. Any
        /// other text, such as input typed into this simple-style combo, clears all three fields.
        /// </summary>
        private void comboBoxEmailSMTPList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxEmailSMTPList.Text == "smtp.live.com")
            {
                textBoxEmailSMTP.Text = "smtp.live.com";
                textBoxEmailSMTPPort.Text = "587";
                checkBoxEmailSSL.Checked=true;
            }
            else if (comboBoxEmailSMTPList.Text == "smtp.gmail.com")
            {
                textBoxEmailSMTP.Text = "smtp.gmail.com";
                textBoxEmailSMTPPort.Text = "587";
                checkBoxEmailSSL.Checked = true;
            }
            else
            {
                textBoxEmailSMTP.Text = "";
                textBoxEmailSMTPPort.Text = "";
                checkBoxEmailSSL.Checked = false;
            }
        }

        /// <summary>
        /// Key filtering is left to Utils.TextBoxPureNumberOnly; buttonSave_Click later parses this
        /// text with Convert.ToInt32.
        /// </summary>
        private void textBoxProxyPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utils.TextBoxPureNumberOnly(ref e);
        }

        /// <summary>
        /// Same filter; unlike the proxy port, this port stays text in Option.
        /// </summary>
        private void textBoxEmailSMTPPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utils.TextBoxPureNumberOnly(ref e);
        }

        /// <summary>
        /// Validates, then persists in a fixed order: the config file, the Option values and four
        /// list files, the allow list, and finally Close. Either validation failure returns early
        /// with nothing written.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Auto-detect with no detect site ticked is saved only after the user answers Yes; the
            // default button is No.
            if (checkBoxAutoDetectClipboard.Checked && listViewDetect.CheckedItems.Count == 0)
            {
                if (MessageBox.Show("You check 'auto detect clipboard'. but you not select your detect website. Do you want to continue save your config", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
            }

            // With the proxy on, a blank host or port stops the save. The checks use Trim, so
            // spaces alone count as blank.
            if (checkBoxUseProxy.Checked)
            {
                if (textBoxProxyHost.Text.Trim() == "" || textBoxProxyPort.Text.Trim() == "")
                {
                    Utils.ShowError("Proxy config incomplete!");
                    return;
                }
            }

            //save config;
            Configuration configFile = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
            // Each key is removed before it is added, because KeyValueConfigurationCollection.Add
            // on an existing key joins the new value to the old one instead of replacing it.
            // Remove on a missing key does nothing. Booleans are stored through bool.ToString as
            // True or False.
            configFile.AppSettings.Settings.Remove("SAVE_PATH");
            configFile.AppSettings.Settings.Add("SAVE_PATH", textBoxSavePath.Text);
            configFile.AppSettings.Settings.Remove("AUTO_DETECT_CLIPBOARD");
            configFile.AppSettings.Settings.Add("AUTO_DETECT_CLIPBOARD", checkBoxAutoDetectClipboard.Checked.ToString());
            configFile.AppSettings.Settings.Remove("MINIMIZE_TO_TRAY");
            configFile.AppSettings.Settings.Add("MINIMIZE_TO_TRAY", checkBoxMinToTray.Checked.ToString());
            configFile.AppSettings.Settings.Remove("CONFIRM_EXIT");
            configFile.AppSettings.Settings.Add("CONFIRM_EXIT", checkBoxConfirmExit.Checked.ToString());
            configFile.AppSettings.Settings.Remove("SAVE_SEARCH_LIST");
            configFile.AppSettings.Settings.Add("SAVE_SEARCH_LIST", checkBoxSaveSearchList.Checked.ToString());
            configFile.AppSettings.Settings.Remove("SAVE_JOB_LIST");
            configFile.AppSettings.Settings.Add("SAVE_JOB_LIST", checkBoxSaveJobList.Checked.ToString());
            configFile.AppSettings.Settings.Remove("REMOVE_FINISH_JOB_ON_EXIT");
            configFile.AppSettings.Settings.Add("REMOVE_FINISH_JOB_ON_EXIT", checkBoxRemoveFinishJob.Checked.ToString());
            configFile.AppSettings.Settings.Remove("CHECK_VERSION_UPDATE");
            configFile.AppSettings.Settings.Add("CHECK_VERSION_UPDATE", checkBoxCheckVersionUpdate.Checked.ToString());
            configFile.AppSettings.Settings.Remove("LOAD_PLUGIN");
            configFile.AppSettings.Settings.Add("LOAD_PLUGIN", checkBoxLoadPlugin.Checked.ToString());
            configFile.AppSettings.Settings.Remove("MAX_DOWNLOAD");
            configFile.AppSettings.Settings.Add("MAX_DOWNLOAD", trackBarMaxDL.Value.ToString());
            configFile.AppSettings.Settings.Remove("MAX_RETRY");
            configFile.AppSettings.Settings.Add("MAX_RETRY", trackBarMaxRetry.Value.ToString());
            configFile.AppSettings.Settings.Remove("RESUME_DOWNLOAD");
            configFile.AppSettings.Settings.Add("RESUME_DOWNLOAD", checkBoxResumeDL.Checked.ToString());
            configFile.AppSettings.Settings.Remove("ZIP");
            configFile.AppSettings.Settings.Add("ZIP", checkBoxZip.Checked.ToString());
            configFile.AppSettings.Settings.Remove("ALERT_DOWNLOAD_MSG");
            configFile.AppSettings.Settings.Add("ALERT_DOWNLOAD_MSG", checkBoxAlertDLMsg.Checked.ToString());
            configFile.AppSettings.Settings.Remove("ALERT_DOWNLOAD_SOUND");
            configFile.AppSettings.Settings.Add("ALERT_DOWNLOAD_SOUND", checkBoxAlertDLSound.Checked.ToString());
            configFile.AppSettings.Settings.Remove("REMOVE_MANGAFOX_WATERMARK");
            configFile.AppSettings.Settings.Add("REMOVE_MANGAFOX_WATERMARK", checkBoxMangafoxWatermark.Checked.ToString());
            configFile.AppSettings.Settings.Remove("UPDATE_MINS");
            configFile.AppSettings.Settings.Add("UPDATE_MINS", trackBarUpdateMins.Value.ToString());
            configFile.AppSettings.Settings.Remove("AUTO_UPDATE");
            configFile.AppSettings.Settings.Add("AUTO_UPDATE", checkBoxAutoUpdate.Checked.ToString());
            configFile.AppSettings.Settings.Remove("ALERT_UPDATE_MSG");
            configFile.AppSettings.Settings.Add("ALERT_UPDATE_MSG", checkBoxAlertUpdateMsg.Checked.ToString());
            configFile.AppSettings.Settings.Remove("ALERT_UPDATE_SOUND");
            configFile.AppSettings.Settings.Add("ALERT_UPDATE_SOUND", checkBoxAlertUpdateSound.Checked.ToString());
            configFile.AppSettings.Settings.Remove("ALERT_EMAIL_FLAG");
            configFile.AppSettings.Settings.Add("ALERT_EMAIL_FLAG", checkBoxAlertToEmail.Checked.ToString());
            configFile.AppSettings.Settings.Remove("ALERT_EMAIL_SEND_DL_FLAG");
            configFile.AppSettings.Settings.Add("ALERT_EMAIL_SEND_DL_FLAG", checkBoxSendDL2Email.Checked.ToString());
            configFile.AppSettings.Settings.Remove("ALERT_EMAIL");
            configFile.AppSettings.Settings.Add("ALERT_EMAIL", textBoxEmail.Text);
            configFile.AppSettings.Settings.Remove("ALERT_EMAIL_SMTP_HOST");
            configFile.AppSettings.Settings.Add("ALERT_EMAIL_SMTP_HOST", textBoxEmailSMTP.Text);
            configFile.AppSettings.Settings.Remove("ALERT_EMAIL_SMTP_PORT");
            configFile.AppSettings.Settings.Add("ALERT_EMAIL_SMTP_PORT", textBoxEmailSMTPPort.Text);
            configFile.AppSettings.Settings.Remove("ALERT_EMAIL_SMTP_USER");
            configFile.AppSettings.Settings.Add("ALERT_EMAIL_SMTP_USER", textBoxEmailSMTPUser.Text);
            configFile.AppSettings.Settings.Remove("ALERT_EMAIL_SMTP_PASSWORD");
            configFile.AppSettings.Settings.Add("ALERT_EMAIL_SMTP_PASSWORD", textBoxEmailSMTPPassword.Text);
            configFile.AppSettings.Settings.Remove("ALERT_EMAIL_SMTP_SSL");
            configFile.AppSettings.Settings.Add("ALERT_EMAIL_SMTP_SSL", checkBoxEmailSSL.Checked.ToString());
            configFile.AppSettings.Settings.Remove("USE_PROXY");
            configFile.AppSettings.Settings.Add("USE_PROXY", checkBoxUseProxy.Checked.ToString());
            configFile.AppSettings.Settings.Remove("PROXY_HOST");
            configFile.AppSettings.Settings.Add("PROXY_HOST", textBoxProxyHost.Text);
            configFile.AppSettings.Settings.Remove("PROXY_PORT");
            configFile.AppSettings.Settings.Add("PROXY_PORT", textBoxProxyPort.Text);
            configFile.AppSettings.Settings.Remove("PROXY_USER");
            configFile.AppSettings.Settings.Add("PROXY_USER", textBoxProxyUser.Text);
            configFile.AppSettings.Settings.Remove("PROXY_PASSWORD");
            configFile.AppSettings.Settings.Add("PROXY_PASSWORD", textBoxProxyPassword.Text);
            // ConfigurationSaveMode.Full writes every setting, not only those that changed.
            configFile.Save(ConfigurationSaveMode.Full); 
             
            // SAVE_PATH is updated before the list files are written, so they land in the newly
            // chosen folder, which is also where FormOption_FormClosing looks for them.
            Option.SAVE_PATH = textBoxSavePath.Text;
            Option.AUTO_DETECT_CLIPBOARD = checkBoxAutoDetectClipboard.Checked;
            Option.MINIMIZE_TO_TRAY = checkBoxMinToTray.Checked;
            Option.CONFIRM_EXIT = checkBoxConfirmExit.Checked;
            Option.SAVE_SEARCH_LIST = checkBoxSaveSearchList.Checked;
            Option.SAVE_JOB_LIST = checkBoxSaveJobList.Checked;
            Option.REMOVE_FINISH_JOB_ON_EXIT = checkBoxRemoveFinishJob.Checked;
            Option.CHECK_VERSION_UPDATE = checkBoxCheckVersionUpdate.Checked;

            //save website manga list
            Option.WEBSITE_MANGALIST.Clear();
            // The saved list is rebuilt from the WEB names in Tag, in the view's current order.
            foreach (ListViewItem item in listViewMangaList.CheckedItems)
            {
                WEB web = (WEB)item.Tag;
                Option.WEBSITE_MANGALIST.Add(web.NAME);
            }
            // The same list object held in Option is serialized, so memory and file agree after
            // this call.
            Utils.SerializeObjectToFile<ArrayList>(Option.SAVE_PATH, Option.WEBSITE_MANGALIST_FILENAME, Option.WEBSITE_MANGALIST);
            // search
            Option.WEBSITE_SEARCH.Clear();
            foreach (ListViewItem item in listViewSearch.CheckedItems)
            {
                WEB web = (WEB)item.Tag;
                Option.WEBSITE_SEARCH.Add(web.NAME);
            }
            // This file and the detect file are the two that FormOption_FormClosing requires
            // before it lets the dialog close.
            Utils.SerializeObjectToFile<ArrayList>(Option.SAVE_PATH, Option.WEBSITE_SEARCH_FILENAME, Option.WEBSITE_SEARCH);
            // detect
            Option.WEBSITE_DETECT.Clear();
            foreach (ListViewItem item in listViewDetect.CheckedItems)
            {
                WEB web = (WEB)item.Tag;
                Option.WEBSITE_DETECT.Add(web.NAME);
            }
            Utils.SerializeObjectToFile<ArrayList>(Option.SAVE_PATH, Option.WEBSITE_DETECT_FILENAME, Option.WEBSITE_DETECT);
            // save plugin
            Option.WEBSITE_PLUGIN.Clear();
            foreach (ListViewItem item in listViewPlugin.CheckedItems)
            {
                // Whole PluginInfo objects are stored, keeping file path and website names for
                // DrawPlugin's pre-ticking and for the allow list below.
                Option.WEBSITE_PLUGIN.Add(item.Tag);
            }
            Utils.SerializeObjectToFile<ArrayList>(Option.SAVE_PATH, Option.WEBSITE_PLUGIN_FILENAME, Option.WEBSITE_PLUGIN);

            Option.MAX_DOWNLOAD = trackBarMaxDL.Value;
            Option.MAX_RETRY = trackBarMaxRetry.Value;
            Option.RESUME_DOWNLOAD = checkBoxResumeDL.Checked;
            Option.ZIP = checkBoxZip.Checked;
            Option.ALERT_DOWNLOAD_MSG = checkBoxAlertDLMsg.Checked;
            Option.ALERT_DOWNLOAD_SOUND = checkBoxAlertDLSound.Checked;
            Option.REMOVE_MANGAFOX_WATERMARK = checkBoxMangafoxWatermark.Checked;
            Option.UPDATE_MINS = trackBarUpdateMins.Value;
            Option.AUTO_UPDATE = checkBoxAutoUpdate.Checked;
            Option.ALERT_UPDATE_MSG = checkBoxAlertUpdateMsg.Checked;
            Option.ALERT_UPDATE_SOUND = checkBoxAlertUpdateSound.Checked;
            Option.ALERT_EMAIL_FLAG = checkBoxAlertToEmail.Checked;
            Option.ALERT_EMAIL_SEND_DL_FLAG = checkBoxSendDL2Email.Checked;
            Option.ALERT_EMAIL = textBoxEmail.Text;
            Option.ALERT_EMAIL_SMTP_HOST = textBoxEmailSMTP.Text;
            Option.ALERT_EMAIL_SMTP_PORT = textBoxEmailSMTPPort.Text;
            Option.ALERT_EMAIL_SMTP_USER = textBoxEmailSMTPUser.Text;
            Option.ALERT_EMAIL_SMTP_PASSWORD = textBoxEmailSMTPPassword.Text;
            Option.ALERT_EMAIL_SMTP_SSL = checkBoxEmailSSL.Checked;
            Option.USE_PROXY = checkBoxUseProxy.Checked;
            Option.PROXY_HOST = textBoxProxyHost.Text;
            // A blank port becomes 0; otherwise the text is parsed. A digit string beyond the
            // Int32 range makes Convert.ToInt32 throw, and by then the config file has already
            // been saved.
            Option.PROXY_PORT = textBoxProxyPort.Text.Trim() == "" ? 0 : Convert.ToInt32(textBoxProxyPort.Text);
            // The new LOAD_PLUGIN value affects group building only the next time this dialog
            // opens.
            Option.LOAD_PLUGIN = checkBoxLoadPlugin.Checked;

            // Allow Plugin Website
            foreach (PluginInfo info in Option.WEBSITE_PLUGIN)
            { 
                // Every website of a ticked plugin joins Option.WEBSITE_ALLOW if absent, so its
                // rows show Ready and can be ticked on the next draw. Names are only ever added
                // here, never removed.
                foreach(string website in info.website)
                {
                    if (!Option.WEBSITE_ALLOW.Contains(website))
                    {
                        Option.WEBSITE_ALLOW.Add(website);
                    }                   
                }
            }

            // Close raises FormClosing, which finds both list files once the writes above have
            // succeeded.
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Discards edits without writing anything; on a first run FormClosing still keeps the
            // dialog open.
            this.Close();
        }
        #endregion

 
    }
}
