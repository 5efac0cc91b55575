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
                    details = Ui.Get<ListView>(d, "lstDetails").Items.Cast<ListViewItem>().Select(i => i.Text + ": " + i.SubItems[1].Text).ToArray();
                    d.Close();
                });
                Ui.Get<ToolStripButton>(form, "btnShowPrice").PerformClick();
                Assert.Equal("Edition: Unlicensed", details.Last());
                Assert.Equal(new[] { "Product", "Plan", "E-mail", "Start date", "Expiry date", "Status", "Edition" }, details.Select(d => d.Split(':')[0]));
            }
        }

        [Fact]
        public void Help_Activation_key_stores_an_entered_key_and_refuses_an_empty_one()
        {
            const string keyName = "SOFTWARE_REGISTRY_KEY_PLACEHOLDER";
            Registry.CurrentUser.DeleteSubKeyTree(keyName, false);
            using (Ui ui = new Ui())
            using (PSTConverter form = new PSTConverter())
            {
                form.Show();
                ui.On<ActivateSoftware>(d =>
                {
                    Ui.Get<Button>(d, "btnActivate").PerformClick();
                    Ui.Get<TextBox>(d, "txtKey").Text = " KEY-1234 ";
                    Ui.Get<Button>(d, "btnActivate").PerformClick();
                });
                Ui.Get<ToolStripMenuItem>(form, "activationKeyToolStripMenuItem").PerformClick();
                Assert.Equal(2, ui.Messages.Count);
                Assert.Equal("Please enter the activation key.", ui.Messages[0]);
            }
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName))
            {
                Assert.Equal("KEY-1234", key.GetValue("xxemwpd"));
            }
            Registry.CurrentUser.DeleteSubKeyTree(keyName, false);
        }
    }
}
