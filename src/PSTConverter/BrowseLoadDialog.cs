/*
 * The caller reads CancelProcess after the dialog closes. Only the Open handler turns it false,
 * and only once the typed path names an existing file. That handler also copies the path into
 * PSTFilePath and points EDBTempPath at a PSTConverter folder under the user's temp path, creating
 * that folder if it is missing. Closing by Cancel, by Esc or from the title bar leaves every
 * public field at its starting value.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace PSTConverter
{
    /// <summary>
    /// Lets the user pick the Outlook data file to open, and hands back its path and a temp
    /// folder for the preview's files. CancelProcess stays true unless a file was opened.
    /// </summary>
    public class BrowseLoadDialog : Form
    {
        public Product pd;
        public bool CancelProcess = true;
        public string PSTFilePath = "";
        public string EDBTempPath = "";
        public string FileRecoveryType = "N";
        public bool advanceRecovery = false;

        private Label lblFile;
        private TextBox txtFilePath;
        private Button btnBrowse;
        private Button btnOpen;
        private Button btnCancel;

        public BrowseLoadDialog()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                // The "All files" entry lets any file be chosen. The Open handler checks only that
                // the file exists, not its extension.
                fileDialog.Filter = "Outlook data files (*.pst;*.ost)|*.pst;*.ost|All files (*.*)|*.*";
                if (fileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtFilePath.Text = fileDialog.FileName;
                }
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // File.Exists gives false for an empty box, a folder or a missing file, so the dialog
            // stays open. pd may be unset, which is why the title falls back to an empty string.
            if (!File.Exists(txtFilePath.Text))
            {
                MessageBox.Show("Please choose an existing PST or OST file.", pd == null ? "" : pd.pd_title);
                return;
            }
            PSTFilePath = txtFilePath.Text;
            // With a temp path of C:\Temp\, this gives C:\Temp\PSTConverter\. The trailing
            // separator lets callers append file names directly.
            EDBTempPath = Path.Combine(Path.GetTempPath(), "PSTConverter") + Path.DirectorySeparatorChar;
            // CreateDirectory does nothing when the folder already exists, so every open reuses
            // the same folder and nothing here empties it.
            Directory.CreateDirectory(EDBTempPath);
            CancelProcess = false;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblFile = new Label();
            this.txtFilePath = new TextBox();
            this.btnBrowse = new Button();
            this.btnOpen = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(12, 15);
            this.lblFile.Name = "lblFile";
            this.lblFile.Text = "PST / OST file :";
            this.txtFilePath.Location = new System.Drawing.Point(12, 35);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(380, 20);
            this.txtFilePath.TabIndex = 0;
            this.btnBrowse.Location = new System.Drawing.Point(398, 33);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 24);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.btnOpen.Location = new System.Drawing.Point(317, 75);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 26);
            this.btnOpen.TabIndex = 2;
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            this.btnCancel.Location = new System.Drawing.Point(398, 75);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOpen;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(485, 113);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BrowseLoadDialog";
            this.ShowInTaskbar = false;
            this.Text = "Open Database";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
