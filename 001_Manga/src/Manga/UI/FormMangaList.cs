/*
 * Lists the manga a chosen website offers, loading them on a background thread each time the
 * website changes, and filters them by name as the user types. manga_list holds the full list for
 * the current website and ShowList rebuilds the view from it with the filter. Double-clicking a
 * row opens FormMangaInfo for that manga, whose closing is handled by the FormMain given as
 * parent.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Manga.Common;
using Manga.Objects;

namespace Manga
{
    public partial class FormMangaList : Form
    {
        private object parent;
        private List<MangaInfo> manga_list = new List<MangaInfo>();
        private Thread t;

        public FormMangaList(ref object parent)
        {
            InitializeComponent();
            this.parent = parent;
        }

        private void FormMangaList_Load(object sender, EventArgs e)
        {
            foreach (string website in Option.WEBSITE_MANGALIST)
            {
                comboBoxWebsite.Items.Add(website);
            }
            if (comboBoxWebsite.Items.Count > 0)
            {
                // Setting the first index fires SelectedIndexChanged, which starts the first load;
                // with no websites the list stays empty.
                comboBoxWebsite.SelectedIndex = 0;
            }
        }

        private void FormMangaList_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (t != null && t.IsAlive)
            {
                t.Abort();
            }
        }

        private void comboBoxWebsite_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A load still running for the earlier website is aborted, and the list is emptied at
            // once so old rows do not stay under the new website's name.
            if (t != null && t.IsAlive)
            {
                t.Abort();
            }
            manga_list = new List<MangaInfo>();
            ShowList();
            toolStripStatusLabelList.Text = "Loading... " + comboBoxWebsite.Text;
            t = new Thread(new ParameterizedThreadStart(LoadList));
            t.Start(comboBoxWebsite.Text);
        }

        private void LoadList(Object obj)
        {
            String website = (String)obj;
            List<MangaInfo> list = Agent.GetMangaList(website);
            this.Invoke((MethodInvoker)delegate
            {
                // A result is kept only if its website is still the selected one, so a load that
                // ends after the user switched is dropped.
                if (website == comboBoxWebsite.Text)
                {
                    manga_list = list;
                    ShowList();
                }
            });
        }

        private void textBoxFilter_TextChanged(object sender, EventArgs e)
        {
            ShowList();
        }

        private void ShowList()
        {
            // The filter is a case-insensitive substring test on the name, and an empty filter
            // keeps every manga; for example " ABC " becomes "abc" and keeps "xAbcY".
            String filter = textBoxFilter.Text.Trim().ToLower();
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (MangaInfo info in manga_list)
            {
                if (!info.NAME.ToLower().Contains(filter))
                {
                    continue;
                }
                ListViewItem item = new ListViewItem();
                item.Tag = info;
                item.Text = info.NAME;
                item.SubItems.Add(info.URL);
                items.Add(item);
            }
            listViewManga.BeginUpdate();
            listViewManga.Items.Clear();
            listViewManga.Items.AddRange(items.ToArray());
            listViewManga.EndUpdate();
            // Shown and total counts, for example "3/120 manga" when the filter keeps 3 of 120.
            toolStripStatusLabelList.Text = items.Count + "/" + manga_list.Count + " manga";
        }

        private void listViewManga_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only the first selected row is opened; the loop ends after one dialog.
            foreach (ListViewItem item in listViewManga.SelectedItems)
            {
                MangaInfo info = (MangaInfo)item.Tag;
                FormMangaInfo form = new FormMangaInfo(new Search(info.WEBSITE, info.NAME, info.URL));
                // parent must be the FormMain, or this cast throws.
                form.FormClosed += new FormClosedEventHandler(((FormMain)parent).info_FormClosed);
                form.ShowDialog();
                break;
            }
        }
    }
}
