/*
 * Drives the Export DB dialog end to end through the Ui helper and checks what each output mode
 * writes to disk. ExportSample is the common path: Target clears and recreates a scratch folder,
 * BrowseTests.OpenStore loads a store into a new main window, and Export queues the dialog answers
 * before clicking the toolbar button that opens the dialog. The written files are read back with
 * the library for each format: the program itself for PST, OpenMcdf for MSG, MimeKit for EML and
 * EMLX, and plain text for MBOX, ICS and VCF. Other tests use BulkStore to build synthetic stores
 * that probe the per-folder limit, repeated subjects, cancellation and a source that cannot be
 * opened.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using MimeKit;
using OpenMcdf;
using Xunit;

namespace PSTConverter.Tests
{
    /// <summary>
    /// Export DB. The combo box's labels and the output names come from the hidden string table,
    /// so they are key numbers here: "10" PST, "1788" MSG, "1814" EML, "1868" EMLX, "1760" MBOX,
    /// "1840" ICS, "1896" VCF; files go to the target path + "1282" + the folder path.
    /// </summary>
    public class ExportTests
    {
        /// <summary>
        /// Gives a test a fresh scratch folder under the temp path, first deleting every entry
        /// whose name starts with name, so earlier output such as name + "1282" or BulkStore's
        /// bulk.pst cannot satisfy a later file count.
        /// </summary>
        private static string Target(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "pstconverter-tests");
            // On the very first run the parent folder is absent, and
            // Directory.GetFileSystemEntries would throw, so an empty array is iterated instead.
            foreach (string old in Directory.Exists(folder) ? Directory.GetFileSystemEntries(folder, name + "*") : new string[0])
            {
                // Matches may be folders or files, and each kind needs its own delete call; the
                // recursive flag also removes folders that still hold files.
                if (Directory.Exists(old)) Directory.Delete(old, true); else File.Delete(old);
            }
            // CreateDirectory also creates the pstconverter-tests parent when it is missing.
            Directory.CreateDirectory(Path.Combine(folder, name));
            return Path.Combine(folder, name);
        }

        /// <summary>Export DB with the target chosen and the mode picked, then start.</summary>
        private static void Export(Ui ui, PSTConverter form, string mode, string target)
        {
            // Steps are queued before the click because the dialog opens modally and the click
            // returns only after it closes; Ui's timer runs this first step when the dialog
            // becomes visible, setting both the private path field and the text box, choosing the
            // mode and pressing save.
            ui.On<SaveostpstOptions>(d =>
            {
                Ui.Set(d, "path", target);
                Ui.Get<TextBox>(d, "textBox1").Text = target;
                Ui.Get<ComboBox>(d, "cbopsts").SelectedItem = mode;
                Ui.Get<Button>(d, "save").PerformClick();
            });
            // This second step is ready only after the "1604" box has been closed, so it cannot
            // fire on the dialog right after save; Tick picks the first ready step in queue order.
            ui.On<SaveostpstOptions>(d => Ui.Get<Button>(d, "cancel").PerformClick(), d => ui.Messages.Contains("1604"));
            Ui.Get<ToolStripButton>(form, "BrowFolderBtn").PerformClick();
        }

        /// <summary>
        /// Exports the shared sample store in the given mode and returns target + "1282", the
        /// output folder to which callers append the folder and item names.
        /// </summary>
        private static string ExportSample(string mode, string name)
        {
            string target = Target(name);
            using (Ui ui = new Ui())
            using (PSTConverter form = BrowseTests.OpenStore(ui, Ui.Sample))
            {
                Export(ui, form, mode, target);
                // The exact list pins the run: the load message from OpenStore, then "866", then
                // "1604"; any extra or missing box fails.
                Assert.Equal(new[] { "PST/OST file has been loaded.", "866", "1604" }, ui.Messages);
            }
            return target + "1282";
        }

        [Fact]
        public void PST_export_writes_a_store_the_program_opens_again()
        {
            // In PST mode the exported store is named "Sample1288" inside the output folder, and
            // it is reopened with the program to show that the export can be read back.
            string store = ExportSample("10", "pst") + "Sample1288";
            using (Ui ui = new Ui())
            using (PSTConverter form = BrowseTests.OpenStore(ui, store))
            {
                TreeNode root = Ui.Get<TreeView>(form, "treeView1").Nodes[0];
                // Inbox must be a direct child of the root, because searchAllChildren is false,
                // while Projects may be at any depth.
                Assert.Equal("Inbox (2)", root.Nodes.Find("Inbox", false).Single().Text);
                Assert.Equal("Projects (1)", root.Nodes.Find("Projects", true).Single().Text);
                // Selecting the first row fills the preview only later, so WaitFor pumps the
                // message loop until the subject box shows the mail before the other fields are
                // read.
                BrowseTests.SelectFolder(form, "Inbox").SelectedIndices.Add(0);
                Ui.WaitFor(() => Ui.Get<TextBox>(form, "txtSubject").Text == "Meeting agenda");
                Assert.Equal("Alice Martin<alice@example.org>", Ui.Get<TextBox>(form, "tbfrom").Text);
                Assert.Equal("Carol White<carol@example.org>;", Ui.Get<TextBox>(form, "txtCC").Text);
                Assert.Equal("agenda.txt", Ui.Get<ListView>(form, "lstAttachment").Items[0].Text);
                string summary = Ui.Get<string>(form, "TempLocation") + "testing.html";
                // Deleting the earlier summary means the wait below passes only once selecting the
                // contact writes testing.html again.
                File.Delete(summary);
                BrowseTests.SelectFolder(form, "Contacts").SelectedIndices.Add(0);
                Ui.WaitFor(() => File.Exists(summary));
                Assert.Contains("Northwind Traders", File.ReadAllText(summary));
            }
        }

        [Fact]
        public void MSG_export_writes_Outlook_messages()
        {
            // File names are folder, "1282", subject and a mode key, here "1478"; Unicode reads
            // the named property streams of the compound file as text.
            using (RootStorage msg = RootStorage.OpenRead(Path.Combine(ExportSample("1788", "msg"), "Inbox1282Meeting agenda1478")))
            {
                Assert.Equal("Meeting agenda", Unicode(msg, "__substg1.0_0037001F"));
                Assert.Equal("Alice Martin", Unicode(msg, "__substg1.0_0C1A001F"));
                Assert.Contains("the agenda for Monday", Unicode(msg, "__substg1.0_1000001F"));
            }
        }

        [Fact]
        public void EML_export_writes_MIME_messages_with_their_attachments()
        {
            // Same naming with the trailing key "1500"; the one MIME attachment must keep its file
            // name.
            MimeMessage eml = MimeMessage.Load(Path.Combine(ExportSample("1814", "eml"), "Inbox1282Meeting agenda1500"));
            Assert.Equal("Meeting agenda", eml.Subject);
            Assert.Equal("alice@example.org", eml.From.Mailboxes.Single().Address);
            Assert.Equal("carol@example.org", eml.Cc.Mailboxes.Single().Address);
            Assert.Contains("the agenda for Monday", eml.TextBody);
            Assert.Equal("agenda.txt", eml.Attachments.Cast<MimePart>().Single().FileName);
        }

        [Fact]
        public void EMLX_export_writes_the_message_after_its_length()
        {
            // The EMLX layout checked here is an ASCII decimal byte count up to the first newline,
            // then that many bytes of MIME message, then an XML part; for example, a header of
            // "812\n" puts the message at bytes newline+1 through newline+812.
            byte[] emlx = File.ReadAllBytes(Path.Combine(ExportSample("1868", "emlx"), "Inbox1282Quarterly report1564"));
            int newline = System.Array.IndexOf(emlx, (byte)'\n');
            int length = int.Parse(Encoding.ASCII.GetString(emlx, 0, newline));
            MimeMessage message = MimeMessage.Load(new MemoryStream(emlx, newline + 1, length));
            Assert.Equal("Quarterly report", message.Subject);
            Assert.Equal("dan@example.org", message.From.Mailboxes.Single().Address);
            Assert.Contains("<b>quarterly report</b>", message.HtmlBody);
            // The XML part's length is the file length minus the header line, its newline and the
            // message.
            Assert.StartsWith("<?xml", Encoding.UTF8.GetString(emlx, newline + 1 + length, emlx.Length - newline - 1 - length));
        }

        [Fact]
        public void MBOX_export_writes_one_file_a_folder_holding_its_mail()
        {
            string folder = Path.Combine(ExportSample("1760", "mbox"), "Inbox");
            // Exactly one file in the output folder may start with the Inbox prefix, which shows
            // that MBOX writes a single file per folder, Inbox + "1282Inbox1524", holding both
            // mails.
            Assert.Equal(new[] { folder + "1282Inbox1524" }, Directory.GetFiles(Path.GetDirectoryName(folder)).Where(f => f.StartsWith(folder + "1282")));
            string mailbox = File.ReadAllText(folder + "1282Inbox1524");
            Assert.Contains("Subject: Meeting agenda", mailbox);
            Assert.Contains("Subject: Quarterly report", mailbox);
        }

        [Fact]
        public void ICS_export_writes_the_calendar_items()
        {
            string ics = File.ReadAllText(Path.Combine(ExportSample("1840", "ics"), "Calendar1282Budget review1466"));
            // Each property is checked with its CRLF ending, and DTSTART is expected without a
            // zone suffix.
            Assert.Contains("SUMMARY:Budget review\r\n", ics);
            Assert.Contains("DTSTART:20240513T100000\r\n", ics);
            Assert.Contains("LOCATION:Room 4\r\n", ics);
            Assert.Contains("ORGANIZER;CN=\"Alice Martin\":mailto:alice@example.org\r\n", ics);
            Assert.Contains("DESCRIPTION:Bring the figures for May.\r\n", ics);
        }

        [Fact]
        public void VCF_export_writes_the_contacts()
        {
            string vcf = File.ReadAllText(Path.Combine(ExportSample("1896", "vcf"), "Contacts1282Frank Miller1454"));
            // StartsWith fixes the order of the first four lines; the other properties may appear
            // anywhere.
            Assert.StartsWith("BEGIN:VCARD\r\nVERSION:3.0\r\nFN:Frank Miller\r\nN:Miller;Frank;;;\r\n", vcf);
            Assert.Contains("ORG:Northwind Traders\r\n", vcf);
            Assert.Contains("EMAIL;TYPE=INTERNET:frank@example.org\r\n", vcf);
            Assert.Contains("TEL;TYPE=CELL:+1 555 0101\r\n", vcf);
            Assert.Contains("NOTE:Met at the trade fair.\r\n", vcf);
        }

        [Fact]
        public void An_empty_target_is_refused()
        {
            using (Ui ui = new Ui())
            using (PSTConverter form = BrowseTests.OpenStore(ui, Ui.Sample))
            {
                // Save is pressed with no path or mode set, and the dialog is then closed
                // directly, so the only box after loading is "702".
                ui.On<SaveostpstOptions>(d =>
                {
                    Ui.Get<Button>(d, "save").PerformClick();
                    d.Close();
                });
                Ui.Get<ToolStripButton>(form, "BrowFolderBtn").PerformClick();
                Assert.Equal(new[] { "PST/OST file has been loaded.", "702" }, ui.Messages);
            }
        }

        /// <summary>A store of the given number of folders, each with the given number of mails.</summary>
        private static string BulkStore(int folders, int mails, Func<int, string> subject = null)
        {
            // The store lands beside the scratch folder as bulk.pst, which the next Target("bulk")
            // call deletes through its prefix match.
            string path = Target("bulk") + ".pst";
            using (PersonalStorage store = PersonalStorage.Create(path, FileFormatVersion.Unicode))
            {
                for (int f = 0; f < folders; f++)
                {
                    // Folder names add f to 'a', so f = 0 gives Bulka and f = 19 gives Bulkt.
                    FolderInfo folder = store.RootFolder.AddSubFolder("Bulk" + (char)('a' + f), "IPF.Note");
                    for (int m = 0; m < mails; m++)
                    {
                        // Subjects default to "Mail 0", "Mail 1" and so on; the subject function
                        // lets a test repeat a subject or make one very long.
                        MapiMessage message = new MapiMessage { Subject = subject == null ? "Mail " + m : subject(m), SenderName = "Sender", SenderEmailAddress = "sender@example.org" };
                        message.SetBodyContent("Body " + m, BodyContentType.PlainText);
                        folder.AddMessage(message);
                    }
                }
            }
            return path;
        }

        [Fact]
        public void An_unlicensed_run_writes_at_most_30_items_a_folder()
        {
            string target = Target("limit");
            using (Ui ui = new Ui())
            using (PSTConverter form = BrowseTests.OpenStore(ui, BulkStore(1, 35)))
            {
                Export(ui, form, "1814", target);
                // 35 mails in one folder produce box "866" and exactly 30 EML files.
                Assert.Contains("866", ui.Messages);
            }
            // target + "1282" is the output folder; the trailing separator makes GetFiles search
            // inside it for the Bulka files.
            Assert.Equal(30, Directory.GetFiles(target + "1282" + Path.DirectorySeparatorChar, "Bulka1282*").Length);
        }

        [Theory]
        [InlineData("1788")]
        [InlineData("1814")]
        public void Mails_with_the_same_subject_keep_their_own_files_and_one_not_written_is_not_counted(string mode)
        {
            string target = Target("same" + mode);
            // Ten copies of the 29-character phrase joined by nine spaces make a 299-character
            // subject for the third mail, which must be neither written nor counted.
            string tooLong = string.Join(" ", Enumerable.Repeat("Minutes of the weekly meeting", 10));
            int saved = -1;
            using (Ui ui = new Ui())
            using (PSTConverter form = BrowseTests.OpenStore(ui, BulkStore(1, 3, m => m < 2 ? "Re: Budget" : tooLong)))
            {
                // Queued before Export's steps, so once "1604" has been closed this step is picked
                // ahead of Export's cancel step and reads the dialog's saved count while the
                // dialog is still open.
                ui.On<SaveostpstOptions>(d => saved = Ui.Get<savingLogProgress>(d, "m_save_log_A").saved_message_count, d => ui.Messages.Contains("1604"));
                Export(ui, form, mode, target);
            }
            Assert.Equal(2, Directory.GetFiles(target + "1282" + Path.DirectorySeparatorChar, "Bulka1282Re: Budget*").Length);
            // Two saved, not three: the mail whose subject is too long is left out of the count.
            Assert.Equal(2, saved);
        }

        [Fact]
        public void A_source_that_cannot_be_opened_is_reported_and_the_dialog_can_start_again()
        {
            string source = Path.GetTempFileName();
            // A seven-byte file that the program cannot open as a store.
            File.WriteAllBytes(source, new byte[] { 0x21, 0x42, 0x44, 0x4E, 0, 1, 2 });
            string state = null;
            using (Ui ui = new Ui())
            using (PSTConverter form = BrowseTests.OpenStore(ui, source))
            {
                // The step fires once a third box has been closed, or after 20 seconds if none
                // appears, so the test cannot wait forever.
                DateTime end = DateTime.Now.AddSeconds(20);
                ui.On<SaveostpstOptions>(d =>
                {
                    // Records whether save is enabled and what cancel's label reads; both are
                    // checked after the failure.
                    state = Ui.Get<Button>(d, "save").Enabled + " " + Ui.Get<Button>(d, "cancel").Text;
                    d.Close();
                }, d => ui.Messages.Count > 2 || DateTime.Now > end);
                // Export's save step runs first because this step is not yet ready; this step, not
                // Export's cancel step, which waits for "1604", then closes the dialog.
                Export(ui, form, "1814", Target("unopened"));
                Assert.Equal("True 1592", state);
                Assert.Equal(3, ui.Messages.Count);
                // The third box must not be "1604", the final box of every successful run in these
                // tests.
                Assert.NotEqual("1604", ui.Messages[2]);
            }
        }

        [Fact]
        public void Cancel_stops_a_run_and_closes_the_dialog()
        {
            string target = Target("cancel");
            using (Ui ui = new Ui())
            using (PSTConverter form = BrowseTests.OpenStore(ui, BulkStore(20, 31)))
            {
                // After Export's save step starts the run, this step presses cancel as soon as
                // cancel's label reads "62".
                ui.On<SaveostpstOptions>(d => Ui.Get<Button>(d, "cancel").PerformClick(), d => Ui.Get<Button>(d, "cancel").Text == "62");
                Export(ui, form, "1814", target);
                Assert.DoesNotContain("1604", ui.Messages);
            }
            // The per-folder limit caps a full run at 20 × 30 = 600 files, so any smaller count
            // shows that the run stopped early.
            Assert.True(Directory.GetFiles(target + "1282" + Path.DirectorySeparatorChar).Length < 20 * 30);
        }

        /// <summary>
        /// Reads a whole named stream of the compound file and decodes it as UTF-16 little-endian,
        /// which is what Encoding.Unicode means.
        /// </summary>
        private static string Unicode(RootStorage msg, string stream)
        {
            using (CfbStream data = msg.OpenStream(stream))
            using (StreamReader reader = new StreamReader(data, Encoding.Unicode))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
