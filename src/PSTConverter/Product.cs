namespace PSTConverter
{
    /// <summary>
    /// The product details that CheckLicense reads from the registry or the update server.
    /// </summary>
    public class Product
    {
        public string pd_title = "";
        public string pd_version = "";
        public string pd_buyurl = "";
        public string pd_sales = "";
        public string pd_support = "";
        public string pd_helpurl = "";
        public string pd_support_url = "";
        public string pd_about_url = "";
        public string pd_contact_url = "";
        public string pd_demo_url = "";
    }

    /// <summary>
    /// The licence that CheckLicense reads from the stored activation data.
    /// </summary>
    public class Lisense
    {
        public string Product = "";
        public string Plan = "";
        public string email_id = "";
        public string machine_id = "";
        public string serial_no = "";
        public string start_date = "";
        public string expire_date = "";
        public string STATUS = "";
        public string pd_type = "";
        public string fileSupportEDB = "";
        public string fileSupportOST = "";
        public string fileSupportPST = "";
        public string fileSupportNSF = "";
        public string fileSupportMBOX = "";
        public string fileSupportEML = "";
        public string fileSupportMSG = "";
        public string signature = "";
    }
}
