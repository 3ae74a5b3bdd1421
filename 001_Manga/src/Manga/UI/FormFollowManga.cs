/*
 * Shows the followed manga held in the shared FormMain.follow table and lets the user change their
 * follow status or remove them. Each row keeps its table key in Tag, so the button handlers find
 * the MangaInfo again without searching by name. After every change the whole table is written to
 * the follow list file under Option.SAVE_PATH, so the file matches what the window shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Manga.Common;
using Manga.Objects;

namespace Manga
{
    public partial class FormFollowManga : Form
    {
        public FormFollowManga()
        {
            InitializeComponent();
        }

        private void FormFollowManga_Load(object sender, EventArgs e)
        {
            LoadList();
        }

        private void LoadList()
        {
            List<ListViewItem> items = new List<ListViewItem>();
            // The loop runs over a shallow clone of the table, so a change to FormMain.follow
            // during the loop cannot break the enumeration; the MangaInfo values are the same
            // objects. Rows come in Hashtable order, which is not sorted.
            Hashtable follow = (Hashtable)FormMain.follow.Clone();
            foreach (DictionaryEntry entry in follow)
            {
                MangaInfo info = (MangaInfo)entry.Value;
                ListViewItem item = new ListViewItem();
                item.Tag = entry.Key;
                item.Text = info.WEBSITE;
                item.SubItems.Add(info.NAME);
                // SubItems[0] is the item's own text (the website), so the status added here is
                // SubItems[2], the column SetFollowStatus rewrites.
                item.SubItems.Add(info.FOLLOW_STATUS.ToString());
                item.SubItems.Add(info.URL_LAST_CHAPTER);
                items.Add(item);
            }
            listViewFollow.BeginUpdate();
            listViewFollow.Items.Clear();
            listViewFollow.Items.AddRange(items.ToArray());
            listViewFollow.EndUpdate();
        }

        private void SetFollowStatus(MangaInfo.FOLLOW_STATUS_TYPE status)
        {
            foreach (ListViewItem item in listViewFollow.SelectedItems)
            {
                // The Hashtable indexer gives null for a key that is no longer in the table, and
                // such a row is left unchanged.
                MangaInfo info = (MangaInfo)FormMain.follow[item.Tag];
                if (info != null)
                {
                    info.FOLLOW_STATUS = status;
                    item.SubItems[2].Text = status.ToString();
                }
            }
            Utils.SerializeObjectToFile(Option.SAVE_PATH, Option.FOLLOW_LIST_FILENAME, FormMain.follow);
        }

        private void buttonFollow_Click(object sender, EventArgs e)
        {
            SetFollowStatus(MangaInfo.FOLLOW_STATUS_TYPE.FOLLOW);
        }

        private void buttonNotFollow_Click(object sender, EventArgs e)
        {
            SetFollowStatus(MangaInfo.FOLLOW_STATUS_TYPE.NOT_FOLLOW);
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // The selection is copied first, because removing items from the list view changes
            // SelectedItems while it is being enumerated.
            foreach (ListViewItem item in new ArrayList(listViewFollow.SelectedItems))
            {
                FormMain.follow.Remove(item.Tag);
                listViewFollow.Items.Remove(item);
            }
            Utils.SerializeObjectToFile(Option.SAVE_PATH, Option.FOLLOW_LIST_FILENAME, FormMain.follow);
        }
    }
}
