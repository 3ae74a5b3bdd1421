// The program's jobs that run through the stand-in libraries: the image-size check over zip and rar (Chilkat.Zip, Chilkat.Rar).
// The EXIF tag written by the download job (ExifLibrary) is checked in MainJobsTests, the update list's HTML-to-XML step
// (Chilkat.HtmlToXml) in UpdateListTests (NekoPostM).
using System;
using System.Collections.Generic;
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
        /// <summary>
        /// Reads a private instance field by name. GetField returns null for a wrong name, and
        /// GetValue then throws NullReferenceException.
        /// </summary>
        private static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Each call makes a new folder with a GUID in its name, so tests never share files. The
        /// folders are not deleted.
        /// </summary>
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "MangaStandIn_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Writes a blank square JPEG of size by size pixels. The size alone decides whether the
        /// check counts it as small.
        /// </summary>
        private static void SaveImage(string file, int size)
        {
            using (Bitmap bmp = new Bitmap(size, size))
            {
                bmp.Save(file, ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// zipped.zip holds 800 and 600 pixel pages. 002.jpg is then rewritten at 800 before
        /// good.zip is made, so good.zip holds two 800 pixel pages. The rar holds 800 and 100. The
        /// 600 and 100 pictures are expected to count as small; 800 is not.
        /// </summary>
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
            // TEMP_PATH gets a fresh folder of its own for this run.
            Option.TEMP_PATH = NewFolder();

            // The first small picture of each archive is shown in ConfirmPicForm: answer Yes.
            int confirmed = 0;
            // The WinForms timer ticks on this thread while the confirmation form's modal loop
            // runs. Setting DialogResult on a modal form closes it.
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

                // The count is one per archive that has a small picture. Once answered, a form is
                // no longer visible, so it is not counted twice.
                Assert.Equal(2, confirmed);
                // Only archives with a small picture get " [EW]" before the extension. Ordinal
                // sorting puts "good" before "pages" before "zipped".
                Assert.Equal(new[] { "good.zip", "pages [EW].rar", "zipped [EW].zip" },
                    Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
                ListView log = Get<ListView>(form, "listViewLog");
                Assert.Equal(2, log.Items.Count);
                // Columns 1 and 2 hold "1" and "EH" for each archive. Column 3 lists the small
                // pictures, each name followed by ", ".
                Assert.Equal(new[] { "1", "EH" }, new[] { log.Items[0].SubItems[1].Text, log.Items[0].SubItems[2].Text });
                Assert.Equal("002.jpg, ", log.Items[0].SubItems[3].Text);
                Assert.Equal(new[] { "1", "EH" }, new[] { log.Items[1].SubItems[1].Text, log.Items[1].SubItems[2].Text });
                Assert.Equal("p2.png, ", log.Items[1].SubItems[3].Text);
            }
        }

        /// <summary>
        /// Both pictures sit in the zip's ch1 subfolder, and the rar is plain text that cannot be
        /// opened.
        /// </summary>
        [Fact]
        public void CheckImage_ZipSubfolderAndBrokenRar_AreLoggedOnceByFileName()
        {
            string folder = NewFolder();
            string pages = NewFolder();
            Directory.CreateDirectory(Path.Combine(pages, "ch1"));
            SaveImage(Path.Combine(pages, "ch1", "001.jpg"), 800);
            SaveImage(Path.Combine(pages, "ch1", "002.jpg"), 600);
            ZipFile.CreateFromDirectory(pages, Path.Combine(folder, "sub.zip"));
            File.WriteAllText(Path.Combine(folder, "broken.rar"), "not a rar archive");
            Option.TEMP_PATH = NewFolder();

            List<Form> confirms = new List<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f is ConfirmPicForm && f.Visible)
                    {
                        confirms.Add(f);
                        f.DialogResult = DialogResult.Yes;
                    }
                }
            };
            timer.Start();
            using (CheckImageForm form = new CheckImageForm(folder))
            {
                form.Check();
                timer.Stop();

                ListView log = Get<ListView>(form, "listViewLog");
                Assert.Equal(2, log.Items.Count);
                // The small picture is logged by its file name only, without the ch1 folder.
                Assert.Equal("002.jpg, ", log.Items[0].SubItems[3].Text);
                // The unreadable rar gets its own log row, with a reason starting "Open: ".
                Assert.StartsWith("Open: ", log.Items[1].SubItems[3].Text);
                Assert.NotEmpty(confirms);
                // Every confirmation form shown must already be disposed when Check returns.
                Assert.All(confirms, f => Assert.True(f.IsDisposed));
            }
        }

        [Fact]
        public void CheckImage_ShownForm_ReportsOnItsThreadAndStopsWhenClosed()
        {
            string folder = NewFolder();
            string pages = NewFolder();
            for (int i = 0; i < 5; i++)
                SaveImage(Path.Combine(pages, i + ".jpg"), 800);
            ZipFile.CreateFromDirectory(pages, Path.Combine(folder, "0.zip"));
            Option.TEMP_PATH = NewFolder();

            // Shown as FormMain shows it: the check runs on its own thread, the form is updated on the form's thread.
            List<Thread> updaters = new List<Thread>();
            using (CheckImageForm form = new CheckImageForm(folder))
            {
                ToolStripStatusLabel status = Get<ToolStripStatusLabel>(form, "toolStripStatusLabelCheck");
                // Records the thread of each status change. Every one must be the test thread,
                // which runs ShowDialog's message loop.
                status.TextChanged += (s, e) => updaters.Add(Thread.CurrentThread);
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 100;
                timer.Tick += (s, e) =>
                {
                    // The field t is null until the check thread starts, so the form closes only
                    // after the thread has started and ended.
                    Thread t = Get<Thread>(form, "t");
                    if (t != null && !t.IsAlive) form.Close();
                };
                timer.Start();
                form.ShowDialog();
                timer.Stop();
                Assert.Equal("FINISH", status.Text);
                Assert.All(updaters, t => Assert.Same(Thread.CurrentThread, t));
            }

            // Closed while checking, and the user confirms the warning: the check stops.
            for (int i = 1; i < 200; i++)
                File.Copy(Path.Combine(folder, "0.zip"), Path.Combine(folder, i + ".zip"));
            using (CheckImageForm form = new CheckImageForm(folder))
            {
                // BeginInvoke queues the close until after Shown, so the form closes as soon as it
                // is on screen.
                form.Shown += (s, e) => form.BeginInvoke((MethodInvoker)delegate { form.Close(); });
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 10;
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Any visible form whose type is named MessageBoxForm is taken as the
                        // closing warning and answered Yes.
                        if (f.GetType().Name == "MessageBoxForm" && f.Visible)
                            f.DialogResult = DialogResult.Yes;
                    }
                };
                timer.Start();
                form.ShowDialog();
                timer.Stop();
                // By the time ShowDialog returns, the check thread must have ended.
                Assert.False(Get<Thread>(form, "t").IsAlive);
            }
        }
    }
}
