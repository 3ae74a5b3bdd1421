/*
 * Loads a chapter's page list on a worker thread and shows it, then downloads every page into a
 * cache folder under the save path. Per-page status and progress are pushed to the UI thread
 * through Invoke. Only a run with zero errors records the folder on the chapter, sets the download
 * flag and closes the form; otherwise the error count is shown and the button is re-enabled. One
 * thread field serves both the load and the download, and closing the form aborts whichever is
 * alive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Manga.Common;
using Manga.Objects;

namespace Manga
{
    public partial class FormDownload : Form
    {
        /// <summary>
        /// Stays false unless every page downloaded without error.
        /// </summary>
        public bool download = false;
        public Chapter chap;

        /// <summary>
        /// Holds the current worker: first the loader started in Load, later the page downloader.
        /// </summary>
        private Thread t;

        public FormDownload(Chapter chap)
        {
            InitializeComponent();
            this.chap = chap;
            this.Text = chap.WEBSITE + " - " + chap.URL;
        }

        private void FormDownload_Load(object sender, EventArgs e)
        {
            t = new Thread(new ThreadStart(LoadChapter));
            t.Start();
        }

        private void FormDownload_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (t != null && t.IsAlive)
            {
                t.Abort();
            }
        }

        private void LoadChapter()
        {
            // GetChapter fills chap by reference on the worker thread, so ShowChapter must be
            // marshalled through Invoke because it touches controls.
            Agent.GetChapter(ref chap);
            this.Invoke((MethodInvoker)delegate { ShowChapter(); });
        }

        private void ShowChapter()
        {
            labelNameValue.Text = chap.NAME;
            labelTitleValue.Text = chap.TITLE;

            List<ListViewItem> items = new List<ListViewItem>();
            int i = 0;
            // Rows are numbered from 1, and DownloadPages later overwrites the "-" status at the
            // same row index.
            foreach (String img_url in chap.IMG_LIST)
            {
                i++;
                ListViewItem item = new ListViewItem();
                item.Text = i.ToString();
                item.SubItems.Add(img_url);
                item.SubItems.Add("-");
                items.Add(item);
            }
            listViewPage.BeginUpdate();
            listViewPage.Items.Clear();
            listViewPage.Items.AddRange(items.ToArray());
            listViewPage.EndUpdate();

            // Download is enabled only when there is at least one URL; otherwise the chapter's
            // error message is appended to the status.
            if (chap.IMG_LIST.Count > 0)
            {
                toolStripStatusLabelDownload.Text = chap.IMG_LIST.Count + " pages";
                buttonDownload.Enabled = true;
            }
            else
            {
                toolStripStatusLabelDownload.Text = "0 pages " + chap.ERR_MSG;
            }
        }

        private void buttonDownload_Click(object sender, EventArgs e)
        {
            buttonDownload.Enabled = false;
            toolStripProgressBarDownload.Maximum = chap.IMG_LIST.Count;
            toolStripProgressBarDownload.Value = 0;
            t = new Thread(new ThreadStart(DownloadPages));
            t.Start();
        }

        private void DownloadPages()
        {
            // Regex.Escape keeps characters such as a backslash literal inside the character
            // class.
            String invalid = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
            Regex r = new Regex(String.Format("[{0}]", Regex.Escape(invalid)));
            // Removing characters can leave doubled spaces, e.g. "A ? B" becomes "A  B" and then
            // "A B"; one pass only halves longer runs.
            String name = r.Replace(chap.NAME, "").Replace("  ", " ").Trim();
            if (name == "")
            {
                name = r.Replace(chap.URL, "");
            }
            // Any earlier folder is deleted first so pages from a previous attempt never mix with
            // new ones.
            String path = Option.SAVE_PATH + "\\Caches\\" + name;
            if (Directory.Exists(path))
            {
                Utils.DeleteDirectory(path);
            }
            Directory.CreateDirectory(path);

            int error = 0;
            for (int i = 0; i < chap.IMG_LIST.Count; i++)
            {
                String img_url = chap.IMG_LIST[i];
                // Page 7 becomes "007.jpg", so files sort in page order.
                String filename = path + "\\" + (i + 1).ToString().PadLeft(3, '0') + ".jpg";
                String result = "OK";
                try
                {
                    // A false return and an exception each count as one error; the loop continues
                    // either way.
                    if (!Utils.HTTPDownload(img_url, chap.URL, filename))
                    {
                        error++;
                        result = "ERROR";
                    }
                }
                catch (Exception ex)
                {
                    error++;
                    result = "ERROR";
                    Console.WriteLine("ERROR: " + ex.Message + ":" + img_url);
                }
                int index = i;
                // Invoke blocks until the row and progress step are updated before the next page
                // starts.
                this.Invoke((MethodInvoker)delegate
                {
                    listViewPage.Items[index].SubItems[2].Text = result;
                    toolStripProgressBarDownload.PerformStep();
                });
            }

            if (error == 0)
            {
                chap.SAVE_PATH = path;
                download = true;
                // BeginInvoke queues the close without making the worker wait for it.
                this.BeginInvoke((MethodInvoker)delegate { Close(); });
            }
            else
            {
                this.Invoke((MethodInvoker)delegate
                {
                    toolStripStatusLabelDownload.Text = "Download Fail! ERR:" + error;
                    // A retry reruns the whole download, deleting the folder first.
                    buttonDownload.Enabled = true;
                });
            }
        }
    }
}
