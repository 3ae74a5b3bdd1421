/*
 * Shows the Option values VERSION, RELEASE, IP_LOCAL, MAC_ADDRESS, COMPUTER_NAME, OS_VERSION and
 * SERIAL, one per line, in a text box.
 */
using System;
using System.Windows.Forms;
using Manga.Common;

namespace Manga
{
    public partial class TextForm : Form
    {
        public TextForm()
        {
            InitializeComponent();
        }

        private void TextForm_Load(object sender, EventArgs e)
        {
            textBoxText.Lines = new string[] {
                "VERSION: " + Option.VERSION,
                "RELEASE: " + Option.RELEASE.ToString(),
                "IP_LOCAL: " + Option.IP_LOCAL,
                "MAC_ADDRESS: " + Option.MAC_ADDRESS,
                "COMPUTER_NAME: " + Option.COMPUTER_NAME,
                "OS_VERSION: " + Option.OS_VERSION,
                "SERIAL: " + Option.SERIAL
            };
            // Select(0, 0) puts the caret at the start with nothing selected, so the text is not
            // shown highlighted.
            textBoxText.Select(0, 0);
        }
    }
}
