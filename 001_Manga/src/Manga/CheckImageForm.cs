/*
 * Scans a folder tree for .zip and .rar archives on a background thread and checks every image
 * inside against Common.Option.WIDTH for both width and height. An archive with confirmed
 * undersized images is renamed with " [EW]" before its extension, which makes later runs skip it.
 * Results and errors go to the list view as rows of file, count, type and comment. The worker
 * changes controls only through UpdateUI, and closing the form while the worker is running asks
 * whether to abort it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Manga
{
    public partial class CheckImageForm : Form
    {
        /// <summary>
        /// The worker thread, created in CheckImageForm_Load; FormClosing and UpdateUI both assume
        /// it is already set.
        /// </summary>
        Thread t;
        private string folder = "";
        public CheckImageForm(string folder)
        {
            InitializeComponent();
            this.folder = folder;
        }

        private void CheckImageForm_Load(object sender, EventArgs e)
        {
            t = new Thread(new ThreadStart(Check));
            t.Start();
        }
        private void CheckImageForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (t.IsAlive)
            {
                if (MessageBox.Show("Checking not finish! Do you want to abrove", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                {
                    e.Cancel = true;
                }
                else
                {
                    t.Abort();
                    t.Join();
                }
            }
        }
        /// <summary>
        /// BeginInvoke queues the delegate on the form's thread and EndInvoke blocks until it has
        /// finished, so a control value such as the progress bar is updated before the worker goes
        /// on.
        /// </summary>
        private void UpdateUI(MethodInvoker update)
        {
            // the worker waits for the form's thread (Mono's Invoke runs on the caller while the form is still loading)
            if (Thread.CurrentThread == t)
            {
                EndInvoke(BeginInvoke(update));
            }
            else
            {
                update();
            }
        }
        public void Check()
        {
            // Archives are listed twice per extension, once here for the total and again for
            // processing; for example 3 zips and 2 rars give a progress maximum of 5.
            int total = 0;

            foreach (string file in Directory.GetFiles(folder, "*.zip", SearchOption.AllDirectories))
            {
                total++;
            }
            foreach (string file in Directory.GetFiles(folder, "*.rar", SearchOption.AllDirectories))
            {
                total++;
            }
            UpdateUI(delegate { toolStripProgressBarCheck.Maximum = total; });
            foreach (string file in Directory.GetFiles(folder, "*.zip", SearchOption.AllDirectories))
            {
                // The label shows the bar's value before PerformStep, so the first archive reads
                // [0/N]; archives skipped for "[EW]" still advance the bar.
                UpdateUI(delegate { toolStripStatusLabelCheck.Text = file + " [" + toolStripProgressBarCheck.Value + "/" + total + "]"; toolStripProgressBarCheck.PerformStep(); });
                if (!file.Contains("[EW]"))
                {
                    Chilkat.Zip zip = new Chilkat.Zip();
                    zip.UnlockComponent(Common.Option.CHILKAT_SERIAL_ZIP);

                    // A failed open is logged as an ERROR row.
                    bool success = zip.OpenZip(file);
                    if (success == false)
                    {
                        ListViewItem item = new ListViewItem();
                        item.Text = file;
                        item.SubItems.Add("-");
                        item.SubItems.Add("ERROR");
                        item.SubItems.Add(zip.LastErrorText);
                        UpdateUI(delegate { listViewLog.Items.Add(item); });
                    }

                    int error_count = 0;
                    string ew = "";
                    // Entries are inflated in memory; an exception while inflating or decoding
                    // skips the entry silently, while a null image is logged as "Can't open
                    // image".
                    for (int i = 0; i < zip.NumEntries; i++)
                    {
                        Chilkat.ZipEntry entry = zip.GetEntryByIndex(i);
                        if (!entry.IsDirectory)
                        {
                            Image image = null;
                            try
                            {
                                image = Manga.Common.Utils.ConvertByteArrayToImage(entry.Inflate());
                            }
                            catch { continue; }
                            if (image == null)
                            {
                                ListViewItem item = new ListViewItem();
                                item.Text = file;
                                item.SubItems.Add("-");
                                item.SubItems.Add("ERROR");
                                item.SubItems.Add("Can't open image");
                                UpdateUI(delegate { listViewLog.Items.Add(item); });
                                continue;
                            }
                            if (image.Width < Manga.Common.Option.WIDTH || image.Height < Manga.Common.Option.WIDTH)
                            {
                                // Only the first undersized image of an archive needs a Yes in
                                // ConfirmPicForm; once one is confirmed, error_count is above zero
                                // and later small images are counted without asking, while a No
                                // leaves it at zero so the next small image asks again.
                                if (error_count == 0)
                                {
                                    string s = file + "=>" + entry.FileName;
                                    ConfirmPicForm f = new ConfirmPicForm(s, image);
                                    if (f.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        error_count++;
                                        // Keeps only the part after the last slash or backslash,
                                        // so "ch1/p01.jpg" adds "p01.jpg, " to the comment.
                                        int index = entry.FileName.LastIndexOfAny(new char[] { '\\', '/' });
                                        ew += entry.FileName.Substring(index + 1);
                                        ew += ", ";
                                    }
                                    f.Dispose();
                                }
                                else
                                {
                                    error_count++;
                                    int index = entry.FileName.LastIndexOfAny(new char[] { '\\', '/' });
                                    ew += entry.FileName.Substring(index + 1);
                                    ew += ", ";
                                }
                            }
                            image.Dispose();
                        }
                    }
                    zip.CloseZip();
                    if (error_count > 0)
                    {
                        // Splits at the last dot and trims the name, so "Vol 1 .zip" becomes "Vol
                        // 1 [EW].zip"; the log row keeps the old path.
                        int i = file.LastIndexOf('.');
                        string filename = file.Substring(0, i);
                        string fileexe = file.Substring(i);
                        System.IO.File.Move(file, filename.Trim() + " [EW]" + fileexe);

                        ListViewItem item = new ListViewItem();
                        item.Text = file;
                        item.SubItems.Add(error_count.ToString());
                        item.SubItems.Add("EH");
                        item.SubItems.Add(ew);
                        UpdateUI(delegate { listViewLog.Items.Add(item); });
                    }
                }
            }
            foreach (string file in Directory.GetFiles(folder, "*.rar", SearchOption.AllDirectories))
            {
                UpdateUI(delegate { toolStripStatusLabelCheck.Text = file + " [" + toolStripProgressBarCheck.Value + "/" + total + "]"; toolStripProgressBarCheck.PerformStep(); });
                if (!file.Contains("[EW]"))
                {
                    // TEMP_PATH is emptied and recreated for each rar, so every scan below sees
                    // only that archive's extracted files.
                    if (Directory.Exists(Common.Option.TEMP_PATH))
                    {
                        Common.Utils.DeleteDirectory(Common.Option.TEMP_PATH);
                    }
                    Directory.CreateDirectory(Common.Option.TEMP_PATH);
                    Chilkat.Rar rar = new Chilkat.Rar();
                    bool success = rar.Open(file);
                    if (success == false)
                    {
                        ListViewItem item = new ListViewItem();
                        item.Text = file;
                        item.SubItems.Add("-");
                        item.SubItems.Add("ERROR");
                        item.SubItems.Add(rar.LastErrorText);
                        UpdateUI(delegate { listViewLog.Items.Add(item); });
                        continue;
                    }
                    // A failed extraction is logged, but the scan still runs over whatever reached
                    // TEMP_PATH.
                    success = rar.Unrar(Common.Option.TEMP_PATH);
                    if (!success)
                    {
                        ListViewItem item = new ListViewItem();
                        item.Text = file;
                        item.SubItems.Add("-");
                        item.SubItems.Add("ERROR");
                        item.SubItems.Add(rar.LastErrorText);
                        UpdateUI(delegate { listViewLog.Items.Add(item); });
                    }
                    rar.Close();

                    string ew = "";
                    int error_count = 0;
                    // Every extracted file is tried as an image; files that Image.FromFile cannot
                    // load are skipped without a log row.
                    foreach (string f in Directory.GetFiles(Common.Option.TEMP_PATH, "*.*", SearchOption.AllDirectories))
                    {
                        Image image = null;
                        try
                        {
                            image = Image.FromFile(f);
                        }
                        catch { continue; }
                        if (image.Width < Manga.Common.Option.WIDTH || image.Height < Manga.Common.Option.WIDTH)
                        {
                            if (error_count == 0)
                            {
                                string s = file + "=>" + f;
                                ConfirmPicForm fo = new ConfirmPicForm(s, image);
                                if (fo.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                                {
                                    error_count++;
                                    int index = f.LastIndexOfAny(new char[] { '\\', '/' });
                                    ew += f.Substring(index + 1);
                                    ew += ", ";
                                }
                                fo.Dispose();
                            }
                            else
                            {
                                error_count++;
                                int index = f.LastIndexOfAny(new char[] { '\\', '/' });
                                ew += f.Substring(index + 1);
                                ew += ", ";

                            }
                        }
                        // Disposing releases the file handle Image.FromFile keeps open, which
                        // DeleteDirectory needs when the next rar clears TEMP_PATH.
                        image.Dispose();
                    }
                    if (error_count > 0)
                    {
                        int i = file.LastIndexOf('.');
                        string filename = file.Substring(0, i);
                        string fileexe = file.Substring(i);
                        System.IO.File.Move(file, filename.Trim() + " [EW]" + fileexe);

                        ListViewItem item = new ListViewItem();
                        item.Text = file;
                        item.SubItems.Add(error_count.ToString());
                        item.SubItems.Add("EH");
                        item.SubItems.Add(ew);
                        UpdateUI(delegate { listViewLog.Items.Add(item); });
                    }
                }
            }
            UpdateUI(delegate { toolStripStatusLabelCheck.Text = "FINISH"; });
        }
    }
}
