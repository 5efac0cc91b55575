/*
 * Checks that startup prepares the program as Program does: StartupHelper.Initialize widens the
 * allowed TLS versions, and the main window shows its menus, Export DB button, six-column message
 * list and folder tree. With a window built, the global certificate callback must accept a
 * certificate that has no errors and refuse a chain error without any message box. File > Exit
 * must end a window run by Application.Run.
 */
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Windows.Forms;
using Xunit;

namespace PSTConverter.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_builds_the_main_window_as_Program_does()
        {
            // Starting from TLS 1.0 alone shows that Initialize ends with 1.0, 1.1 and 1.2 all
            // set.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
            App.Startup.StartupHelper.Initialize();
            Assert.Equal(SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12, ServicePointManager.SecurityProtocol);
            using (PSTConverter form = new PSTConverter())
            {
                form.Show();
                // Processes the messages pending from Show before the controls are inspected.
                Application.DoEvents();
                Assert.Equal(new[] { "File", "Help" }, Ui.Get<MenuStrip>(form, "menuStrip1").Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Contains("Export DB", Ui.Get<ToolStrip>(form, "toolStrip1").Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal(6, Ui.Get<ListView>(form, "lstMessages").Columns.Count);
                Assert.True(Ui.Get<TreeView>(form, "treeView1").Visible);
            }
        }

        [Fact]
        public void An_invalid_server_certificate_is_refused_without_asking()
        {
            using (Ui ui = new Ui())
            using (PSTConverter form = new PSTConverter())
            {
                // Called directly with null arguments, since only the policy errors decide the
                // result.
                Assert.True(ServicePointManager.ServerCertificateValidationCallback(null, null, null, SslPolicyErrors.None));
                Assert.False(ServicePointManager.ServerCertificateValidationCallback(null, null, null, SslPolicyErrors.RemoteCertificateChainErrors));
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void File_Exit_ends_the_program()
        {
            using (PSTConverter form = new PSTConverter())
            {
                // Exit is clicked from the Shown event so that it runs inside the loop
                // Application.Run starts; Run returns only once the form has closed.
                form.Shown += delegate { Ui.Get<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick(); };
                Application.Run(form);
                Assert.False(form.Visible);
            }
        }
    }
}
