/*
 * About box: on load it fills its labels with the name, version, release and contact from Option,
 * and OK closes it.
 */
using System;
using System.Windows.Forms;
using Manga.Common;

namespace Manga
{
    public partial class FromAbout : Form
    {
        public FromAbout()
        {
            InitializeComponent();
        }

        private void FromAbout_Load(object sender, EventArgs e)
        {
            labelName.Text = Option.MAIN_APP;
            labelVersion.Text = "Version: " + Option.VERSION;
            labelRelease.Text = "Release: " + Option.RELEASE.ToString();
            labelContact.Text = "Contact: " + Option.EMAIL;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
