/*
 * Drives the program's forms in process: the manga list and its info dialog, FormDownload,
 * FormMain's download job and FormFollowManga. Private controls and handlers are reached by
 * reflection, and Pump keeps window messages flowing on the test thread until a condition holds or
 * 60 seconds pass. Tests that need FormMain call NewFormMain first; it builds the form, then
 * points Option's proxy at the port returned by Sites.Start and SAVE_PATH at a new temp folder.
 * Dispose restores Console and disposes the form. Downloads land under SAVE_PATH\Caches, and
 * FormMain's private DownloadJobs, run on its own thread, moves the chapter into the website's
 * folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Manga.Common;
using Manga.Objects;
using Catalogue = MangaSites.Catalogue;
using Xunit;

namespace Manga.Tests
{
    public class FormsTests : IDisposable
    {
        /// <summary>
        /// Every test in this class uses only this website, for the manga list, the downloads and
        /// the follow entries.
        /// </summary>
        private const string WEBSITE = "MangaReader";

        /// <summary>
        /// Set only by NewFormMain; it stays null in tests that never create a FormMain.
        /// </summary>
        private FormMain main;
        /// <summary>
        /// Console.Out as it was before FormMain's constructor ran.
        /// </summary>
        private TextWriter console;

        // FormMain points Console at its log list: give it back when the test is over.
        public void Dispose()
        {
            // The null check skips tests that never called NewFormMain. In those tests console is
            // also null, and Console.SetOut(null) would throw ArgumentNullException.
            if (main != null)
            {
                Console.SetOut(console);
                main.Dispose();
            }
        }

        private static T Get<T>(object form, string name)
        {
            // Reads a form field by name through reflection, public or not. An unknown name makes
            // GetField return null, so the call fails with NullReferenceException; a wrong T fails
            // the cast.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        private static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            // Polls done on the test thread. Application.DoEvents handles queued window messages
            // in between, so form event handlers and calls marshalled from worker threads with
            // Invoke can run while the test waits.
            while (!done())
            {
                // After 60 seconds the assert fails with "timeout" instead of hanging the test
                // run.
                Assert.True(DateTime.Now < end, "timeout");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // FormMain's constructor reads the config (SAVE_PATH, proxy): point the program at the stand-in again.
        private void NewFormMain()
        {
            // Captured before new FormMain(), because the constructor points Console at its log
            // list.
            console = Console.Out;
            main = new FormMain();
            // These Option values are set after the constructor, which reads the config and would
            // otherwise overwrite them. The proxy port is the one Sites.Start returns, so the
            // program's requests reach the sites on the local host.
            Option.USE_PROXY = true;
            Option.PROXY_HOST = "127.0.0.1";
            Option.PROXY_PORT = Sites.Start();
            // Each call gets a new folder named with a GUID in "N" format (32 hex digits, no
            // dashes), so no test finds another test's files.
            Option.SAVE_PATH = Path.Combine(Path.GetTempPath(), "MangaFormsTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Option.SAVE_PATH);
        }

        [Fact]
        public void MangaList_ChaptersChosenInMangaInfo_BecomeQueueJobs()
        {
            NewFormMain();
            // The manga list form loads only this one website.
            Option.WEBSITE_MANGALIST = new ArrayList { WEBSITE };
            object parent = main;
            FormMangaList list = new FormMangaList(ref parent);
            list.Show();
            ListView manga = Get<ListView>(list, "listViewManga");
            // More than one item means the list has loaded; the filter below relies on that.
            Pump(() => manga.Items.Count > 1);

            Get<TextBox>(list, "textBoxFilter").Text = "hina";
            // The filter "hina" must leave exactly one manga, which is selected for the double
            // click.
            Assert.Single(manga.Items);
            manga.Items[0].Selected = true;

            // FormMangaInfo opens as a dialog: check the first chapter and press Download once it is loaded.
            DateTime end = DateTime.Now.AddSeconds(60);
            // A Windows Forms timer ticks on this thread, including inside the modal loop of the
            // dialog. That is how the test reaches FormMangaInfo while the double-click handler is
            // still blocked in it.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    FormMangaInfo info = f as FormMangaInfo;
                    // The deadline is checked first: a dialog still open after 60 seconds is
                    // closed, so the handler returns and Assert.Single below fails instead of the
                    // test hanging.
                    if (info != null && DateTime.Now > end)
                    {
                        timer.Stop();
                        info.Close();
                    }
                    else if (info != null && Get<Button>(info, "buttonDownload").Enabled)
                    {
                        // The timer is stopped before the click, so the dialog is handled only
                        // once.
                        timer.Stop();
                        // Download is pressed with only the first chapter checked, so exactly one
                        // job is expected in FormMain.
                        Get<ListView>(info, "listViewChapter").Items[0].Checked = true;
                        Get<Button>(info, "buttonDownload").PerformClick();
                    }
                }
            };
            timer.Start();
            // Calls the private double-click handler with a null sender and null arguments; it
            // returns only after the dialog the timer answers has closed.
            list.GetType().GetMethod("listViewManga_MouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { null, null });
            list.Close();

            ListView jobs = Get<ListView>(main, "listViewJobs");
            // The chapter checked in the dialog becomes the only job in FormMain's list, and its
            // Tag holds the Chapter.
            Assert.Single(jobs.Items);
            Chapter chap = (Chapter)jobs.Items[0].Tag;
            Assert.Equal(Chapter.Status.QUEUE, chap.STATUS);
            Assert.Equal(WEBSITE, chap.WEBSITE);
            // The job arrives with its picture list already read.
            Assert.NotEmpty(chap.IMG_LIST);
        }

        // FormDownload loads the chapter, then its Download button fills the chapter's cache folder
        private static FormDownload Download(string url)
        {
            FormDownload dl = new FormDownload(new Chapter(WEBSITE, url));
            dl.Show();
            Button download = Get<Button>(dl, "buttonDownload");
            Pump(() => download.Enabled);
            download.PerformClick();
            // Returns only after the form disposes itself, so a form that stays open after the
            // download ends the test with a timeout.
            Pump(() => dl.IsDisposed);
            // The returned form is disposed, but callers still read its public fields download and
            // chap.
            return dl;
        }

        [Fact]
        public void Download_NamelessChapter_KeepsOtherCachedChapters()
        {
            NewFormMain();
            // A cache folder for another chapter is created first; it must still exist after the
            // nameless chapter is downloaded into Caches.
            string other = Option.SAVE_PATH + "\\Caches\\Love Hina c002";
            Directory.CreateDirectory(other);
            Catalogue.Reset();
            try
            {
                // a reader page whose heading is the chapter number alone gives the chapter no name
                Catalogue.Find("love-hina").Name = "";
                // Chapter 1 of love-hina on MangaReader, read after its name was emptied.
                FormDownload dl = Download("http://www.mangareader.net/love-hina/1");

                Assert.True(dl.download);
                Assert.Equal("", dl.chap.NAME);
                // 001.jpg, the first page under its three-digit name, must be in the chapter's
                // cache folder.
                Assert.True(File.Exists(dl.chap.SAVE_PATH + "\\001.jpg"));
                Assert.True(Directory.Exists(other));

                // the download job moves it beside the website's other chapters, which stay
                string saved = Option.SAVE_PATH + "\\MangaReader\\Love Hina c002";
                // The website folder already holds Love Hina c002 before the job runs, and the job
                // must leave it in place.
                Directory.CreateDirectory(saved);
                // Alerts are turned off so no message box or sound holds up the job thread.
                Option.ALERT_DOWNLOAD_MSG = false;
                Option.ALERT_DOWNLOAD_SOUND = false;
                // DownloadJobs is private and runs on its own thread, while Pump keeps this
                // thread's messages flowing so any call it makes onto FormMain's thread with
                // Invoke can be handled.
                Thread th = new Thread(() => typeof(FormMain).GetMethod("DownloadJobs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { dl.chap }));
                th.Start();
                Pump(() => !th.IsAlive);
                Assert.True(Directory.Exists(saved));
            }
            finally
            {
                Catalogue.Reset();
            }
        }

        [Fact]
        public void Download_CachedChapter_IsMovedAndZippedByDownloadJob()
        {
            NewFormMain();
            // With ZIP on, the job is expected to end with status FINISH_ZIP and one zip entry per
            // picture.
            Option.ZIP = true;
            Option.ALERT_DOWNLOAD_MSG = false;
            Option.ALERT_DOWNLOAD_SOUND = false;
            MangaInfo info = new MangaInfo();
            // Reads the first manga of MangaReader's list; its first chapter is downloaded below.
            Agent.GetMangaInfo(new Search(WEBSITE, "", Agent.GetMangaList(WEBSITE)[0].URL), ref info);

            FormDownload dl = Download(info.CHAPTER[0].URL);

            Assert.True(dl.download);
            Chapter chap = dl.chap;
            string cache = chap.SAVE_PATH;
            // FormDownload saves under SAVE_PATH\Caches, not under the website folder.
            Assert.StartsWith(Option.SAVE_PATH + "\\Caches\\", cache);
            Assert.True(File.Exists(cache + "\\001.jpg"));

            Thread th = new Thread(() => typeof(FormMain).GetMethod("DownloadJobs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { chap }));
            th.Start();
            Pump(() => !th.IsAlive);

            Assert.Equal(Chapter.Status.FINISH_ZIP, chap.STATUS);
            // After the job the cache folder is gone and chap.SAVE_PATH points under the website
            // folder, so the job moved the chapter rather than copying it.
            Assert.False(Directory.Exists(cache));
            Assert.StartsWith(Option.SAVE_PATH + "\\" + WEBSITE + "\\", chap.SAVE_PATH);
            using (ZipArchive zip = ZipFile.OpenRead(chap.ZIP_FILENAME))
            {
                // Each picture in IMG_LIST becomes one zip entry; 18 pages give 18 entries.
                Assert.Equal(chap.IMG_LIST.Count, zip.Entries.Count);
            }
        }

        [Fact]
        public void FollowManga_EditedList_IsSavedAndReadBack()
        {
            // No FormMain is made here, so SAVE_PATH is set directly; the test does not create the
            // folder.
            Option.SAVE_PATH = Path.Combine(Path.GetTempPath(), "MangaFormsTests_" + Guid.NewGuid().ToString("N"));
            // FormMain.follow is static and shared, so it is swapped for an empty Hashtable and
            // put back in finally.
            Hashtable old = FormMain.follow;
            FormMain.follow = new Hashtable();
            try
            {
                foreach (string url in new string[] { "http://a/1", "http://a/2" })
                {
                    MangaInfo mi = new MangaInfo();
                    mi.WEBSITE = WEBSITE;
                    // NAME equals the URL, which is also the Hashtable key and, in the list below,
                    // the item's Tag.
                    mi.NAME = url;
                    mi.URL = url;
                    mi.FOLLOW_STATUS = MangaInfo.FOLLOW_STATUS_TYPE.FOLLOW;
                    FormMain.follow.Add(url, mi);
                }
                string file = Option.SAVE_PATH + "\\" + Option.FOLLOW_LIST_FILENAME;
                using (FormFollowManga form = new FormFollowManga())
                {
                    form.Show();
                    ListView list = Get<ListView>(form, "listViewFollow");
                    foreach (ListViewItem item in list.Items)
                    {
                        item.Selected = (string)item.Tag == "http://a/2";
                    }
                    Get<Button>(form, "buttonRemove").PerformClick();
                    Assert.Single(list.Items);
                    // The file already holds a single entry right after Remove, so the list is
                    // written out at once.
                    Assert.Single(Utils.DeserializeObjectFromFile<Hashtable>(file));

                    list.Items[0].Selected = true;
                    // NotFollow on the remaining item must rewrite its status in the file to
                    // NOT_FOLLOW.
                    Get<Button>(form, "buttonNotFollow").PerformClick();
                    Hashtable saved = Utils.DeserializeObjectFromFile<Hashtable>(file);
                    Assert.Equal(MangaInfo.FOLLOW_STATUS_TYPE.NOT_FOLLOW, ((MangaInfo)saved["http://a/1"]).FOLLOW_STATUS);
                }
            }
            finally
            {
                FormMain.follow = old;
            }
        }
    }
}
