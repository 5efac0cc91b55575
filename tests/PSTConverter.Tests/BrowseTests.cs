/*
 * These tests open a store through the main form as a user would, then check what the form shows:
 * the folder tree with counts and check marks, the item list with texts and image keys, the
 * preview fields and the saved summaries. Other tests cover a missing file and a file that holds
 * no store. OpenStore and SelectFolder hold the shared steps. The tests after them go through
 * these steps and wait on the form's visible state before asserting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Paravit;
using Xunit;

namespace PSTConverter.Tests
{
    public class BrowseTests
    {
        /// <summary>Opens the store as a user does: Open DB, the file typed in, Open.</summary>
        internal static PSTConverter OpenStore(Ui ui, string path)
        {
            PSTConverter form = new PSTConverter();
            form.Show();
            ui.On<BrowseLoadDialog>(d =>
            {
                Ui.Get<TextBox>(d, "txtFilePath").Text = path;
                Ui.Get<Button>(d, "btnOpen").PerformClick();
            });
            Ui.Get<ToolStripButton>(form, "btnSelectBox").PerformClick();
            // OpenStore returns only after the loaded message appears, so callers see a filled
            // tree; even a file that is no store must end with this message.
            Ui.WaitFor(() => ui.Messages.Contains("PST/OST file has been loaded."));
            return form;
        }

        internal static FastObjectListView SelectFolder(PSTConverter form, string name)
        {
            TreeView tree = Ui.Get<TreeView>(form, "treeView1");
            // Find with searchAllChildren true matches on the node's Name at every level. Single
            // fails the test unless exactly one node has that name.
            TreeNode node = tree.Nodes.Find(name, true).Single();
            // The form's private NodeLists ties each tree node to its clsFolderList. The folder
            // whose MessageHeaderList is awaited below is found this way.
            clsFolderList folder = Ui.Get<List<clsFolderList>>(form, "NodeLists").Single(f => f.TreeNode == node);
            tree.SelectedNode = node;
            // The list is read only once the folder's headers exist and the tree is enabled again,
            // so the returned view already holds that folder's rows.
            Ui.WaitFor(() => folder.MessageHeaderList != null && tree.Enabled);
            return Ui.Get<FastObjectListView>(form, "lstMessages");
        }

        [Fact]
        public void Open_DB_shows_the_folder_tree_with_item_counts()
        {
            using (Ui ui = new Ui())
            using (PSTConverter form = OpenStore(ui, Ui.Sample))
            {
                TreeNode root = Ui.Get<TreeView>(form, "treeView1").Nodes.Cast<TreeNode>().Single();
                Assert.Equal(Ui.Sample, root.Text);
                // Each child label carries the folder's item count in parentheses; "Inbox (2)"
                // matches the two rows checked in the list test below.
                Assert.Equal(new[] { "Inbox (2)", "Sent Items (1)", "Contacts (1)", "Calendar (1)", "Tasks (1)" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Projects (1)", root.Nodes[0].Nodes[0].Text);
                Assert.True(root.Nodes[0].Nodes[0].Checked);
            }
        }

        [Fact]
        public void A_file_that_is_no_store_loads_no_folders()
        {
            string path = Path.GetTempFileName();
            // These few bytes are deliberately not a valid store, so loading ends with a root node
            // and no folders under it.
            File.WriteAllBytes(path, new byte[] { 0x21, 0x42, 0x44, 0x4E, 0, 1, 2 });
            using (Ui ui = new Ui())
            using (PSTConverter form = OpenStore(ui, path))
            {
                Assert.Empty(Ui.Get<TreeView>(form, "treeView1").Nodes[0].Nodes);
            }
        }

        [Fact]
        public void The_open_dialog_refuses_a_missing_file()
        {
            using (Ui ui = new Ui())
            using (BrowseLoadDialog dialog = new BrowseLoadDialog())
            {
                ui.On<BrowseLoadDialog>(d =>
                {
                    Ui.Get<TextBox>(d, "txtFilePath").Text = "/no/such/file.pst";
                    Ui.Get<Button>(d, "btnOpen").PerformClick();
                    d.Close();
                });
                // The dialog is shown on its own, with no main form; the handler tries a path that
                // does not exist and then closes the dialog itself.
                dialog.ShowDialog();
                Assert.Equal(new[] { "Please choose an existing PST or OST file." }, ui.Messages);
                // CancelProcess stays true after the refusal, so a caller would treat the dialog
                // as cancelled.
                Assert.True(dialog.CancelProcess);
            }
        }

        [Fact]
        public void Selecting_a_folder_lists_its_items_with_icons_and_texts()
        {
            using (Ui ui = new Ui())
            using (PSTConverter form = OpenStore(ui, Ui.Sample))
            {
                FastObjectListView list = SelectFolder(form, "Inbox");
                Assert.Equal(2, list.GetItemCount());
                ListViewItem row = list.Items[0];
                Assert.Equal("Alice Martin<alice@example.org>", row.SubItems[3].Text);
                Assert.Equal("Meeting agenda", row.SubItems[4].Text);
                // The expected date goes through DateTime.ToString with the current culture, the
                // same as the cell text, so the test holds under any locale.
                Assert.Equal(new DateTime(2024, 5, 6, 9, 15, 0).ToString(), row.SubItems[5].Text);
                Assert.Equal("ds", ((OLVListSubItem)row.SubItems[1]).ImageSelector);
                Assert.Equal("de", ((OLVListSubItem)row.SubItems[2]).ImageSelector);
                // The second row's cell carries -1. In the list stub, CellImage finds no image for
                // -1, so that cell is drawn with text only.
                Assert.Equal(-1, ((OLVListSubItem)list.Items[1].SubItems[1]).ImageSelector);
            }
        }

        [Fact]
        public void Selecting_an_item_shows_its_headers_recipients_attachment_and_body()
        {
            using (Ui ui = new Ui())
            using (PSTConverter form = OpenStore(ui, Ui.Sample))
            {
                // Adding index 0 selects the first Inbox row; the wait on the subject box then
                // covers the form's loading of the preview.
                SelectFolder(form, "Inbox").SelectedIndices.Add(0);
                Ui.WaitFor(() => Ui.Get<TextBox>(form, "txtSubject").Text != "");
                Assert.Equal("Alice Martin<alice@example.org>", Ui.Get<TextBox>(form, "tbfrom").Text);
                Assert.Equal("Meeting agenda", Ui.Get<TextBox>(form, "txtSubject").Text);
                // Every recipient is followed by ";", even the only one, so a single-recipient
                // field still ends in a semicolon.
                Assert.Equal("Bob Stone<bob@example.org>;", Ui.Get<TextBox>(form, "txtTo").Text);
                Assert.Equal("Carol White<carol@example.org>;", Ui.Get<TextBox>(form, "txtCC").Text);
                Assert.Equal("agenda.txt", Ui.Get<ListView>(form, "lstAttachment").Items[0].Text);
                // The body text is written to FileDataTEXT.txt in the temp folder, so the test
                // reads the file rather than a control.
                Assert.Contains("the agenda for Monday", File.ReadAllText(Path.GetTempPath() + "FileDataTEXT.txt"));
            }
        }

        [Theory]
        [InlineData("Contacts", "Northwind Traders")]
        [InlineData("Calendar", "Room 4")]
        [InlineData("Tasks", "Send the invoices")]
        public void Selecting_a_contact_appointment_or_task_shows_its_summary(string folder, string expected)
        {
            using (Ui ui = new Ui())
            using (PSTConverter form = OpenStore(ui, Ui.Sample))
            {
                string summary = Ui.Get<string>(form, "TempLocation") + "testing.html";
                // The summary file is deleted first, so the assertion can only pass on a file
                // written by this selection and not on one left by an earlier run.
                File.Delete(summary);
                SelectFolder(form, folder).SelectedIndices.Add(0);
                Ui.WaitFor(() => Ui.Get<TextBox>(form, "txtSubject").Text != "");
                Assert.Contains(expected, File.ReadAllText(summary));
            }
        }

        [Fact]
        public void Checking_a_folder_checks_its_subfolders()
        {
            using (Ui ui = new Ui())
            using (PSTConverter form = OpenStore(ui, Ui.Sample))
            {
                TreeNode inbox = Ui.Get<TreeView>(form, "treeView1").Nodes.Find("Inbox", true).Single();
                // Unchecking the parent also unchecks its child, and checking it again re-checks
                // the child, so the state travels down the tree in both directions.
                inbox.Checked = false;
                Assert.False(inbox.Nodes[0].Checked);
                inbox.Checked = true;
                Assert.True(inbox.Nodes[0].Checked);
            }
        }
    }
}
