// Help developer: opens the PayPal donation page with [ID] and [AMOUNT]; billing itself is not rebuilt.
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Manga.Common;

namespace Manga
{
    public partial class FormDonate : Form
    {
        public FormDonate(string mode)
        {
            InitializeComponent();
        }

        private string GetDonateUrl()
        {
            // Fills the URL template's [ID] and [AMOUNT] placeholders with Option.ID and the
            // trimmed amount text.
            return Option.PAYPAL_URL.Replace("[ID]", Option.ID).Replace("[AMOUNT]", textBoxAmount.Text.Trim());
        }

        private void textBoxAmount_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Drops typed keys other than digits and control keys.
            Utils.TextBoxPureNumberOnly(ref e);
        }

        private void buttonDonate_Click(object sender, EventArgs e)
        {
            // An empty amount stops the click with a warning.
            if (textBoxAmount.Text.Trim().Equals(""))
            {
                Utils.ShowWarn("Please enter the amount.");
                return;
            }
            try
            {
                // Process.Start hands the URL to the shell, which opens the default handler for
                // it.
                Process.Start(GetDonateUrl());
            }
            catch (Exception ex)
            {
                Utils.ShowError("Can't open the donate page: " + ex.Message);
                return;
            }
            // The form closes only after the page has opened, so after an error the user can try
            // again.
            Close();
        }
    }
}
