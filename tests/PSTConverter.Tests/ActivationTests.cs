/*
 * These tests drive the main PSTConverter form's activation commands. The first opens the
 * registration details from the toolbar and checks their labels and order. The second enters an
 * empty key and then a real-looking one in ActivateSoftware, and expects a prompt and then the
 * licence server's refusal. It then checks that the edition still reads Unlicensed and that no
 * value named xxemwpd was written under the test's registry key.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using RegistrationForms;
using Xunit;

namespace PSTConverter.Tests
{
    public class ActivationTests
    {
        [Fact]
        public void The_activation_key_button_shows_the_product_licence_and_edition()
        {
            using (Ui ui = new Ui())
            using (PSTConverter form = new PSTConverter())
            {
                form.Show();
                string[] details = null;
                ui.On<RegistrationForm>(d =>
                {
                    // Each row becomes its label and its second cell joined by ": ", so the last
                    // row reads "Edition: Unlicensed". The split on ':' at the end then recovers
                    // the bare labels, such as "E-mail".
                    details = Ui.Get<ListView>(d, "lstDetails").Items.Cast<ListViewItem>().Select(i => i.Text + ": " + i.SubItems[1].Text).ToArray();
                    d.Close();
                });
                // The RegistrationForm handler is registered before this click opens the form, so
                // it reads the list and closes the form during the click.
                Ui.Get<ToolStripButton>(form, "btnActivationKey").PerformClick();
                Assert.Equal("Edition: Unlicensed", details.Last());
                Assert.Equal(new[] { "Product", "Plan", "E-mail", "Start date", "Expiry date", "Status", "Edition" }, details.Select(d => d.Split(':')[0]));
            }
        }

        [Fact]
        public void Help_Activation_key_sends_the_key_to_the_licence_server_which_refuses_it()
        {
            const string keyName = "SOFTWARE_REGISTRY_KEY_PLACEHOLDER";
            // With throwOnMissingSubKey false, a key that is already absent is no error. The test
            // therefore starts with no stored activation.
            Registry.CurrentUser.DeleteSubKeyTree(keyName, false);
            using (Ui ui = new Ui())
            using (PSTConverter form = new PSTConverter())
            {
                form.Show();
                ui.On<ActivateSoftware>(d =>
                {
                    // This first click has an empty key and should produce "Please enter the
                    // activation key."; only the second click, with the spaced key, reaches the
                    // licence server.
                    Ui.Get<Button>(d, "btnActivate").PerformClick();
                    Ui.Get<TextBox>(d, "txtKey").Text = " QX7R-22PL-90ZZ ";
                    Ui.Get<Button>(d, "btnActivate").PerformClick();
                    d.Close();
                });
                Ui.Get<ToolStripMenuItem>(form, "activationKeyToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "Please enter the activation key.", "The licence server refused the activation key." }, ui.Messages);

                string edition = null;
                ui.On<RegistrationForm>(d =>
                {
                    edition = Ui.Get<ListView>(d, "lstDetails").Items.Cast<ListViewItem>().Last().SubItems[1].Text;
                    d.Close();
                });
                Ui.Get<ToolStripButton>(form, "btnActivationKey").PerformClick();
                Assert.Equal("Unlicensed", edition);
            }
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName))
            {
                // OpenSubKey returns null when the key is absent, so the test passes whether the
                // key was never created or was created without the value.
                Assert.Null(key == null ? null : key.GetValue("xxemwpd"));
            }
        }
    }
}
