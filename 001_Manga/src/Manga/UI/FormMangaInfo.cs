/*
 * Loads a manga's details and chapters for a search result on a background thread, shows them, and
 * lets the user fetch the checked chapters. Worker threads reach the controls only through Invoke
 * or BeginInvoke, and the field t holds whichever worker is running so closing the form can abort
 * it. When fetching ends, the fetched chapters are in chapter_list and download is true before the
 * form closes, so the owner can read both once it is closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Manga.Common;
using Manga.Objects;

namespace Manga
{
    public partial class FormMangaInfo : Form
    {
        public bool download = false;
        public List<Chapter> chapter_list = new List<Chapter>();

        private Search search;
        private MangaInfo info;
        private Thread t;

        public FormMangaInfo(Search search)
        {
            InitializeComponent();
            this.search = search;
            this.Text = search.WEBSITE + " - " + search.NAME;
        }

        private void FormMangaInfo_Load(object sender, EventArgs e)
        {
            // Fetching runs off the UI thread so the window shows at once; ShowInfo enables
            // buttonDownload when the data is in.
            t = new Thread(new ThreadStart(LoadInfo));
            t.Start();
        }

        private void FormMangaInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (t != null && t.IsAlive)
            {
                t.Abort();
            }
        }

        /// <summary>
        /// Website, name and URL come from the search, and Agent.GetMangaInfo fills the rest
        /// through the ref argument; info is assigned before the cover is fetched, so ShowInfo
        /// later reads the finished object.
        /// </summary>
        private void LoadInfo()
        {
            MangaInfo mi = new MangaInfo();
            mi.WEBSITE = search.WEBSITE;
            mi.NAME = search.NAME;
            mi.URL = search.URL;
            Agent.GetMangaInfo(search, ref mi);
            info = mi;

            System.Drawing.Image cover = null;
            // The cover is downloaded into a temporary file and read into an Image; a failed
            // download or conversion only logs a warning and leaves cover null, which clears the
            // picture box. The temporary file is deleted after the try in both cases.
            if (info.IMG_URL != "")
            {
                String filename = Path.GetTempFileName();
                try
                {
                    if (Utils.HTTPDownload(info.IMG_URL, info.URL, filename))
                    {
                        cover = Utils.ConvertByteArrayToImage(File.ReadAllBytes(filename));
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("WARN: Cover:" + ex.Message + ":" + info.IMG_URL);
                }
                File.Delete(filename);
            }

            // Invoke waits until ShowInfo has run on the UI thread.
            this.Invoke((MethodInvoker)delegate { ShowInfo(cover); });
        }

        private void ShowInfo(System.Drawing.Image cover)
        {
            labelNameValue.Text = info.NAME;
            labelAltNameValue.Text = info.ALT_NAME;
            labelAuthorValue.Text = info.AUTHOR;
            labelArtistValue.Text = info.ARTIST;
            labelGenresValue.Text = info.GENRES;
            labelStatusValue.Text = info.STATUS;
            labelTypeValue.Text = info.TYPE;
            textBoxDescription.Text = info.DESCRIPTION;
            pictureBoxCover.Image = cover;

            List<ListViewItem> items = new List<ListViewItem>();
            foreach (Chapter chap in info.CHAPTER)
            {
                ListViewItem item = new ListViewItem();
                item.Tag = chap;
                item.Text = chap.TITLE;
                item.SubItems.Add(chap.DATE);
                items.Add(item);
            }
            listViewChapter.BeginUpdate();
            listViewChapter.Items.Clear();
            listViewChapter.Items.AddRange(items.ToArray());
            listViewChapter.EndUpdate();

            toolStripStatusLabelInfo.Text = info.CHAPTER.Count + " chapters";
            buttonDownload.Enabled = true;
        }

        private void checkBoxAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewChapter.Items)
            {
                item.Checked = checkBoxAll.Checked;
            }
        }

        private void buttonDownload_Click(object sender, EventArgs e)
        {
            // With nothing checked the click does nothing and the form stays open.
            if (listViewChapter.CheckedItems.Count == 0)
            {
                return;
            }
            List<Chapter> chapters = new List<Chapter>();
            foreach (ListViewItem item in listViewChapter.CheckedItems)
            {
                chapters.Add((Chapter)item.Tag);
            }
            // The button and the list are disabled so the checked set cannot change and no second
            // fetch can start while GetChapters runs.
            buttonDownload.Enabled = false;
            listViewChapter.Enabled = false;
            // The bar's Maximum is the number of chapters, and GetChapters calls PerformStep once
            // per chapter, whether or not it was fetched.
            toolStripProgressBarInfo.Maximum = chapters.Count;
            toolStripProgressBarInfo.Value = 0;
            t = new Thread(new ParameterizedThreadStart(GetChapters));
            t.Start(chapters);
        }

        private void GetChapters(Object obj)
        {
            List<Chapter> chapters = (List<Chapter>)obj;
            foreach (Chapter c in chapters)
            {
                // A copy of the loop variable is needed, because a foreach variable is read-only
                // and cannot be passed by ref to Agent.GetChapter.
                Chapter chap = c;
                this.Invoke((MethodInvoker)delegate { toolStripStatusLabelInfo.Text = "Loading... " + chap.TITLE; });
                // Only chapters Agent.GetChapter reports as fetched go into chapter_list; a
                // failure is logged with its ERR_MSG and skipped, so chapter_list can hold fewer
                // chapters than were checked.
                if (Agent.GetChapter(ref chap))
                {
                    chapter_list.Add(chap);
                }
                else
                {
                    Console.WriteLine("ERROR: " + chap.WEBSITE + ": " + chap.URL + " " + chap.ERR_MSG);
                }
                this.Invoke((MethodInvoker)delegate { toolStripProgressBarInfo.PerformStep(); });
            }
            download = true;
            // download is set before the close is queued, and BeginInvoke does not wait for the
            // close to run.
            this.BeginInvoke((MethodInvoker)delegate { Close(); });
        }
    }
}
