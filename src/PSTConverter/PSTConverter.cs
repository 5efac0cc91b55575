/*
 * Drives the main converter window. The user picks a PST or OST store, and a background worker
 * walks it with Aspose.Email into a checkbox tree of folders. Selecting a folder reads its
 * messages on another worker into the list and caches both the messages and their header rows on
 * that folder's clsFolderList entry. Selecting a row previews it by writing attachments and body
 * files to temp paths and pointing the embedded browser at them. At load time the window resolves
 * product details and license state from the current user's registry, downloading product XML when
 * none is cached, and sets the title from them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Paravit;

namespace PSTConverter
{
   
    public partial class PSTConverter : System.Windows.Forms.Form
    {
       string fileid = "";  string tmci = ""; static bool isFileLoaded = false;
        string TempLocation = "";
        string ExternalFilePath = "";
        string InternalFilePath = "";
        string InternalFileName = ""; string InternalFileFolder = ""; string ExternalFileName = ""; string ExternalFileFolder = "";
        /// <summary>
        /// Decides how list rows are interpreted. The two image getters cast each row to
        /// MailLinkList for "E", to clsMessageHeader for "EX", "A" or "N", and to ExMailHeaderClass
        /// otherwise. Export runs only for "P" or "N". The open dialog overwrites this value with
        /// its own choice.
        /// </summary>
        string FileRecoveryType = "N";
        string KeyWordVar = "";
        bool AdvanceRecovery;
        string LicenseData = "";
        string SelectedFolderName = ""; string SelectedFolderPath = ""; string SelectedContainerClass = ""; string CurrentStorePath = "";
        List<Mime> MimeList = new List<Mime>();
        List<clsMessageHeader> MessageHeaderList = new List<clsMessageHeader>();

        List<Mime> MimeList1 = new List<Mime>();
        List<clsMessageHeader> MessageHeaderList1 = new List<clsMessageHeader>();

        List<Mime> MimeList2 = new List<Mime>();
        List<clsMessageHeader> MessageHeaderList2 = new List<clsMessageHeader>();

        /// <summary>
        /// Assigned by the using blocks in LoadPstFile and LoadFolderMessages. After either method
        /// returns, it refers to a store that has already been disposed, so code outside those
        /// blocks reopens the file by path instead of using it.
        /// </summary>
        private PersonalStorage pst;
        /// <summary>
        /// Holds one entry per folder, pairing its FolderInfo with its tree node. LoadPstFile and
        /// PopulateTreeView append to it, treeView1_AfterSelect finds the selected folder by node
        /// reference, and the export dialogs receive the whole list. Each entry also caches the
        /// folder's messages and header rows once they have been read.
        /// </summary>
        List<clsFolderList> NodeLists = new List<clsFolderList>();
        /// <summary>
        /// Messages of the folder being read, in extraction order. treeView1_AfterSelect replaces
        /// it with a new list before each uncached read, and LoadFolderMessages fills it. The same
        /// list object is then stored on the folder entry, so later selections of that folder use
        /// the cached copy.
        /// </summary>
        List<MapiMessage> MessageList = new List<MapiMessage>();
       
        /// <summary>
        /// Header rows that go with MessageList. Each row's szNo is the index OpenRecoveredMessages
        /// uses to fetch the full message.
        /// </summary>
        public List<ExMailHeaderClass> tempMessageHeaderList = new List<ExMailHeaderClass>();
        /// <summary>
        /// Folder entry for the current tree selection, or null when the selected node has no
        /// entry, such as a store root. The message worker reads this field when it runs rather
        /// than taking it as an argument.
        /// </summary>
        private clsFolderList CurrentClsFolderList;
       List<string> NameList = new List<string>();
        PSTConverter frm;

        private ExMailBoxFolderTreeClass CurrentFolder;

        BackgroundWorker backgroundWorker1;
        BackgroundWorker backgroundWorker2;

        bool EmailOperationFlag = false;
        /// <summary>
        /// Edition code passed to every dialog: "2" when CheckLicense reports a licensed copy and
        /// "1" otherwise. It is set by the title update at load time.
        /// </summary>
        string mailConverterSoftwareAs = "1";
        /// <summary>
        /// ProductToken is appended to the query of the product-information download.
        /// RegistryKeyName is the subkey under the current user's hive where the product XML and
        /// the encoded license text are cached.
        /// </summary>
        string ProductToken = "YOUR_PRODUCT_TOKEN";
        string RegistryKeyName = @"SOFTWARE_REGISTRY_KEY_PLACEHOLDER";
        /// <summary>
        /// Static, so every instance shares it. The title update overwrites it with the product
        /// title parsed in CheckLicense.
        /// </summary>
        public static string PdName = "PST Converter";
        /// <summary>
        /// Filled field by field from the decoded license XML in CheckLicense and handed to the
        /// activation and registration dialogs. For any element a later parse does not reach, it
        /// keeps the values from earlier calls.
        /// </summary>
        private Lisense CurrentLicense = new Lisense();
        /// <summary>
        /// Product details parsed by CheckLicense. Its title is the caption of most message boxes,
        /// and its URL fields are opened by the help buttons. Fields missing from the parsed XML
        /// keep whatever value they already had.
        /// </summary>
        private Product pd = new Product();
        long totalItemCount;
        long processedItemCount;
        long failedItemCount;
        List<ExMailBoxFolderTreeClass> FolderTreeList = new List<ExMailBoxFolderTreeClass>();
        List<ExMailBoxDetailsClass> MailBoxDetailsList = new List<ExMailBoxDetailsClass>();
        List<ExMailHeaderClass> MailHeaderList = new List<ExMailHeaderClass>();
        static bool isRegistered = false;
        /// <summary>
        /// Two image lists, set to 32-bit colour and 16x16 in PSTConverter_Load and wrapped by
        /// iconListManager. That manager adds one icon per saved attachment file for the attachment
        /// list.
        /// </summary>
        private ImageList smallIconList = new ImageList();
        private ImageList largeIconList = new ImageList();
        private IconListManager iconListManager;
        private static List<ExMailBoxTableList> TableList = new List<ExMailBoxTableList>();
        List<ExMailBoxTableColumnList> TableColumnList = new List<ExMailBoxTableColumnList>();
        Hashtable tableColumns = new Hashtable();
        static Hashtable ColumnTable = new Hashtable();
        List<ExMailHeaderClass> HeaderList;
        List<ExSetColumnNameWithIndex> ColumnIndexList;
        BackgroundWorker backgroundWorker3;

        /// <summary>
        /// InitializeComponent must come first because every later step and handler relies on the
        /// designer-created controls. ServicePointManager settings apply to the whole process. The
        /// protocol list and the certificate callback therefore also govern the product-information
        /// download in CheckLicense and any other web request the process makes.
        /// </summary>
        public PSTConverter()
        {
            InitializeComponent();
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // The callback is added with +=, so each constructed window adds one more handler to
            // the static, process-wide delegate.
            AddCertificateValidation();
        }

        public void AddCertificateValidation()
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback(ValidateServerCertificate);
        }

        /// <summary>
        /// Accepts a server certificate only when the TLS stack reported no policy errors at all. A
        /// name mismatch, an untrusted chain or a missing certificate each make it return false,
        /// which fails the request.
        /// </summary>
        public static bool ValidateServerCertificate(object sender,X509Certificate certificate,X509Chain chain,System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Runs from PSTConverter_Load after the designer has built the columns. The keys name
        /// images in imageListMessages. olvColumn9 gets the attachment marker and olvColumn10 the
        /// item-type icon, each computed per row by the getters below.
        /// </summary>
        void SetupImageGetters()
        {
            olvColumn9.ImageKey = "ds";
            olvColumn10.ImageKey = "de";
            olvColumn9.ImageGetter = new ImageGetterDelegate(GetAttachmentImage);
            olvColumn10.ImageGetter = new ImageGetterDelegate(GetItemTypeImage);
        }

        /// <summary>
        /// Returns the image key "ds" when the row's szATTSTAT is not empty, otherwise -1, which
        /// draws no image. The row is cast according to FileRecoveryType. Any exception, including
        /// an InvalidCastException when the row belongs to another type, ends in the catch and also
        /// yields -1.
        /// </summary>
        private Object GetAttachmentImage(Object rowObject)
        {            
            try
            {
                if (rowObject != null)
                {
                    if (FileRecoveryType == "E")
                    {
                        MailLinkList m;
                        m = (MailLinkList)rowObject;
                        if (m.szATTSTAT != "")
                        {
                            return "ds";
                        }
                        else
                        {
                            return -1;
                        }                    
                    }
                    if (FileRecoveryType == "EX" || FileRecoveryType == "A" || FileRecoveryType == "N")
                    {
                        clsMessageHeader m;
                        m = (clsMessageHeader)rowObject;
                        if (m.szATTSTAT != "")
                        {
                            return "ds";
                        }
                        else
                        {
                            return -1;
                        }
                    }

                    ExMailHeaderClass m1;
                    m1 = (ExMailHeaderClass)rowObject;
                    
                     // LoadFolderMessages sets szATTSTAT to "Yes" or "". For its rows this test is
                     // therefore simply whether the message had at least one attachment.
                     if (m1.szATTSTAT != "")
                     {
                        return "ds";
                     }
                     else
                     {
                        return -1;
                     }             
                    
                }
                else
                {
                    return -1;
                }
               
            }
            catch
            {
                return -1;
            }

           
        }

        /// <summary>
        /// Maps a row's szTYPE text to an image key in imageListMessages, falling back to
        /// "Mail.png". The tests are ordinal, case-sensitive Contains checks taken in order, so the
        /// first match decides. For an ExMailHeaderClass row, "IPM.Task" returns "task" and
        /// "IPM.Note" returns "Mail.png". Null rows and any exception return -1, meaning no image.
        /// </summary>
        private Object GetItemTypeImage(Object rowObject)
        {
            try
            {
                if (rowObject != null)
                {

                    // For MailLinkList rows, a type mentioning zip wins over every later test, so
                    // a type containing both "zip" and "ics" shows "de".
                    if (FileRecoveryType == "E")
                    {
                        MailLinkList m;
                        m = (MailLinkList)rowObject;
                        if (m.szTYPE.Contains("zip") || m.szTYPE.Contains("ZIP"))
                        {
                            return "de";
                        }
                        else if (m.szTYPE.Contains("ics") || m.szTYPE.Contains("ICS"))
                        {
                            return "cal";
                        }
                        else if (m.szTYPE.Contains("msg") || m.szTYPE.Contains("MSG") || m.szTYPE.Contains("eml"))
                        {
                            return "eml";
                        }
                        else if (m.szTYPE.Contains("Task") || m.szTYPE.Contains("TASK") || m.szTYPE.Contains("task"))
                        {
                            return "task";
                        }
                        else
                        {
                            return "Mail.png";
                        }
                    }
                    // clsMessageHeader rows all get "de" without their type being examined.
                    if (FileRecoveryType == "EX" || FileRecoveryType == "A" || FileRecoveryType == "N")
                    {
                        clsMessageHeader m;
                        m = (clsMessageHeader)rowObject;
                        return "de";
                    }
                    else
                    {
                        ExMailHeaderClass m1;
                        m1 = (ExMailHeaderClass)rowObject;

                        // For ExMailHeaderClass rows the test order is msg, then calendar (ics or
                        // mtg), then task, then contact, then zip.
                        if (m1.szTYPE.Contains("msg") || m1.szTYPE.Contains("MSG"))
                        {
                            return "eml";
                        }
                        if (m1.szTYPE.Contains("ics") || m1.szTYPE.Contains("ICS") || m1.szTYPE.Contains("mtg") || m1.szTYPE.Contains("MTG"))
                        {
                            return "cal";
                        }
                        else if (m1.szTYPE.Contains("Task") || m1.szTYPE.Contains("TASK"))
                        {
                            return "task";
                        }
                        else if (m1.szTYPE.Contains("contact") || m1.szTYPE.Contains("CONTACT"))
                        {
                            return "vcl";
                        }
                        if (m1.szTYPE.Contains("zip") || m1.szTYPE.Contains("ZIP"))
                        {
                            return "de";
                        }
                        else
                        {
                            return "Mail.png";
                        }
                    }
                   
                }
                else
                {
                    return -1;
                }
            }
            catch
            {
                return -1;
            }
        }

       

        /// <summary>
        /// Starts a one-off worker whose only job is to marshal UpdateTitle back to the UI thread.
        /// Control.Invoke waits for the delegate to finish. The worker thread therefore blocks
        /// while CheckLicense runs its WMI query, registry reads and possible download on the UI
        /// thread.
        /// </summary>
        private void  UpdateTitleInBackground()
        {
            BackgroundWorker titleWorker = new BackgroundWorker();
            titleWorker.DoWork += new DoWorkEventHandler(backgroundWorker2_DoWork);
            titleWorker.RunWorkerAsync();
        }

        /// <summary>
        /// On the worker thread InvokeRequired is true, so UpdateTitle runs on the UI thread and
        /// this method returns. The code below that check runs only when the handler is called on
        /// the UI thread directly, and it repeats UpdateTitle step for step.
        /// </summary>
        void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(UpdateTitle));
                return;
            }
            if (this.CheckLicense())
            {

                try
                {
                    // A passing license check sets the edition to "2". The title joins the product
                    // title and version with no separator, so "Tool" and "1.0" give "Tool1.0".
                    mailConverterSoftwareAs = "2";
                    PdName = pd.pd_title;
                    this.Text = PdName + "" + pd.pd_version;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, pd.pd_title);
                }

            }
            else
            {
                try
                {
                    mailConverterSoftwareAs = "1";
                    PdName = pd.pd_title;
                    this.Text = PdName + "" + pd.pd_version;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, pd.pd_title);
                }
            }           
        }

        /// <summary>
        /// Same steps as the worker body. CheckLicense decides the edition code, then PdName and
        /// the window title are rebuilt from pd, which CheckLicense has just filled. Exceptions
        /// while reading pd are shown in a message box rather than thrown.
        /// </summary>
        private void UpdateTitle()
        {
            if (this.CheckLicense())
            {
                try
                {
                    PdName = pd.pd_title;
                    mailConverterSoftwareAs = "2";
                    this.Text = PdName + "" + pd.pd_version;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, pd.pd_title);
                }
            }
            else
            {
                try
                {
                    mailConverterSoftwareAs = "1";
                    PdName = pd.pd_title;
                    this.Text = PdName + "" + pd.pd_version;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, pd.pd_title);
                }
            }
        }

        /// <summary>
        /// Reverses a length-prefixed gzip encoding. The Base64 text decodes to a 4-byte integer,
        /// read by BitConverter in the machine's byte order, that gives the uncompressed size,
        /// followed by the gzip stream. For a 30-byte decoded array, bytes 0 to 3 give the size and
        /// the other 26 bytes are copied into the memory stream. The result is the buffer decoded
        /// as UTF-8.
        /// </summary>
        private string DecompressString(string encodedData)
        {
            // Invalid Base64 throws FormatException here. Both callers wrap this method in try
            // blocks.
            byte[] gzipBytes = Convert.FromBase64String(encodedData);
            using (MemoryStream ms = new MemoryStream())
            {
                int msgLength = BitConverter.ToInt32(gzipBytes, 0);
                ms.Write(gzipBytes, 4, gzipBytes.Length - 4);
                byte[] buffer = new byte[msgLength];
                // Writing left the position at the end of the stream. Without this rewind,
                // GZipStream would start reading at the end and find no data.
                ms.Position = 0;
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Decompress))
                {
                    zip.Read(buffer, 0, buffer.Length);
                }
                return Encoding.UTF8.GetString(buffer);
            }
        }

        /// <summary>
        /// Decrypts Base64 AES text. A key and IV are derived with Rfc2898DeriveBytes (PBKDF2) from
        /// a fixed passphrase and salt. The cipher text is run through a decrypting CryptoStream,
        /// and the plaintext bytes are read as UTF-16. Bad input, such as invalid Base64 or wrong
        /// padding, throws, and both callers catch it.
        /// </summary>
        private static string DecryptString(String cipherText)
        {
            string key = "DECRYPTION_KEY_PLACEHOLDER";
            // Spaces become '+' again because form and query encoding turn '+' into a space.
            // Base64 uses '+' as a digit, so a value that passed through such encoding would
            // otherwise fail to decode.
            cipherText = cipherText.Replace(" ", "+");
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            using (Aes encryptor = Aes.Create())
            {
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(key, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
                // Key and IV come from the same derived byte stream, in order. The first 32 bytes
                // form the AES-256 key and the next 16 the IV, so swapping these two calls would
                // produce a different key and IV.
                encryptor.Key = pdb.GetBytes(32);
                encryptor.IV = pdb.GetBytes(16);
                using (MemoryStream ms = new MemoryStream())
                {
                    // The decryptor writes plaintext into ms. Close flushes the final block and
                    // strips the padding before the bytes are read.
                    using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(cipherBytes, 0, cipherBytes.Length);
                        cs.Close();
                    }
                    // MemoryStream.ToArray still works after CryptoStream has closed the stream.
                    // Encoding.Unicode reads the bytes as UTF-16LE, so the plaintext must have
                    // been encoded that way before encryption.
                    cipherText = Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return cipherText;
        }

        // This function is used to Check Serial Key validation
        private Boolean CheckLicense()
        {
            // Reads two cached values from the registry key: one holds product XML, the other
            // holds encrypted, compressed license XML. Product XML missing from the registry is
            // downloaded, cached and then parsed into pd. The license text is decrypted and
            // decompressed into XML, and each UPD element is copied into CurrentLicense. The
            // method returns true only when the resulting STATUS is "NEW". When no license text
            // has been read, mbID stays empty and the result is false.
            string mbID = "";
            string productXml = "";

            //Machine ID.
            ManagementObjectSearcher mydiskid = new ManagementObjectSearcher("SELECT * FROM Win32_processor");
            foreach (ManagementObject moda in mydiskid.Get())
            {
                moda["ProcessorId"].ToString();

            }

            string Keyname = RegistryKeyName;
            Microsoft.Win32.RegistryKey key;

            // OpenSubKey returns null when the key does not exist. That skips both registry reads
            // and leaves productXml empty, so the download below runs.
            key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Keyname);

            if (key != null)
            {
                string[] keyvalues = key.GetValueNames();

                // Only two value names are read: one supplies the license text and the other the
                // cached product XML. Every other value under the key is ignored.
                foreach (string keyvalue in keyvalues)
                {
                    object o = key.GetValue(keyvalue);
                    if (keyvalue == "xxemwpd")
                    {
                        LicenseData = o.ToString();
                    }
                    if (keyvalue == "xxemwpt")
                    {
                        productXml = o.ToString();
                    }
                }

                try
                {

                    // mbID is set to the raw text before decoding. If decryption or decompression
                    // throws, the empty catch swallows it and mbID keeps the encoded text. The XML
                    // parse below then fails, and the result rests on whatever STATUS
                    // CurrentLicense already held.
                    mbID = LicenseData;

                    mbID = DecompressString(DecryptString(mbID));
                }
                catch
                {
                }
            }

            // The download happens only when no product XML was cached. If it fails, a minimal
            // document with empty title and version takes its place. Either text is written to the
            // registry, so later calls find a cached value and do not download again.
            if (productXml == "")
            {
                string urltoget = @"https://updates.example/govt/update.php?t=" + ProductToken;
                byte[] buffer = null;

                try
                {
                    using (WebClient wc = new WebClient())
                    {
                        buffer = wc.DownloadData(urltoget);
                    }
                }
                catch
                {
                }

                if (buffer != null)
                {
                    productXml = System.Text.Encoding.GetEncoding("UTF-8").GetString(buffer);

                }
                else
                {
                    productXml = "<PD><title></title><version></version></PD>";
                }

                SetDRegistryKeyforHTML(productXml);
            }

            if (productXml != "")
            {
                try
                {
                    // Each Element(...).Value call throws when that element is missing, and the
                    // empty catch stops the loop there; fields already set keep their new values.
                    // With the minimal fallback document, title and version are set to empty
                    // strings, the BuyUrl lookup throws, and the remaining pd fields stay as they
                    // were.
                    XDocument xdoc = XDocument.Parse(productXml);

                    if (xdoc != null)
                    {
                        foreach (XElement xel in xdoc.Elements("PD"))
                        {
                            pd.pd_title = xel.Element("title").Value.ToString();
                            pd.pd_version = xel.Element("version").Value.ToString();
                            pd.pd_buyurl = xel.Element("BuyUrl").Value.ToString();
                            pd.pd_sales = xel.Element("Sales").Value.ToString();
                            pd.pd_support = xel.Element("Support").Value.ToString();
                            pd.pd_helpurl = xel.Element("helpurl").Value.ToString();
                            pd.pd_support_url = xel.Element("support_url").Value.ToString();
                            pd.pd_about_url = xel.Element("about_url").Value.ToString();
                            pd.pd_contact_url = xel.Element("contact_url").Value.ToString();
                            pd.pd_demo_url = xel.Element("demo_url").Value.ToString();
                        }
                    }
                }
                catch
                {
                }
            }

            if (mbID != "")
            {
                if (mbID != null)
                {
                    try
                    {
                        XDocument xdx = XDocument.Parse(mbID);

                        String UPDCond = "";

                        if (xdx != null)
                        {
                            // Each UPD element overwrites the same CurrentLicense fields, so with
                            // several elements the last one wins. A missing required element
                            // throws out of the loop into the outer catch.
                            foreach (XElement xel in xdx.Root.Elements("UPD"))
                            {
                                CurrentLicense.Product = xel.Element("Product").Value.ToString();
                                CurrentLicense.Plan = xel.Element("Plan").Value.ToString();
                                CurrentLicense.email_id = xel.Element("email_id").Value.ToString();
                                CurrentLicense.machine_id = xel.Element("machine_id").Value.ToString();
                                CurrentLicense.serial_no = xel.Element("user_id").Value.ToString();
                                CurrentLicense.start_date = xel.Element("start_date").Value.ToString();
                                CurrentLicense.expire_date = xel.Element("expire_date").Value.ToString();
                                CurrentLicense.STATUS = xel.Element("STATUS").Value.ToString();

                                // The Type element and, for the pro type, the file-support flags
                                // are optional. A missing element throws into this inner catch,
                                // and processing continues with the signature.
                                try
                                {
                                    CurrentLicense.pd_type = xel.Element("Type").Value.ToString();
                                    if (CurrentLicense.pd_type == "EMLMBOXCONVERTERPRO")
                                    {
                                        CurrentLicense.fileSupportEDB = xel.Element("fileSupportEDB").Value.ToString();
                                        CurrentLicense.fileSupportOST = xel.Element("fileSupportOST").Value.ToString();
                                        CurrentLicense.fileSupportPST = xel.Element("fileSupportPST").Value.ToString();
                                        CurrentLicense.fileSupportNSF = xel.Element("fileSupportNSF").Value.ToString();
                                        CurrentLicense.fileSupportMBOX = xel.Element("fileSupportMBOX").Value.ToString();
                                        CurrentLicense.fileSupportEML = xel.Element("fileSupportEML").Value.ToString();
                                        CurrentLicense.fileSupportMSG = xel.Element("fileSupportMSG").Value.ToString();
                                    }
                                }
                                catch
                                {
                                }

                                CurrentLicense.signature = xel.Element("signature").Value.ToString();

                                UPDCond = "" + CurrentLicense.Product + CurrentLicense.serial_no + CurrentLicense.start_date + CurrentLicense.expire_date + "";

                                UPDCond = UPDCond.ToLower();

                                UPDCond = ComputeMd5Hash(UPDCond);

                                UPDCond = UPDCond.ToUpper();

                                if (CurrentLicense.STATUS == "NEW")
                                {
                                    if (CurrentLicense.signature == UPDCond)
                                    {

                                    }
                                }

                            }
                        }

                    }
                    catch
                    {
                    }

                }
                // STATUS alone decides the return value: "NEW" gives true, and any other value,
                // including null, gives false.
                if (CurrentLicense.STATUS == "NEW")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;

        }


        /// <summary>
        /// Hashes the text as encoded by Encoding.Default, the machine's ANSI code page, so
        /// non-ASCII input can hash differently on machines with different code pages. Each of the
        /// 16 hash bytes becomes two uppercase hex digits, so 0x0A becomes "0A", giving a
        /// 32-character string.
        /// </summary>
        private String ComputeMd5Hash(string toEncrypt)
        {
            MD5 md5 = MD5.Create();
            byte[] inputBytes = System.Text.Encoding.Default.GetBytes(toEncrypt);
            byte[] hash = md5.ComputeHash(inputBytes);
            // step 2, convert byte array to hex string

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();

        }


        /// <summary>
        /// CreateSubKey opens the key under the current user's hive, or creates it when absent. The
        /// product XML is stored as a string value under the name CheckLicense reads back,
        /// replacing any earlier value.
        /// </summary>
        private void SetDRegistryKeyforHTML(string pdhtml)
        {
            string Keyname = RegistryKeyName;
            Microsoft.Win32.RegistryKey key1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Keyname);
            key1.SetValue("xxemwpt", pdhtml, Microsoft.Win32.RegistryValueKind.String);
        }

        /// <summary>
        /// AutoResizeColumns runs first, then every width is overwritten from a fifteenth of the
        /// list width, with a minimum of 1. The three icon columns get one unit and the From,
        /// Subject and Date columns four units each. With a 644-pixel list the unit is 42, so the
        /// widths are 42, 42, 42, 168, 168 and 168. The six indexes assume the six designer columns
        /// in designer order.
        /// </summary>
        void ResizeListColumns(FastObjectListView lstEmailInfo)
        {
            lstEmailInfo.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            int avgcolwidth = lstEmailInfo.Width / 15 == 0 ? 1 : lstEmailInfo.Width / 15;
            lstEmailInfo.Columns[0].Width = avgcolwidth;                   
            lstEmailInfo.Columns[1].Width = avgcolwidth;
            lstEmailInfo.Columns[2].Width = avgcolwidth;
            lstEmailInfo.Columns[3].Width = avgcolwidth * 4;
            lstEmailInfo.Columns[4].Width = avgcolwidth * 4;
            lstEmailInfo.Columns[5].Width = avgcolwidth * 4;


        }

        /// <summary>
        /// Shows the open dialog modally. Its FormClosed handler runs before ShowDialog returns.
        /// Unless the user cancelled, it copies the chosen temp folder, recovery type, store path
        /// and recovery option into fields and starts a new worker that loads the store into the
        /// tree.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BrowseLoadDialog openDialog = new BrowseLoadDialog();
            openDialog.Owner = this;
            openDialog.pd = pd;
            openDialog.StartPosition = FormStartPosition.CenterScreen;
            openDialog.FormClosed += new FormClosedEventHandler(delegate (object obj, FormClosedEventArgs arg)
            {
                if (openDialog != null)
                {
                    if (!openDialog.CancelProcess)
                    {                       
                        TempLocation = openDialog.EDBTempPath;
                        FileRecoveryType = openDialog.FileRecoveryType;
                        InternalFilePath = openDialog.PSTFilePath;
                        EmailOperationFlag = false;
                        AdvanceRecovery = openDialog.advanceRecovery;
                        backgroundWorker1 = new BackgroundWorker();
                        backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
                        backgroundWorker1.RunWorkerAsync();
                        // Clearing the captured variable makes the null check above skip any later
                        // run of this handler for the same dialog.
                        openDialog = null;
                    }
                }
                
                
            });
            openDialog.ShowDialog();
        }

        /// <summary>
        /// Runs on a thread-pool thread, so every control change is marshalled through
        /// treeView1.Invoke. The progress bar stays visible for the duration of LoadPstFile. The
        /// closing message box appears even when the file was missing or failed to open, because
        /// LoadPstFile swallows its errors.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate { pb.Visible = true; });
            }
            else
            {               
                    pb.Visible = true;
            }

            LoadPstFile(InternalFilePath);

            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate { pb.Visible = false; });
            }
            else
            {                    
                    pb.Visible = false;
            }
            MessageBox.Show("PST/OST file has been loaded.", pd.pd_title);

        }

        
        /// <summary>
        /// Decrypts and decompresses embedded license text into XML and passes it as a stream to
        /// Aspose.Email's License.SetLicense before the store is opened. Every error is swallowed,
        /// so a failure here leaves the library in whatever licensing state it had, and loading
        /// continues.
        /// </summary>
        private void RegisterLicense()
        {
            try
            {
                try
                {
                    String licenseData = "ASPOSE_LICENSE_PLACEHOLDER";
                    FileInfo fi = new FileInfo(System.Windows.Forms.Application.StartupPath + "");
                    String p = fi.LastWriteTimeUtc.Year.ToString() + fi.LastWriteTimeUtc.Month.ToString() + fi.LastWriteTimeUtc.Day.ToString() + fi.LastWriteTimeUtc.Hour.ToString() + fi.LastWriteTimeUtc.Minute.ToString() + fi.LastWriteTimeUtc.Second.ToString();
                    p = p.Replace("+", "");
                    p = p.Replace("-", "");
                    p = p.Replace("UTC", "");
                    Aspose.Email.License pl = new Aspose.Email.License();
                    licenseData = DecryptString(licenseData);
                    String licenseXml = DecompressString(licenseData);
                    System.IO.Stream licenseStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(licenseXml));
                    licenseStream.Seek(0, System.IO.SeekOrigin.Begin);
                    pl.SetLicense(licenseStream);
                    licenseStream.Close();
                }
                catch
                {
                }                
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds a root node for the store path, then opens the store and adds each top-level folder
        /// as a checked child, recursing through PopulateTreeView. Each folder and its node are
        /// recorded in NodeLists. The store is disposed when the using block ends, so later steps
        /// keep only the FolderInfo values and reopen the file by path. A missing file adds nothing
        /// and only resets the progress bar.
        /// </summary>
        void LoadPstFile(String FilePath)
        {
            TreeNode treeNode = null;
            if (System.IO.File.Exists(FilePath))
            {
                int imageindex = 0;
                if (treeView1.InvokeRequired)
                {
                    // Invoke blocks until the UI thread has added the node, so treeNode is set
                    // before the code below uses it. The worker-thread path passes the path as key
                    // and text with image index 0; the direct path passes only the text.
                    treeView1.Invoke((MethodInvoker)delegate { treeNode = treeView1.Nodes.Add(FilePath, FilePath, imageindex, imageindex); });
                }
                else
                {
                    treeNode = treeView1.Nodes.Add(FilePath);
                }               

                try
                {
                    RegisterLicense();
                    using (pst = PersonalStorage.FromFile(FilePath))
                    {
                        FolderInfoCollection folderList = pst.RootFolder.GetSubFolders();

                        foreach (FolderInfo folderInfo1 in folderList)
                        {
                            try 
                            {
                                TreeNode childNode1 = null;
                                // ContentCount is read on the worker thread before marshalling. A
                                // non-zero count is appended to the node text, so a folder named
                                // Inbox with 12 items shows as "Inbox (12)" while its key stays
                                // the bare display name.
                                int contentCount = folderInfo1.ContentCount;    
                                
                                if (treeView1.InvokeRequired)
                                {
                                    treeView1.Invoke((MethodInvoker)delegate
                                    {
                                        imageindex = GetFolderImageIndex(folderInfo1.DisplayName, folderInfo1.ContainerClass);
                                        childNode1 = treeNode.Nodes.Add(folderInfo1.DisplayName, folderInfo1.DisplayName, imageindex, imageindex);
                                        // Setting Checked raises AfterCheck. This node has no
                                        // children yet, so CheckChildNodes returns straight away.
                                        childNode1.Checked = true;
                                        if (contentCount != 0)
                                        {
                                            childNode1.Text = childNode1.Text + " (" + contentCount.ToString() + ")";
                                        }
                                    });
                                }
                                else
                                {
                                    imageindex = GetFolderImageIndex(folderInfo1.DisplayName, folderInfo1.ContainerClass);
                                    childNode1 = treeNode.Nodes.Add(folderInfo1.DisplayName, folderInfo1.DisplayName, imageindex, imageindex);
                                    childNode1.Checked = true;
                                    if (contentCount != 0)
                                    {
                                        childNode1.Text = childNode1.Text + " (" + contentCount.ToString() + ")";
                                    }
                                }
                                

                                clsFolderList clsFolderList = new clsFolderList();
                                clsFolderList.folderInfo = folderInfo1;
                                clsFolderList.TreeNode = childNode1;
                                NodeLists.Add(clsFolderList);
                                // The recursive call receives the new node as its parent, building
                                // the tree depth-first. An exception for one folder is swallowed
                                // and the loop moves on to the next folder.
                                PopulateTreeView(pst, folderInfo1, childNode1);

                            }

                            catch
                            {
                            }

                        }
                    }

                }
                catch
                {
                }
               
            }
            // Final UI reset: the whole tree is expanded and the progress bar zeroed, on the UI
            // thread when called from a worker.
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate
                {
                    pb.Value = 0;
                    treeView1.ExpandAll(); statusStrip1.Text = "";
                });
                return;
            }
               
            pb.Value = 0;
            treeView1.ExpandAll(); statusStrip1.Text = "";               
            
        }

        /// <summary>
        /// Chooses an image index into imageListFolders. The branches are tested top to bottom and
        /// the first match wins. Name checks are exact and case-sensitive; container-class checks
        /// are case-sensitive substring tests. For example, "Sent" gives 10, the "folder_sent_mail"
        /// image, while "Calendar" with a container class matching none of the substrings gives 0.
        /// A null container class throws for any name not matched by the name-only tests or by
        /// Junk.
        /// </summary>
        int GetFolderImageIndex(string folderName, string containerclass)
        {
            int imgIndex = 0;

            if (folderName == "Journal" || folderName == "JOURNAL")
            {
                imgIndex = 5;
            }
            else if (folderName == "Draft" || folderName == "Drafts")
            {
                imgIndex = 12;
            }
            else if (folderName == "Inbox")
            {
                imgIndex = 3;
            }
            else if (folderName == "Notes")
            {
                imgIndex = 8;
            }
            else if (folderName == "Outbox")
            {
                imgIndex = 2;
            }
            else if (folderName == "Sent")
            {
                imgIndex = 10;
            }
            else if (folderName == "Deleted Items")
            {
                imgIndex = 6;
            }
            else if (folderName == "Junk" || containerclass.Contains("ics") || containerclass.Contains("ICS"))
            {
                imgIndex = 4;
            }
            else if (folderName == "Contacts" || containerclass.Contains("msg") || containerclass.Contains("MSG"))
            {
                imgIndex = 3;
            }
            else if (folderName == "Sync Issues" || containerclass.Contains("contact") || containerclass.Contains("CONTACT"))
            {
                imgIndex = 9;
            }
            else if (folderName == "Trash" || containerclass.Contains("StickyNote") || containerclass.Contains("STICKYNOTE"))
            {
                imgIndex = 7;
            }
            else if (folderName == "Tasks" || folderName == "TASKS" || folderName == "To-Do" || containerclass.Contains("Task") || containerclass.Contains("TASK"))
            {
                imgIndex = 13;
            }
            else
            {
                imgIndex = 0;
            }

            return imgIndex;
        }

        /// <summary>
        /// Adds each subfolder of folderInfo under parentNode as a checked node showing its item
        /// count, records it in NodeLists, and recurses into it, so the tree mirrors the store's
        /// folder hierarchy. Errors are contained at two levels: the inner catch skips a failing
        /// subfolder, and a failing GetSubFolders call abandons only this level.
        /// </summary>
        private void PopulateTreeView(PersonalStorage pst1, FolderInfo folderInfo, TreeNode parentNode)
        {
            try
            {
                int imageindex = 10;
                FolderInfoCollection subfolderInfos = folderInfo.GetSubFolders();

                foreach (FolderInfo subfolderInfo in subfolderInfos)
                {
                    try
                    {
                        TreeNode childNode = null;
                        int contentCount = subfolderInfo.ContentCount;
                        if (treeView1.InvokeRequired)
                        {
                            treeView1.Invoke((MethodInvoker)delegate
                            {
                                imageindex = GetFolderImageIndex(subfolderInfo.DisplayName, subfolderInfo.ContainerClass);
                                childNode = parentNode.Nodes.Add(subfolderInfo.DisplayName, subfolderInfo.DisplayName, imageindex, imageindex);
                                childNode.Checked = true;
                                if (contentCount != 0)
                                {
                                    childNode.Text = childNode.Text + " (" + contentCount.ToString() + ")";
                                }
                            });


                        }
                        else
                        {
                            imageindex = GetFolderImageIndex(subfolderInfo.DisplayName, subfolderInfo.ContainerClass);
                            childNode = parentNode.Nodes.Add(subfolderInfo.DisplayName, subfolderInfo.DisplayName, imageindex, imageindex);
                            childNode.Checked = true;
                            if (contentCount != 0)
                            {
                                childNode.Text = childNode.Text + " (" + contentCount.ToString() + ")";
                            }
                        }


                        clsFolderList clsFolderList = new clsFolderList();
                        clsFolderList.folderInfo = subfolderInfo;
                        clsFolderList.TreeNode = childNode;
                        NodeLists.Add(clsFolderList);

                        PopulateTreeView(pst1, subfolderInfo, childNode);

                    }
                    catch
                    {
                    }

                }
            }
            catch
            {
            }
    }

        /// <summary>
        /// Finds the clsFolderList entry whose node is the selected node, by reference. For a
        /// folder with cached messages, the header rows go straight into the list; otherwise fresh
        /// lists are created and a worker reads the folder. Nodes without an entry, such as the
        /// store root, leave the message list unchanged.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                CurrentStorePath = InternalFilePath;
                TreeNode selectedNode = treeView1.SelectedNode;
                string fullPath = "";
                SelectedFolderName = "";
                fullPath = selectedNode.FullPath;
                // FullPath joins the node texts with the tree's separator, starting with the store
                // path. Removing CurrentStorePath leaves the folder part, count suffixes included,
                // such as "\Inbox (12)".
                SelectedFolderPath = fullPath.Replace(CurrentStorePath, "");
                CurrentClsFolderList = null;
                foreach (clsFolderList folderItem in NodeLists)
                {
                    if (folderItem.TreeNode == selectedNode)
                    {
                        CurrentClsFolderList = folderItem;
                        break;
                    }
                }

                if (CurrentClsFolderList != null)
                {
                    lstMessages.ClearObjects();
                    SelectedContainerClass = CurrentClsFolderList.folderInfo.ContainerClass;
                    // New list objects are created before the worker starts. The worker fills
                    // these same fields and then stores them on the folder entry, so two folder
                    // entries never share a list.
                    tempMessageHeaderList = new List<ExMailHeaderClass>();
                    MessageList = new List<MapiMessage>();
                    if (CurrentClsFolderList.MessageHeaderList == null)
                    {
                        BackgroundWorker messageWorker = new BackgroundWorker();
                        messageWorker.DoWork += new DoWorkEventHandler(messageWorker_DoWork);
                        messageWorker.RunWorkerAsync();
                    }
                    else
                    {
                        // AddObjects runs synchronously on the UI thread, so the tree is disabled
                        // only for the length of that call.
                        treeView1.Enabled = false;
                        lstMessages.AddObjects(CurrentClsFolderList.MessageHeaderList);
                        treeView1.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Blocks selection of other folders while this folder is read. LoadFolderMessages fills
        /// the shared MessageList and tempMessageHeaderList fields and uses CurrentClsFolderList as
        /// it stands at this point. Block style makes the bar show determinate progress; it is set
        /// back to Marquee afterwards.
        /// </summary>
        private void messageWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate
                {
                    treeView1.Enabled = false;
                    pb.Style = ProgressBarStyle.Blocks;
                    pb.Visible = true;
                });
            }
            else
            {
                treeView1.Enabled = false;
                pb.Visible = true;
                pb.Style = ProgressBarStyle.Blocks;
            }

            LoadFolderMessages(CurrentClsFolderList);

            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate
                {
                    treeView1.Enabled = true;
                    pb.Visible = false;
                    pb.Style = ProgressBarStyle.Marquee;
                });
                return;
            }
            treeView1.Enabled = true;
            pb.Style = ProgressBarStyle.Marquee;
            pb.Visible = false;
        }

        /// <summary>
        /// Reopens the store by path and looks up the folder by the EntryId saved when the tree was
        /// built, because that earlier store has been disposed. Each message is extracted in full,
        /// kept in MessageList, and summarised as an ExMailHeaderClass row that appears in the list
        /// as soon as it is read. At the end both lists are stored on the folder entry, so later
        /// selections use the cache. Errors on single messages are skipped; any other error is
        /// shown in a message box.
        /// </summary>
        private void LoadFolderMessages(clsFolderList folderList)
        {
            try
            {
                using (pst = PersonalStorage.FromFile(CurrentStorePath))
                {
                    FolderInfo folder = pst.GetFolderById(folderList.folderInfo.EntryId);
                    if (folder != null)
                    {
                        MessageInfoCollection messageInfos = folder.GetContents();
                        if (treeView1.InvokeRequired)
                        {
                            treeView1.Invoke((MethodInvoker)delegate
                            {
                                // The maximum is one more than the message count, so every value
                                // assigned below, from 0 up to the count, stays in range. Three
                                // messages give a maximum of 4 and values 0 to 3.
                                pb.Maximum = messageInfos.Count + 1;
                                lblStatus.Text = "Reading folder: " + folder.RetrieveFullPath().ToString() + " ...";
                            });
                        }
                        else
                        {
                            pb.Maximum = messageInfos.Count + 1;
                            lblStatus.Text = "Reading folder: " + folder.RetrieveFullPath().ToString() + " ...";
                        }

                        if (messageInfos.Count > 0)
                        {
                            int index = 0;
                            int total = messageInfos.Count;
                            foreach (MessageInfo messageInfo in messageInfos)
                            {
                                try
                                {
                                    // OpenRecoveredMessages uses each row's szNo as an index into
                                    // this list. A message enters the list right after extraction,
                                    // while index advances only after its row has been added.
                                    MapiMessage message = pst.ExtractMessage(messageInfo);
                                    MessageList.Add(message);
                                    ExMailHeaderClass header = new ExMailHeaderClass();
                                    if (message.Attachments.Count > 0)
                                    {
                                        header.szATTSTAT = "Yes";
                                    }
                                    else
                                    {
                                        header.szATTSTAT = "";
                                    }
                                    header.szNo = index;
                                    header.szDate = message.DeliveryTime.ToString();
                                    header.szFrom = message.SenderName;
                                    header.szTYPE = message.MessageClass;
                                    // The address is appended only when it is neither empty nor
                                    // null, giving "Name<address>". Otherwise only the sender name
                                    // is shown.
                                    if (!(message.SenderEmailAddress == "") && message.SenderEmailAddress != null)
                                    {
                                        header.szFrom = header.szFrom + "<" + message.SenderEmailAddress + ">";
                                    }
                                    header.szSubject = message.Subject;

                                    // Each row is added on the UI thread, so rows appear in the
                                    // list while reading continues.
                                    if (lstMessages.InvokeRequired)
                                    {
                                        lstMessages.Invoke((MethodInvoker)delegate
                                        {
                                            pb.Value = index;
                                            lstMessages.AddObject(header);
                                        });
                                    }
                                    else
                                    {
                                        pb.Value = index;
                                        lstMessages.AddObject(header);
                                    }
                                    tempMessageHeaderList.Add(header);
                                    index++;

                                    if (treeView1.InvokeRequired)
                                    {
                                        treeView1.Invoke((MethodInvoker)delegate
                                        {
                                            pb.Value = index;
                                            if (message.Subject != null)
                                            {
                                                lblStatus.Text = "Reading message " + index + " of " + total + " : " + message.Subject.ToString() + " ...";
                                            }
                                        });
                                    }
                                    else if (message.Subject != null)
                                    {
                                        lblStatus.Text = "Reading message " + index + " of " + total + " : " + message.Subject.ToString() + " ...";
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    // Stored even when the folder lookup returned null, so such a folder is cached
                    // as empty and not read again.
                    folderList.MessageList = MessageList;
                    folderList.MessageHeaderList = tempMessageHeaderList;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // label2 serves only as a thread check; the progress reset runs on the UI thread
            // either way.
            if (label2.InvokeRequired)
            {
                label2.Invoke((MethodInvoker)delegate
                {
                    pb.Value = 0;
                    statusStrip1.Text = "";
                });
                return;
            }
            pb.Value = 0;
            statusStrip1.Text = "";
        }

        /// <summary>
        /// Copies a node's new check state to all its descendants. BeginUpdate and EndUpdate
        /// suppress repainting while many nodes change.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            treeView1.BeginUpdate();
            if (e.Node.Checked)
            {
                CheckChildNodes(e.Node, true);
            }
            else
            {
                CheckChildNodes(e.Node, false);
            }
            treeView1.EndUpdate();
        }

        /// <summary>
        /// Walks the subtree depth-first, setting every descendant to isChecked. A leaf returns
        /// false, and a node returns true only if a child does, so every call returns false and the
        /// loop visits all children. Each child whose state changes also raises AfterCheck, which
        /// starts another walk below that child.
        /// </summary>
        private bool CheckChildNodes(TreeNode node, bool isChecked)
        {
            if (node.Nodes.Count == 0)
            {
                return false;
            }
            foreach (TreeNode childNode in node.Nodes)
            {
                childNode.Checked = isChecked;
                if (CheckChildNodes(childNode, isChecked))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs once the designer has built the controls. It sets the column widths, prepares the
        /// 32-bit 16x16 icon lists used for attachments, and installs the column image getters.
        /// Last, it starts the title and license update.
        /// </summary>
        private void PSTConverter_Load(object sender, EventArgs e)
        {
            ResizeListColumns(lstMessages);
            smallIconList.ColorDepth = ColorDepth.Depth32Bit;
            largeIconList.ColorDepth = ColorDepth.Depth32Bit;
            smallIconList.ImageSize = new Size(16, 16);
            largeIconList.ImageSize = new Size(16, 16);

            iconListManager = new IconListManager(smallIconList, largeIconList);

            lstAttachment.SmallImageList = smallIconList;
            lstAttachment.LargeImageList = largeIconList;
            SetupImageGetters();
            frm = this;
            UpdateTitleInBackground();
            this.MaximizeBox = true;
        }

        /// <summary>
        /// SelectedObject is null when no row is selected, and the handler then returns without
        /// touching the preview. Rows come from LoadFolderMessages, so they are ExMailHeaderClass
        /// objects.
        /// </summary>
        private void lstMessages_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selected = lstMessages.SelectedObject;
            if (selected == null)
                return;
            ExMailHeaderClass email = (ExMailHeaderClass)selected;
            OpenRecoveredMessages(email);
        }

        /// <summary>
        /// Parses RTF by loading it into a throwaway RichTextBox and reading back its plain text.
        /// Invalid RTF makes the Rtf setter throw; the error is shown and an empty string is
        /// returned.
        /// </summary>
        private string ConvertRtfToText(string binFile)
        {
            string data = "";
            try
            {
                System.Windows.Forms.RichTextBox rtbox = new System.Windows.Forms.RichTextBox();
                rtbox.Rtf = binFile;
                data = rtbox.Text;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, pd.pd_title);
            }

            return data;
        }


        /// <summary>
        /// FileMode.Create replaces any existing file of the same name. Returns true once all bytes
        /// are written. On any error, including null data, it shows the message and returns false.
        /// </summary>
        private bool SaveAttachment(string strFileName, byte[] abAttachment)
        {
            try
            {
                using (FileStream outFile = new FileStream(strFileName, FileMode.Create, FileAccess.Write))
                {
                    outFile.Write(abAttachment, 0, abAttachment.Length);
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, pd.pd_title);
            }


            return false;
        }
        
       

        /// <summary>
        /// Fills the header boxes from the row, saves each attachment to the temp folder and lists
        /// it, writes the body to a fixed temp file, and points the browser at a page. Contacts,
        /// appointments and tasks get a generated summary file plus a wrapper page that frames the
        /// summary above the body file. Other items show the body file directly. Any exception ends
        /// the method silently, and earlier steps keep what they already changed.
        /// </summary>
        private void OpenRecoveredMessages(ExMailHeaderClass header)
        {
           
            string SRNO = "";
            if (header != null)
            {
                SRNO = header.szNo.ToString();

                try
                {
                // szNo is turned into text and parsed back to an int, giving the row's position in
                // the folder's message list.
                int index = int.Parse(SRNO);
                MapiMessage message = null;

                // While the folder is still being read, its entry has no cached list yet, so the
                // row is looked up in the in-progress MessageList field instead.
                if (CurrentClsFolderList.MessageList == null)
                {
                    message = MessageList[index];
                }
                else
                {
                    message = CurrentClsFolderList.MessageList[index];
                }
                
                if (message != null)
                {

                    string fromName = "";
                    string toName = ""; string CCNames = "";


                    try
                    {

                        // Each recipient becomes "Name<address>;". TO recipients collect in
                        // fromName, which fills txtTo, and CC recipients collect in toName, which
                        // fills txtCC.
                        foreach (MapiRecipient mailInfo in message.Recipients)
                        {
                            if (mailInfo.RecipientType == MapiRecipientType.MAPI_TO)
                            {
                                fromName = fromName + mailInfo.DisplayName + "<" + mailInfo.EmailAddress + ">" + ";";
                            }
                            if (mailInfo.RecipientType == MapiRecipientType.MAPI_CC)
                            {
                                toName = toName + mailInfo.DisplayName + "<" + mailInfo.EmailAddress + ">" + ";";
                            }
                            if (mailInfo.RecipientType == MapiRecipientType.MAPI_BCC)
                            {
                                CCNames = CCNames + mailInfo.DisplayName + "<" + mailInfo.EmailAddress + ">" + ";";
                            }
                        }
                    }
                    catch
                    {
                    }

                    tbfrom.Text = header.szFrom;
                    txtSubject.Text = header.szSubject;
                    txtDateTime.Text = header.szDate;
                    txtTo.Text = fromName;
                    txtCC.Text = toName;

                    // Clearing first keeps the previous message's attachments out of the list.
                    lstAttachment.Items.Clear();

                    if (message.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment a in message.Attachments)
                        {
                            try
                            {
                                // GetFileName keeps only the last part of the attachment name, so
                                // "docs\report.pdf" is saved as report.pdf directly in the temp
                                // folder. Attachments with the same name, in this or another
                                // message, overwrite each other. An item is listed only when
                                // saving succeeded, with the icon value AddFileIcon returns for
                                // the saved file.
                                string attachmentPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileName(a.FileName));
                                if (SaveAttachment(attachmentPath, a.BinaryData))
                                    lstAttachment.Items.Add(a.FileName, iconListManager.AddFileIcon(attachmentPath));
                            }
                            catch
                            {
                            }
                        }

                    }

                    // The body file name depends only on the body type and is overwritten on every
                    // selection. HTML bodies go to FileDataHTML.html and plain text to
                    // FileDataTEXT.txt. RTF bodies are converted to plain text and also written to
                    // FileDataHTML.html.
                    string filepath = System.IO.Path.GetTempPath();
                    
                    if (message.BodyType == BodyContentType.Html)
                    {
                        filepath = filepath + "FileDataHTML.html";
                        System.IO.File.WriteAllText(filepath, message.BodyHtml);
                    }
                    else if (message.BodyType == BodyContentType.PlainText)
                    {
                        filepath = filepath + "FileDataTEXT.txt";
                        System.IO.File.WriteAllText(filepath, message.Body);
                    }
                    else
                    {
                        filepath = filepath + "FileDataHTML.html";
                        System.IO.File.WriteAllText(filepath, ConvertRtfToText(message.BodyRtf));
                    }



                    // Branches are tested in order on the lowercased message class: "ipm.contact",
                    // then "appointment", then "task". "IPM.Appointment" therefore takes the
                    // second branch and "IPM.Task" the third.
                    if (message.MessageClass.ToLower().Contains("ipm.contact"))
                    {
                        string data = "";
                        MapiContact mapiMessage = new MapiContact();
                        // ToMapiMessageItem converts the message to its typed item. The cast
                        // expects a class containing "ipm.contact" to yield a MapiContact; any
                        // other result throws into the outer catch.
                        mapiMessage = (MapiContact)message.ToMapiMessageItem();

                        string DisplayName = mapiMessage.NameInfo.DisplayName;
                        if (!string.IsNullOrEmpty(DisplayName))
                        {
                            // Each non-empty contact field adds one label pair and a line break.
                            // IsNullOrEmpty skips both null and empty values.
                            data = data + "<label class='h1'>Displayname: </label> <label class='h2'> " + DisplayName + "</label><br />";
                        }
                        string Company = mapiMessage.ProfessionalInfo.CompanyName;
                        if (!string.IsNullOrEmpty(Company))
                        {
                            data = data + "<label class='h1'>Company Name: </label> <label class='h2'>" + Company + "</label><br />";
                        }
                        string Department = mapiMessage.ProfessionalInfo.DepartmentName;
                        if (!string.IsNullOrEmpty(Department))
                        {
                            data = data + "<label class='h1'>Department: </label> <label class='h2'>" + Department + "</label><br />";
                        }
                        string Manager = mapiMessage.ProfessionalInfo.ManagerName;
                        if (!string.IsNullOrEmpty(Manager))
                        {
                            data = data + "<label class='h1'>Manager: </label> <label class='h2'> " + Manager + "</label><br />";
                        }
                        string OfficeLocation = mapiMessage.ProfessionalInfo.OfficeLocation;
                        if (!string.IsNullOrEmpty(OfficeLocation))
                        {
                            data = data + "<label class='h1'>Work Location: </label> <label class='h2'> " + OfficeLocation + "</label><br />";
                        }
                        
                        string Profession = mapiMessage.ProfessionalInfo.Profession;
                        if (!string.IsNullOrEmpty(Profession))
                        {
                            data = data + "<label class='h1'>Profession: </label> <label class='h2'>" + Profession + "</label><br />";
                        }
                        string Title = mapiMessage.ProfessionalInfo.Title;
                        if (!string.IsNullOrEmpty(Title))
                        {
                            data = data + "<label class='h1'>Designition: </label> <label class='h2'> " + Title + "</label><br />";
                        }
                        string AssistantName = mapiMessage.ProfessionalInfo.Assistant;
                        if (!string.IsNullOrEmpty(AssistantName))
                        {
                            data = data + "<label class='h1'>Assistant Name: </label> <label class='h2'>" + AssistantName + "</label><br />";
                        }
                        string HomePage = mapiMessage.PersonalInfo.PersonalHomePage;
                        if (!string.IsNullOrEmpty(HomePage))
                        {
                            data = data + "<label class='h1'>Home Page: </label> <label class='h2'> " + HomePage + "</label><br />";
                        }
                        string BusinessPage = mapiMessage.PersonalInfo.BusinessHomePage;
                        if (!string.IsNullOrEmpty(BusinessPage))
                        {
                            data = data + "<label class='h1'>Business Page: </label> <label class='h2'>" + BusinessPage + "</label><br />";
                        }
                        string SpouseName = mapiMessage.PersonalInfo.SpouseName;
                        if (!string.IsNullOrEmpty(SpouseName))
                        {
                            data = data + "<label class='h1'>Spouse Name: </label> <label class='h2'>" + SpouseName + "</label><br />";
                        }

                        string HomeAddress = mapiMessage.PhysicalAddresses.HomeAddress.Address;
                        if (!string.IsNullOrEmpty(HomeAddress))
                        {
                            data = data + "<label class='h1'>Home Address: </label> <label class='h2'>" + HomeAddress + "</label><br />";
                        }
                        string HomeCity = mapiMessage.PhysicalAddresses.HomeAddress.City;
                        if (!string.IsNullOrEmpty(HomeCity))
                        {
                            data = data + "<label class='h1'>Home City: </label> <label class='h2'>" + HomeCity + "</label><br />";
                        }
                        string HomeCountry = mapiMessage.PhysicalAddresses.HomeAddress.Country;
                        if (!string.IsNullOrEmpty(HomeCountry))
                        {
                            data = data + "<label class='h1'>Home Country: </label> <label class='h2'> " + HomeCountry + "</label><br />";
                        }
                        string HomeCountryCode = mapiMessage.PhysicalAddresses.HomeAddress.CountryCode;
                        if (!string.IsNullOrEmpty(HomeCountryCode))
                        {
                            data = data + "<label class='h1'>Home Country Code: </label> <label class='h2'> " + HomeCountryCode + "</label><br />";
                        }
                        string HomePostalCode = mapiMessage.PhysicalAddresses.HomeAddress.PostalCode;
                        if (!string.IsNullOrEmpty(HomePostalCode))
                        {
                            data = data + "<label class='h1'>Home Postal Code: </label> <label class='h2'> " + HomePostalCode + "</label><br />";
                        }
                        string HomePostOfficeBox = mapiMessage.PhysicalAddresses.HomeAddress.PostOfficeBox;
                        if (!string.IsNullOrEmpty(HomePostOfficeBox))
                        {
                            data = data + "<label class='h1'>Home Post Office Box: </label> <label class='h2'> " + HomePostOfficeBox + "</label><br />";
                        }
                        string HomeStateOrProvince = mapiMessage.PhysicalAddresses.HomeAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(HomeStateOrProvince))
                        {
                            data = data + "<label class='h1'>Home State: </label> <label class='h2'> " + HomeStateOrProvince + "</label><br />";
                        }
                        string HomeStreet = mapiMessage.PhysicalAddresses.HomeAddress.Street;
                        if (!string.IsNullOrEmpty(HomeStreet))
                        {
                            data = data + "<label class='h1'>Home Street: </label> <label class='h2'> " + HomeStreet + "</label><br />";
                        }

                        string WorkAddress = mapiMessage.PhysicalAddresses.WorkAddress.Address;
                        if (!string.IsNullOrEmpty(WorkAddress))
                        {
                            data = data + "<label class='h1'>Work Address: </label> <label class='h2'> " + WorkAddress + "</label><br />";
                        }
                        string WorkCity = mapiMessage.PhysicalAddresses.WorkAddress.City;
                        if (!string.IsNullOrEmpty(WorkCity))
                        {
                            data = data + "<label class='h1'>Work City: </label> <label class='h2'> " + WorkCity + "</label><br />";
                        }
                        string WorkCountry = mapiMessage.PhysicalAddresses.WorkAddress.Country;
                        if (!string.IsNullOrEmpty(WorkCountry))
                        {
                            data = data + "<label class='h1'>Work Country: </label> <label class='h2'>" + WorkCountry + "</label><br />";
                        }
                        string WorkCountryCode = mapiMessage.PhysicalAddresses.WorkAddress.CountryCode;
                        if (!string.IsNullOrEmpty(WorkCountryCode))
                        {
                            data = data + "<label class='h1'>Work Country Code: </label> <label class='h2'>" + WorkCountryCode + "</label><br />";
                        }
                        string WorkPostalCode = mapiMessage.PhysicalAddresses.WorkAddress.PostalCode;
                        if (!string.IsNullOrEmpty(WorkPostalCode))
                        {
                            data = data + "<label class='h1'>Work Postal Code: </label> <label class='h2'> " + WorkPostalCode + "</label><br />";
                        }
                        string WorkPostOfficeBox = mapiMessage.PhysicalAddresses.WorkAddress.PostOfficeBox;
                        if (!string.IsNullOrEmpty(WorkPostOfficeBox))
                        {
                            data = data + "<label class='h1'>Work Post Office Box: </label> <label class='h2'> " + WorkPostOfficeBox + "</label><br />";
                        }
                        string WorkStateOrProvince = mapiMessage.PhysicalAddresses.WorkAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(WorkStateOrProvince))
                        {
                            data = data + "<label class='h1'>Work State: </label> <label class='h2'> " + WorkStateOrProvince + "</label><br />";
                        }
                        string WorkStreet = mapiMessage.PhysicalAddresses.WorkAddress.Street;
                        if (!string.IsNullOrEmpty(WorkStreet))
                        {
                            data = data + "<label class='h1'>Work Street: </label> <label class='h2'> " + WorkStreet + "</label><br />";
                        }

                        string OtherAddress = mapiMessage.PhysicalAddresses.OtherAddress.Address;
                        if (!string.IsNullOrEmpty(OtherAddress))
                        {
                            data = data + "<label class='h1'>Other Address: </label> <label class='h2'> " + OtherAddress + "</label><br />";
                        }
                        string OtherCity= mapiMessage.PhysicalAddresses.OtherAddress.City;
                        if (!string.IsNullOrEmpty(OtherCity))
                        {                            
                            data = data + "<label class='h1'>Other City: </label> <label class='h2'> " + OtherCity + "</label><br />";
                        }
                        string OtherCountry = mapiMessage.PhysicalAddresses.OtherAddress.Country;
                        if (!string.IsNullOrEmpty(OtherCountry))
                        {
                            data = data + "<label class='h1'>Other Country: </label> <label class='h2'> " + OtherCountry + "</label><br />";
                        }
                        string OtherCountryCode = mapiMessage.PhysicalAddresses.OtherAddress.CountryCode;
                        if (!string.IsNullOrEmpty(OtherCountryCode))
                        {
                            data = data + "<label class='h1'>Other Country Code: </label> <label class='h2'> " + OtherCountryCode + "</label><br />";
                        }
                        string OtherPostalCode = mapiMessage.PhysicalAddresses.OtherAddress.PostalCode;
                        if (!string.IsNullOrEmpty(OtherPostalCode))
                        {
                            data = data + "<label class='h1'>Other Postal Code: </label> <label class='h2'> " + OtherPostalCode + "</label><br />";
                        }
                        string OtherPostOfficeBox = mapiMessage.PhysicalAddresses.OtherAddress.PostOfficeBox;
                        if (!string.IsNullOrEmpty(OtherPostOfficeBox))
                        {
                            data = data + "<label class='h1'>Other Post Office Box: </label> <label class='h2'> " + OtherPostOfficeBox + "</label><br />";
                        }
                        string OtherStateOrProvince = mapiMessage.PhysicalAddresses.OtherAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(OtherStateOrProvince))
                        {
                            data = data + "<label class='h1'>Other State: </label> <label class='h2'> " + OtherStateOrProvince + "</label><br />";
                        }
                        string OtherStreet = mapiMessage.PhysicalAddresses.OtherAddress.Street;
                        if (!string.IsNullOrEmpty(OtherStreet))
                        {
                            data = data + "<label class='h1'>Other Street: </label> <label class='h2'> " + OtherStreet + "</label><br />";
                        }

                        string Email1Name = mapiMessage.ElectronicAddresses.Email1.DisplayName;
                        if (!string.IsNullOrEmpty(Email1Name))
                        {
                            data = data + "<label class='h1'>Email1 Name: </label> <label class='h2'> " + Email1Name + "</label><br />";
                        }
                        string Email1EmailAddress = mapiMessage.ElectronicAddresses.Email1.EmailAddress;
                        if (!string.IsNullOrEmpty(Email1EmailAddress))
                        {
                            data = data + "<label class='h1'>Email1 EmailAddress: </label> <label class='h2'>" + Email1EmailAddress + "</label><br />";
                        }
                        string Email2Name = mapiMessage.ElectronicAddresses.Email2.DisplayName;
                        if (!string.IsNullOrEmpty(Email2Name))
                        {
                            data = data + "<label class='h1'>Email2 Name: </label> <label class='h2'> " + Email2Name + "</label><br />";
                        }
                        string Email2EmailAddress = mapiMessage.ElectronicAddresses.Email2.EmailAddress;
                        if (!string.IsNullOrEmpty(Email2EmailAddress))
                        {
                            data = data + "<label class='h1'>Email2 EmailAddress: </label> <label class='h2'>" + Email2EmailAddress + "</label><br />";
                        }
                        string Email3Name = mapiMessage.ElectronicAddresses.Email3.DisplayName;
                        if (!string.IsNullOrEmpty(Email3Name))
                        {
                            data = data + "<label class='h1'>Email3 Name: </label> <label class='h2'>" + Email3Name + "</label><br />";
                        }
                        string Email3EmailAddress = mapiMessage.ElectronicAddresses.Email3.EmailAddress;
                        if (!string.IsNullOrEmpty(Email3EmailAddress))
                        {
                            data = data + "<label class='h1'>Email3 EmailAddress: </label> <label class='h2'> " + Email3EmailAddress + "</label><br />";
                        }

                        string AssistantNumber = mapiMessage.Telephones.AssistantTelephoneNumber;
                        if (!string.IsNullOrEmpty(AssistantNumber))
                        {
                            data = data + "<label class='h1'>Assistant Telephone: </label> <label class='h2'> " + AssistantNumber + "</label><br />";
                        }
                        string Business2Phone = mapiMessage.Telephones.Business2TelephoneNumber;
                        if (!string.IsNullOrEmpty(Business2Phone))
                        {
                            data = data + "<label class='h1'>Business 2 Telephone: </label> <label class='h2'> " + Business2Phone + "</label><br />";
                        }
                        string BusinessPhone = mapiMessage.Telephones.BusinessTelephoneNumber;
                        if (!string.IsNullOrEmpty(BusinessPhone))
                        {
                            data = data + "<label class='h1'>Business Telephone: </label> <label class='h2'> " + BusinessPhone + "</label><br />";
                        }
                        string CallBackPhone = mapiMessage.Telephones.CallbackTelephoneNumber;
                        if (!string.IsNullOrEmpty(CallBackPhone))
                        {
                            data = data + "<label class='h1'>Call Back Telephone: </label> <label class='h2'> " + CallBackPhone + "</label><br />";
                        }
                        
                        string HomeFax = mapiMessage.ElectronicAddresses.HomeFax.FaxNumber;
                        if (!string.IsNullOrEmpty(HomeFax))
                        {
                            data = data + "<label class='h1'>Home Fax No.: </label> <label class='h2'> " + HomeFax + "</label><br />";
                        }
                        string BusinessFax = mapiMessage.ElectronicAddresses.BusinessFax.FaxNumber;
                        if (!string.IsNullOrEmpty(BusinessFax))
                        {
                            data = data + "<label class='h1'>Business Fax No.: </label> <label class='h2'> " + BusinessFax + "</label><br />";
                        }
                        
                        string CellularTelephone = mapiMessage.Telephones.CarTelephoneNumber;
                        if (!string.IsNullOrEmpty(CellularTelephone))
                        {
                            data = data + "<label class='h1'>Cellular Telephone: </label> <label class='h2'> " + CellularTelephone + "</label><br />";
                        }
                        string CompanyTelephone = mapiMessage.Telephones.CompanyMainTelephoneNumber;
                        if (!string.IsNullOrEmpty(CompanyTelephone))
                        {
                            data = data + "<label class='h1'>Company Main Telephone: </label> <label class='h2'> " + CompanyTelephone + "</label><br />";
                        }
                        string Home2Telephone = mapiMessage.Telephones.Home2TelephoneNumber;
                        if (!string.IsNullOrEmpty(Home2Telephone))
                        {
                            data = data + "<label class='h1'>Home 2 Telephone: </label> <label class='h2'>" + Home2Telephone + "</label><br />";
                        }
                        string HomeTelephone = mapiMessage.Telephones.HomeTelephoneNumber;
                        if (!string.IsNullOrEmpty(HomeTelephone))
                        {
                            data = data + "<label class='h1'>Home Telephone: </label> <label class='h2'> " + HomeTelephone + "</label><br />";
                        }
                        string ISDN = mapiMessage.Telephones.IsdnNumber;
                        if (!string.IsNullOrEmpty(ISDN))
                        {
                            data = data + "<label class='h1'>ISDN Telephone: </label> <label class='h2'>" + ISDN + "</label><br />";
                        }
                        string MobileTelephone = mapiMessage.Telephones.MobileTelephoneNumber;
                        if (!string.IsNullOrEmpty(MobileTelephone))
                        {
                            data = data + "<label class='h1'>Mobile Telephone: </label> <label class='h2'>" + MobileTelephone + "</label><br />";
                        }
                        string otherTelephone = mapiMessage.Telephones.OtherTelephoneNumber;
                        if (!string.IsNullOrEmpty(otherTelephone))
                        {
                            data = data + "<label class='h1'>Other Telephone: </label> <label class='h2'> " + otherTelephone + "</label><br />";
                        }
                        string pagerTelephone = mapiMessage.Telephones.PagerTelephoneNumber;
                        if (!string.IsNullOrEmpty(pagerTelephone))
                        {
                            data = data + "<label class='h1'>Pager Telephone: </label> <label class='h2'> " + pagerTelephone + "</label><br />";
                        }
                        string PrimaryTelephone = mapiMessage.Telephones.PrimaryTelephoneNumber;
                        if (!string.IsNullOrEmpty(PrimaryTelephone))
                        {
                            data = data + "<label class='h1'> Primary Telephone: </label> <label class='h2'> " + PrimaryTelephone + "</label><br />";
                        }
                        string RadioTelephone = mapiMessage.Telephones.RadioTelephoneNumber;
                        if (!string.IsNullOrEmpty(RadioTelephone))
                        {
                            data = data + "<label class='h1'> Radio Telephone: </label> <label class='h2'> " + RadioTelephone + "</label><br />";
                        }
                        string TelexTelephone = mapiMessage.Telephones.TelexNumber;
                        if (!string.IsNullOrEmpty(TelexTelephone))
                        {
                            data = data + "<label class='h1'> Telex Telephone: </label> <label class='h2'> " + TelexTelephone + "</label><br />";
                        }
                        string TTYTDDTelephone = mapiMessage.Telephones.TtyTddPhoneNumber;
                        if (!string.IsNullOrEmpty(TTYTDDTelephone))
                        {
                            data = data + "<label class='h1'> TTY TDD Telephone: </label> <label class='h2'> " + TTYTDDTelephone + "</label><br />";
                        }
                        string initialsInfo = mapiMessage.NameInfo.Initials;
                        if (!string.IsNullOrEmpty(initialsInfo))
                        {
                            data = data + "<label class='h1'>Initials: </label> <label class='h2'> " + initialsInfo + "</label><br />";
                        }
                        string nicknameInfo = mapiMessage.NameInfo.Nickname;
                        if (!string.IsNullOrEmpty(nicknameInfo))
                        {
                            data = data + "<label class='h1'>Nickname: </label> <label class='h2'> " + nicknameInfo + "</label><br />";
                        }



                        // TempLocation is concatenated without a separator, so it must end with
                        // one for the file to land inside that folder. Any earlier summary is
                        // deleted and the file is rewritten as UTF-8.
                        String path1 = TempLocation + "testing.html";
                        if (File.Exists(path1))
                        { File.Delete(path1); }

                        using (StreamWriter outputFile = new StreamWriter(path1, false, Encoding.UTF8))
                        {
                            outputFile.Write(data);
                            outputFile.Close();

                        }
                        string viewerPath = "";

                        // The wrapper page holds two full-size iframes whose src attributes are
                        // the raw local paths of the summary file and the body file.
                        string body = "<!DOCTYPE html> " + "<html> " + "<head> " + "<style>h1 {text-align:center; font-family: Courier New,Monospace;font-size: 12px;font-weight:bold;} h2 {text-align:left; font-family: Courier New,Monospace;font-size: 12px;}</style> " + "</head> " + "<body > " +
        "<iframe style='border-style: none;height:100%;width:100%' src='" + path1 + "' ></iframe>" + "<iframe style='border-style: none;height:100%;width:100%' src='" + filepath + "' ></iframe>" + "</body> " + "</html>";

                        try
                        {
                            String path = TempLocation + "TestingOutlookContact.html";
                            viewerPath = path;
                            if (File.Exists(path))
                            { File.Delete(path); }
                            using (StreamWriter outputFile = new StreamWriter(path, false, Encoding.UTF8))
                            {
                                outputFile.Write(body);                               
                                outputFile.Close();
                            }
                           
                            
                        }
                        catch
                        {
                        }

                        // The browser is pointed at the wrapper only when its path was set and the
                        // file exists. If writing the file failed, the browser keeps showing the
                        // previous page.
                        if (viewerPath != "")
                        {
                            if (File.Exists(viewerPath))
                            {
                                wb.Url = new Uri(viewerPath);                              
                            }
                        }

                    }
                    else if (message.MessageClass.ToLower().Contains("appointment"))
                    {

                        // Appointment summary: start and end dates, then location and subject when
                        // present. The text of a DateTime is never empty, so both date lines are
                        // always written.
                        string bodyTopString = "";

                        MapiCalendar mapiMessage = new MapiCalendar();
                        mapiMessage = (MapiCalendar)message.ToMapiMessageItem();

                        var StartDate = mapiMessage.StartDate;
                        string appStartDate = mapiMessage.StartDate.ToString();
                        if (!string.IsNullOrEmpty(appStartDate))
                        {
                            bodyTopString = bodyTopString + "<label class='h1'>Start Date: </label> <label class='h2'> " + appStartDate + "</label><br />";
                        }

                        var EndDate = mapiMessage.EndDate;
                        string appEndDate = mapiMessage.EndDate.ToString();
                        if (!string.IsNullOrEmpty(appEndDate))
                        {
                            bodyTopString = bodyTopString + "<label class='h1'>End Date: </label> <label class='h2'> " + appEndDate + "</label><br />";
                        }

                        if (mapiMessage.Location != null)
                        {
                            string strLocation = mapiMessage.Location;
                            if (!string.IsNullOrEmpty(strLocation))
                            {
                                bodyTopString = bodyTopString + "<label class='h1'>Location: </label> <label class='h2'> " + strLocation + "</label><br />";
                            }
                        }

                        if (mapiMessage.Subject != null)
                        {
                            string strSubject = mapiMessage.Subject;
                            if (!string.IsNullOrEmpty(strSubject))
                            {
                                bodyTopString = bodyTopString + "<label class='h1'>Subject: </label> <label class='h2'> " + strSubject + "</label><br />";
                            }
                        }


                        // Uses the same file names as the contact branch, so every summary item
                        // overwrites testing.html and TestingOutlookContact.html.
                        String path1 = TempLocation + "testing.html";
                        if (File.Exists(path1))
                        { File.Delete(path1); }

                        using (StreamWriter outputFile = new StreamWriter(path1, false, Encoding.UTF8))
                        {
                            outputFile.Write(bodyTopString);
                            outputFile.Close();

                        }
                        string viewerPath = "";
                        string body = "<!DOCTYPE html> " + "<html> " + "<head> " + "<style>h1 {text-align:center; font-family: Courier New,Monospace;font-size: 12px;font-weight:bold;} h2 {text-align:left; font-family: Courier New,Monospace;font-size: 12px;}</style> " + "</head> " + "<body > " +
        "<iframe style='border-style: none;height:100%;width:100%' src='" + path1 + "' ></iframe>" + "<iframe style='border-style: none;height:100%;width:100%' src='" + filepath + "' ></iframe>" + "</body> " + "</html>";

                        try
                        {
                            String path = TempLocation + "TestingOutlookContact.html";
                            viewerPath = path;
                            if (File.Exists(path))
                            { File.Delete(path); }
                            using (StreamWriter outputFile = new StreamWriter(path, false, Encoding.UTF8))
                            {
                                outputFile.Write(body);
                                outputFile.Close();
                            }
                        }
                        catch
                        {
                        }

                        if (viewerPath != "")
                        {
                            if (File.Exists(viewerPath))
                            {
                                wb.Url = new Uri(viewerPath);                                
                            }
                        }

                    }
                    else if (message.MessageClass.ToLower().Contains("task"))
                    {

                        // Task summary: StartDate and DueDate appear as Start Date and End Date,
                        // followed by the subject when present.
                        string bodyTopString = "";

                        MapiTask mapiMessage = new MapiTask();
                        mapiMessage = (MapiTask)message.ToMapiMessageItem();

                        var StartDate = mapiMessage.StartDate;
                        string appStartDate = mapiMessage.StartDate.ToString();
                        if (!string.IsNullOrEmpty(appStartDate))
                        {
                            bodyTopString = bodyTopString + "<label class='h1'>Start Date: </label> <label class='h2'> " + appStartDate + "</label><br />";
                        }

                        var EndDate = mapiMessage.DueDate;
                        string appEndDate = mapiMessage.DueDate.ToString();
                        if (!string.IsNullOrEmpty(appEndDate))
                        {
                            bodyTopString = bodyTopString + "<label class='h1'>End Date: </label> <label class='h2'> " + appEndDate + "</label><br />";
                        }
                        
                        if (mapiMessage.Subject != null)
                        {
                            string strSubject = mapiMessage.Subject;
                            if (!string.IsNullOrEmpty(strSubject))
                            {
                                bodyTopString = bodyTopString + "<label class='h1'>Subject: </label> <label class='h2'> " + strSubject + "</label><br />";
                            }
                        }

                        String path1 = TempLocation + "testing.html";
                        if (File.Exists(path1))
                        { File.Delete(path1); }

                        using (StreamWriter outputFile = new StreamWriter(path1, false, Encoding.UTF8))
                        {
                            outputFile.Write(bodyTopString);
                            outputFile.Close();

                        }
                        string viewerPath = "";

                        string body = "<!DOCTYPE html> " + "<html> " + "<head> " + "<style>h1 {text-align:center; font-family: Courier New,Monospace;font-size: 12px;font-weight:bold;} h2 {text-align:left; font-family: Courier New,Monospace;font-size: 12px;}</style> " + "</head> " + "<body > " +
                        "<iframe style='border-style: none;height:100%;width:100%' src='" + path1 + "' ></iframe>" + "<iframe style='border-style: none;height:100%;width:100%' src='" + filepath + "' ></iframe>" + "</body> " + "</html>";

                        try
                        {
                            String path = TempLocation + "TestingOutlookContact.html";
                            viewerPath = path;
                            if (File.Exists(path))
                            { File.Delete(path); }
                            using (StreamWriter outputFile = new StreamWriter(path, false, Encoding.UTF8))
                            {
                                outputFile.Write(body);

                                outputFile.Close();
                            }
                            
                        }
                        catch
                        {
                        }

                        if (viewerPath != "")
                        {
                            if (File.Exists(viewerPath))
                            {
                                wb.Url = new Uri(viewerPath);                              
                            }
                        }
                    }
                    else
                    {
                        // Plain messages show the body file directly. filepath is never empty here
                        // because it always starts with the temp path.
                        if (filepath != "" && File.Exists(filepath))
                        {
                            wb.Url = new Uri(filepath);
                        }
                    }
                }
                }
                catch
                {
                }
            }
            
        }

        /// <summary>
        /// Application.Exit closes every open form and ends the message loop.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Shows the registration form modally, passing it the product record, the current license
        /// and the edition code.
        /// </summary>
        private void btnActivationKey_Click(object sender, EventArgs e)
        {
            RegistrationForms.RegistrationForm ac = new RegistrationForms.RegistrationForm();

            ac.StartPosition = FormStartPosition.CenterParent;
            ac.SetProduct(pd);
            ac.SetLicense(CurrentLicense);
            ac.SetEdition(mailConverterSoftwareAs);
            ac.FormClosed += new FormClosedEventHandler(delegate (Object obj, FormClosedEventArgs arg)
            {               
               
            });
            ac.ShowDialog();
    }

        /// <summary>
        /// Does nothing until a store has been loaded into the tree, and runs only for recovery
        /// types "P" and "N". The export dialog receives the tree, the folder list and the product
        /// record. Its source path comes from ExternalFilePath for "P" and InternalFilePath for
        /// "N". The destination store name is that path without its extension, so a source of
        /// mail.ost gives "mail".
        /// </summary>
        private void BrowFolderBtn_Click(object sender, EventArgs e)
        {
            if (treeView1.Nodes.Count == 0)
            {
                return;
            }
            if (FileRecoveryType == "P" || FileRecoveryType =="N")
            {                
                       SaveostpstOptions f = new SaveostpstOptions();
                        f.StartPosition = FormStartPosition.CenterParent;
                        f.tempPath = TempLocation;
                        f.treeView = treeView1;
                        f.ProductInfo = pd;
                if (FileRecoveryType == "P")
                {
                    f.SourceOSTPath = ExternalFilePath;
                    f.DestinationStoreName = System.IO.Path.GetFileNameWithoutExtension(ExternalFilePath);
                    f.SoftwareAs = mailConverterSoftwareAs;
                }
                else
                {
                    f.SourceOSTPath = InternalFilePath;
                    f.DestinationStoreName = System.IO.Path.GetFileNameWithoutExtension(InternalFilePath);
                    f.SoftwareAs = mailConverterSoftwareAs;
                }
                       f.FolderList = NodeLists;
                        f.FormClosed += new FormClosedEventHandler(delegate (Object obj, FormClosedEventArgs arg)
                        {

                        });
                        f.ShowDialog();                
            }                
        }

        /// <summary>
        /// Same action as the Open Database menu item.
        /// </summary>
        private void btnSelectBox_Click(object sender, EventArgs e)
        {
            openToolStripMenuItem_Click(null, null); 
        }

        /// <summary>
        /// Process.Start with a URL hands it to the shell, which opens it in the default browser.
        /// The URL comes from the product XML parsed in CheckLicense.
        /// </summary>
        private void btnSupportList_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(pd.pd_support_url);
        }

        /// <summary>
        /// Opens the help URL from the parsed product XML through the shell.
        /// </summary>
        private void userGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(pd.pd_helpurl);
        }

        /// <summary>
        /// Opens the purchase URL from the parsed product XML through the shell.
        /// </summary>
        private void buyLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(pd.pd_buyurl);
        }

        /// <summary>
        /// Opens the about-page URL from the parsed product XML through the shell.
        /// </summary>
        private void aboutPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(pd.pd_about_url);
        }

        /// <summary>
        /// Same export flow as the toolbar button.
        /// </summary>
        private void ExportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BrowFolderBtn_Click(null, null);
        }

        /// <summary>
        /// Shows the activation form modally, passing it the product record and the current
        /// license.
        /// </summary>
        private void activationKeyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActivateSoftware ac = new ActivateSoftware();

            ac.StartPosition = FormStartPosition.CenterParent;
            ac.pd = pd;
            ac.lc = CurrentLicense;
            ac.FormClosed += new FormClosedEventHandler(delegate (Object obj, FormClosedEventArgs arg)
            {

            });
            ac.ShowDialog();
        }

        /// <summary>
        /// Opens the OSTExportToOffice365 dialog with the same source store, tree, temp path and
        /// folder list as the local export, and sets its SERVER to "OUTLOOK".
        /// </summary>
        private void btnExchangeUsers_Click(object sender, EventArgs e)
        {
            OSTExportToOffice365 p = new OSTExportToOffice365();

            if (CurrentLicense != null)
            {
                if (CurrentLicense.Plan == "LITESUE122")
                {
                    MessageBox.Show("This plan only support Offline Unlimited User, plase use another plan for configure online user", pd.pd_title);
                    p.SoftwareAs = "1";
                }
                else
                {
                    p.SoftwareAs = mailConverterSoftwareAs;
                }
            }
            else
            {
              p.SoftwareAs = mailConverterSoftwareAs;
            }
            
            
            // The store name is the source path without its extension, as in the local export.
            p.StartPosition = FormStartPosition.CenterParent;
            p.tempPath = TempLocation;
            p.treeView = treeView1;
            p.LicenseProduct = pd;
            p.SourceOSTPath = InternalFilePath;
            p.DestinationStoreName = System.IO.Path.GetFileNameWithoutExtension(InternalFilePath);
            p.SoftwareAs = mailConverterSoftwareAs;
            p.SERVER = "OUTLOOK";
            p.FolderList = NodeLists;
            p.FormClosed += new FormClosedEventHandler(delegate (object obj, FormClosedEventArgs arg)
            {

            });
            p.ShowDialog();
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            activationKeyToolStripMenuItem_Click(null, null);
        }
    }
}
