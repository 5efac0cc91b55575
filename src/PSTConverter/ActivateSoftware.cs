/*
 * A dialog whose caller must set pd and lc before it is shown, because the Load handler reads both
 * to fill the two labels and the Activate handler reads pd for its message titles. A key that is
 * empty after trimming is refused here. Any other key goes to LicenseServer.Activate with the
 * product title, and the returned string is shown as it is. The dialog then stays open for another
 * try.
 */
using System;
using System.Windows.Forms;
using Licensing;

namespace PSTConverter
{
    /// <summary>
    /// Takes an activation key and hands it to the vendor's licence server, then shows the
    /// server's answer. Nothing here judges the key or writes licence data.
    /// </summary>
    public class ActivateSoftware : Form
    {
        public Product pd;
        public Lisense lc;

        private Label lblProduct;
        private Label lblLicense;
        private Label lblKey;
        private TextBox txtKey;
        private Button btnActivate;
        private Button btnCancel;

        public ActivateSoftware()
        {
            InitializeComponent();
        }

        private void ActivateSoftware_Load(object sender, EventArgs e)
        {
            lblProduct.Text = "Product : " + pd.pd_title + " " + pd.pd_version;
            lblLicense.Text = "Licence : " + lc.Plan + " " + lc.STATUS;
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            // Trim removes only outer whitespace. Because the box is multiline, a key pasted
            // across lines keeps its inner line breaks when it is sent.
            string key = txtKey.Text.Trim();
            if (key == "")
            {
                MessageBox.Show("Please enter the activation key.", pd.pd_title);
                txtKey.Focus();
                return;
            }
            string answer = new LicenseServer().Activate(pd.pd_title, key);
            MessageBox.Show(answer, pd.pd_title);
            // Focus goes back to the box after any answer, so a refused key can be edited and sent
            // again without closing the dialog.
            txtKey.Focus();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblProduct = new Label();
            this.lblLicense = new Label();
            this.lblKey = new Label();
            this.txtKey = new TextBox();
            this.btnActivate = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblProduct.AutoSize = true;
            this.lblProduct.Location = new System.Drawing.Point(12, 12);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Text = "Product :";
            this.lblLicense.AutoSize = true;
            this.lblLicense.Location = new System.Drawing.Point(12, 34);
            this.lblLicense.Name = "lblLicense";
            this.lblLicense.Text = "Licence :";
            this.lblKey.AutoSize = true;
            this.lblKey.Location = new System.Drawing.Point(12, 64);
            this.lblKey.Name = "lblKey";
            this.lblKey.Text = "Activation key :";
            this.txtKey.Location = new System.Drawing.Point(12, 84);
            this.txtKey.Multiline = true;
            this.txtKey.Name = "txtKey";
            this.txtKey.ScrollBars = ScrollBars.Vertical;
            this.txtKey.Size = new System.Drawing.Size(440, 60);
            this.txtKey.TabIndex = 0;
            this.btnActivate.Location = new System.Drawing.Point(296, 154);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(75, 26);
            this.btnActivate.TabIndex = 1;
            this.btnActivate.Text = "Activate";
            this.btnActivate.Click += new EventHandler(this.btnActivate_Click);
            this.btnCancel.Location = new System.Drawing.Point(377, 154);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(464, 192);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblLicense);
            this.Controls.Add(this.lblKey);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivateSoftware";
            this.ShowInTaskbar = false;
            this.Text = "Activation key";
            this.Load += new EventHandler(this.ActivateSoftware_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
