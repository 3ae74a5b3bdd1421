/*
 * Checks that FormDonate's private GetDonateUrl builds the donation address from Option.ID and the
 * amount text box. Option.ID is set only for this test and is put back in the finally block, even
 * when an assertion fails.
 */
using System.Reflection;
using System.Windows.Forms;
using Manga.Common;
using Xunit;

namespace Manga.Tests
{
    public class SmallFormsTests
    {
        [Fact]
        public void Donate_OpensPaypalUrlWithIdAndAmount()
        {
            string id = Option.ID;
            Option.ID = "BUTTON42";
            try
            {
                using (FormDonate form = new FormDonate("DONATE"))
                {
                    TextBox amount = (TextBox)typeof(FormDonate).GetField("textBoxAmount", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    amount.Text = "20";
                    string url = (string)typeof(FormDonate).GetMethod("GetDonateUrl", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);

                    Assert.StartsWith("https://www.paypal.com/", url);
                    Assert.Contains("hosted_button_id=BUTTON42", url);
                    Assert.Contains("amount=20", url);
                    // The URL must hold no '[' at all once the id and amount are in it.
                    Assert.DoesNotContain("[", url);
                }
            }
            finally
            {
                Option.ID = id;
            }
        }
    }
}
