/*
 * Login dialog for one website. OK needs a user name that is not blank after trimming and a
 * password that is not empty, stores both in the public user and password fields and closes with
 * DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using Manga.Common;

namespace Manga
{
    public partial class FormLogin : Form
    {
        public string user = "";
        public string password = "";

        public FormLogin(string website)
        {
            InitializeComponent();
            this.Text = "Login - " + website;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (textBoxUser.Text.Trim().Equals("") || textBoxPassword.Text.Equals(""))
            {
                Utils.ShowWarn("Please enter user and password.");
                return;
            }
            user = textBoxUser.Text.Trim();
            // The password is kept exactly as typed, spaces included; only the user name is
            // trimmed.
            password = textBoxPassword.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
