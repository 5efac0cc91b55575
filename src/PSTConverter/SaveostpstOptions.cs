/*
 * Lets a user export the checked folders of an opened personal storage file into a chosen
 * directory, either as a new PST store or as per-item files and per-folder text files. The save
 * button starts a BackgroundWorker whose work method opens the source with Aspose.Email, visits
 * FolderList in order, extracts each message of every checked folder and writes it in the way that
 * exportFormat, set by the format combo box, selects. Report rows of type savingLogProgress and
 * the status text are pushed to the UI thread through Invoke, while the cancel button only raises
 * cancelRequested, which the loops read between folders and items. Helper methods open or create
 * the destination store, mirror a source folder path inside it and pick free file names. A further
 * group converts between MIME files and MAPI messages.
 */
namespace PSTConverter {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Paravit;
    using Aspose.Email;
    using Aspose.Email.Storage.Pst;
    using Aspose.Email.Mapi;
    using Aspose.Email.Calendar;

    /// <summary>
    /// The caller sets SourceOSTPath, FolderList, DestinationStoreName, SoftwareAs and ProductInfo
    /// before the form loads, since the Load handler, save_btn_Click and work read them.
    /// ProductInfo must be set before any message box can appear, because its pd_title is the
    /// caption of every box shown here.
    /// </summary>
    public class SaveostpstOptions : Form {

        #region ::  globalization ::

        /// <summary>
        /// Destination directory picked in the browse dialog. It starts empty, save_btn_Click
        /// refuses to start while it is empty, and every output path that work and getPSTPath build
        /// begins with it.
        /// </summary>
        string path;
        /// <summary>
        /// Current target folder inside the destination store. SelectDestinationFolder sets it once
        /// per source folder, and the PST branch of work and AddEmlToFolder write into whatever it
        /// points at, so it carries over from one source folder to the next until it is replaced.
        /// </summary>
        FolderInfo destinationFolder = null;
        /// <summary>
        /// Set in work to the opened source store. The using block there disposes that store when
        /// all branches finish, while this field keeps the reference.
        /// </summary>
        PersonalStorage projectPersonalStorageSource = null;
        /// <summary>
        /// Destination PST, opened or created by OpenDestinationStore and released by
        /// DisposeDestination. Both folder helpers build their folder chains under its root.
        /// </summary>
        PersonalStorage projectPersonalStorageDestination = null;
        List<ExMailHeaderClass> AllMailBoxHeaderDetails;
        /// <summary>
        /// Key of the chosen output format. The combo box handler maps each list entry to one of
        /// seven keys, and work compares this value with those keys to choose its branch. The table
        /// string at 0 is the PST key and also the default.
        /// </summary>
        string exportFormat;
        /// <summary>
        /// Written on the UI thread by the cancel button and read by the worker between folders and
        /// between items. work clears it at the start of each run, and a true value at the end of
        /// work closes the dialog.
        /// </summary>
        Boolean cancelRequested;
        List<savingLogProgress> m_save_log_all;
        /// <summary>
        /// Report row for the folder being processed. work replaces it for each checked folder,
        /// adds it to the list view and updates its saved count. The UI delegates read it through
        /// this field, and because Invoke waits for them, they see the row of the current folder.
        /// </summary>
        savingLogProgress m_save_log_A = null;
        /// <summary>
        /// Writer for the single text file that one branch of work builds per folder by appending
        /// each message's saved text. It is opened before a folder's loop and closed after it.
        /// </summary>
        StreamWriter File_Unfiltered_formate = null;

        #endregion

        #region ::  controls  ::

        private IContainer components;
        private TextBox textBox1;
        private Button browse_btn;
        private Label label1;
        private Label label2;
        /// <summary>
        /// Virtual list of savingLogProgress rows, one per processed folder. Its four columns read
        /// the row properties named by their AspectName values in InitializeComponent.
        /// </summary>
        private FastObjectListView Lst_Process_Report;
        private OLVColumn file_name;
        private OLVColumn olvColumnSubject;
        private OLVColumn Messages_Saved;
        private Button save;
        private Button cancel;
        private StatusStrip statusStrip1;
        private Label progresslbl;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ProgressBar progressBar1;
        private Label rsltlbl;
        private OLVColumn olvColumnFolderPath;
        /// <summary>
        /// Drop-down list of output formats. cbo_pst_SelectedIndexChanged compares its text with
        /// the same table strings that InitializeComponent puts in its items.
        /// </summary>
        private ComboBox cbopsts;
        private Label label5;

        #endregion

        #region ::  property fields  ::

        private TreeView foldersTree;
        private string rs;
        private string destinationStoreName;
        private string sourceOSTPath;
        private List<clsFolderList> folderList;
        private Product productInfo;
        private List<string> specialCharacters;
        private string tempPATH;
        private List<ExMailBoxDetailsClass> allMailBoxDetails;
        private List<ExMailBoxFolderTreeClass> AllMailBoxfolderTreeList;
        private List<ExMailBoxTableList> AllMailBox_TableList;
        private Hashtable HashListOfMailBoxTables;
        private PSTConverter mailBoxRecovery;
        private Boolean isPublicDatabase;

        #endregion

        #region ::  properties  ::

        public TreeView treeView { get { return foldersTree; } set { foldersTree = value; } }

        /// <summary>
        /// Compared with the table string at 854 in save_btn_Click and in every message loop of
        /// work. When the two differ, a notice is shown before the run and each folder's loop ends
        /// after 30 items.
        /// </summary>
        public string SoftwareAs { get { return rs; } set { rs = value; } }

        /// <summary>
        /// Used three ways: as the file name stem in getPSTPath, as the store display name in
        /// OpenDestinationStore, and as the mailbox name on every report row. An empty value skips
        /// the display name and the predefined folders of the new store.
        /// </summary>
        public string DestinationStoreName { get { return destinationStoreName; } set { destinationStoreName = value; } }

        /// <summary>
        /// work checks that this file exists before it does anything. When it is missing, nothing
        /// is exported, no report row is added and no completion message is shown.
        /// </summary>
        public string SourceOSTPath { get { return sourceOSTPath; } set { sourceOSTPath = value; } }

        /// <summary>
        /// Folders offered for export, in the order that work visits them. Each entry's
        /// TreeNode.Checked decides whether that folder is exported. Its folderInfo.EntryId must
        /// name a folder of the file at SourceOSTPath, because work looks it up there with
        /// GetFolderById.
        /// </summary>
        public List<clsFolderList> FolderList { get { return folderList; } set { folderList = value; } }

        /// <summary>
        /// Its pd_title is the caption of every message box in this form, so it must be set before
        /// the user can start a run.
        /// </summary>
        public Product ProductInfo { get { return productInfo; } set { productInfo = value; } }

        public List<string> LstSpecialCharaters { get { return specialCharacters; } set { specialCharacters = value; } }

        public string tempPath { get { return tempPATH; } set { tempPATH = value; } }

        public List<ExMailBoxDetailsClass> AllMailBoxDetails { get { return allMailBoxDetails; } set { allMailBoxDetails = value; } }

        public List<ExMailBoxFolderTreeClass> AllMailboxFolderTreeList { get { return AllMailBoxfolderTreeList; } set { AllMailBoxfolderTreeList = value; } }

        public List<ExMailBoxTableList> AllTableList { get { return AllMailBox_TableList; } set { AllMailBox_TableList = value; } }

        public Hashtable HashListOfTables { get { return HashListOfMailBoxTables; } set { HashListOfMailBoxTables = value; } }

        public PSTConverter MailBoxRecovery { get { return mailBoxRecovery; } set { mailBoxRecovery = value; } }

        public Boolean IsPublicDatabase { get { return isPublicDatabase; } set { isPublicDatabase = value; } }

        #endregion

        #region ::  constructor ::

        /// <summary>
        /// Builds the controls and starts with an empty destination path, so the save button is
        /// refused until a folder is browsed. exportFormat starts at the PST key.
        /// </summary>
        public SaveostpstOptions() {
            InitializeComponent();
            path = "";
            AllMailBoxHeaderDetails = new List<ExMailHeaderClass>();
            exportFormat = ResourceStrings.StringTable.ncOQPPXCFC(0);
        }

        #endregion

        #region ::  form load event  ::

        /// <summary>
        /// Runs once when the form loads, so SoftwareAs must already be set: its value becomes part
        /// of label5's text here.
        /// </summary>
        private void SaveostpstOptions_Load(Object sender, EventArgs e) {
            cancelRequested = false;
            // Selecting the default entry raises SelectedIndexChanged, which sets exportFormat to
            // match. The constructor already sets the same default in case the event does not
            // fire.
            Int32 index = cbopsts.FindString(ResourceStrings.StringTable.ncOQPPXCFC(10));
            // If the entry is not found, FindString returns -1. Setting that clears the selection,
            // the change handler returns at once, and exportFormat keeps the PST key from the
            // constructor.
            cbopsts.SelectedIndex = index;
            // Appends to the text that the designer gave label5 rather than replacing it.
            label5.Text = label5.Text + ResourceStrings.StringTable.ncOQPPXCFC(36) + rs + ResourceStrings.StringTable.ncOQPPXCFC(42);
        }

        #endregion

        #region ::  on cancel click event  ::

        /// <summary>
        /// The button is both stop and close. work sets its text to the table string at 62 while a
        /// run is active and back to the one at 1592 when it ends. During a run a click only raises
        /// the flag, and the worker stops at its next check; when idle, a click closes the dialog.
        /// </summary>
        private void canel_btn_Click(Object sender, EventArgs e) {
            if (cancel.Text == ResourceStrings.StringTable.ncOQPPXCFC(62)) {
                cancelRequested = true;
            } else {
                // Reached whenever the text is not the running text, which includes the designer's
                // initial text.
                base.Close();
            }
        }

        #endregion

        #region ::  personal storage createion  ::

        /// <summary>
        /// Opens the destination PST at storePath, or creates a Unicode store there when the file
        /// is missing. A file that exists but cannot be opened is deleted and replaced by a new
        /// empty store, so whatever it held is lost. With a non-empty storeName, the display name
        /// is changed and seven predefined folders are added. One try covers all seven calls, so
        /// the first call that throws skips every call after it.
        /// </summary>
        private void OpenDestinationStore(String storePath, String storeName) {
            #region :: Personal  Storage Create If Not Exists ::
            //// code to save ost folder list to pst
            if (!File.Exists(storePath)) {
                this.projectPersonalStorageDestination = PersonalStorage.Create(storePath, FileFormatVersion.Unicode);
            } else {
                try {
                    this.projectPersonalStorageDestination = PersonalStorage.FromFile(storePath, true);
                } catch (System.Exception) {
                    File.Delete(storePath);
                    this.projectPersonalStorageDestination = PersonalStorage.Create(storePath, FileFormatVersion.Unicode);
                }
            }
            #endregion
            #region :: Adding Mailbox and Predifined Folders ::
            // With an empty name the store keeps its display name and no predefined folders are
            // added.
            if (storeName != "") {
                this.projectPersonalStorageDestination.Store.ChangeDisplayName(storeName);
                try {
                    // These folder names are the same table strings that CreateDestinationFolders
                    // tests when it picks a container class for a new folder with no class of its
                    // own.
                    this.projectPersonalStorageDestination.CreatePredefinedFolder(ResourceStrings.StringTable.ncOQPPXCFC(78), StandardIpmFolder.Tasks);
                    this.projectPersonalStorageDestination.CreatePredefinedFolder(ResourceStrings.StringTable.ncOQPPXCFC(98), StandardIpmFolder.DeletedItems);
                    this.projectPersonalStorageDestination.CreatePredefinedFolder(ResourceStrings.StringTable.ncOQPPXCFC(118), StandardIpmFolder.Journals);
                    this.projectPersonalStorageDestination.CreatePredefinedFolder(ResourceStrings.StringTable.ncOQPPXCFC(136), StandardIpmFolder.Inbox);
                    this.projectPersonalStorageDestination.CreatePredefinedFolder(ResourceStrings.StringTable.ncOQPPXCFC(150), StandardIpmFolder.SentItems);
                    this.projectPersonalStorageDestination.CreatePredefinedFolder(ResourceStrings.StringTable.ncOQPPXCFC(166), StandardIpmFolder.Draft);
                    this.projectPersonalStorageDestination.CreatePredefinedFolder(ResourceStrings.StringTable.ncOQPPXCFC(190), StandardIpmFolder.Contacts);
                } catch (System.Exception) {//handle exists  
                }
            }
            #endregion
        }

        /// <summary>
        /// Releases the destination store. Any exception is swallowed, including the one raised
        /// when no store was ever opened and the field is still null.
        /// </summary>
        private void DisposeDestination() {
            try {
                this.projectPersonalStorageDestination.Dispose();
            } catch (System.Exception) {   }
        }

        #endregion

        #region::   CountCheckedFolders  ::

        /// <summary>
        /// Counts checked leaf nodes, recursing into every node that has children. A node with
        /// children is never counted itself, whatever its check state; only its descendants are.
        /// Example: a collection holding a checked leaf A and an unchecked node B with two checked
        /// leaves gives 1 + 2 = 3. A null collection gives 0.
        /// </summary>
        private Int32 CountCheckedFolders(TreeNodeCollection Nodes) {
            Int32 itemID = 0;
            if (Nodes != null) {
                foreach (TreeNode node in Nodes) {
                    if (node.Nodes.Count == 0 && node.Checked) {
                        itemID = itemID + 1;
                    } else if (node.Nodes.Count > 0) {
                        itemID = itemID + CountCheckedFolders(node.Nodes);
                    }
                }
            }
            return itemID;
        }

        #endregion

        #region ::  create pst folders listing  ::

        //sub folder create & selection
        private String SelectDestinationFolder(String getFullPath) {
            // Walks the destination store from its root along the segments of getFullPath, split
            // on the platform directory separator. At each segment it enters the child folder
            // whose display name equals the segment, or adds that child when none matches. The
            // last folder reached becomes destinationFolder, and its full path is returned.
            // Example: for segments A and B, where A exists and B does not, the walk enters A,
            // adds B under it and selects B.
            try {
                String[] path_split = getFullPath.Split(Path.DirectorySeparatorChar);
                // If the root cannot be read, the outer catch skips the whole walk and
                // destinationFolder keeps the value it had before.
                FolderInfo SubFolder = projectPersonalStorageDestination.RootFolder;

                //Loop for be create path sub folder for email in pst/ost file.
                foreach (string F in path_split) {
                    if (projectPersonalStorageDestination != null) {
                        // A failure on one segment is swallowed, and the walk goes on from the
                        // folder reached so far. Any later segment is then placed under that
                        // folder.
                        try {
                            IEnumerable<FolderInfo> folderInfoCol = SubFolder.EnumerateFolders();
                            Boolean folderExists = false;
                            //EnumerateFolders
                            foreach (FolderInfo folder in folderInfoCol) {
                                // The loop does not stop at the first match, so when two children
                                // share a name, the one enumerated last is taken.
                                if (folder.DisplayName == F) {
                                    folderExists = true;
                                    SubFolder = folder;
                                }
                            }
                            if (!folderExists) {
                                SubFolder = SubFolder.AddSubFolder(F);
                            }
                        } catch { }
                    }
                }
                // Assigned only after the whole walk, so during the walk the folder used for
                // writing is still the one selected for the previous source folder.
                destinationFolder = SubFolder;
            } catch { }
            return destinationFolder.RetrieveFullPath();
        }

        /// <summary>
        /// Builds the same folder chain as SelectDestinationFolder, but gives each newly created
        /// folder a container class. First the incoming class is normalised: five groups of exact
        /// values and lower-case substrings each map to one canonical class, and a class in no
        /// group is kept as it is. containerClass must not be null, because the substring tests
        /// call ToLower on it.
        /// </summary>
        private String CreateDestinationFolders(String getFullPath, String containerClass) {
            String[] path_split = getFullPath.Split(Path.DirectorySeparatorChar);
            // Example: a class whose lower-case text contains the table string at 232 becomes the
            // string at 278, whatever else it contains. Earlier groups are tested first, so a
            // class that matches two groups takes the class of the first.
            if (containerClass == ResourceStrings.StringTable.ncOQPPXCFC(206) || containerClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(232)) || containerClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(252))) {
                containerClass = ResourceStrings.StringTable.ncOQPPXCFC(278);
            } else if (containerClass == ResourceStrings.StringTable.ncOQPPXCFC(312) || containerClass == ResourceStrings.StringTable.ncOQPPXCFC(332) || containerClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(332)) || containerClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(350))) {
                containerClass = ResourceStrings.StringTable.ncOQPPXCFC(370);
            } else if (containerClass == ResourceStrings.StringTable.ncOQPPXCFC(398) || containerClass == ResourceStrings.StringTable.ncOQPPXCFC(410) || containerClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(410))) {
                containerClass = ResourceStrings.StringTable.ncOQPPXCFC(422);
            } else if (containerClass == ResourceStrings.StringTable.ncOQPPXCFC(442) || containerClass == ResourceStrings.StringTable.ncOQPPXCFC(456) || containerClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(468))) {
                containerClass = ResourceStrings.StringTable.ncOQPPXCFC(492);
            } else if (containerClass == ResourceStrings.StringTable.ncOQPPXCFC(524) || containerClass == ResourceStrings.StringTable.ncOQPPXCFC(542) || containerClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(542))) {
                containerClass = ResourceStrings.StringTable.ncOQPPXCFC(560);
            }

            // Unlike SelectDestinationFolder, a failure to read the root is not caught here and
            // reaches the caller. In work that makes the whole source folder be skipped.
            FolderInfo SubFolder = projectPersonalStorageDestination.RootFolder;

            //Loop for be create path sub folder for email in pst/ost file.
            foreach (string F in path_split) {
                if (projectPersonalStorageDestination != null) {
                    try {
                        IEnumerable<FolderInfo> folderInfoCol = SubFolder.EnumerateFolders();
                        Boolean folderExists = false;
                        //EnumerateFolders
                        foreach (FolderInfo folder in folderInfoCol) {
                            // As in SelectDestinationFolder, the last of several children with the
                            // same name is the one entered.
                            if (folder.DisplayName == F) {
                                folderExists = true;
                                SubFolder = folder;
                            }
                        }
                        if (!folderExists) {
                            // A new segment equal to the table string at 586 always gets the class
                            // at 626, even when the source folder supplied its own class.
                            if (F == ResourceStrings.StringTable.ncOQPPXCFC(586)) {
                                containerClass = ResourceStrings.StringTable.ncOQPPXCFC(626);
                            } else if (containerClass == "") {
                                if (F == ResourceStrings.StringTable.ncOQPPXCFC(136)) {
                                    containerClass = ResourceStrings.StringTable.ncOQPPXCFC(626);
                                } else if (F == ResourceStrings.StringTable.ncOQPPXCFC(98)) {
                                    containerClass = ResourceStrings.StringTable.ncOQPPXCFC(560);
                                } else if (F == ResourceStrings.StringTable.ncOQPPXCFC(78)) {
                                    containerClass = ResourceStrings.StringTable.ncOQPPXCFC(278);
                                } else if (F == ResourceStrings.StringTable.ncOQPPXCFC(118)) {
                                    containerClass = ResourceStrings.StringTable.ncOQPPXCFC(370);
                                } else if (F == ResourceStrings.StringTable.ncOQPPXCFC(442)) {
                                    containerClass = ResourceStrings.StringTable.ncOQPPXCFC(492);
                                } else if (F == ResourceStrings.StringTable.ncOQPPXCFC(646)) {
                                    containerClass = ResourceStrings.StringTable.ncOQPPXCFC(422);
                                } else {
                                    containerClass = ResourceStrings.StringTable.ncOQPPXCFC(626);
                                }
                            }
                            // containerClass is reassigned above, so once one new folder gets a
                            // class, every later new folder in the same path inherits it instead
                            // of being tested by name. Example: for new segments A and then B with
                            // an empty source class, A gets the class at 626, and B, no longer
                            // seeing an empty class, also gets 626. Segments that already exist
                            // keep their own class.
                            SubFolder = SubFolder.AddSubFolder(F, containerClass);
                        }
                    } catch { }
                }
            }
            // Returns the root folder's path, not the path of the folder just created. Callers
            // that need the target folder get it from SelectDestinationFolder.
            return projectPersonalStorageDestination.RootFolder.RetrieveFullPath();
        }

        #endregion

        #region ::  on browse btn click  ::

        /// <summary>
        /// Shows a folder picker and stores the choice in path. A cancelled dialog leaves both path
        /// and the text box unchanged. The text box is disabled in the designer, so this dialog is
        /// the only way to set the destination.
        /// </summary>
        private void browse_btn_Click(Object sender, EventArgs e) {
            DialogResult folder;
            using (FolderBrowserDialog objfolder = new FolderBrowserDialog()) {
                folder = objfolder.ShowDialog();
                if (folder == DialogResult.OK) {
                    path = objfolder.SelectedPath.ToString();
                    if (path != "") {
                        textBox1.Text = path;
                    }
                }
            }
        }

        #endregion

        #region ::  hex to string  ::

        /// <summary>
        /// Formats each byte with the table format string at 660 and joins the results. The
        /// builder's capacity assumes two characters per byte. A null array gives null, and an
        /// empty array gives an empty string.
        /// </summary>
        internal static string BytesToHex(byte[] bytes) {
            if (bytes == null) {
                return null;
            }
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            for (Int32 i = 0; i < bytes.Length; i++) {
                byte b = bytes[i];
                sb.AppendFormat(ResourceStrings.StringTable.ncOQPPXCFC(660), b);
            }
            return sb.ToString();
        }

        #endregion

        #region ::  hexstr to number  ::

        /// <summary>
        /// Reads the first eight bytes as one 64-bit integer in the machine's byte order and puts
        /// the table string at 676 before its decimal text. Bytes past the eighth are ignored. An
        /// array shorter than eight bytes makes BitConverter throw, and the catch turns that into
        /// an empty string, as happens for a 4-byte array. Null gives null.
        /// </summary>
        internal static string BytesToInt64String(byte[] bytes) {
            if (bytes == null) {
                return null;
            }
            try {
                return ResourceStrings.StringTable.ncOQPPXCFC(676) + BitConverter.ToInt64(bytes, 0).ToString();
            } catch {
                return "";
            }
        }

        #endregion

        #region ::  convert hexstr to unicode  ::

        /// <summary>
        /// Decodes the bytes as UTF-16 little-endian text. Null gives null, so callers must tell
        /// null apart from an empty array, which gives an empty string.
        /// </summary>
        internal static string BytesToUnicodeString(byte[] bytes) {
            return bytes == null ? null : Encoding.Unicode.GetString(bytes);
        }

        #endregion

        #region ::  convert utf-8,8  ::

        /// <summary>
        /// Null gives null. Any exception from decoding yields an empty string instead, so the two
        /// results mean different things to a caller.
        /// </summary>
        internal static string BytesToUtf8String(byte[] bytes) {
            try {
                if (bytes == null) {
                    return null;
                } else {
                    return Encoding.UTF8.GetString(bytes);
                }
            } catch {
                return "";
            }
        }

        #endregion

        #region ::  find contained string  ::

        /// <summary>
        /// Tests the array in order and returns true with retstr set to the first element found
        /// inside text. Order matters when elements overlap: for text "abc" and the array {"bc",
        /// "abc"}, retstr becomes "bc". On false, retstr keeps the value it came in with. An empty
        /// element matches any text, and a null text or array throws.
        /// </summary>
        private static Boolean FindContainedString(string text, string[] arrs, ref string retstr) {
            for (int i = 0; i < arrs.Length; i++) {
                string arrstr = arrs[i];
                if (text.Contains(arrstr)) {
                    retstr = arrstr;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region ::  on start btn click  ::

        /// <summary>
        /// Starts an export on a new BackgroundWorker. A run needs a destination path, and it
        /// starts only while the button shows its designer text, the table string at 828. When
        /// SoftwareAs differs from the string at 854, a notice is shown first and the run still
        /// starts; the per-folder item limit is then applied inside work.
        /// </summary>
        private void save_btn_Click(Object sender, EventArgs e) {
            if (path == "") {
                MessageBox.Show(ResourceStrings.StringTable.ncOQPPXCFC(702), productInfo.pd_title);
                return;
            }

            if (save.Text == ResourceStrings.StringTable.ncOQPPXCFC(828)) {
                if (rs != ResourceStrings.StringTable.ncOQPPXCFC(854)) {
                    MessageBox.Show(ResourceStrings.StringTable.ncOQPPXCFC(866), productInfo.pd_title);
                }
                // A fresh worker is made for every run, and work and work_completed are its only
                // handlers. work itself switches the buttons into their running state through
                // Invoke once it starts.
                BackgroundWorker backgroundWorker1 = new BackgroundWorker();
                backgroundWorker1.DoWork += new DoWorkEventHandler(this.work);
                backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.work_completed);
                backgroundWorker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// An error that ends work early is shown, and the controls are restored as at the end of
        /// a run, so the dialog can start again or be closed.
        /// </summary>
        private void work_completed(Object sender, RunWorkerCompletedEventArgs e) {
            // Only an exception that escapes work, such as a failure to open the source file,
            // arrives here. A normal finish has already reset these controls and shown its own
            // message at the end of work.
            if (e.Error != null) {
                progressBar1.Value = 0;
                cancel.Text = ResourceStrings.StringTable.ncOQPPXCFC(1592);
                save.Enabled = true;
                MessageBox.Show(e.Error.Message, productInfo.pd_title);
            }
        }

        #endregion

        #region ::  save eml  ::

        /// <summary>
        /// Builds a MIME message from plain strings and writes it to _FileName. Each address field
        /// is a list split on the table string at 1054, and each entry is split again on the one at
        /// 1060. With one part, that part is the address. With more parts, the first is the address
        /// and the second, after the string at 1066 is replaced by the one at 36, is the display
        /// name; any further parts are dropped. Every failure is swallowed, and _FileName is
        /// returned whether or not a file was written.
        /// </summary>
        private string SaveOstEmailAsEml(
string _FileName,
string _FolderPath,
string _Body,
string _BodyType,
string _Attachments,
string _From,
string _sTo,
string _Cc,
string _Bcc,
string _DateSent,
string _Subject) {
            string fileName = "";

            try {
                Mime newMime = new Mime();
                MimeEntity rootPart = newMime.MainEntity;

                #region To
                // To always gets an address list, even an empty one. From, Cc and Bcc get one only
                // for non-empty input.
                rootPart.To = new AddressList();
                // A null _sTo throws here, outside the inner try, so the outer catch ends the
                // method and no file is written.
                _sTo = _sTo.Trim();
                if (_sTo != "") {
                    try {
                        string[] strArrayTo = System.Text.RegularExpressions.Regex.Split(_sTo, ResourceStrings.StringTable.ncOQPPXCFC(1054));
                        foreach (string strMultipleEmailsTo in strArrayTo) {
                            // Empty pieces, such as those left by a trailing list separator, are
                            // skipped.
                            if (strMultipleEmailsTo != "") {
                                string[] strArrayToAddress = System.Text.RegularExpressions.Regex.Split(strMultipleEmailsTo, ResourceStrings.StringTable.ncOQPPXCFC(1060));
                                int iEmailAddressTo_length = 0;
                                string strToEmailaddress = "";
                                string strToDisplayname = "";

                                iEmailAddressTo_length = strArrayToAddress.Length;
                                if (iEmailAddressTo_length == 1) {
                                    rootPart.To.Add(new MailboxAddress(strMultipleEmailsTo));
                                } else {
                                    if (iEmailAddressTo_length > 1) {
                                        strToEmailaddress = strArrayToAddress[0];
                                        strToDisplayname = strArrayToAddress[1];

                                        string _name = strToDisplayname.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1066), ResourceStrings.StringTable.ncOQPPXCFC(36));
                                        strToDisplayname = _name;
                                    }
                                    // An address and name that are equal after cleaning produce an
                                    // address with no display name.
                                    if (strToEmailaddress == strToDisplayname) {
                                        rootPart.To.Add(new MailboxAddress(strToEmailaddress));
                                    } else {
                                        rootPart.To.Add(new MailboxAddress(strToEmailaddress, strToDisplayname));
                                    }
                                }
                            }
                        }
                    } catch {
                    }
                }
                #endregion

                #region From
                // The From, Cc and Bcc blocks repeat the To parsing. Here the list is created
                // inside the try, so a failure during parsing leaves a partly filled list on the
                // message.
                if (_From != "") {
                    try {
                        rootPart.From = new AddressList();
                        _From = _From.Trim();
                        string[] strArrayTo = System.Text.RegularExpressions.Regex.Split(_From, ResourceStrings.StringTable.ncOQPPXCFC(1054));
                        foreach (string strMultipleEmailsTo in strArrayTo) {
                            if (strMultipleEmailsTo != "") {
                                string[] strArrayToAddress = System.Text.RegularExpressions.Regex.Split(strMultipleEmailsTo, ResourceStrings.StringTable.ncOQPPXCFC(1060));
                                int iEmailAddressTo_length = 0;
                                string strToEmailaddress = "";
                                string strToDisplayname = "";

                                iEmailAddressTo_length = strArrayToAddress.Length;
                                if (iEmailAddressTo_length == 1) {
                                    rootPart.From.Add(new MailboxAddress(strMultipleEmailsTo));
                                } else {
                                    if (iEmailAddressTo_length > 1) {
                                        strToEmailaddress = strArrayToAddress[0];
                                        strToDisplayname = strArrayToAddress[1];

                                        string _name = strToDisplayname.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1066), ResourceStrings.StringTable.ncOQPPXCFC(36));
                                        strToDisplayname = _name;
                                    }
                                    if (strToEmailaddress == strToDisplayname) {
                                        rootPart.From.Add(new MailboxAddress(strToEmailaddress));
                                    } else {
                                        rootPart.From.Add(new MailboxAddress(strToEmailaddress, strToDisplayname));
                                    }
                                }
                            }
                        }
                    } catch {
                    }
                }
                #endregion

                #region CC
                if (_Cc != "") {
                    try {
                        rootPart.Cc = new AddressList();
                        _Cc = _Cc.Trim();
                        string[] strArrayTo = System.Text.RegularExpressions.Regex.Split(_Cc, ResourceStrings.StringTable.ncOQPPXCFC(1054));
                        foreach (string strMultipleEmailsTo in strArrayTo) {
                            if (strMultipleEmailsTo != "") {
                                string[] strArrayToAddress = System.Text.RegularExpressions.Regex.Split(strMultipleEmailsTo, ResourceStrings.StringTable.ncOQPPXCFC(1060));
                                int iEmailAddressTo_length = 0;
                                string strToEmailaddress = "";
                                string strToDisplayname = "";

                                iEmailAddressTo_length = strArrayToAddress.Length;
                                if (iEmailAddressTo_length == 1) {
                                    rootPart.Cc.Add(new MailboxAddress(strMultipleEmailsTo));
                                } else {
                                    if (iEmailAddressTo_length > 1) {
                                        strToEmailaddress = strArrayToAddress[0];
                                        strToDisplayname = strArrayToAddress[1];

                                        string _name = strToDisplayname.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1066), ResourceStrings.StringTable.ncOQPPXCFC(36));
                                        strToDisplayname = _name;
                                    }
                                    if (strToEmailaddress == strToDisplayname) {
                                        rootPart.Cc.Add(new MailboxAddress(strToEmailaddress));
                                    } else {
                                        rootPart.Cc.Add(new MailboxAddress(strToEmailaddress, strToDisplayname));
                                    }
                                }
                            }
                        }
                    } catch {
                    }
                }
                #endregion

                #region BCC
                if (_Bcc != "") {
                    try {
                        rootPart.Bcc = new AddressList();
                        _Bcc = _Bcc.Trim();
                        string[] strArrayTo = System.Text.RegularExpressions.Regex.Split(_Bcc, ResourceStrings.StringTable.ncOQPPXCFC(1054));
                        foreach (string strMultipleEmailsTo in strArrayTo) {
                            if (strMultipleEmailsTo != "") {
                                string[] strArrayToAddress = System.Text.RegularExpressions.Regex.Split(strMultipleEmailsTo, ResourceStrings.StringTable.ncOQPPXCFC(1060));
                                int iEmailAddressTo_length = 0;
                                string strToEmailaddress = "";
                                string strToDisplayname = "";

                                iEmailAddressTo_length = strArrayToAddress.Length;
                                if (iEmailAddressTo_length == 1) {
                                    rootPart.Bcc.Add(new MailboxAddress(strMultipleEmailsTo));
                                } else {
                                    if (iEmailAddressTo_length > 1) {
                                        strToEmailaddress = strArrayToAddress[0];
                                        strToDisplayname = strArrayToAddress[1];

                                        string _name = strToDisplayname.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1066), ResourceStrings.StringTable.ncOQPPXCFC(36));
                                        strToDisplayname = _name;
                                    }
                                    if (strToEmailaddress == strToDisplayname) {
                                        rootPart.Bcc.Add(new MailboxAddress(strToEmailaddress));
                                    } else {
                                        rootPart.Bcc.Add(new MailboxAddress(strToEmailaddress, strToDisplayname));
                                    }
                                }
                            }
                        }
                    } catch {
                    }
                }
                #endregion

                // Parsing uses the current culture. Text it cannot read leaves the Date header
                // unset rather than ending the method.
                if (_DateSent != null && _DateSent != "") {
                    try {
                        rootPart.Date = DateTime.Parse(_DateSent);
                    } catch (System.Exception) {
                    }
                }
                if (_Subject != null) {
                    rootPart.Subject = _Subject;
                }

                #region Attachment
                try {
                    // The root is always multipart/mixed. Attachments are added first and the body
                    // part last, so the body follows the attachments in the file.
                    rootPart.ContentType = MediaType_enum.Multipart_mixed;

                    // Attachment paths are split on the table string at 1072. Each file is read
                    // from disk and carries only its file name as the attachment name. One try
                    // covers the whole loop, so a file that cannot be read also drops every
                    // attachment after it.
                    if (_Attachments != "") {
                        string[] strArrayTo = System.Text.RegularExpressions.Regex.Split(_Attachments, ResourceStrings.StringTable.ncOQPPXCFC(1072));

                        foreach (string strMultipleAttachments in strArrayTo) {
                            if (strMultipleAttachments != "") {
                                fileName = System.IO.Path.GetFileName(strMultipleAttachments);
                                MimeEntity attachment = rootPart.ChildEntities.Add();
                                attachment.ContentType = MediaType_enum.Application_octet_stream;
                                attachment.ContentDisposition = ContentDisposition_enum.Attachment;
                                attachment.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                attachment.ContentDisposition_FileName = fileName;
                                attachment.DataFromFile(strMultipleAttachments);
                            }
                        }
                    }
                } catch {
                }
                #endregion

                #region Body    
                try {
                    // The body part is added even when _BodyType matches neither table string. In
                    // that case it has no content type and no text.
                    MimeEntity FirstChild = rootPart.ChildEntities.Add();
                    if (_BodyType == ResourceStrings.StringTable.ncOQPPXCFC(1078)) {
                        FirstChild.ContentType = MediaType_enum.Text_plain;
                        FirstChild.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        FirstChild.ContentDisposition = ContentDisposition_enum.Inline;
                        FirstChild.DataText = _Body;
                    } else if (_BodyType == ResourceStrings.StringTable.ncOQPPXCFC(1088)) {
                        FirstChild.ContentType = MediaType_enum.Text_html;
                        FirstChild.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        FirstChild.ContentDisposition = ContentDisposition_enum.Inline;
                        FirstChild.DataText = _Body;
                    }
                } catch {
                }
                #endregion
                // Reached only if nothing above escaped its own catch. An exception from ToFile is
                // also swallowed, and the caller still gets _FileName back.
                newMime.ToFile(_FileName);
            } catch {
            }
            return _FileName;
        }

        #endregion

        #region ::  eml to mapi  ::

        /// <summary>
        /// Removes every occurrence of two table strings. A null text throws, and CopyMimeHeaders
        /// catches that per address.
        /// </summary>
        private String CleanAddress(String text) {
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1100), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1106), "");
            return text;
        }

        /// <summary>
        /// Copies addresses, subject and date from every MIME entity into msg. Each From address
        /// overwrites the sender fields, so the last one seen across all entities wins. Each Cc,
        /// Bcc and To address is added as a recipient, and a non-null Subject in a later entity
        /// replaces an earlier one. Nested try blocks mean one bad address skips only that address.
        /// </summary>
        private void CopyMimeHeaders(Mime mime, MapiMessage msg) {
            MimeEntity[] entities = mime.MimeEntities;
            if (entities != null) {
                for (Int32 index = 0; index < entities.Length; index++) {
                    if (entities[index].From != null) {
                        try {
                            AddressList fromList = entities[index].From;
                            for (Int32 j = 0; j < fromList.Count; j++) {
                                if (fromList[j] != null) {
                                    try {
                                        MailboxAddress address = fromList[j];
                                        if (address != null) {
                                            msg.SenderName = CleanAddress(address.DisplayName);
                                            msg.SenderEmailAddress = CleanAddress(address.EmailAddress);
                                            msg.SenderSmtpAddress = CleanAddress(address.EmailAddress);
                                            msg.SentRepresentingName = CleanAddress(address.DisplayName);
                                            msg.SentRepresentingEmailAddress = CleanAddress(address.EmailAddress);
                                        }
                                    } catch (System.Exception) {
                                    }
                                }
                            }
                        } catch (System.Exception) {
                        }
                    }
                    if (entities[index].Cc != null) {
                        try {
                            AddressList ccList = entities[index].Cc;
                            for (Int32 j = 0; j < ccList.Count; j++) {
                                if (ccList[j] != null) {
                                    try {
                                        MailboxAddress address = ccList[j];
                                        if (address != null) {
                                            msg.Recipients.Add(CleanAddress(address.EmailAddress), CleanAddress(address.DisplayName), MapiRecipientType.MAPI_CC);
                                        }
                                    } catch (System.Exception) {
                                    }
                                }
                            }
                        } catch (System.Exception) {
                        }
                    }
                    if (entities[index].Bcc != null) {
                        try {
                            AddressList bccList = entities[index].Bcc;
                            for (Int32 j = 0; j < bccList.Count; j++) {
                                if (bccList[j] != null) {
                                    try {
                                        MailboxAddress address = bccList[j];
                                        if (address != null) {
                                            msg.Recipients.Add(CleanAddress(address.EmailAddress), CleanAddress(address.DisplayName), MapiRecipientType.MAPI_BCC);
                                        }
                                    } catch (System.Exception) {
                                    }
                                }
                            }
                        } catch (System.Exception) {
                        }
                    }
                    if (entities[index].To != null) {
                        try {
                            AddressList toList = entities[index].To;
                            for (Int32 j = 0; j < toList.Count; j++) {
                                if (toList[j] != null) {
                                    try {
                                        MailboxAddress address = toList[j];
                                        if (address != null) {
                                            // To addresses keep their raw email text, and only
                                            // their display name goes through CleanAddress. Cc and
                                            // Bcc addresses are cleaned in both parts.
                                            msg.Recipients.Add(address.EmailAddress, CleanAddress(address.DisplayName), MapiRecipientType.MAPI_TO);
                                        }
                                    } catch (System.Exception) {
                                    }
                                }
                            }
                        } catch (System.Exception) {
                        }
                    }
                    if (entities[index].Subject != null) {
                        msg.Subject = entities[index].Subject;
                    }
                }
                // The main entity's date sets both delivery and submit time, and only when the
                // entity array is not null.
                msg.DeliveryTime = mime.MainEntity.Date;
                msg.ClientSubmitTime = mime.MainEntity.Date;
            }
        }

        /// <summary>
        /// Reads the bytes as text with StreamReader, which honours a byte-order mark and otherwise
        /// decodes UTF-8. The callers here pass only arrays already checked for null; a null array
        /// would make the MemoryStream constructor throw.
        /// </summary>
        private static string BytesToText(byte[] bytes) {
            using (MemoryStream stream = new MemoryStream(bytes)) {
                using (StreamReader reader = new StreamReader(stream)) {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Does nothing until SelectDestinationFolder or an earlier call has set a target folder. The message is
        /// marked as read.
        /// </summary>
        private void AddEmlToFolder(String emlFileName) {
            if (destinationFolder != null) {
                // The file is parsed before anything else, and a parse failure is not caught here,
                // so it reaches the caller.
                Mime mime = Mime.Parse(emlFileName);
                MimeEntity[] entities = mime.MimeEntities;
                MapiMessage msg = new MapiMessage();
                // With a null entity array the message gets no headers, attachments or body, but
                // it is still added below.
                if (entities != null) {
                    try {
                        CopyMimeHeaders(mime, msg);
                        // Setting the read flag shares a try with the header copy, so a throw from
                        // CopyMimeHeaders also leaves the message unread.
                        msg.SetMessageFlags(MapiMessageFlags.MSGFLAG_READ);
                    } catch {
                    }
                    // Attachments without a file name are skipped. Decoded Data is tried first,
                    // and DataEncoded is used only if adding the decoded data throws.
                    for (Int32 index = 0; index < mime.Attachments.Length; index++) {
                        if (mime.Attachments[index].ContentDisposition_FileName != null) {
                            try {
                                msg.Attachments.Add(mime.Attachments[index].ContentDisposition_FileName, mime.Attachments[index].Data);
                            } catch {
                                try {
                                    msg.Attachments.Add(mime.Attachments[index].ContentDisposition_FileName, mime.Attachments[index].DataEncoded);
                                } catch {
                                }
                            }
                        }
                    }
                    try {
                        // The body is chosen in this order: HTML first, then the text body, which
                        // is stored as RTF when it contains the table string at 1112 and as plain
                        // text otherwise. With neither, every entity that holds data is decoded by
                        // BytesToText and set as RTF, so the last such entity becomes the body.
                        if (mime.BodyHtml != null) {
                            msg.SetBodyContent(mime.BodyHtml, BodyContentType.Html);
                        } else if (mime.BodyText != null) {
                            if (mime.BodyText.Contains(ResourceStrings.StringTable.ncOQPPXCFC(1112))) {
                                msg.SetBodyContent(mime.BodyText, BodyContentType.Rtf);
                            } else {
                                msg.SetBodyContent(mime.BodyText, BodyContentType.PlainText);
                            }
                        } else {
                            Int32 entityCount = mime.MimeEntities.Length;
                            if (entityCount > 0) {
                                for (Int32 index = 0; index < entityCount; index++) {
                                    MimeEntity entity = mime.MimeEntities[index];
                                    if (entity.Data != null) {
                                        byte[] data = entity.Data;
                                        msg.SetBodyContent(BytesToText(data), BodyContentType.Rtf);
                                    }
                                }
                            }
                        }
                    } catch {
                    }
                }
                // The message goes into whatever folder destinationFolder points at when this
                // runs.
                destinationFolder.AddMessage(msg);
            }
        }

        /// <summary>
        /// Turns an EML file into a MAPI message by the same steps as AddEmlToFolder, then saves it
        /// to outputFileName instead of adding it to a store. The whole method is one try, so a
        /// parse or save failure leaves no output and raises no error.
        /// </summary>
        private void ConvertEmlFile(String emlFileName, String outputFileName, String saveType) {
            try {
                Mime mime = Mime.Parse(emlFileName);
                MimeEntity[] entities = mime.MimeEntities;
                MapiMessage msg = new MapiMessage();
                if (entities != null) {
                    try {
                        CopyMimeHeaders(mime, msg);
                        msg.SetMessageFlags(MapiMessageFlags.MSGFLAG_READ);
                    } catch {
                    }
                    for (Int32 index = 0; index < mime.Attachments.Length; index++) {
                        if (mime.Attachments[index].ContentDisposition_FileName != null) {
                            try {
                                msg.Attachments.Add(mime.Attachments[index].ContentDisposition_FileName, mime.Attachments[index].Data);
                            } catch {
                                try {
                                    msg.Attachments.Add(mime.Attachments[index].ContentDisposition_FileName, mime.Attachments[index].DataEncoded);
                                } catch {
                                }
                            }
                        }
                    }
                    try {
                        if (mime.BodyHtml != null) {
                            msg.SetBodyContent(mime.BodyHtml, BodyContentType.Html);
                        } else if (mime.BodyText != null) {
                            if (mime.BodyText.Contains(ResourceStrings.StringTable.ncOQPPXCFC(1112))) {
                                msg.SetBodyContent(mime.BodyText, BodyContentType.Rtf);
                            } else {
                                msg.SetBodyContent(mime.BodyText, BodyContentType.PlainText);
                            }
                        } else {
                            Int32 entityCount = mime.MimeEntities.Length;
                            if (entityCount > 0) {
                                for (Int32 index = 0; index < entityCount; index++) {
                                    MimeEntity entity = mime.MimeEntities[index];
                                    if (entity.Data != null) {
                                        byte[] data = entity.Data;
                                        msg.SetBodyContent(BytesToText(data), BodyContentType.Rtf);
                                    }
                                }
                            }
                        }
                    } catch {
                    }
                }
                // The table string at 1138 selects the EMLX save options. The one at 1128 and any
                // other value use the default Save overload, so an unknown saveType still writes a
                // file.
                if (saveType == ResourceStrings.StringTable.ncOQPPXCFC(1128)) {
                    msg.Save(outputFileName);
                } else if (saveType == ResourceStrings.StringTable.ncOQPPXCFC(1138)) {
                    msg.Save(outputFileName, SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                } else {
                    msg.Save(outputFileName);
                }
            } catch {
            }
        }

        /// <summary>
        /// Deletes each listed table string from text, one after another. Each is replaced by
        /// nothing, so removing one string can bring characters together into a string that a later
        /// step removes too. A null text throws on the first Replace.
        /// </summary>
        private static string RemoveInvalidChars(string text) {
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1150), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1156), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1162), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1168), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1174), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1180), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1106), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1186), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1192), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1198), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1054), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1204), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1072), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1210), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1216), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1222), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1228), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1234), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1240), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1246), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1252), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1258), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1100), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1264), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1270), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1060), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1066), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1276), "");
            text = text.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1270), "");
            return text;
        }

        /// <summary>
        /// Creates each level of fullPath in turn. It splits on backslash and rebuilds the prefix
        /// with the table string at 1282 after every part. Example: for the parts A and B it checks
        /// A plus the separator, then A, separator, B and separator, and creates each one that is
        /// missing. A directory that cannot be created throws to the caller.
        /// </summary>
        private void CreateDirectoryTree(String fullPath) {
            String[] parts = fullPath.Split('\\');
            String current = "";
            for (Int32 index = 0; index < parts.Length; index++) {
                current = current + parts[index] + ResourceStrings.StringTable.ncOQPPXCFC(1282);
                if (!Directory.Exists(current)) {
                    Directory.CreateDirectory(current);
                }
            }
        }

        #endregion

        #region ::  pst path  ::

        /// <summary>
        /// Builds the output PST name from path, the separator at 1282, DestinationStoreName and
        /// the extension at 1288. If that file already exists, a stamp of the current local date
        /// and time, with four table strings removed from it, goes before the extension, so an
        /// earlier export is not reopened. The shape of the stamp follows the current culture's
        /// date and time format.
        /// </summary>
        public string getPSTPath(string SelectedFolder) {
            string pstPath = path + ResourceStrings.StringTable.ncOQPPXCFC(1282) + DestinationStoreName + ResourceStrings.StringTable.ncOQPPXCFC(1288);
            if (File.Exists(pstPath)) {
                string stamp = DateTime.Now.ToString();
                stamp = stamp.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1150), "");
                stamp = stamp.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1282), "");
                stamp = stamp.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1264), "");
                stamp = stamp.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1276), "");
                pstPath = path + ResourceStrings.StringTable.ncOQPPXCFC(1282) + DestinationStoreName + stamp + ResourceStrings.StringTable.ncOQPPXCFC(1288);
            }
            return pstPath;
        }

        #endregion

        /// <summary>
        /// Runs on the worker thread and performs the whole export. Every control change goes
        /// through Invoke when InvokeRequired is true, which it is on this thread. Invoke waits for
        /// the UI thread, so each delegate sees the current values of i, msg and m_save_log_A. Each
        /// format branch visits FolderList in order, skips unchecked entries, builds one report row
        /// per folder and then processes that folder's messages. Failures are swallowed per item
        /// and per folder, so one bad entry does not end the run.
        /// </summary>
        private void work(Object sender, DoWorkEventArgs e) {
            cancelRequested = false;
            // Without a source file nothing is exported. Since the flag was just cleared, no
            // dialog is closed and no message is shown either.
            if (File.Exists(SourceOSTPath)) {
                if (progressBar1.InvokeRequired) {
                    // Puts the buttons in their running state. The change of the cancel text is
                    // what makes canel_btn_Click raise the flag instead of closing, and disabling
                    // save stops its click handler from starting another worker.
                    this.progressBar1.Invoke((MethodInvoker)delegate () {
                        progressBar1.Value = 0;
                        cancel.Text = ResourceStrings.StringTable.ncOQPPXCFC(62);
                        save.Enabled = false;
                    });
                } else {
                    progressBar1.Value = 0;
                    cancel.Text = ResourceStrings.StringTable.ncOQPPXCFC(62);
                    save.Enabled = false;
                }

                m_save_log_all = new List<savingLogProgress>();
                // The source is opened from SourceOSTPath and also kept in
                // projectPersonalStorageSource. A failure to open it is not caught here and
                // reaches work_completed as the error. The using block disposes the store after
                // the selected branch ends.
                using (PersonalStorage pst = projectPersonalStorageSource = PersonalStorage.FromFile(SourceOSTPath)) {
                    if (exportFormat == ResourceStrings.StringTable.ncOQPPXCFC(0)) {
                        // The PST branch opens or creates one destination store for the whole run.
                        // Every checked folder is mirrored into it, and it is released after the
                        // branch.
                        OpenDestinationStore(getPSTPath(path), DestinationStoreName);
                        foreach (clsFolderList cfl in FolderList) {
                            if (cancelRequested == true) {
                                break;
                            } else if (cfl.TreeNode.Checked) {
                                try {
                                    // The EntryId lookup ties FolderList to this file. A folder
                                    // that cannot be found throws, and the outermost catch skips
                                    // it with no report row.
                                    FolderInfo sourceFolder = pst.GetFolderById(cfl.folderInfo.EntryId);
                                    // CreateDestinationFolders runs before SelectDestinationFolder so that missing folders are created
                                    // with a container class. SelectDestinationFolder then finds those folders by
                                    // name and only selects the deepest one as the target; it
                                    // creates nothing new. Swapping the two calls would create the
                                    // folders without a class.
                                    CreateDestinationFolders(sourceFolder.RetrieveFullPath().ToString(), sourceFolder.ContainerClass);
                                    // SelectDestinationFolder sets destinationFolder, which the message loop
                                    // below writes into. It must run for every folder before any
                                    // AddMessage, or messages land in the previous folder.
                                    SelectDestinationFolder(sourceFolder.RetrieveFullPath().ToString());

                                    // A new row per folder, so the list view shows one line for
                                    // each checked folder that got this far.
                                    m_save_log_A = new savingLogProgress();
                                    m_save_log_A.mailbox_name = DestinationStoreName;
                                    m_save_log_A.folder_path = sourceFolder.RetrieveFullPath().ToString();
                                    // The row shows the folder's ContentCount as the number loaded
                                    // before any message is read.
                                    m_save_log_A.loaded_message_count = sourceFolder.ContentCount;
                                    m_save_log_A.saved_message_count = 0;

                                    try {
                                        if (progressBar1.InvokeRequired) {
                                            this.progressBar1.Invoke((MethodInvoker)delegate () {
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                if (m_save_log_A != null) {
                                                    this.Lst_Process_Report.AddObject(m_save_log_A);
                                                    this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                    Lst_Process_Report.EnsureVisible(Lst_Process_Report.GetItemCount() - 1);
                                                }
                                            });
                                        } else {
                                            if (m_save_log_A != null) {
                                                this.Lst_Process_Report.AddObject(m_save_log_A);
                                                this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                Lst_Process_Report.EnsureVisible(Lst_Process_Report.GetItemCount() - 1);
                                            }
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                        }

                                        MessageInfoCollection folderMessages = sourceFolder.GetContents();

                                        if (progressBar1.InvokeRequired) {
                                            this.progressBar1.Invoke((MethodInvoker)delegate () {
                                                // The maximum is one more than the message count, so
                                                // Value, which takes the item numbers 1 to Count,
                                                // stays within range. For 5 messages, Maximum is 6
                                                // and Value runs from 1 to 5. An empty folder gives
                                                // a Maximum of 1.
                                                progressBar1.Maximum = folderMessages.Count + 1;
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                            });
                                        } else {
                                            progressBar1.Maximum = folderMessages.Count + 1;
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                        }

                                        // An empty folder keeps its row with a saved count of 0
                                        // and moves straight on to the next entry.
                                        if (folderMessages.Count > 0) {
                                            int i = 0;
                                            int totalmsg = folderMessages.Count;
                                            foreach (MessageInfo messageInfo in folderMessages) {
                                                // cancelRequested is set from the UI thread by the cancel
                                                // button. It is read only between items and between
                                                // folders, so the current item always finishes
                                                // before the run stops.
                                                if (cancelRequested == true) {
                                                    break;
                                                } else {
                                                    i = i + 1;
                                                    // In this branch the saved count is the item number,
                                                    // set before the message is extracted, so it counts
                                                    // the items reached in this folder.
                                                    m_save_log_A.saved_message_count = i;
                                                    // When SoftwareAs differs from the table string at
                                                    // 854, the item numbered 31 ends this folder's loop,
                                                    // so at most 30 items per folder are copied. The
                                                    // next checked folder starts again from 1.
                                                    if (rs != ResourceStrings.StringTable.ncOQPPXCFC(854) && i > 30) {
                                                        break;
                                                    } else {
                                                        try {
                                                            // Reads the full message for this entry from the
                                                            // source. A failure skips just this item, after its
                                                            // number has been counted.
                                                            MapiMessage msg = pst.ExtractMessage(messageInfo);
                                                            // Adds the message to destinationFolder, which
                                                            // SelectDestinationFolder set for this source folder
                                                            // above.
                                                            destinationFolder.AddMessage(msg);
                                                            if (label1.InvokeRequired) {
                                                                // On the Invoke path the progress bar moves for
                                                                // every copied message, while the status text and
                                                                // the row refresh need a non-null subject.
                                                                this.label1.Invoke((MethodInvoker)delegate () {
                                                                    progressBar1.Value = i;
                                                                    if (msg.Subject != null) {
                                                                        toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1388) + i + ResourceStrings.StringTable.ncOQPPXCFC(1264) + totalmsg + ResourceStrings.StringTable.ncOQPPXCFC(1422) + msg.Subject.ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);

                                                                        if (m_save_log_A != null) {
                                                                            this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                                        }
                                                                    }
                                                                });
                                                            } else if (msg.Subject != null) {
                                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1388) + i + ResourceStrings.StringTable.ncOQPPXCFC(1264) + totalmsg + ResourceStrings.StringTable.ncOQPPXCFC(1422) + msg.Subject.ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);

                                                                if (m_save_log_A != null) {
                                                                    this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                                }
                                                            }
                                                        } catch {
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    } catch {
                                    }
                                } catch {
                                }
                            }
                        }
                    } else if ((exportFormat == ResourceStrings.StringTable.ncOQPPXCFC(1128)) || (exportFormat == ResourceStrings.StringTable.ncOQPPXCFC(1434)) || (exportFormat == ResourceStrings.StringTable.ncOQPPXCFC(1444))) {// msg, vcf, ics
                        // Each checked folder becomes a directory under path, named by
                        // CleanFolderPath from the source folder's full path, and each item
                        // becomes one file in it. The export format then decides, for every item,
                        // whether it is saved as a contact, a calendar entry or a whole message.
                        foreach (clsFolderList cfl in FolderList) {
                            if (cancelRequested == true) {
                                break;
                            } else if (cfl.TreeNode.Checked) {
                                try {
                                    FolderInfo sourceFolder = pst.GetFolderById(cfl.folderInfo.EntryId);
                                    string folderDirectory;
                                    // The folder path is flattened by CleanFolderPath before it is
                                    // joined to path, so the directory nesting follows whatever
                                    // separators are left in the cleaned text.
                                    folderDirectory = path + ResourceStrings.StringTable.ncOQPPXCFC(1282) + CleanFolderPath(sourceFolder.RetrieveFullPath().ToString());
                                    // CreateDirectory also creates missing parents and does
                                    // nothing for a directory that already exists, so nested
                                    // source folders and repeated runs reuse the same tree.
                                    System.IO.Directory.CreateDirectory(folderDirectory);

                                    m_save_log_A = new savingLogProgress();
                                    m_save_log_A.mailbox_name = DestinationStoreName;
                                    m_save_log_A.folder_path = sourceFolder.RetrieveFullPath().ToString();
                                    m_save_log_A.loaded_message_count = sourceFolder.ContentCount;
                                    m_save_log_A.saved_message_count = 0;

                                    try {
                                        if (progressBar1.InvokeRequired) {
                                            this.progressBar1.Invoke((MethodInvoker)delegate () {
                                                label1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                            });
                                        } else {
                                            label1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                        }

                                        MessageInfoCollection folderMessages = sourceFolder.GetContents();

                                        if (progressBar1.InvokeRequired) {
                                            this.progressBar1.Invoke((MethodInvoker)delegate () {
                                                progressBar1.Maximum = folderMessages.Count + 1;
                                                label1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                if (m_save_log_A != null) {
                                                    // In this branch the row is added only after
                                                    // GetContents succeeds, so a folder whose contents
                                                    // cannot be read gets no row.
                                                    this.Lst_Process_Report.AddObject(m_save_log_A);
                                                    this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                    Lst_Process_Report.EnsureVisible(Lst_Process_Report.GetItemCount() - 1);
                                                }
                                            });
                                        } else {
                                            progressBar1.Maximum = folderMessages.Count + 1;
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                            if (m_save_log_A != null) {
                                                this.Lst_Process_Report.AddObject(m_save_log_A);
                                                this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                Lst_Process_Report.EnsureVisible(Lst_Process_Report.GetItemCount() - 1);
                                            }
                                        }

                                        if (folderMessages.Count > 0) {
                                            int i = 0;
                                            int totalmsg = folderMessages.Count;
                                            foreach (MessageInfo messageInfo in folderMessages) {
                                                if (cancelRequested == true) {
                                                    break;
                                                } else {
                                                    i = i + 1;
                                                    // Same trial limit as the PST branch. The saved
                                                    // count grows only when a file is written, so it
                                                    // stays at 30 at most when the limit stops the
                                                    // folder.
                                                    if (rs != ResourceStrings.StringTable.ncOQPPXCFC(854) && i > 30) {
                                                        break;
                                                    }

                                                    try {
                                                        // A null subject makes the Replace chain below
                                                        // throw. The catch then skips the item with no file
                                                        // written, no status update and no count.
                                                        MapiMessage msg = pst.ExtractMessage(messageInfo);

                                                        // The file name is built from the subject with
                                                        // several characters replaced. Messages whose
                                                        // cleaned subjects are the same map to the same file
                                                        // name, and FreeFileName numbers the later ones.
                                                        String name = msg.Subject.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1150), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1282), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1276), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1264), ResourceStrings.StringTable.ncOQPPXCFC(36));
                                                        if (exportFormat == ResourceStrings.StringTable.ncOQPPXCFC(1434)) {
                                                            try {
                                                                Aspose.Email.Mapi.MapiContact contact = new Aspose.Email.Mapi.MapiContact();
                                                                // The cast throws for items that are not contacts.
                                                                // That is caught, so such items are skipped with no
                                                                // file written and are not counted as saved.
                                                                contact = (Aspose.Email.Mapi.MapiContact)msg.ToMapiMessageItem();
                                                                // FreeFileName picks a name that does not exist yet,
                                                                // so a second contact with the same cleaned subject
                                                                // gets a numbered file instead of replacing the
                                                                // first.
                                                                contact.Save(FreeFileName(folderDirectory + ResourceStrings.StringTable.ncOQPPXCFC(1282) + name, ResourceStrings.StringTable.ncOQPPXCFC(1454)), Aspose.Email.Mapi.ContactSaveFormat.VCard);
                                                                m_save_log_A.saved_message_count++;
                                                            } catch {
                                                            }
                                                        } else if (exportFormat == ResourceStrings.StringTable.ncOQPPXCFC(1444)) {
                                                            try {
                                                                Aspose.Email.Mapi.MapiCalendar calendar = new MapiCalendar();
                                                                // As with contacts, items that are not calendar
                                                                // entries fail the cast and are skipped without
                                                                // being counted.
                                                                calendar = (Aspose.Email.Mapi.MapiCalendar)msg.ToMapiMessageItem();
                                                                calendar.Save(FreeFileName(folderDirectory + ResourceStrings.StringTable.ncOQPPXCFC(1282) + name, ResourceStrings.StringTable.ncOQPPXCFC(1466)), AppointmentSaveFormat.Ics);
                                                                m_save_log_A.saved_message_count++;
                                                            } catch {
                                                            }
                                                        } else {
                                                            try {
                                                                // Any other format key that reaches this branch
                                                                // saves the whole message with the default Save
                                                                // overload and the extension at 1478.
                                                                msg.Save(FreeFileName(folderDirectory + ResourceStrings.StringTable.ncOQPPXCFC(1282) + name, ResourceStrings.StringTable.ncOQPPXCFC(1478)));
                                                                m_save_log_A.saved_message_count++;
                                                            } catch {
                                                            }
                                                        }

                                                        if (label1.InvokeRequired) {
                                                            this.label1.Invoke((MethodInvoker)delegate () {
                                                                progressBar1.Value = i;
                                                                if (msg.Subject != null) {
                                                                    toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1388) + i + ResourceStrings.StringTable.ncOQPPXCFC(1264) + totalmsg + ResourceStrings.StringTable.ncOQPPXCFC(1422) + msg.Subject.ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                                }
                                                                if (m_save_log_A != null) {
                                                                    this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                                }
                                                            });
                                                        } else {
                                                            if (msg.Subject != null) {
                                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1388) + i + ResourceStrings.StringTable.ncOQPPXCFC(1264) + totalmsg + ResourceStrings.StringTable.ncOQPPXCFC(1422) + msg.Subject.ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                            }
                                                            if (m_save_log_A != null) {
                                                                this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                            }
                                                        }
                                                    } catch {
                                                    }
                                                }
                                            }
                                        }
                                    } catch {
                                    }
                                } catch {
                                }
                            }
                        }
                    } else if (exportFormat == ResourceStrings.StringTable.ncOQPPXCFC(1490)) {
                        // Branch that writes EML files. Each checked folder becomes a directory,
                        // and each item whose message class contains none of five filtered
                        // substrings is saved as one file.
                        foreach (clsFolderList cfl in FolderList) {
                            if (cancelRequested == true) {
                                break;
                            } else if (cfl.TreeNode.Checked) {
                                try {
                                    FolderInfo sourceFolder = pst.GetFolderById(cfl.folderInfo.EntryId);
                                    String newName = path + ResourceStrings.StringTable.ncOQPPXCFC(1282) + CleanFolderPath(sourceFolder.RetrieveFullPath().ToString());

                                    m_save_log_A = new savingLogProgress();
                                    m_save_log_A.mailbox_name = DestinationStoreName;
                                    m_save_log_A.folder_path = sourceFolder.RetrieveFullPath().ToString();
                                    m_save_log_A.loaded_message_count = sourceFolder.ContentCount;
                                    m_save_log_A.saved_message_count = 0;

                                    // The directory is created after the row is built and before
                                    // any message is read, so even a folder whose contents fail to
                                    // load leaves an empty directory behind.
                                    System.IO.Directory.CreateDirectory(newName);

                                    try {
                                        if (progressBar1.InvokeRequired) {
                                            this.progressBar1.Invoke((MethodInvoker)delegate () {
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                            });
                                        } else {
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                        }

                                        MessageInfoCollection folderMessages = sourceFolder.GetContents();

                                        if (progressBar1.InvokeRequired) {
                                            this.progressBar1.Invoke((MethodInvoker)delegate () {
                                                progressBar1.Maximum = folderMessages.Count + 1;
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                if (m_save_log_A != null) {
                                                    this.Lst_Process_Report.AddObject(m_save_log_A);
                                                    this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                    Lst_Process_Report.EnsureVisible(Lst_Process_Report.GetItemCount() - 1);
                                                }
                                            });
                                        } else {
                                            progressBar1.Maximum = folderMessages.Count + 1;
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                            if (m_save_log_A != null) {
                                                this.Lst_Process_Report.AddObject(m_save_log_A);
                                                this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                Lst_Process_Report.EnsureVisible(Lst_Process_Report.GetItemCount() - 1);
                                            }
                                        }

                                        if (folderMessages.Count > 0) {
                                            int i = 0;
                                            int totalmsg = folderMessages.Count;
                                            foreach (MessageInfo messageInfo in folderMessages) {
                                                if (cancelRequested == true) {
                                                    break;
                                                } else {
                                                    i = i + 1;
                                                    if (rs != ResourceStrings.StringTable.ncOQPPXCFC(854) && i > 30) {
                                                        break;
                                                    }

                                                    try {
                                                        MapiMessage msg = pst.ExtractMessage(messageInfo);

                                                        // The five table strings tested here are the
                                                        // substrings that CreateDestinationFolders uses to
                                                        // group container classes. An item that matches any
                                                        // of them is skipped with no file and no count. It
                                                        // still takes an item number, though, and so still
                                                        // counts toward the 30-item limit.
                                                        if (!msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(542)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(410)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(468)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(252)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(350))) {
                                                            String name = msg.Subject.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1150), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1282), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1276), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1264), ResourceStrings.StringTable.ncOQPPXCFC(36));
                                                            // The same cleaned-subject naming as the per-item
                                                            // branch. FreeFileName keeps items with equal
                                                            // subjects in separate files.
                                                            msg.Save(FreeFileName(newName + ResourceStrings.StringTable.ncOQPPXCFC(1282) + name, ResourceStrings.StringTable.ncOQPPXCFC(1500)), SaveOptions.DefaultEml);
                                                            m_save_log_A.saved_message_count++;
                                                        }

                                                        if (label1.InvokeRequired) {
                                                            this.label1.Invoke((MethodInvoker)delegate () {
                                                                progressBar1.Value = i;
                                                                if (msg.Subject != null) {
                                                                    toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1388) + i + ResourceStrings.StringTable.ncOQPPXCFC(1264) + totalmsg + ResourceStrings.StringTable.ncOQPPXCFC(1422) + msg.Subject.ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                                }
                                                                if (m_save_log_A != null) {
                                                                    this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                                }
                                                            });
                                                        } else {
                                                            if (msg.Subject != null) {
                                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1388) + i + ResourceStrings.StringTable.ncOQPPXCFC(1264) + totalmsg + ResourceStrings.StringTable.ncOQPPXCFC(1422) + msg.Subject.ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                            }
                                                            if (m_save_log_A != null) {
                                                                this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                            }
                                                        }
                                                    } catch {
                                                    }
                                                }
                                            }
                                        }
                                    } catch {
                                    }
                                } catch {
                                }
                            }
                        }
                    } else if (exportFormat == ResourceStrings.StringTable.ncOQPPXCFC(1512)) {
                        // Branch that gathers each folder's messages into one text file. Every
                        // message is first saved as an EML file, then read back, appended to the
                        // folder's file between separators and deleted.
                        foreach (clsFolderList cfl in FolderList) {
                            if (cancelRequested == true) {
                                break;
                            } else if (cfl.TreeNode.Checked) {
                                try {
                                    FolderInfo sourceFolder = pst.GetFolderById(cfl.folderInfo.EntryId);
                                    String newName = path + ResourceStrings.StringTable.ncOQPPXCFC(1282) + CleanFolderPath(sourceFolder.RetrieveFullPath().ToString());
                                    // Only this branch also replaces the table string at 1264 in
                                    // the directory path.
                                    newName = newName.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1264), ResourceStrings.StringTable.ncOQPPXCFC(36));

                                    //Savelog
                                    m_save_log_A = new savingLogProgress();
                                    m_save_log_A.mailbox_name = DestinationStoreName;
                                    m_save_log_A.folder_path = sourceFolder.RetrieveFullPath().ToString();
                                    m_save_log_A.loaded_message_count = sourceFolder.ContentCount;
                                    m_save_log_A.saved_message_count = 0;

                                    System.IO.Directory.CreateDirectory(newName);
                                    // Here the filter is on the folder's container class. A folder
                                    // that matches any of the five substrings gets its directory
                                    // but no file and no report row, and its messages are never
                                    // read.
                                    if (!sourceFolder.ContainerClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(542)) && !sourceFolder.ContainerClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(410)) && !sourceFolder.ContainerClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(468)) && !sourceFolder.ContainerClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(252)) && !sourceFolder.ContainerClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(350))) {
                                        String name = sourceFolder.DisplayName.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1150), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1282), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1276), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1264), ResourceStrings.StringTable.ncOQPPXCFC(36));
                                        // The folder file is named after the cleaned display name
                                        // of the folder and sits inside that folder's own
                                        // directory.
                                        String mailbox_file = newName + ResourceStrings.StringTable.ncOQPPXCFC(1282) + name + ResourceStrings.StringTable.ncOQPPXCFC(1524);
                                        // A StreamWriter opened on a path replaces any existing
                                        // file, so a rerun into the same directory starts the
                                        // folder file afresh.
                                        File_Unfiltered_formate = new StreamWriter(mailbox_file);

                                        //Messages_Listing
                                        try {
                                            if (progressBar1.InvokeRequired) {
                                                this.progressBar1.Invoke((MethodInvoker)delegate () {
                                                    toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                                    toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                    if (m_save_log_A != null) {
                                                        this.Lst_Process_Report.AddObject(m_save_log_A);
                                                        this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                        Lst_Process_Report.EnsureVisible(Lst_Process_Report.GetItemCount() - 1);
                                                    }
                                                });
                                            } else {
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                if (m_save_log_A != null) {
                                                    this.Lst_Process_Report.AddObject(m_save_log_A);
                                                    this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                    Lst_Process_Report.EnsureVisible(Lst_Process_Report.GetItemCount() - 1);
                                                }
                                            }

                                            MessageInfoCollection folderMessages = sourceFolder.GetContents();

                                            if (progressBar1.InvokeRequired) {
                                                this.progressBar1.Invoke((MethodInvoker)delegate () {
                                                    progressBar1.Maximum = folderMessages.Count + 1;
                                                    toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                                    toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                });
                                            } else {
                                                progressBar1.Maximum = folderMessages.Count + 1;
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                            }

                                            if (folderMessages.Count > 0) {
                                                int i = 0;
                                                int totalmsg = folderMessages.Count;
                                                foreach (MessageInfo messageInfo in folderMessages) {
                                                    if (cancelRequested == true) {
                                                        break;
                                                    } else {
                                                        i = i + 1;
                                                        if (rs != ResourceStrings.StringTable.ncOQPPXCFC(854) && i > 30) {
                                                            break;
                                                        }
                                                        try {
                                                            MapiMessage msg = pst.ExtractMessage(messageInfo);

                                                            // Each message is filtered again by its own class,
                                                            // so a kept folder can still hold items that are not
                                                            // appended.
                                                            if (!msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(542)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(410)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(468)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(252)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(350))) {
                                                                String msgName = msg.Subject.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1150), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1282), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1276), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1264), ResourceStrings.StringTable.ncOQPPXCFC(36));
                                                                // The temporary EML name is not made unique. Two
                                                                // items with the same cleaned subject reuse it,
                                                                // which works because each copy is read and deleted
                                                                // before the next item is saved.
                                                                String emlFileName = (newName + ResourceStrings.StringTable.ncOQPPXCFC(1282) + msgName + ResourceStrings.StringTable.ncOQPPXCFC(1500));
                                                                msg.Save(emlFileName, SaveOptions.DefaultEml);

                                                                try {
                                                                    if (File.Exists(emlFileName)) {
                                                                        // Each appended message is framed as the header
                                                                        // string at 1538, the separator at 1556, the whole
                                                                        // EML text and the separator again. The count grows
                                                                        // only once the text has been written.
                                                                        string sHeaders = ResourceStrings.StringTable.ncOQPPXCFC(1538);
                                                                        // read current eml file 
                                                                        string fname = emlFileName; StreamReader sr = new StreamReader(fname);

                                                                        string s = sr.ReadToEnd();
                                                                        sr.Close();

                                                                        File_Unfiltered_formate.Write(sHeaders);
                                                                        File_Unfiltered_formate.Write(ResourceStrings.StringTable.ncOQPPXCFC(1556));
                                                                        File_Unfiltered_formate.Write(s);
                                                                        File_Unfiltered_formate.Write(ResourceStrings.StringTable.ncOQPPXCFC(1556));
                                                                        m_save_log_A.saved_message_count++;

                                                                        // The temporary file is deleted only after its text
                                                                        // has been appended to the folder file.
                                                                        File.Delete(fname);
                                                                    }
                                                                } catch {
                                                                }
                                                            }

                                                            if (label1.InvokeRequired) {
                                                                this.label1.Invoke((MethodInvoker)delegate () {
                                                                    progressBar1.Value = i;
                                                                    if (msg.Subject != null) {
                                                                        toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1388) + i + ResourceStrings.StringTable.ncOQPPXCFC(1264) + totalmsg + ResourceStrings.StringTable.ncOQPPXCFC(1422) + msg.Subject.ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                                    }
                                                                    if (m_save_log_A != null) {
                                                                        this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                                    }
                                                                });
                                                            } else {
                                                                if (msg.Subject != null) {
                                                                    toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1388) + i + ResourceStrings.StringTable.ncOQPPXCFC(1264) + totalmsg + ResourceStrings.StringTable.ncOQPPXCFC(1422) + msg.Subject.ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                                }
                                                                if (m_save_log_A != null) {
                                                                    this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                                }
                                                            }
                                                        } catch {
                                                        }
                                                    }
                                                }
                                            }
                                        } catch {
                                        }
                                        // The folder file is closed after its loop, including when
                                        // a cancel or the item limit ends that loop early.
                                        File_Unfiltered_formate.Close();
                                    }
                                } catch {
                                }
                            }
                        }
                    } else if (exportFormat == ResourceStrings.StringTable.ncOQPPXCFC(1138)) {
                        // Branch that writes EMLX files. It follows the EML branch, but saves with
                        // the EMLX save options and the extension at 1564.
                        foreach (clsFolderList cfl in FolderList) {
                            if (cancelRequested == true) {
                                break;
                            } else if (cfl.TreeNode.Checked) {
                                try {
                                    FolderInfo sourceFolder = pst.GetFolderById(cfl.folderInfo.EntryId);
                                    String newName = path + ResourceStrings.StringTable.ncOQPPXCFC(1282) + CleanFolderPath(sourceFolder.RetrieveFullPath().ToString());
                                    System.IO.Directory.CreateDirectory(newName);

                                    m_save_log_A = new savingLogProgress();
                                    m_save_log_A.mailbox_name = DestinationStoreName;
                                    m_save_log_A.folder_path = sourceFolder.RetrieveFullPath().ToString();
                                    m_save_log_A.loaded_message_count = sourceFolder.ContentCount;
                                    m_save_log_A.saved_message_count = 0;

                                    try {
                                        if (progressBar1.InvokeRequired) {
                                            this.progressBar1.Invoke((MethodInvoker)delegate () {
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                if (m_save_log_A != null) {
                                                    this.Lst_Process_Report.AddObject(m_save_log_A);
                                                    this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                    Lst_Process_Report.EnsureVisible(Lst_Process_Report.GetItemCount() - 1);
                                                }
                                            });
                                        } else {
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                            if (m_save_log_A != null) {
                                                this.Lst_Process_Report.AddObject(m_save_log_A);
                                                this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                Lst_Process_Report.EnsureVisible(Lst_Process_Report.GetItemCount() - 1);
                                            }
                                        }

                                        MessageInfoCollection folderMessages = sourceFolder.GetContents();

                                        if (progressBar1.InvokeRequired) {
                                            this.progressBar1.Invoke((MethodInvoker)delegate () {
                                                progressBar1.Maximum = folderMessages.Count + 1;
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                            });
                                        } else {
                                            progressBar1.Maximum = folderMessages.Count + 1;
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                        }

                                        if (folderMessages.Count > 0) {
                                            int i = 0;
                                            int totalmsg = folderMessages.Count;
                                            foreach (MessageInfo messageInfo in folderMessages) {
                                                if (cancelRequested == true) {
                                                    break;
                                                } else {
                                                    i = i + 1;
                                                    if (rs != ResourceStrings.StringTable.ncOQPPXCFC(854) && i > 30) {
                                                        break;
                                                    }

                                                    try {
                                                        MapiMessage msg = pst.ExtractMessage(messageInfo);

                                                        if (!msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(542)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(410)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(468)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(252)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(350))) {
                                                            String name = msg.Subject.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1150), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1282), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1276), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1264), ResourceStrings.StringTable.ncOQPPXCFC(36));
                                                            // FreeFileName numbers later items whose cleaned
                                                            // subjects match an earlier file in the same
                                                            // directory.
                                                            msg.Save(FreeFileName(newName + ResourceStrings.StringTable.ncOQPPXCFC(1282) + name, ResourceStrings.StringTable.ncOQPPXCFC(1564)), SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                                                            m_save_log_A.saved_message_count++;
                                                        }

                                                        if (label1.InvokeRequired) {
                                                            this.label1.Invoke((MethodInvoker)delegate () {
                                                                progressBar1.Value = i;
                                                                if (msg.Subject != null) {
                                                                    toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1388) + i + ResourceStrings.StringTable.ncOQPPXCFC(1264) + totalmsg + ResourceStrings.StringTable.ncOQPPXCFC(1422) + msg.Subject.ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                                }
                                                                if (m_save_log_A != null) {
                                                                    this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                                }
                                                            });
                                                        } else {
                                                            if (msg.Subject != null) {
                                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1388) + i + ResourceStrings.StringTable.ncOQPPXCFC(1264) + totalmsg + ResourceStrings.StringTable.ncOQPPXCFC(1422) + msg.Subject.ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                            }
                                                            if (m_save_log_A != null) {
                                                                this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                            }
                                                        }
                                                    } catch {
                                                    }
                                                }
                                            }
                                        }
                                    } catch {
                                    }
                                } catch {
                                }
                            }
                        }
                    } else if (exportFormat == ResourceStrings.StringTable.ncOQPPXCFC(1088)) {
                        // Branch that writes HTML files. It uses the same filtering and naming as
                        // the EML branch, saves with the default HTML options and the extension at
                        // 1578, and also updates label1 as it goes.
                        foreach (clsFolderList cfl in FolderList) {
                            if (cancelRequested == true) {
                                break;
                            } else if (cfl.TreeNode.Checked) {

                                try {
                                    FolderInfo sourceFolder = pst.GetFolderById(cfl.folderInfo.EntryId);
                                    String newName = path + ResourceStrings.StringTable.ncOQPPXCFC(1282) + CleanFolderPath(sourceFolder.RetrieveFullPath().ToString());
                                    System.IO.Directory.CreateDirectory(newName);

                                    m_save_log_A = new savingLogProgress();
                                    m_save_log_A.mailbox_name = DestinationStoreName;
                                    m_save_log_A.folder_path = sourceFolder.RetrieveFullPath().ToString();
                                    m_save_log_A.loaded_message_count = sourceFolder.ContentCount;
                                    m_save_log_A.saved_message_count = 0;

                                    try {
                                        if (progressBar1.InvokeRequired) {
                                            this.progressBar1.Invoke((MethodInvoker)delegate () {
                                                label1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                if (m_save_log_A != null) {
                                                    this.Lst_Process_Report.AddObject(m_save_log_A);
                                                    this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                    Lst_Process_Report.EnsureVisible(Lst_Process_Report.GetItemCount() - 1);
                                                }
                                            });
                                        } else {
                                            label1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                            if (m_save_log_A != null) {
                                                this.Lst_Process_Report.AddObject(m_save_log_A);
                                                this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                Lst_Process_Report.EnsureVisible(Lst_Process_Report.GetItemCount() - 1);
                                            }
                                        }

                                        MessageInfoCollection folderMessages = sourceFolder.GetContents();

                                        if (progressBar1.InvokeRequired) {
                                            this.progressBar1.Invoke((MethodInvoker)delegate () {
                                                progressBar1.Maximum = folderMessages.Count + 1;
                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                label1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                            });
                                        } else {
                                            progressBar1.Maximum = folderMessages.Count + 1;
                                            label1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1300);
                                            toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1334) + sourceFolder.RetrieveFullPath().ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                        }

                                        if (folderMessages.Count > 0) {
                                            int i = 0;
                                            int totalmsg = folderMessages.Count;
                                            foreach (MessageInfo messageInfo in folderMessages) {
                                                if (cancelRequested == true) {
                                                    break;
                                                } else {
                                                    i = i + 1;
                                                    if (rs != ResourceStrings.StringTable.ncOQPPXCFC(854) && i > 30) {
                                                        break;
                                                    }

                                                    try {
                                                        MapiMessage msg = pst.ExtractMessage(messageInfo);

                                                        if (!msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(542)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(410)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(468)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(252)) && !msg.MessageClass.ToLower().Contains(ResourceStrings.StringTable.ncOQPPXCFC(350)))
                                                        {
                                                            String name = msg.Subject.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1150), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1282), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1276), ResourceStrings.StringTable.ncOQPPXCFC(36)).Replace(ResourceStrings.StringTable.ncOQPPXCFC(1264), ResourceStrings.StringTable.ncOQPPXCFC(36));
                                                            // One HTML file per kept item. Attachments go only
                                                            // as far as the library's HTML save includes them.
                                                            msg.Save(FreeFileName(newName + ResourceStrings.StringTable.ncOQPPXCFC(1282) + name, ResourceStrings.StringTable.ncOQPPXCFC(1578)), SaveOptions.DefaultHtml);
                                                            m_save_log_A.saved_message_count++;
                                                        }

                                                        if (label1.InvokeRequired) {
                                                            this.label1.Invoke((MethodInvoker)delegate () {
                                                                progressBar1.Value = i;
                                                                if (msg.Subject != null) {
                                                                    toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1388) + i + ResourceStrings.StringTable.ncOQPPXCFC(1264) + totalmsg + ResourceStrings.StringTable.ncOQPPXCFC(1422) + msg.Subject.ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                                }
                                                                if (m_save_log_A != null) {
                                                                    this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                                }
                                                            });

                                                        } else {
                                                            if (msg.Subject != null) {
                                                                toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1388) + i + ResourceStrings.StringTable.ncOQPPXCFC(1264) + totalmsg + ResourceStrings.StringTable.ncOQPPXCFC(1422) + msg.Subject.ToString() + ResourceStrings.StringTable.ncOQPPXCFC(1380);
                                                            }
                                                            if (m_save_log_A != null) {
                                                                this.Lst_Process_Report.RefreshObject(m_save_log_A);
                                                            }
                                                        }
                                                    } catch {
                                                    }
                                                }
                                            }
                                        }
                                    } catch {
                                    }
                                } catch {
                                }
                            }
                        }
                    }
                }
                // Only the PST mode opens a destination store (through OpenDestinationStore at the start of that
                // branch), so only that mode releases it here, after all folders are written.
                if (exportFormat == ResourceStrings.StringTable.ncOQPPXCFC(0)) {
                    DisposeDestination();
                }

                // Runs after every branch, including after a cancel, so the buttons return to
                // idle: the cancel text at 1592 makes the next click close the dialog, and save is
                // enabled again.
                if (progressBar1.InvokeRequired) {
                    this.progressBar1.Invoke((MethodInvoker)delegate () {
                        progressBar1.Value = 0;
                        cancel.Text = ResourceStrings.StringTable.ncOQPPXCFC(1592);
                        save.Enabled = true;
                    });
                } else {
                    progressBar1.Value = 0;
                    cancel.Text = ResourceStrings.StringTable.ncOQPPXCFC(1592);
                    save.Enabled = true;
                }
            }

            // A cancelled run closes the dialog through the UI thread. A finished run with an
            // existing source shows the completion message instead, and a run that the 30-item
            // limit cut short counts as finished.
            if (cancelRequested == true) {
                if (progressBar1.InvokeRequired) {
                    this.progressBar1.Invoke((MethodInvoker)delegate () {
                        Close();
                    });
                } else {
                    Close();
                }
            } else if (File.Exists(SourceOSTPath)) {
                MessageBox.Show(ResourceStrings.StringTable.ncOQPPXCFC(1604), productInfo.pd_title);
            }
        }

        /// <summary>
        /// Writes the array to _FileName, creating the file or overwriting an existing one. On any
        /// exception, such as a null array or an invalid path, the error text is written to the
        /// console with the table format string at 1692 and false is returned.
        /// </summary>
        public bool ByteArrayToFile(String _FileName, byte[] _ByteArray) {
            try {
                FileStream _FileStream = new FileStream(_FileName, FileMode.Create, FileAccess.Write);
                _FileStream.Write(_ByteArray, 0, _ByteArray.Length);
                _FileStream.Close();
                return true;
            } catch (Exception _Exception) {
                Console.WriteLine(ResourceStrings.StringTable.ncOQPPXCFC(1692), _Exception.ToString());
            }
            return false;
        }

        /// <summary>
        /// Removes every occurrence of the table strings at 1150 and 36 from the path. Source paths
        /// that differ only in those characters map to the same output directory. A null path
        /// throws.
        /// </summary>
        private String CleanFolderPath(String getFullPath) {
            String f_path = getFullPath.Replace(ResourceStrings.StringTable.ncOQPPXCFC(1150), "");
            return f_path.Replace(ResourceStrings.StringTable.ncOQPPXCFC(36), string.Empty);
        }

        /// <summary>
        /// Returns the stem followed by the extension. While a file of that name exists, a number
        /// goes before the extension, so items whose names are the same keep their own files.
        /// </summary>
        private static String FreeFileName(String stem, String extension) {
            String fileName = stem + extension;
            // Numbering starts at 2. For the stem Report and the extension .txt, when Report.txt
            // exists the names tried are Report (2).txt, Report (3).txt and so on until one is
            // free. The name is only known to be free at the moment of this check.
            for (Int32 number = 2; File.Exists(fileName); number++) {
                fileName = stem + " (" + number + ")" + extension;
            }
            return fileName;
        }

        #region ::  Combobox selected index changed event  ::

        /// <summary>
        /// Maps the selected list text to a format key. Each of the seven entries that
        /// InitializeComponent puts in the list has its own case, and any other text falls back to
        /// the PST key. A cleared selection returns early and keeps the previous key.
        /// </summary>
        private void cbo_pst_SelectedIndexChanged(Object sender, EventArgs e) {
            if (cbopsts.SelectedIndex == -1) {
                return;
            }

            // The list is a drop-down list, so its text is always one of its items and an exact
            // comparison is enough.
            if (cbopsts.Text == ResourceStrings.StringTable.ncOQPPXCFC(10)) {
                exportFormat = ResourceStrings.StringTable.ncOQPPXCFC(0);
            } else if (cbopsts.Text == ResourceStrings.StringTable.ncOQPPXCFC(1760)) {
                exportFormat = ResourceStrings.StringTable.ncOQPPXCFC(1512);
            } else if (cbopsts.Text == ResourceStrings.StringTable.ncOQPPXCFC(1788)) {
                exportFormat = ResourceStrings.StringTable.ncOQPPXCFC(1128);
            } else if (cbopsts.Text == ResourceStrings.StringTable.ncOQPPXCFC(1814)) {
                exportFormat = ResourceStrings.StringTable.ncOQPPXCFC(1490);
            } else if (cbopsts.Text == ResourceStrings.StringTable.ncOQPPXCFC(1840)) {
                exportFormat = ResourceStrings.StringTable.ncOQPPXCFC(1444);
            } else if (cbopsts.Text == ResourceStrings.StringTable.ncOQPPXCFC(1868)) {
                exportFormat = ResourceStrings.StringTable.ncOQPPXCFC(1138);
            } else if (cbopsts.Text == ResourceStrings.StringTable.ncOQPPXCFC(1896)) {
                exportFormat = ResourceStrings.StringTable.ncOQPPXCFC(1434);
            } else {
                exportFormat = ResourceStrings.StringTable.ncOQPPXCFC(0);
            }
        }

        #endregion

        private void label4_Click(Object sender, EventArgs e) {
        }

        #region ::  dispose  ::

        /// <summary>
        /// Disposes the designer components. The destination store is not part of them;
        /// DisposeDestination releases it separately at the end of a PST run.
        /// </summary>
        protected override void Dispose(Boolean disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region ::  initialize componenet  ::
        /// <summary>
        /// Sets up the controls. Several values here are relied on elsewhere: save starts with the
        /// text that save_btn_Click requires, cancel starts with the idle text so that a click
        /// closes the dialog, and cbopsts is a drop-down list whose items are the texts that the
        /// change handler compares. The report list runs in virtual mode with four columns, whose
        /// AspectName values name the properties read from each row object.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources2 = new ComponentResourceManager(typeof(SaveostpstOptions));
            this.textBox1 = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.Lst_Process_Report = new FastObjectListView();
            this.file_name = new OLVColumn();
            this.olvColumnSubject = new OLVColumn();
            this.olvColumnFolderPath = new OLVColumn();
            this.Messages_Saved = new OLVColumn();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.cancel = new Button();
            this.save = new Button();
            this.browse_btn = new Button();
            this.progresslbl = new Label();
            this.progressBar1 = new ProgressBar();
            this.rsltlbl = new Label();
            this.cbopsts = new ComboBox();
            this.label5 = new Label();
            ((ISupportInitialize)this.Lst_Process_Report).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();

            // textBox1
            this.textBox1.Enabled = false;
            this.textBox1.Location = new Point(12, 40);
            this.textBox1.Multiline = true;
            this.textBox1.Name = ResourceStrings.StringTable.ncOQPPXCFC(1926);
            this.textBox1.Size = new Size(458, 27);
            this.textBox1.TabIndex = 1;

            // label1
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font(ResourceStrings.StringTable.ncOQPPXCFC(1946), 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(12, 15);
            this.label1.Name = ResourceStrings.StringTable.ncOQPPXCFC(1964);
            this.label1.Size = new Size(160, 14);
            this.label1.TabIndex = 3;
            this.label1.Text = ResourceStrings.StringTable.ncOQPPXCFC(1980);

            // label2
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font(ResourceStrings.StringTable.ncOQPPXCFC(1946), 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label2.Location = new Point(12, 71);
            this.label2.Name = ResourceStrings.StringTable.ncOQPPXCFC(2032);
            this.label2.Size = new Size(91, 14);
            this.label2.TabIndex = 4;
            this.label2.Text = ResourceStrings.StringTable.ncOQPPXCFC(2048);
            this.label2.Click += new EventHandler(this.label4_Click);
            this.Lst_Process_Report.AllColumns.Add(this.file_name);
            this.Lst_Process_Report.AllColumns.Add(this.olvColumnSubject);
            this.Lst_Process_Report.AllColumns.Add(this.olvColumnFolderPath);
            this.Lst_Process_Report.AllColumns.Add(this.Messages_Saved);
            this.Lst_Process_Report.AllowColumnReorder = true;            
            this.Lst_Process_Report.AllowDrop = true;
            this.Lst_Process_Report.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;            
            this.Lst_Process_Report.CellEditUseWholeCell = false;
            this.Lst_Process_Report.Columns.AddRange(new ColumnHeader[4] {
            this.file_name,
            this.olvColumnSubject,            
            this.olvColumnFolderPath,
            this.Messages_Saved});
            this.Lst_Process_Report.Cursor = Cursors.Default;
            this.Lst_Process_Report.FullRowSelect = true;
            this.Lst_Process_Report.GridLines = true;            
            this.Lst_Process_Report.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.Lst_Process_Report.HeaderUsesThemes = true;
            this.Lst_Process_Report.HeaderWordWrap = true;
            this.Lst_Process_Report.HideSelection = false;
            this.Lst_Process_Report.HighlightBackgroundColor = Color.Empty;
            this.Lst_Process_Report.HighlightForegroundColor = Color.Empty;
            this.Lst_Process_Report.IncludeColumnHeadersInCopy = true;            
            this.Lst_Process_Report.Location = new Point(12, 150);
            this.Lst_Process_Report.Name = ResourceStrings.StringTable.ncOQPPXCFC(2076);
            this.Lst_Process_Report.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.Submenu;
            this.Lst_Process_Report.ShowGroups = false;
            this.Lst_Process_Report.ShowImagesOnSubItems = true;
            this.Lst_Process_Report.Size = new Size(548, 230);
            this.Lst_Process_Report.TabIndex = 6;            
            this.Lst_Process_Report.UseCompatibleStateImageBehavior = false;
            this.Lst_Process_Report.UseExplorerTheme = true;
            this.Lst_Process_Report.UseFiltering = true;
            this.Lst_Process_Report.View = View.Details;
            this.Lst_Process_Report.VirtualMode = true;
            this.file_name.AspectName = ResourceStrings.StringTable.ncOQPPXCFC(2118);
            this.file_name.Text = ResourceStrings.StringTable.ncOQPPXCFC(2146);
            this.file_name.Width = 123;
            this.olvColumnSubject.AspectName = ResourceStrings.StringTable.ncOQPPXCFC(2168);
            this.olvColumnSubject.FillsFreeSpace = true;
            this.olvColumnSubject.Text = ResourceStrings.StringTable.ncOQPPXCFC(2194);
            this.olvColumnSubject.Width = 181;
            this.olvColumnFolderPath.AspectName = ResourceStrings.StringTable.ncOQPPXCFC(2220);
            this.olvColumnFolderPath.Text = ResourceStrings.StringTable.ncOQPPXCFC(2264);
            this.olvColumnFolderPath.Width = 150;
            this.Messages_Saved.AspectName = ResourceStrings.StringTable.ncOQPPXCFC(2294);
            this.Messages_Saved.Text = ResourceStrings.StringTable.ncOQPPXCFC(2336);
            this.Messages_Saved.Width = 100;

            this.statusStrip1.Items.AddRange(new ToolStripItem[1] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new Point(0, 487);
            this.statusStrip1.Name = ResourceStrings.StringTable.ncOQPPXCFC(2372);
            this.statusStrip1.Size = new Size(570, 22);
            this.statusStrip1.TabIndex = 12;
            this.statusStrip1.Text = ResourceStrings.StringTable.ncOQPPXCFC(2372);
            this.toolStripStatusLabel1.Name = ResourceStrings.StringTable.ncOQPPXCFC(2400);
            this.toolStripStatusLabel1.Size = new Size(72, 17);
            this.toolStripStatusLabel1.Text = ResourceStrings.StringTable.ncOQPPXCFC(2438);
            this.cancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.cancel.Location = new Point(344, 443);
            this.cancel.Name = ResourceStrings.StringTable.ncOQPPXCFC(2468);
            this.cancel.Size = new Size(85, 37);
            this.cancel.TabIndex = 11;
            this.cancel.Text = ResourceStrings.StringTable.ncOQPPXCFC(1592);
            this.cancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += new EventHandler(this.canel_btn_Click);
            this.save.Image = global::PSTConverter.Properties.Resources.export;
            this.save.ImageAlign = ContentAlignment.MiddleLeft;
            this.save.Location = new Point(216, 443);
            this.save.Name = ResourceStrings.StringTable.ncOQPPXCFC(2486);
            this.save.Size = new Size(122, 37);
            this.save.TabIndex = 10;
            this.save.Text = ResourceStrings.StringTable.ncOQPPXCFC(828);
            this.save.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.save.UseVisualStyleBackColor = true;
            this.save.Click += new EventHandler(this.save_btn_Click);
            this.browse_btn.ImageAlign = ContentAlignment.MiddleLeft;
            this.browse_btn.Location = new Point(476, 40);
            this.browse_btn.Name = ResourceStrings.StringTable.ncOQPPXCFC(2518);
            this.browse_btn.Size = new Size(84, 25);
            this.browse_btn.TabIndex = 2;
            this.browse_btn.Text = ResourceStrings.StringTable.ncOQPPXCFC(2536);
            this.browse_btn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.browse_btn.UseVisualStyleBackColor = true;
            this.browse_btn.Click += new EventHandler(this.browse_btn_Click);
            this.progresslbl.AutoSize = true;
            this.progresslbl.BackColor = Color.Transparent;
            this.progresslbl.Font = new Font(ResourceStrings.StringTable.ncOQPPXCFC(1946), 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.progresslbl.Location = new Point(12, 126);
            this.progresslbl.Name = ResourceStrings.StringTable.ncOQPPXCFC(2552);
            this.progresslbl.Size = new Size(37, 14);
            this.progresslbl.TabIndex = 13;
            this.progresslbl.Text = ResourceStrings.StringTable.ncOQPPXCFC(2568);
            this.progressBar1.Location = new Point(12, 411);
            this.progressBar1.Name = ResourceStrings.StringTable.ncOQPPXCFC(2580);
            this.progressBar1.Size = new Size(548, 16);
            this.progressBar1.TabIndex = 16;
            this.rsltlbl.AutoSize = true;
            this.rsltlbl.BackColor = Color.Transparent;
            this.rsltlbl.Font = new Font(ResourceStrings.StringTable.ncOQPPXCFC(1946), 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.rsltlbl.Location = new Point(12, 394);
            this.rsltlbl.Name = ResourceStrings.StringTable.ncOQPPXCFC(2608);
            this.rsltlbl.Size = new Size(160, 13);
            this.rsltlbl.TabIndex = 19;
            this.rsltlbl.Text = ResourceStrings.StringTable.ncOQPPXCFC(2624);
            this.cbopsts.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbopsts.FormattingEnabled = true;
            this.cbopsts.Items.AddRange(new object[7] {
            ResourceStrings.StringTable.ncOQPPXCFC(10),ResourceStrings.StringTable.ncOQPPXCFC(1760),ResourceStrings.StringTable.ncOQPPXCFC(1814),ResourceStrings.StringTable.ncOQPPXCFC(1788),ResourceStrings.StringTable.ncOQPPXCFC(1840),ResourceStrings.StringTable.ncOQPPXCFC(1868),ResourceStrings.StringTable.ncOQPPXCFC(1896)});
            this.cbopsts.Location = new Point(12, 93);
            this.cbopsts.Name = ResourceStrings.StringTable.ncOQPPXCFC(2678);
            this.cbopsts.Size = new Size(548, 21);
            this.cbopsts.TabIndex = 22;
            this.cbopsts.SelectedIndexChanged += new EventHandler(this.cbo_pst_SelectedIndexChanged);
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Font = new Font(ResourceStrings.StringTable.ncOQPPXCFC(2700), 10.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label5.ForeColor = Color.Teal;
            this.label5.Location = new Point(12, 455);
            this.label5.Name = ResourceStrings.StringTable.ncOQPPXCFC(2744);
            this.label5.Size = new Size(97, 17);
            this.label5.TabIndex = 29;
            this.label5.Text = ResourceStrings.StringTable.ncOQPPXCFC(2770);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = (Image)resources2.GetObject(ResourceStrings.StringTable.ncOQPPXCFC(2800));
            this.ClientSize = new Size(570, 509);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbopsts);
            this.Controls.Add(this.rsltlbl);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.progresslbl);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.save);
            this.Controls.Add(this.Lst_Process_Report);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.browse_btn);
            this.Controls.Add(this.textBox1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources2.GetObject(ResourceStrings.StringTable.ncOQPPXCFC(2846));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceStrings.StringTable.ncOQPPXCFC(2870);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = ResourceStrings.StringTable.ncOQPPXCFC(2908);
            this.Load += new EventHandler(this.SaveostpstOptions_Load);
            ((ISupportInitialize)this.Lst_Process_Report).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
