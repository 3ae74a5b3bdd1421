/*
 * A TextWriter that turns written text into time-stamped log rows in a ListView and shows the
 * latest message in a status label. Every Write overload leads to Write(string). It drops blank
 * text, trims the rest, and adds the row through BeginInvoke once the list's handle exists, or
 * directly before that. Rows starting with "ERROR:" are colored red and those starting with
 * "WARN:" yellow.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Manga.Common
{
    public class TextBoxStreamWriter : TextWriter
    {
        private ListView listView;
        private ToolStripStatusLabel label;

        public TextBoxStreamWriter(ListView listView, ToolStripStatusLabel label)
        {
            this.listView = listView;
            this.label = label;
        }

        public override Encoding Encoding
        {
            // Reports UTF-8, but the text goes into controls as strings, so no bytes are produced.
            get { return Encoding.UTF8; }
        }

        public override void Write(char value)
        {
            Write(value.ToString());
        }

        public override void Write(char[] buffer, int index, int count)
        {
            Write(new string(buffer, index, count));
        }

        public override void Write(string value)
        {
            // Whitespace-only writes, such as a bare line break, add no row.
            if (value == null || value.Trim() == "")
            {
                return;
            }
            // posted, never drawn here: Mono writes X errors to the Console from inside its X error handler
            if (listView.IsHandleCreated)
            {
                listView.BeginInvoke(new Action<string>(AddLog), value.Trim());
            }
            else
            {
                AddLog(value.Trim());
            }
        }

        private void AddLog(string message)
        {
            ListViewItem item = new ListViewItem(DateTime.Now.ToString("dd/MM/yyyy HH:mm"));
            // The prefixes are tested after trimming, so leading spaces do not hide them.
            if (message.StartsWith("ERROR:"))
            {
                item.BackColor = Color.Red;
            }
            if (message.StartsWith("WARN:"))
            {
                item.BackColor = Color.Yellow;
            }
            item.SubItems.Add(message);
            listView.Items.Add(item);
            label.Text = message;
        }
    }
}
