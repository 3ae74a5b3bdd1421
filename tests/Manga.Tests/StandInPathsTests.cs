// The program's jobs that run through the stand-in libraries: the image-size check over zip and rar (Chilkat.Zip, Chilkat.Rar).
// The EXIF tag written by the download job (ExifLibrary) is checked in MainJobsTests, the update list's HTML-to-XML step
// (Chilkat.HtmlToXml) in UpdateListTests (NekoPostM).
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
    }
}
