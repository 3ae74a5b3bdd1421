// The program's jobs that run through the stand-in libraries: the image-size check over zip and rar (Chilkat.Zip, Chilkat.Rar)
// and the EXIF tag written by the download job (ExifLibrary). The update list's HTML-to-XML step (Chilkat.HtmlToXml) runs in
// UpdateListTests (NekoPostM).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Manga.Common;
using Manga.Objects;
using Xunit;

namespace Manga.Tests
{
    [Collection("Sites")]
    public class StandInPathsTests
    {
        private static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "MangaStandIn_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static void SaveImage(string file, int size)
        {
            using (Bitmap bmp = new Bitmap(size, size))
            {
                bmp.Save(file, ImageFormat.Jpeg);
            }
        }

        [Fact]
        public void CheckImage_ArchivesWithSmallPictures_AreListedAndRenamedEW()
        {
            string folder = NewFolder();
            string pages = NewFolder();
            SaveImage(Path.Combine(pages, "001.jpg"), 800);
            SaveImage(Path.Combine(pages, "002.jpg"), 600);
            ZipFile.CreateFromDirectory(pages, Path.Combine(folder, "zipped.zip"));
            SaveImage(Path.Combine(pages, "002.jpg"), 800);
            ZipFile.CreateFromDirectory(pages, Path.Combine(folder, "good.zip"));
            // data/pages.rar: ch1\p1.png 800x800 and ch1\p2.png 100x100, stored
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "pages.rar"), Path.Combine(folder, "pages.rar"));
            Option.TEMP_PATH = NewFolder();

            // The first small picture of each archive is shown in ConfirmPicForm: answer Yes.
            int confirmed = 0;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f is ConfirmPicForm && f.Visible)
                    {
                        confirmed++;
                        f.DialogResult = DialogResult.Yes;
                    }
                }
            };
            timer.Start();
            using (CheckImageForm form = new CheckImageForm(folder))
            {
                form.Check();
                timer.Stop();

                Assert.Equal(2, confirmed);
                Assert.Equal(new[] { "good.zip", "pages [EW].rar", "zipped [EW].zip" },
                    Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
                ListView log = Get<ListView>(form, "listViewLog");
                Assert.Equal(2, log.Items.Count);
                Assert.Equal(new[] { "1", "EH" }, new[] { log.Items[0].SubItems[1].Text, log.Items[0].SubItems[2].Text });
                Assert.Contains("002.jpg", log.Items[0].SubItems[3].Text);
                Assert.Equal(new[] { "1", "EH" }, new[] { log.Items[1].SubItems[1].Text, log.Items[1].SubItems[2].Text });
                Assert.Contains("p2.png", log.Items[1].SubItems[3].Text);
            }
        }

        [Fact]
        public void DownloadJob_WritesSoftwareTagIntoDownloadedJpeg()
        {
            FormMain main = new FormMain();
            Option.USE_PROXY = true;
            Option.PROXY_HOST = "127.0.0.1";
            Option.PROXY_PORT = Sites.Start();
            Option.SAVE_PATH = NewFolder();
            Option.ZIP = false;
            Option.ALERT_DOWNLOAD_MSG = false;
            Option.ALERT_DOWNLOAD_SOUND = false;
            Option.RELEASE = Option.RELEASE_TYPE.LIMITED; // as FormMain_Load leaves it after the refused licence check

            MangaInfo info = new MangaInfo();
            Agent.GetMangaInfo(new Search("MangaReader", "", Agent.GetMangaList("MangaReader")[0].URL), ref info);
            Chapter chap = new Chapter("MangaReader", info.CHAPTER[0].URL);
            Agent.GetChapter(ref chap);
            chap.IMG_LIST.RemoveRange(1, chap.IMG_LIST.Count - 1);

            Thread th = new Thread(() => typeof(FormMain).GetMethod("DownloadJobs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { chap }));
            th.Start();
            DateTime end = DateTime.Now.AddSeconds(60);
            while (th.IsAlive)
            {
                Assert.True(DateTime.Now < end, "timeout");
                Application.DoEvents();
                Thread.Sleep(10);
            }

            // read back by another EXIF reader (GDI+), from a copy: GDI+ under Mono does not map "\\" in file names
            string copy = Path.Combine(NewFolder(), "001.jpg");
            File.Copy(chap.SAVE_PATH + "001.jpg", copy);
            using (Image image = Image.FromFile(copy))
            {
                PropertyItem software = image.PropertyItems.Single(p => p.Id == 0x0131);
                Assert.Equal("(/^_^)/ contact@downloader.example", Encoding.ASCII.GetString(software.Value).TrimEnd('\0'));
            }
            main.Dispose();
        }
    }
}
