/*
 * Runs FormMain's private jobs against the sites from Sites.Start: chapter downloads, the follow
 * update, search, clipboard detection, update download and the website test. The constructor
 * builds a FormMain, gives each test a fresh temp SAVE_PATH and turns every alert off; Dispose
 * restores Console, disposes the form and resets the Catalogue. Run starts a private method on a
 * new thread, and Wait pumps window messages on the test thread until a condition holds, so the
 * worker's calls onto FormMain can run; callers then Join or Abort the thread. Answer replies to
 * modal windows from a timer, and the "Sites" collection keeps these tests from running at the
 * same time as other tests in it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Manga.Common;
using Manga.Objects;
using MangaSites;
using Xunit;
using Chapter = Manga.Objects.Chapter;

namespace Manga.Tests
{
    // FormMain's own jobs against the websites' stand-in: download, follow update, search.
    [Collection("Sites")]
    public class MainJobsTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this captures Console.Out before
        /// new FormMain() redirects it.
        /// </summary>
        private readonly TextWriter console = Console.Out;
        private readonly FormMain main;

        public MainJobsTests()
        {
            // The Option values below are set after the FormMain is built, so its config reading
            // does not overwrite them.
            main = new FormMain();
            Sites.Start();
            Option.SAVE_PATH = Path.Combine(Path.GetTempPath(), "MangaMainJobs_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Option.SAVE_PATH);
            // Every alert is off so no message box, sound or email interrupts the jobs running on
            // worker threads.
            Option.ALERT_DOWNLOAD_MSG = false;
            Option.ALERT_DOWNLOAD_SOUND = false;
            Option.ALERT_UPDATE_MSG = false;
            Option.ALERT_UPDATE_SOUND = false;
            Option.ALERT_EMAIL_FLAG = false;
            Option.ALERT_EMAIL_SEND_DL_FLAG = false;
        }

        public void Dispose()
        {
            Console.SetOut(console);
            main.Dispose();
            // Reset removes the chapters that tests add with Catalogue.AddChapter.
            Catalogue.Reset();
        }

        private T Get<T>(string name)
        {
            // The same field lookup as in the forms tests, always on this class's FormMain; a
            // wrong name fails with NullReferenceException.
            return (T)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(main);
        }

        // runs one of FormMain's thread bodies until done() holds
        private Thread Run(string method, object arg, Func<bool> done)
        {
            MethodInfo m = typeof(FormMain).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance);
            // A method with no parameters gets a null argument array, and any other gets arg as
            // its only argument. So DownloadJobs receives the chapter, while AutoUpdateFollow and
            // DoSearch receive nothing.
            Thread th = new Thread(() => m.Invoke(main, m.GetParameters().Length == 0 ? null : new object[] { arg }));
            th.Start();
            // Returns once done holds, not when the thread ends; callers Join the thread to wait
            // for its end, or Abort it.
            Wait(done);
            return th;
        }

        private static void Wait(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                // Fails with "timeout" after 60 seconds; meanwhile DoEvents lets the worker's
                // calls onto FormMain's thread run.
                Assert.True(DateTime.Now < end, "timeout");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // answers, in turn, the modal windows of a type that the test thread opens
        private static System.Windows.Forms.Timer Answer(string type, System.Collections.Generic.List<string> seen, params DialogResult[] results)
        {
            // A Windows Forms timer ticks on the test thread, including while a modal window
            // opened from that thread is waiting, and that is when it finds the window.
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                // A window whose DialogResult is already set has been answered and is skipped, so
                // each window is answered once.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == type && f.DialogResult == DialogResult.None);
                if (form != null)
                {
                    seen.Add(form.Text);
                    // The nth window gets results[n - 1], and any window beyond the count gets the
                    // last result: with Yes, OK the first gets Yes, the second OK, and a third OK
                    // again.
                    form.DialogResult = results[Math.Min(seen.Count, results.Length) - 1];
                }
            };
            answer.Start();
            return answer;
        }

        private static string LoveHinaUrl()
        {
            // Single fails unless exactly one manga in MangaFox's list is named "Love Hina".
            return Agent.GetMangaList("MangaFox").Single(m => m.NAME == "Love Hina").URL;
        }

        private static Chapter LoveHina(int index)
        {
            MangaInfo info = new MangaInfo();
            Agent.GetMangaInfo(new Search("MangaFox", "Love Hina", LoveHinaUrl()), ref info);
            // Takes the chapter at index and lets GetChapter fill its picture list; GetChapter's
            // result is not checked.
            Chapter chap = info.CHAPTER[index];
            Agent.GetChapter(ref chap);
            return chap;
        }

        [Fact]
        public void DownloadJob_FailingPageIsAnError_ResumeKeepsFinishedPages_PagesCarryTheSoftwareTag()
        {
            Chapter chap = LoveHina(0);
            int pages = chap.IMG_LIST.Count;
            // One more URL, missing.jpg, is added after the real pages; the first run is expected
            // to end in ERROR without that page saved.
            chap.IMG_LIST.Add("http://mangafox.me/missing.jpg");
            Option.RESUME_DOWNLOAD = true;
            Option.ZIP = true;

            // Waits until the status leaves DOWNLOAD, then Join waits for the thread itself to
            // end.
            Run("DownloadJobs", chap, () => chap.STATUS != Chapter.Status.DOWNLOAD).Join();
            Assert.Equal(Chapter.Status.ERROR, chap.STATUS);
            // With 10 real pages the failing one is page 11, named 011.jpg by ToString("000").
            Assert.False(File.Exists(chap.SAVE_PATH + (pages + 1).ToString("000") + ".jpg"));

            // a finished page is kept: page 1 is replaced by page 2 and must stay so
            File.Copy(chap.SAVE_PATH + "002.jpg", chap.SAVE_PATH + "001.jpg", true);
            // The extra URL is removed again and the status set back to WAIT, so the job runs the
            // chapter a second time.
            chap.IMG_LIST.RemoveAt(pages);
            chap.STATUS = Chapter.Status.WAIT;
            Run("DownloadJobs", chap, () => chap.STATUS == Chapter.Status.FINISH_ZIP).Join();
            // With RESUME_DOWNLOAD on, 001.jpg is not fetched again, so it still holds page 2's
            // bytes.
            Assert.Equal(File.ReadAllBytes(chap.SAVE_PATH + "002.jpg"), File.ReadAllBytes(chap.SAVE_PATH + "001.jpg"));
            Assert.True(File.Exists(chap.ZIP_FILENAME));

            // the Software tag, read back by another EXIF reader (GDI+, from a copy: it does not map "\\" in file names)
            string copy = Path.GetTempFileName();
            File.Copy(chap.SAVE_PATH + "003.jpg", copy, true);
            using (Image image = Image.FromFile(copy))
            {
                // Single fails unless the page carries exactly one property with this id.
                PropertyItem software = image.PropertyItems.Single(p => p.Id == 0x0131);
                // The value is ASCII padded with trailing NUL bytes, which TrimEnd removes before
                // the comparison.
                Assert.Equal("(/^_^)/ contact@downloader.example", Encoding.ASCII.GetString(software.Value).TrimEnd('\0'));
            }
        }

        [Fact]
        public void FollowedManga_NewChapterIsQueued()
        {
            // The first listed chapter serves as the last chapter already read.
            Chapter newest = LoveHina(0);
            MangaInfo info = new MangaInfo { WEBSITE = "MangaFox", NAME = "Love Hina", URL = LoveHinaUrl(), URL_LAST_CHAPTER = newest.URL };
            info.FOLLOW_STATUS = MangaInfo.FOLLOW_STATUS_TYPE.FOLLOW;
            // Replaces the static follow list with only this manga, keyed by its URL.
            FormMain.follow = new Hashtable { { info.URL, info } };
            // A three-page chapter "6" is added after that last chapter, so it is the one the
            // update should queue.
            Catalogue.AddChapter("love-hina", new ChapterEntry { Volume = 2, Number = "6", Title = "New", Date = DateTime.Now, Pages = 3 });
            ListView jobs = Get<ListView>("listViewJobs");

            string saved_file = Option.SAVE_PATH + "\\" + Option.FOLLOW_LIST_FILENAME;
            Hashtable saved = null;
            // AutoUpdateFollow runs until the follow list file can be read back. Reading throws
            // while the file is missing or incomplete, and that counts as not done.
            Thread th = Run("AutoUpdateFollow", null, () =>
            {
                try
                {
                    saved = Utils.DeserializeObjectFromFile<Hashtable>(saved_file);
                    return true;
                }
                catch
                {
                    return false;
                }
            });
            // The thread is aborted once the file is readable; the checks below rely on the job
            // being in listViewJobs by then.
            th.Abort();

            Chapter queued = (Chapter)jobs.Items.Cast<ListViewItem>().Single().Tag;
            // The job's name holds the chapter number padded to three digits, "c006".
            Assert.Contains("c006", queued.NAME);
            Assert.Equal(Chapter.Status.QUEUE, queued.STATUS);
            Assert.Equal(3, queued.IMG_LIST.Count);
            // The saved follow entry's last chapter must now be the queued chapter's URL.
            Assert.Equal(queued.URL, ((MangaInfo)saved[info.URL]).URL_LAST_CHAPTER);
        }

        // email-send on: a new chapter whose pages are not found stays a plain NEW job, not one queued to be emailed
        [Fact]
        public void FollowedManga_ChapterWithNoPages_IsNotQueuedForEmail()
        {
            Chapter newest = LoveHina(0);
            MangaInfo info = new MangaInfo { WEBSITE = "MangaFox", NAME = "Love Hina", URL = LoveHinaUrl(), URL_LAST_CHAPTER = newest.URL };
            info.FOLLOW_STATUS = MangaInfo.FOLLOW_STATUS_TYPE.FOLLOW;
            FormMain.follow = new Hashtable { { info.URL, info } };
            // Pages = 0 gives a new chapter with no pictures.
            Catalogue.AddChapter("love-hina", new ChapterEntry { Volume = 2, Number = "6", Title = "New", Date = DateTime.Now, Pages = 0 });
            Option.ALERT_EMAIL_SEND_DL_FLAG = true;
            int retry = Option.MAX_RETRY;
            // MAX_RETRY 0 allows a single try per request; the old value is put back in finally.
            Option.MAX_RETRY = 0;
            ListView jobs = Get<ListView>("listViewJobs");
            try
            {
                // Stops at the first job in the list and aborts the update thread.
                Run("AutoUpdateFollow", null, () => jobs.Items.Count > 0).Abort();
            }
            finally
            {
                Option.MAX_RETRY = retry;
            }

            Chapter queued = (Chapter)jobs.Items.Cast<ListViewItem>().Single().Tag;
            Assert.Equal(Chapter.Status.NEW, queued.STATUS);
            Assert.False(queued.EMAIL);
            // EMAIL is false and FormMain's private thread_pool list holds no chapter, so the
            // chapter is not lined up for sending.
            Assert.Empty(Get<System.Collections.Generic.List<Chapter>>("thread_pool"));
        }

        [Fact]
        public void Search_NeedsThreeLettersAndFindsOnTheChosenWebsites()
        {
            ListView found = Get<ListView>("listViewSearch");
            Get<TextBox>("textBoxKeyword").Text = "lo";
            Option.WEBSITE_SEARCH = new ArrayList { "BATOTO" };
            // "lo" has only two letters; the click handler is called directly with a null sender.
            typeof(FormMain).GetMethod("buttonSearch_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
            // Half a second plus DoEvents would give a search, had one started, time to add items;
            // the list must still be empty.
            Thread.Sleep(500);
            Application.DoEvents();
            Assert.Empty(found.Items);

            Get<TextBox>("textBoxKeyword").Text = "love";
            // "love" goes through DoSearch on a worker thread until a result appears; Single fails
            // if BATOTO gives more than one.
            Run("DoSearch", null, () => found.Items.Count > 0).Join();
            Search search = (Search)found.Items.Cast<ListViewItem>().Single().Tag;
            Assert.Equal("BATOTO", search.WEBSITE);
            Assert.Equal("Love Hina", search.NAME);
        }
    
        // a website whose search fails on a network error (the Chilkat stand-in's proxy is down) is skipped; a brace in the keyword
        [Fact]
        public void Search_FailingWebsiteIsSkipped_BraceInKeyword()
        {
            ListView found = Get<ListView>("listViewSearch");
            MethodInfo search = typeof(FormMain).GetMethod("DoSearch", BindingFlags.NonPublic | BindingFlags.Instance);
            Option.WEBSITE_SEARCH = new ArrayList { "EXHentaiGalleries", "BATOTO" };
            Option.USE_PROXY = true;  // the program's own requests still reach the stand-in
            Option.PROXY_HOST = "127.0.0.1";
            // Requests that use WebRequest.DefaultWebProxy are sent to port 1 on the local host,
            // and the test expects EXHentaiGalleries' search to fail there. Requests that use
            // Option's proxy reach the sites from Sites.Start.
            Option.PROXY_PORT = Sites.Start();
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 1);
            // the test host outlives a thread's unhandled exception, the program does not
            object unhandled = null;
            // Records any exception no thread caught; the assert below needs it to stay null.
            UnhandledExceptionEventHandler crash = (s, e) => unhandled = e.ExceptionObject;
            AppDomain.CurrentDomain.UnhandledException += crash;
            try
            {
                Get<TextBox>("textBoxKeyword").Text = "love";
                // Here DoSearch runs on the test thread, so it has finished when Invoke returns.
                search.Invoke(main, null);
                Assert.Null(unhandled);
                // EXHentaiGalleries gives no result and BATOTO gives exactly one.
                Assert.Equal("BATOTO", ((Search)found.Items.Cast<ListViewItem>().Single().Tag).WEBSITE);

                Get<TextBox>("textBoxKeyword").Text = "love {";
                search.Invoke(main, null);
                // The keyword is shown as typed, brace included, with "Found [0]", and the search
                // button is enabled again afterwards.
                Assert.StartsWith("Search 'love {' Found [0]", Get<ToolStripStatusLabel>("toolStripStatusLabelLog").Text);
                Assert.True(Get<Button>("buttonSearch").Enabled);
            }
            finally
            {
                AppDomain.CurrentDomain.UnhandledException -= crash;
                // The handler and the default proxy are put back even when an assert fails.
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        [Fact]
        public void ClipboardChapterUrl_OpensFormDownload()
        {
            Chapter chap = LoveHina(0);
            Option.AUTO_DETECT_CLIPBOARD = true;
            // Clipboard detection is turned on and limited to MangaFox for both URLs.
            Option.PASS = true;
            Option.WEBSITE_DETECT = new ArrayList { "MangaFox" };
            // The same chapter is tried once as an http URL and once as an https URL.
            foreach (string url in new[] { chap.URL, chap.URL.Replace("http:", "https:") })
            {
                // clipboard_time is set a minute back before each URL, so both rounds start from
                // the same value.
                typeof(FormMain).GetField("clipboard_time", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, DateTime.Now.AddMinutes(-1));
                Clipboard.SetText(url);

                // The message is passed straight to the private WndProc with the form's own
                // handle.
                Message m = Message.Create(main.Handle, 0x308, IntPtr.Zero, IntPtr.Zero);
                typeof(FormMain).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { m });
                FormDownload dl = null;
                // Waits until a FormDownload is open; its title must end with the copied URL.
                Wait(() => (dl = Application.OpenForms.OfType<FormDownload>().FirstOrDefault()) != null);
                Assert.EndsWith(url, dl.Text);
                // FormMain's own FormClosed handler runs first, on the clipboard thread: wait for it to end.
                bool closed = false;
                dl.FormClosed += (s, e) => closed = true;
                // Invoke runs Close on the thread that owns the form's handle.
                dl.Invoke(new Action(dl.Close));
                // Wait returns only after FormClosed was raised, so the next round does not find
                // this form still open.
                Wait(() => closed);
            }
        }
    
        // the user says Yes to an update but the updater is missing: an error is shown and the program is not closed
        [Fact]
        public void Update_UpdaterMissing_IsAnError()
        {
            System.Collections.Generic.List<string> boxes = new System.Collections.Generic.List<string>();
            // The first message box is answered Yes and the second OK.
            System.Windows.Forms.Timer answer = Answer("MessageBoxForm", boxes, DialogResult.Yes, DialogResult.OK);
            // DownloadUpdate runs on the test thread, and its boxes are modal, so the timer
            // answers them while the call waits.
            bool close = (bool)typeof(FormMain).GetMethod("DownloadUpdate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
            answer.Dispose();

            // False means the program is not to close.
            Assert.False(close);
            // The box titles, in order: a Question box, then an Error box.
            Assert.Equal(new[] { "Question", "Error" }, boxes);
        }

        // the ULTIMATE "test websites" (Ctrl+F2), run by calling it: a website chosen in SelectWebsiteForm's grouped list
        [Fact]
        public void TestWebsites_ChosenWebsiteRunsToTheEnd()
        {
            SelectWebsiteForm form = new SelectWebsiteForm();
            form.Show();
            GroupedComboBox box = (GroupedComboBox)typeof(SelectWebsiteForm).GetField("groupedComboBoxWebsite", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            // Each item is a DataRowView whose "Group" column names the item's group.
            string[] groups = box.Items.Cast<System.Data.DataRowView>().Select(r => r["Group"].ToString()).ToArray();
            // The groups must already be in ordinal order, where upper case sorts before lower
            // case: "Z" comes before "a".
            Assert.Equal(groups.OrderBy(g => g, StringComparer.Ordinal), groups);
            // The box is set to BATOTO before the private select handler runs, which fills
            // website_selected.
            box.SelectedValue = "BATOTO";
            typeof(SelectWebsiteForm).GetMethod("buttonSelect_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });

            StringWriter log = new StringWriter();
            // Console output goes to a StringWriter so the test can read TestWebsite's log;
            // Dispose puts Console back.
            Console.SetOut(log);
            Agent.TestWebsite(form.website_selected);

            // The log must contain BATOTO's finish line and no "ERROR:" text.
            Assert.Contains("TEST: BATOTO : FINISH", log.ToString());
            Assert.DoesNotContain("ERROR:", log.ToString());
        }
    }
}
