/*
 * Asks for a page range. OK refuses a From value above To, otherwise stores both in the public
 * from and to fields and closes with DialogResult.OK; equal values give a single page.
 */
using System;
using System.Windows.Forms;
using Manga.Common;

namespace Manga
{
    public partial class FormPage : Form
    {
        public int from = 0;
        public int to = 1;

        public FormPage()
        {
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (numericUpDownFrom.Value > numericUpDownTo.Value)
            {
                Utils.ShowWarn("\"From\" page must not be after \"To\" page.");
                return;
            }
            from = (int)numericUpDownFrom.Value;
            to = (int)numericUpDownTo.Value;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
