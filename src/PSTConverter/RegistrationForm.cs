/*
 * Shows read-only details that the caller supplies. Each setter replaces one of three values and
 * rebuilds the whole list, so the setters may be called in any order and more than once. The list
 * stays empty until the first setter runs. Values not yet set show as blanks, because the defaults
 * hold empty strings, and the edition shows as Unlicensed.
 */
using System;
using System.Windows.Forms;
using PSTConverter;

namespace RegistrationForms
{
    /// <summary>
    /// Shows the product, the licence and the edition that the main window hands in.
    /// </summary>
    public class RegistrationForm : Form
    {
        private Product product = new Product();
        private Lisense license = new Lisense();
        /// <summary>
        /// "1" is only a default. ShowDetails treats every value except "2" alike.
        /// </summary>
        private string softwareAs = "1";

        private ListView lstDetails;
        private ColumnHeader colName;
        private ColumnHeader colValue;
        private Button btnClose;

        public RegistrationForm()
        {
            InitializeComponent();
        }

        /// <summary>Takes the product.</summary>
        public void SetProduct(Product pd)
        {
            // A null pd makes ShowDetails throw when it reads pd_title. The same holds for a null
            // lc in SetLicense.
            product = pd;
            ShowDetails();
        }

        /// <summary>Takes the licence.</summary>
        public void SetLicense(Lisense lc)
        {
            license = lc;
            ShowDetails();
        }

        /// <summary>Takes the edition: "2" licensed, anything else unlicensed.</summary>
        public void SetEdition(string edition)
        {
            softwareAs = edition;
            ShowDetails();
        }

        private void ShowDetails()
        {
            // Clearing first keeps repeated setter calls from stacking duplicate rows.
            lstDetails.Items.Clear();
            AddDetail("Product", product.pd_title + " " + product.pd_version);
            AddDetail("Plan", license.Plan);
            AddDetail("E-mail", license.email_id);
            AddDetail("Start date", license.start_date);
            AddDetail("Expiry date", license.expire_date);
            AddDetail("Status", license.STATUS);
            // Only the exact string "2" reads as Licensed. "2 ", "02" and null all show
            // Unlicensed.
            AddDetail("Edition", softwareAs == "2" ? "Licensed" : "Unlicensed");
        }

        private void AddDetail(string name, string value)
        {
            // The first string becomes the item's text in colName. The second becomes its subitem
            // in colValue.
            lstDetails.Items.Add(new ListViewItem(new[] { name, value }));
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lstDetails = new ListView();
            this.colName = new ColumnHeader();
            this.colValue = new ColumnHeader();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.colName.Text = "";
            this.colName.Width = 110;
            this.colValue.Text = "";
            this.colValue.Width = 300;
            this.lstDetails.Columns.AddRange(new ColumnHeader[] { this.colName, this.colValue });
            this.lstDetails.FullRowSelect = true;
            this.lstDetails.HeaderStyle = ColumnHeaderStyle.None;
            this.lstDetails.Location = new System.Drawing.Point(12, 12);
            this.lstDetails.Name = "lstDetails";
            this.lstDetails.Size = new System.Drawing.Size(420, 150);
            this.lstDetails.TabIndex = 0;
            this.lstDetails.View = View.Details;
            this.btnClose.Location = new System.Drawing.Point(357, 172);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 26);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(444, 210);
            this.Controls.Add(this.lstDetails);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegistrationForm";
            this.ShowInTaskbar = false;
            this.Text = "Activation key";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
