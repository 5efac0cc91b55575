/*
 * These tests open the Exchange export dialog from the main form after loading the sample store.
 * The first feeds it seven kinds of bad input and expects one message for each. The second starts
 * an Office 365 login that fails. Messages appear as key numbers because the StringTable stub
 * returns each key as text.
 */
using System.Windows.Forms;
using Xunit;

namespace PSTConverter.Tests
{
    /// <summary>
    /// EXCHANGE USERS. Message texts come from the hidden string table, so they are key numbers.
    /// </summary>
    public class ExchangeTests
    {
        /// <summary>
        /// This fills in the address and password and then clicks the dialog's login button, so
        /// each call yields at most one validation message.
        /// </summary>
        private static void Click(OSTExportToOffice365 dialog, string email, string password)
        {
            Ui.Get<TextBox>(dialog, "txtEmailid").Text = email;
            Ui.Get<TextBox>(dialog, "txtPassword").Text = password;
            Ui.Get<Button>(dialog, "button5").PerformClick();
        }

        [Fact]
        public void Empty_and_malformed_input_is_refused_before_any_login()
        {
            using (Ui ui = new Ui())
            using (PSTConverter form = BrowseTests.OpenStore(ui, Ui.Sample))
            {
                ui.On<OSTExportToOffice365>(d =>
                {
                    Click(d, "", "secret");
                    Click(d, "user@example.org", "");
                    Click(d, "user at example.org", "secret");
                    // Switching to on-premises brings in the server and version checks. The
                    // missing server and the missing version then each give their own message.
                    Ui.Get<RadioButton>(d, "rbOnPremises").Checked = true;
                    Click(d, "user@example.org", "secret");
                    Ui.Get<TextBox>(d, "txtServer").Text = "mail.example.org";
                    Click(d, "user@example.org", "secret");
                    Ui.Get<ComboBox>(d, "cboVersion").SelectedIndex = 0;
                    Click(d, "", "secret");
                    Click(d, "user@example.org", "");
                    d.Close();
                });
                Ui.Get<ToolStripButton>(form, "btnExchangeUsers").PerformClick();
                // The first message is from OpenStore; the seven that follow match the seven Click
                // calls in order. The last two use keys 14466 and 14498 rather than 13936 and
                // 14000, so the on-premises path reports an empty address and an empty password
                // with its own texts.
                Assert.Equal(new[] { "PST/OST file has been loaded.", "13936", "14000", "14054", "14258", "14376", "14466", "14498" }, ui.Messages);
            }
        }

        [Fact]
        public void A_login_to_the_hidden_endpoint_fails_and_says_so()
        {
            using (Ui ui = new Ui())
            using (PSTConverter form = BrowseTests.OpenStore(ui, Ui.Sample))
            {
                string state = null;
                ui.On<OSTExportToOffice365>(d =>
                {
                    Ui.Get<RadioButton>(d, "rbOnPremises").Checked = true;
                    // Going to on-premises and back again leaves Office 365 selected, so the login
                    // below does not depend on the server and version fields.
                    Ui.Get<RadioButton>(d, "rbOffice365").Checked = true;
                    // A second click while the first login is still running starts no second one.
                    d.BeginInvoke(new MethodInvoker(Ui.Get<Button>(d, "button5").PerformClick));
                    Click(d, "user@example.org", "secret");
                    // This captures the validation label's text and whether the status group is
                    // enabled, as one string such as "14158 stopped".
                    state = Ui.Get<Label>(d, "_VALIDATIONLBL").Text + (Ui.Get<GroupBox>(d, "grpStatus").Enabled ? " started" : " stopped");
                    d.Close();
                });
                Ui.Get<ToolStripButton>(form, "btnExchangeUsers").PerformClick();
                Assert.Equal("14158 stopped", state);
                Assert.Contains("URI", ui.Messages[1]);
                Assert.Equal("1418814250", ui.Messages[2]);
                // Only three messages arrive: the loaded message, the one naming the URI and one
                // more. The queued second click therefore adds none.
                Assert.Equal(3, ui.Messages.Count);
            }
        }
    }
}
