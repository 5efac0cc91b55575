/*
 * Signs in to an Exchange Web Services mailbox and copies the checked folders of a local
 * Aspose.Email personal storage file into it, re-creating each folder path under the mailbox's
 * message root. The start button checks the input and calls ValidationCheck. ValidationCheck runs
 * Login on a worker thread while the form keeps pumping messages. If Login succeeds, a
 * BackgroundWorker runs bwSaveAsPst_DoWork, which opens the store and, for each checked folder,
 * gets a target from CreateFolder/BuildFolder and stores it in targetFolder, then passes every
 * extracted message through ExportItem to one of the Insert methods chosen by message class. All
 * server calls use the static service that Login creates, so Login must succeed before an export
 * starts.
 */
using System;
using System.Net.Mail;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Drawing;
using System.Resources;
using Microsoft.Exchange.WebServices.Data;
using System.Collections.Generic;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;
using ResourceStrings;

namespace PSTConverter
{
    /// <summary>
    /// Callers set SourceOSTPath, FolderList and tempPath, and optionally SERVER and SoftwareAs,
    /// before showing the form; nothing in this class fills them in.
    /// </summary>
    public class OSTExportToOffice365 : Form
    {
        private string temp;
        /// <summary>
        /// _EMAIL, _PASSWORD, _VERSION and _serverName carry the user's input from ValidationCheck
        /// to the login thread, because a ThreadStart delegate takes no arguments.
        /// </summary>
        private string _EMAIL;
        private string _PASSWORD;
        private string _VERSION;
        private string _serverName;
        /// <summary>
        /// Result of the last login probe. The login thread writes it, and the UI thread reads it
        /// only after ValidationCheck has seen that thread end.
        /// </summary>
        private bool IsValidate;

        private Microsoft.Exchange.WebServices.Data.Mailbox _mailbox;
        /// <summary>
        /// Kept as a field because ExportItem reads it directly instead of taking it as a
        /// parameter; bwSaveAsPst_DoWork replaces it once per checked source folder.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder targetFolder;

        /// <summary>
        /// Used by the export worker to resolve folders by entry id and to extract each message
        /// during one run.
        /// </summary>
        private PersonalStorage sourceStore;
        /// <summary>
        /// Static, so every instance of this form and the static Insert methods share one
        /// connection object. Login replaces it, and the export methods use whichever instance
        /// Login created last.
        /// </summary>
        private static ExchangeService service = new ExchangeService();
        /// <summary>
        /// Caption for the message boxes raised by button5_Click. The constructor loads it from the
        /// string table.
        /// </summary>
        private string name = "";
        private IContainer components;
        Label _VALIDATIONLBL;
        Label label6;
        GroupBox grpConvert;
        Label lblVersion;
        ComboBox cboVersion;
        TextBox txtServer;
        Label lblServer;
        RadioButton rbOnPremises;
        RadioButton rbOffice365;
        TextBox txtPassword;
        TextBox txtEmailid;
        Label lblPassword;
        Label lblEmail;
        Button button2;
        Button button5;
        GroupBox grpStatus;
        Button btnBrowse;
        Label lblStatus;
        ProgressBar ostPb;
        PictureBox pictureBox1;

        /// <summary>
        /// When this equals table string 13640, the message loop in bwSaveAsPst_DoWork stops early
        /// for each folder; the trace is at that check.
        /// </summary>
        public string SoftwareAs { get; set; }

        /// <summary>
        /// Selects the branch in Login. The two radio button handlers assign the two values Login
        /// compares against, and any other value makes Login return false without contacting a
        /// server.
        /// </summary>
        public string SERVER { get; set; }
        public Product LicenseProduct { get; set; }
        public TreeView treeView { get; set; }



        /// <summary>
        /// Prefix for the temporary EML file written by InsertEmailItems. It is joined by plain
        /// string concatenation, not Path.Combine, so any separator must come from this value or
        /// from the table string that follows it.
        /// </summary>
        public string tempPath { get; set; }
        public string DestinationStoreName { get; set; }
        /// <summary>
        /// File that the export worker opens. If no file exists at this path, the worker returns at
        /// once and changes nothing on screen.
        /// </summary>
        public string SourceOSTPath { get; set; }
        /// <summary>
        /// Source folders offered for export. Only entries whose TreeNode is checked are copied, in
        /// list order, and each entry's folderInfo.EntryId is looked up again in the store opened
        /// for the run.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }

        /// <summary>
        /// Every string field gets an empty value before Initialize builds the controls and wires
        /// their event handlers.
        /// </summary>
        public OSTExportToOffice365()
        {
            temp = "";
            _EMAIL = "";
            _PASSWORD = "";
            _VERSION = "";
            _serverName = "";
            name = StringTable.makeHash(13146);
            Initialize();
        }

        /// <summary>
        /// Runs the login probe on a worker thread and pumps the message loop until it ends, so the
        /// form stays responsive. The start button is disabled during the wait, so a click cannot
        /// start a second login. temp is cleared here and shown in the failure text.
        /// </summary>
        private void ValidationCheck(string email, string password, string version, string serverName)
        {
            _EMAIL = email;
            _PASSWORD = password;
            _VERSION = version;
            _serverName = serverName;
            this.IsValidate = false;
            temp = "";

            button5.Enabled = false;
            // The thread reads the credentials from the fields assigned above, so they must be set
            // before Start.
            Thread _Thread = new Thread(new ThreadStart(ValidateCredential));
            _Thread.Start();


            // Polls every 100 ms. DoEvents lets the form repaint and take input while Login blocks
            // on network calls; only button5 is disabled, so other controls stay usable during the
            // wait.
            while (_Thread.IsAlive)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            button5.Enabled = true;
        }


        /// <summary>
        /// Entry point of the login thread. Clearing service first means that, when SERVER matches
        /// neither Login branch, no connection from an earlier attempt stays in place. Login
        /// catches its own errors, and the empty catch keeps anything that still escapes from
        /// ending the process, because an unhandled exception on a plain thread does that.
        /// </summary>
        private void ValidateCredential()
        {
            try
            {
                service = null;
                this.IsValidate = Login(_EMAIL, _PASSWORD, _serverName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a new ExchangeService for the mode in SERVER and proves the credentials by
        /// listing folders under the message root. Success means FindFolders returned without
        /// throwing. Each failure shows the exception text in a message box and yields false. It
        /// runs on the ValidationCheck thread, not the UI thread.
        /// </summary>
        private bool Login(string email, string password, string serverName)
        {
            this.IsValidate = false;
            try
            {
                // Branch for the value that rbOffice365_CheckedChanged assigns. It uses a fixed
                // endpoint URL from the string table and the ExchangeService default version, so
                // the version combo has no effect here.
                if (this.SERVER == StringTable.makeHash(13216))
                {
                    service = new Microsoft.Exchange.WebServices.Data.ExchangeService();
                    service.Credentials = new WebCredentials(email, password);
                    service.Url = new Uri(StringTable.makeHash(13226));
                    _mailbox = new Microsoft.Exchange.WebServices.Data.Mailbox(email);
                    try
                    {
                        // A page size of Int32.MaxValue asks for all child folders in one call.
                        // Only whether the call throws matters; the results are discarded.
                        FolderView fv = new FolderView(Int32.MaxValue);
                        service.FindFolders(WellKnownFolderName.MsgFolderRoot, fv);
                        this.IsValidate = true;
                    }
                    catch (Exception ev)
                    {
                        MessageBox.Show(ev.Message);
                        this.IsValidate = false;
                    }
                }

                // Branch for the value that rbOnPremises_CheckedChanged assigns. Both if tests
                // run, but SERVER can equal at most one of the two values.
                if (this.SERVER == StringTable.makeHash(13324))
                {
                    // The combo text is mapped to a version by GetExchangeVersion. Unmatched text
                    // gets that method's fallback version.
                    ExchangeVersion EXVERSION2 = GetExchangeVersion(_VERSION);
                    service = new Microsoft.Exchange.WebServices.Data.ExchangeService(EXVERSION2);
                    service.UseDefaultCredentials = false;
                    service.Credentials = new WebCredentials(email, password);
                    // The URL is a table prefix, the server text and a table suffix, with no
                    // trimming or escaping. Server text that makes an invalid URI throws in the
                    // Uri constructor and reaches the outer catch, which shows the error and
                    // returns false.
                    service.Url = new Uri(StringTable.makeHash(13336) + serverName + StringTable.makeHash(13356));
                    _mailbox = new Microsoft.Exchange.WebServices.Data.Mailbox(email);
                     
                    try
                    {
                        FolderView fv = new FolderView(Int32.MaxValue);
                        service.FindFolders(WellKnownFolderName.MsgFolderRoot, fv);
                        this.IsValidate = true;
                    }
                    catch (Exception ev)
                    {
                        MessageBox.Show(ev.Message);
                        this.IsValidate = false;
                    }
                } 
            }
            catch (Exception ev)
            {
                MessageBox.Show(ev.Message);
                this.IsValidate = false;
            }
            return this.IsValidate;
        }

        /// <summary>
        /// Compares the combo text with the same six table strings that Initialize loads into
        /// cboVersion, so each listed entry selects its own version. Text that matches none of
        /// them, including an empty string, gives Exchange2010_SP1.
        /// </summary>
        private static ExchangeVersion GetExchangeVersion(string ev)
        {
            
            ExchangeVersion result = ExchangeVersion.Exchange2007_SP1;
            
            if (ev == StringTable.makeHash(13396))
            {
                result = ExchangeVersion.Exchange2007_SP1;
            }
            else if (ev == StringTable.makeHash(13432))
            {
                result = ExchangeVersion.Exchange2010;
            }
            else if (ev == StringTable.makeHash(13460))
            {
                result = ExchangeVersion.Exchange2010_SP1;
            }
            else if (ev == StringTable.makeHash(13496))
            {
                result = ExchangeVersion.Exchange2010_SP2;
            }
            else if (ev == StringTable.makeHash(13532))
            {
                result = ExchangeVersion.Exchange2013;
            }
            else if (ev == StringTable.makeHash(13560))
            {
                result = ExchangeVersion.Exchange2013_SP1;
            }
            else
            {
                result = ExchangeVersion.Exchange2010_SP1;
            }
            
            return result;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
            
        }

        /// <summary>
        /// Wired to btnBrowse in Initialize, so that button closes the form.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private bool checkDateFormat(DateTime dateToCompare, DateTime minDate, DateTime maxDate)
        {
            return (minDate < dateToCompare) && (dateToCompare < maxDate);
        }
        
        /// <summary>
        /// Runs on the BackgroundWorker that button5_Click starts. Progress and the final UI state
        /// are set from inside this method, through Invoke whenever a control is touched from this
        /// thread.
        /// </summary>
        private void bwSaveAsPst_DoWork(object sender, DoWorkEventArgs e)
        {
            string folderName;
            // If the file is missing, the method returns without a message, and grpConvert stays
            // disabled as button5_Click left it.
            if (System.IO.File.Exists(this.SourceOSTPath) == true)
            {

                try
                {
                    // Every UI touch in this method follows the same pattern: Invoke when
                    // InvokeRequired, otherwise set the property directly. On this worker thread
                    // the Invoke path is the one taken.
                    if (button2.InvokeRequired)
                    {
                        button2.Invoke((MethodInvoker) (() => button2.Enabled = false));
                    }
                    else
                    {
                        button2.Enabled = false;
                    }
                    // The store is opened once per export run and disposed in the finally below,
                    // even when a folder loop throws. Any later use of sourceStore after that point sees
                    // a disposed object.
                    this.sourceStore = PersonalStorage.FromFile(SourceOSTPath);

                    try
                    {
                        foreach (var item in this.FolderList)
                        {
                            if (item.TreeNode.Checked == true)
                            {
                                // The entry id from the list item is resolved against the store
                                // that was just opened for this run.
                                FolderInfo folderInfo = this.sourceStore.GetFolderById(item.folderInfo.EntryId);
                                // The full path of the source folder becomes the target path.
                                // Separators in it drive the folder walk in BuildFolder.
                                folderName = folderInfo.RetrieveFullPath().ToString();
                                folderName = folderName.Replace(StringTable.makeHash(13588), "");
                                folderName = folderName.Replace(StringTable.makeHash(13588), "");
                                // targetFolder is the shared target folder that ExportItem writes
                                // into. It must be set before the item loop, and if folder
                                // creation fails and returns null, every item in that folder is
                                // skipped.
                                this.targetFolder = CreateFolder(folderName, folderInfo.ContainerClass);
                                // A failure anywhere in this folder, such as reading its contents,
                                // is swallowed by the matching catch, and the loop moves on to the
                                // next checked folder.
                                try
                                {
                                MessageInfoCollection messageInfoes = folderInfo.GetContents();
                                if (lblStatus.InvokeRequired)
                                {
                                    lblStatus.Invoke((MethodInvoker) (() =>
                                    {
                                        // Maximum is the count plus one. For 10 messages it is 11,
                                        // so the last processed value of 10 leaves the bar one
                                        // step short of full. For an empty folder it is 1.
                                        ostPb.Maximum = messageInfoes.Count + 1;
                                        lblStatus.Text = StringTable.makeHash(1334) + folderInfo.RetrieveFullPath().ToString() + StringTable.makeHash(1380);
                                    }));
                                }
                                else
                                {
                                    ostPb.Maximum = messageInfoes.Count + 1;
                                    lblStatus.Text = StringTable.makeHash(1334) + folderInfo.RetrieveFullPath().ToString() + StringTable.makeHash(1380);
                                }
                                if (messageInfoes.Count > 0)
                                {
                                    int processed = 0;
                                    int total = messageInfoes.Count;  
                                    foreach (MessageInfo mi in messageInfoes)
                                    {
                                        // processed counts messages that were extracted without
                                        // error, including those skipped by the class filter. With
                                        // SoftwareAs equal to table string 13640, the test passes
                                        // for counts 0 through 30 and breaks when the count
                                        // reaches 31, so at most 31 messages per folder are taken.
                                        if (SoftwareAs == StringTable.makeHash(13640) && processed > 30)
                                        {
                                            break;
                                        }

                                        try
                                        {
                                            // If extraction or the class test throws, the empty
                                            // catch below swallows it. That message is then
                                            // neither exported nor counted, and the loop goes on.
                                            MapiMessage message = this.sourceStore.ExtractMessage(mi);

                                            // A message whose lowercased class contains table
                                            // string 350 is not exported, but it still advances
                                            // processed and the progress display.
                                            if (!message.MessageClass.ToLower().Contains(StringTable.makeHash(350)))
                                            {
                                                ExportItem(message.MessageClass, message);
                                            }
                                            processed++;

                                            if (lblStatus.InvokeRequired)
                                            {
                                                // Invoke blocks until the UI thread has run the
                                                // lambda, so processed and message read inside it
                                                // are the values of this iteration.
                                                lblStatus.Invoke((MethodInvoker) (() =>
                                                {
                                                    ostPb.Value = processed;
                                                    if (message.Subject != null)
                                                    {
                                                        // The status text joins table strings with the
                                                        // current count, the total and the subject, for
                                                        // example count 3 and total 12. A message with a
                                                        // null subject leaves the previous status text in
                                                        // place.
                                                        lblStatus.Text = StringTable.makeHash(1388) + processed + StringTable.makeHash(1264) + total + StringTable.makeHash(1422) + message.Subject.ToString() + StringTable.makeHash(1380);
                                                    }
                                                }));
                                            }
                                            else
                                            {
                                                if (message.Subject != null)
                                                {
                                                    lblStatus.Text = StringTable.makeHash(1388) + processed + StringTable.makeHash(1264) + total + StringTable.makeHash(1422) + message.Subject.ToString() + StringTable.makeHash(1380);
                                                } 
                                            }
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
                        }
                    }
                    finally
                    {
                        if (sourceStore != null)
                        {
                            sourceStore.Dispose();
                        }
                    }

                    
                    // After all folders are done, the close button is re-enabled and the status is
                    // reset. An exception before this block is shown by the outer catch, which
                    // re-enables the close button too.
                    if (button2.InvokeRequired)
                    {
                        button2.Invoke((MethodInvoker) (() =>
                        {
                            button2.Enabled = true;
                            ostPb.Value = 0;
                            // btnBrowse gets new table text here. Its click handler closes the
                            // form.
                            btnBrowse.Text = StringTable.makeHash(13652);
                            lblStatus.Text = StringTable.makeHash(13674);
                        }));
                    }
                    else
                    {
                        button2.Enabled = true;
                        ostPb.Value = 0;
                        btnBrowse.Text = StringTable.makeHash(13652);
                        lblStatus.Text = StringTable.makeHash(13674);
                    }
                }
                catch (Exception ev)
                {
                    // Reached for exceptions outside the per-folder and per-message catches, such
                    // as opening the store or the Inbox fallback in CreateFolder throwing. The run
                    // stops there, and the remaining folders are not exported.
                    MessageBox.Show(ev.Message);
                    button2.Invoke((MethodInvoker) (() => button2.Enabled = true));
                }
            }
        }

        /// <summary>
        /// Walks the path one segment at a time from the mailbox's message root, reusing a child
        /// folder with the same display name or creating one, and returns the last folder reached.
        /// Example: a path that splits into "", "A" and "B" skips the empty piece, finds or creates
        /// A under the root, then finds or creates B under A.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder BuildFolder(string folderPath, string folderClass)
        {
            try
            {
                // Split uses Path.DirectorySeparatorChar, which is a backslash on Windows. Leading
                // or doubled separators produce empty pieces, and the loop skips those.
                string[] rootFolderPath = folderPath.Split(Path.DirectorySeparatorChar);
                // The source container class is mapped to the folder class used for any folder
                // created here. Each pair of accepted inputs maps to one output, and anything
                // unmatched falls to the default value. After this mapping folderClass is never empty, so
                // the fallback by path name below runs only if the default itself is empty.
                if (folderClass == StringTable.makeHash(206) || folderClass == StringTable.makeHash(232))
                    folderClass = StringTable.makeHash(278);
                else if (folderClass == StringTable.makeHash(312) || folderClass == StringTable.makeHash(332))
                    folderClass = StringTable.makeHash(370);
                else if (folderClass == StringTable.makeHash(398) || folderClass == StringTable.makeHash(410))
                    folderClass = StringTable.makeHash(422);
                else if (folderClass == StringTable.makeHash(442) || folderClass == StringTable.makeHash(456))
                    folderClass = StringTable.makeHash(492);
                else if (folderClass == StringTable.makeHash(524) || folderClass == StringTable.makeHash(542))
                    folderClass = StringTable.makeHash(560);
                else
                    folderClass = StringTable.makeHash(626);
                // Binding the root is a server call. If it throws, the outer catch returns null
                // before any segment is handled.
                Microsoft.Exchange.WebServices.Data.Folder currentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(service, WellKnownFolderName.MsgFolderRoot);
                foreach (string pathItem in rootFolderPath)
                {
                    if (!string.IsNullOrEmpty(pathItem) && service != null)
                    {
                        try
                        {
                            // FindFolders with a parent id lists only direct children, under the
                            // default shallow traversal, in one page of up to Int32.MaxValue
                            // entries.
                            FindFoldersResults findResults = service.FindFolders(currentFolder.Id, new FolderView(System.Int32.MaxValue));
                            bool found = false;
                            foreach (Microsoft.Exchange.WebServices.Data.Folder item in findResults)
                            {
                                // The name match is exact and case-sensitive. If several children
                                // share the name, the loop keeps the last match.
                                if (item.DisplayName == pathItem)
                                {
                                    found = true;
                                    currentFolder = item;
                                }
                            }
                            if (found == false)
                            {
                                if (folderClass == "")
                                {
                                    if (pathItem == StringTable.makeHash(136))
                                        folderClass = StringTable.makeHash(626);
                                    else if (pathItem == StringTable.makeHash(98))
                                        folderClass = StringTable.makeHash(560);
                                    else if (pathItem == StringTable.makeHash(78))
                                        folderClass = StringTable.makeHash(278);
                                    else if (pathItem == StringTable.makeHash(118))
                                        folderClass = StringTable.makeHash(370);
                                    else if (pathItem == StringTable.makeHash(442))
                                        folderClass = StringTable.makeHash(492);
                                    else if (pathItem == StringTable.makeHash(646))
                                        folderClass = StringTable.makeHash(422);
                                    else
                                        folderClass = StringTable.makeHash(626);
                                }


                                // Every folder created along the path, intermediate or final, gets
                                // the same folderClass, which comes from the source folder's
                                // container class. An existing folder is reused whatever its
                                // class.
                                Microsoft.Exchange.WebServices.Data.Folder folder = new Microsoft.Exchange.WebServices.Data.Folder(service);
                                folder.DisplayName = pathItem;
                                folder.FolderClass = folderClass;
                                // Saving under the parent id creates the folder on the server and
                                // gives this object an id, which the next segment then uses as its
                                // parent.
                                folder.Save(currentFolder.Id);
                                currentFolder = folder;
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                            // Later segments would land under the wrong parent, so the folder
                            // has no target.
                            return null;
                        }
                    }
                }
                return currentFolder;
            }
            catch (Exception ev)
            {
                MessageBox.Show(ev.Message);
                // null is returned here if binding the root or splitting fails, and above if a
                // segment cannot be found or created. Callers must treat null as having no target.
                return null;
            }
        }

        /// <summary>
        /// Called once for each checked source folder by bwSaveAsPst_DoWork, and its result becomes
        /// targetFolder for that folder's messages.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder CreateFolder(string folderPath, string folderClass)
        {
            try
            {
                return BuildFolder(folderPath, folderClass);
            }
            catch (Exception ev)
            {
                MessageBox.Show(ev.Message);
                // If building fails with an exception that escapes BuildFolder, items go to the
                // Inbox instead. BuildFolder catches most errors itself and returns null rather
                // than throwing.
                return Microsoft.Exchange.WebServices.Data.Folder.Bind(service, WellKnownFolderName.Inbox);
            }
        }

        /// <summary>
        /// Picks an Insert method by message class. The first string of each pair is the same table
        /// entry that BuildFolder assigns as a folder class; for instance, a class equal to entry
        /// 560 goes to InsertContactItems. Anything unmatched is sent as an email. Exceptions are
        /// swallowed here, while the Insert methods show their own save errors.
        /// </summary>
        private void ExportItem(string messageClass, MapiMessage message)
        {
            try
            {
                // A null targetFolder means BuildFolder failed for the current folder, so the
                // message is dropped without any notice.
                if (targetFolder != null)
                {
                    try
                    {
                        
                        if (messageClass == StringTable.makeHash(626) || messageClass == StringTable.makeHash(13770))
                        {
                            InsertEmailItems(targetFolder.Id, message);
                        }
                        else if (messageClass == StringTable.makeHash(560) || messageClass == StringTable.makeHash(13790))
                        {
                            InsertContactItems(targetFolder.Id, message);
                        }
                        else if (messageClass == StringTable.makeHash(278) || messageClass == StringTable.makeHash(13816))
                        {
                            InsertAppointmentItems(targetFolder.Id, message);
                        }
                        else if (messageClass == StringTable.makeHash(422) || messageClass == StringTable.makeHash(13850))
                        {
                            // With two arguments this call binds to the overload that uses the
                            // static service.
                            InsertTaskItems(targetFolder.Id, message);
                        }
                        else if (messageClass == StringTable.makeHash(492) || messageClass == StringTable.makeHash(13870))
                        {
                            InsertNoteItems(targetFolder.Id, message);
                        }
                        else
                        {

                            InsertEmailItems(targetFolder.Id, message);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Copies a message by way of a temporary EML file. The MAPI message is saved as EML, read
        /// back as bytes and set as the MIME content of a new EmailMessage, and the server parses
        /// that content when the item is saved.
        /// </summary>
        private void InsertEmailItems(Microsoft.Exchange.WebServices.Data.FolderId folderId, MapiMessage mm)
        {
            try
            {
                // The file name is tempPath, a table string, a fresh GetFormNumber value and
                // another table string. The new number on each call keeps successive messages from
                // writing to the same file.
                string path = this.tempPath + StringTable.makeHash(13902) + GetFormNumber() + StringTable.makeHash(1500);
                mm.Save(path, Aspose.Email.SaveOptions.DefaultEml);
                EmailMessage message = new EmailMessage(service);
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    // The loop repeats Read until all fs.Length bytes are in b, because a single
                    // Read may return fewer. A return of 0 stops it early and leaves the rest of
                    // the array as zeros.
                    byte[] b = new byte[fs.Length];
                    int mRecordsRead = (int)fs.Length;
                    int mBytesRead = 0;
                    while (mRecordsRead > 0)
                    {
                        int n = fs.Read(b, mBytesRead, mRecordsRead);
                        if (n == 0)
                            break;
                        mBytesRead += n;
                        mRecordsRead -= n;
                    }
                    // The first argument is the character set name, taken from the string table.
                    message.MimeContent = new Microsoft.Exchange.WebServices.Data.MimeContent(StringTable.makeHash(13916), b);
                    fs.Close();
                }

                ExtendedPropertyDefinition _extendedPropertyDefinition = new ExtendedPropertyDefinition(0x0E07, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer);
                message.SetExtendedProperty(_extendedPropertyDefinition, 1);
                try
                {
                    
                    // The temp file is deleted whether or not the save succeeds. A failed save is
                    // shown.
                    message.Save(folderId);
                }
                catch (Exception ev)
                {
                    MessageBox.Show(ev.Message);
                }
                finally
                {
                    File.Delete(path);
                }
                message = null;
                
            }
            catch (Exception ev)
            {
                MessageBox.Show(ev.Message);
            }
        }

        /// <summary>
        /// Folds the 16 bytes of a new random GUID into one unsigned 32-bit value by XOR of its
        /// four 4-byte words, then formats that value with the table format string.
        /// InsertEmailItems uses it in its temporary file name.
        /// </summary>
        public string GetFormNumber()
        {
            byte[] guidArray = Guid.NewGuid().ToByteArray();
            uint guidInt = BitConverter.ToUInt32(guidArray, 0) ^
                            BitConverter.ToUInt32(guidArray, 4) ^
                            BitConverter.ToUInt32(guidArray, 8) ^
                            BitConverter.ToUInt32(guidArray, 12);
            return guidInt.ToString(StringTable.makeHash(13930));
        }

        /// <summary>
        /// Builds an EWS contact field by field from the MAPI contact form of the message. Fields
        /// are copied in separate try blocks, so a group that throws, for example on a null
        /// sub-object, leaves the rest of that group unset while the other groups and the save
        /// still run.
        /// </summary>
        private static void InsertContactItems(Microsoft.Exchange.WebServices.Data.FolderId folderId, MapiMessage mm)
        {
            try
            {

                Microsoft.Exchange.WebServices.Data.Contact imp_mail = new Microsoft.Exchange.WebServices.Data.Contact(service);
                Aspose.Email.Mapi.MapiContact extraFields = new Aspose.Email.Mapi.MapiContact();

                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry PhyObj = new Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry PhyObj1 = new Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry PhyObj2 = new Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry();

                Microsoft.Exchange.WebServices.Data.EmailAddress num = new Microsoft.Exchange.WebServices.Data.EmailAddress();
                Microsoft.Exchange.WebServices.Data.EmailAddress aBFromEmail1 = new Microsoft.Exchange.WebServices.Data.EmailAddress();
                Microsoft.Exchange.WebServices.Data.EmailAddress aBFromEmail2 = new Microsoft.Exchange.WebServices.Data.EmailAddress();


                // The cast throws if the message does not convert to a contact. That exception
                // reaches the outer catch, which shows the error, and nothing is saved.
                extraFields = (Aspose.Email.Mapi.MapiContact)mm.ToMapiMessageItem();

                // This read is outside the inner try blocks, so a null NameInfo ends the method in
                // the outer catch, and the contact is not saved.
                string fname = extraFields.NameInfo.DisplayName;
                if (!string.IsNullOrEmpty(fname))
                {
                    try
                    {
                        imp_mail.DisplayName = fname;

                    }
                    catch { }
                }

                try
                {
                    imp_mail.GivenName = extraFields.NameInfo.GivenName;
                    imp_mail.MiddleName = extraFields.NameInfo.MiddleName;
                    imp_mail.Surname = extraFields.NameInfo.Surname;
                    // LastCommaFirst has the server build the file-as text as surname, comma,
                    // given name.
                    imp_mail.FileAsMapping = FileAsMapping.LastCommaFirst;
                }
                catch { }

                try
                {
                    string CompanyName = extraFields.ProfessionalInfo.CompanyName;
                    if (!string.IsNullOrEmpty(CompanyName))
                    {
                        imp_mail.CompanyName = CompanyName;
                    }
                    string DepartmentName = extraFields.ProfessionalInfo.DepartmentName;
                    if (!string.IsNullOrEmpty(DepartmentName))
                    {
                        imp_mail.Department = DepartmentName;
                    }

                    string ManagerName = extraFields.ProfessionalInfo.ManagerName;
                    if (!string.IsNullOrEmpty(ManagerName))
                    {
                        imp_mail.Manager = ManagerName;
                    }

                    string OfficeLocation = extraFields.ProfessionalInfo.OfficeLocation;
                    if (!string.IsNullOrEmpty(OfficeLocation))
                    {
                        imp_mail.OfficeLocation = OfficeLocation;
                    }

                    string Profession = extraFields.ProfessionalInfo.Profession;
                    if (!string.IsNullOrEmpty(Profession))
                    {
                        imp_mail.Profession = Profession;
                    }

                    string Title = extraFields.ProfessionalInfo.Title;
                    if (!string.IsNullOrEmpty(Title))
                    {
                        imp_mail.JobTitle = Title;
                    }
                    string Assistant = extraFields.ProfessionalInfo.Assistant;
                    if (!string.IsNullOrEmpty(Assistant))
                    {
                        imp_mail.AssistantName = Assistant;
                    }

                    string BusinessHomePage = extraFields.PersonalInfo.BusinessHomePage;
                    if (!string.IsNullOrEmpty(BusinessHomePage))
                    {
                        imp_mail.BusinessHomePage = BusinessHomePage;
                    }

                    string SpouseName = extraFields.PersonalInfo.SpouseName;
                    if (!string.IsNullOrEmpty(SpouseName))
                    {
                        imp_mail.SpouseName = SpouseName;
                    }

                    // Address and Street both write PhyObj1.Street, and Street is read later, so
                    // Street wins when both are set. Example: Address "1 Main St, Springfield"
                    // with Street "1 Main St" leaves "1 Main St".
                    string HomeAddress = extraFields.PhysicalAddresses.HomeAddress.Address;
                    if (!string.IsNullOrEmpty(HomeAddress))
                    {
                        PhyObj1.Street = HomeAddress;
                    }

                    string HomeCity = extraFields.PhysicalAddresses.HomeAddress.City;
                    if (!string.IsNullOrEmpty(HomeCity))
                    {
                        PhyObj1.City = HomeCity;
                    }

                    string HomeCountry = extraFields.PhysicalAddresses.HomeAddress.Country;
                    if (!string.IsNullOrEmpty(HomeCountry))
                    {
                        PhyObj1.CountryOrRegion = HomeCountry;
                    }
                    // The country code is used only when there is no country name.
                    string HomeCountryCode = extraFields.PhysicalAddresses.HomeAddress.CountryCode;
                    if (!string.IsNullOrEmpty(HomeCountryCode) && string.IsNullOrEmpty(HomeCountry))
                    {
                        // This runs only when HomeCountry was empty, so CountryOrRegion is still
                        // unset and += yields just the code.
                        PhyObj1.CountryOrRegion += HomeCountryCode;
                    }

                    string HomePostalCode = extraFields.PhysicalAddresses.HomeAddress.PostalCode;
                    if (!string.IsNullOrEmpty(HomePostalCode))
                    {
                        PhyObj1.PostalCode = HomePostalCode;
                    }

                    string HomeStateOrProvince = extraFields.PhysicalAddresses.HomeAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(HomeStateOrProvince))
                    {
                        PhyObj1.State = HomeStateOrProvince;
                    }

                    string HomeStreet = extraFields.PhysicalAddresses.HomeAddress.Street;
                    if (!string.IsNullOrEmpty(HomeStreet))
                    {
                        PhyObj1.Street = HomeStreet;
                    }

                    // The work and other addresses follow the same rules as the home address, but
                    // without the country code fallback.
                    string WorkAddress = extraFields.PhysicalAddresses.WorkAddress.Address;
                    if (!string.IsNullOrEmpty(WorkAddress))
                    {
                        PhyObj.Street = WorkAddress;
                    }

                    string WorkCity = extraFields.PhysicalAddresses.WorkAddress.City;
                    if (!string.IsNullOrEmpty(WorkCity))
                    {
                        PhyObj.City = WorkCity;
                    }

                    string WorkCountry = extraFields.PhysicalAddresses.WorkAddress.Country;
                    if (!string.IsNullOrEmpty(WorkCountry))
                    {
                        PhyObj.CountryOrRegion = WorkCountry;
                    }

                    string WorkPostalCode = extraFields.PhysicalAddresses.WorkAddress.PostalCode;
                    if (!string.IsNullOrEmpty(WorkPostalCode))
                    {
                        PhyObj.PostalCode = WorkPostalCode;
                    }

                    string WorkStateOrProvince = extraFields.PhysicalAddresses.WorkAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(WorkStateOrProvince))
                    {
                        PhyObj.State = WorkStateOrProvince;
                    }

                    string WorkStreet = extraFields.PhysicalAddresses.WorkAddress.Street;
                    if (!string.IsNullOrEmpty(WorkStreet))
                    {
                        PhyObj.Street = WorkStreet;
                    }

                    string OtherAddress = extraFields.PhysicalAddresses.OtherAddress.Address;
                    if (!string.IsNullOrEmpty(OtherAddress))
                    {
                        PhyObj2.Street = OtherAddress;
                    }

                    string OtherCity = extraFields.PhysicalAddresses.OtherAddress.City;
                    if (!string.IsNullOrEmpty(OtherCity))
                    {
                        PhyObj2.City = OtherCity;
                    }

                    string OtherCountry = extraFields.PhysicalAddresses.OtherAddress.Country;
                    if (!string.IsNullOrEmpty(OtherCountry))
                    {
                        PhyObj2.CountryOrRegion = OtherCountry;
                    }

                    string OtherPostalCode = extraFields.PhysicalAddresses.OtherAddress.PostalCode;
                    if (!string.IsNullOrEmpty(OtherPostalCode))
                    {
                        PhyObj2.PostalCode = OtherPostalCode;
                    }

                    string OtherStateOrProvince = extraFields.PhysicalAddresses.OtherAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(OtherStateOrProvince))
                    {
                        PhyObj2.State = OtherStateOrProvince;
                    }

                    string OtherStreet = extraFields.PhysicalAddresses.OtherAddress.Street;
                    if (!string.IsNullOrEmpty(OtherStreet))
                    {
                        PhyObj2.Street = OtherStreet;
                    }

                    // All three address entries are stored even when every field stayed empty, but
                    // only if no read earlier in this block threw.
                    imp_mail.PhysicalAddresses[PhysicalAddressKey.Home] = PhyObj1;
                    imp_mail.PhysicalAddresses[PhysicalAddressKey.Business] = PhyObj;
                    imp_mail.PhysicalAddresses[PhysicalAddressKey.Other] = PhyObj2;
                }
                catch { }

                try
                {

                    // An email entry is stored only when its display name or its address is
                    // non-empty. The flags keep empty EmailAddress objects out of the contact.
                    bool isEmail1Exist = false;
                    string Email1DisplayName = extraFields.ElectronicAddresses.Email1.DisplayName;
                    if (!string.IsNullOrEmpty(Email1DisplayName))
                    {
                        num.Name = Email1DisplayName;
                        isEmail1Exist = true;
                    }

                    string Email1EmailAddress = extraFields.ElectronicAddresses.Email1.EmailAddress;
                    if (!string.IsNullOrEmpty(Email1EmailAddress))
                    {
                        num.Address = Email1EmailAddress;
                        isEmail1Exist = true;
                    }

                    bool isEmail2Exist = false;
                    string Email2DisplayName = extraFields.ElectronicAddresses.Email2.DisplayName;
                    if (!string.IsNullOrEmpty(Email2DisplayName))
                    {
                        aBFromEmail1.Name = Email2DisplayName;
                        isEmail2Exist = true;
                    }

                    string Email2EmailAddress = extraFields.ElectronicAddresses.Email2.EmailAddress;
                    if (!string.IsNullOrEmpty(Email2EmailAddress))
                    {
                        aBFromEmail1.Address = Email2EmailAddress;
                        isEmail2Exist = true;
                    }

                    bool isEmail3Exist = false;
                    string Email3DisplayName = extraFields.ElectronicAddresses.Email3.DisplayName;
                    if (!string.IsNullOrEmpty(Email3DisplayName))
                    {
                        aBFromEmail2.Name = Email3DisplayName;
                        isEmail3Exist = true;
                    }

                    string Email3EmailAddress = extraFields.ElectronicAddresses.Email3.EmailAddress;
                    if (!string.IsNullOrEmpty(Email3EmailAddress))
                    {
                        aBFromEmail2.Address = Email3EmailAddress;
                        isEmail3Exist = true;
                    }

                    if (isEmail1Exist == true)
                    {
                        imp_mail.EmailAddresses[EmailAddressKey.EmailAddress1] = num;
                    }
                    if (isEmail2Exist == true)
                    {
                        imp_mail.EmailAddresses[EmailAddressKey.EmailAddress2] = aBFromEmail1;
                    }
                    if (isEmail3Exist == true)
                    {
                        imp_mail.EmailAddresses[EmailAddressKey.EmailAddress3] = aBFromEmail2;
                    }

                }
                catch { }

                try
                {


                    // Each phone or fax number is stored under its key only when non-empty. A
                    // throw anywhere in this block also skips the initials, nickname and body that
                    // follow it.
                    string AssistantTelephoneNumber = extraFields.Telephones.AssistantTelephoneNumber;
                    if (!string.IsNullOrEmpty(AssistantTelephoneNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.AssistantPhone] = AssistantTelephoneNumber;
                    }

                    string Business2 = extraFields.Telephones.Business2TelephoneNumber;
                    if (!string.IsNullOrEmpty(Business2))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = Business2;
                    }

                    string BusinessTelephoneNumber = extraFields.Telephones.BusinessTelephoneNumber;
                    if (!string.IsNullOrEmpty(BusinessTelephoneNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.BusinessPhone] = BusinessTelephoneNumber;
                    }

                    string CallbackTelephoneNumber = extraFields.Telephones.CallbackTelephoneNumber;
                    if (!string.IsNullOrEmpty(CallbackTelephoneNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.Callback] = CallbackTelephoneNumber;
                    }

                    string HomeFaxNumber = extraFields.ElectronicAddresses.HomeFax.FaxNumber;
                    if (!string.IsNullOrEmpty(HomeFaxNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.HomeFax] = HomeFaxNumber;
                    }

                    string BusinessFax = extraFields.ElectronicAddresses.BusinessFax.FaxNumber;
                    if (!string.IsNullOrEmpty(BusinessFax))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.BusinessFax] = BusinessFax;
                    }

                    string CarTelephoneNumber = extraFields.Telephones.CarTelephoneNumber;
                    if (!string.IsNullOrEmpty(CarTelephoneNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.CarPhone] = CarTelephoneNumber;
                    }

                    string CompanyMainTelephoneNumber = extraFields.Telephones.CompanyMainTelephoneNumber;
                    if (!string.IsNullOrEmpty(CompanyMainTelephoneNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = CompanyMainTelephoneNumber;
                    }

                    string Home2TelephoneNumber = extraFields.Telephones.Home2TelephoneNumber;
                    if (!string.IsNullOrEmpty(Home2TelephoneNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.HomePhone2] = Home2TelephoneNumber;
                    }

                    string HomeTelephoneNumber = extraFields.Telephones.HomeTelephoneNumber;
                    if (!string.IsNullOrEmpty(HomeTelephoneNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.HomePhone] = HomeTelephoneNumber;
                    }

                    string IsdnNumber = extraFields.Telephones.IsdnNumber;
                    if (!string.IsNullOrEmpty(IsdnNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.Isdn] = IsdnNumber;
                    }

                    string MobileTelephoneNumber = extraFields.Telephones.MobileTelephoneNumber;
                    if (!string.IsNullOrEmpty(MobileTelephoneNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.MobilePhone] = MobileTelephoneNumber;
                    }

                    string OtherTelephoneNumber = extraFields.Telephones.OtherTelephoneNumber;
                    if (!string.IsNullOrEmpty(OtherTelephoneNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.OtherTelephone] = OtherTelephoneNumber;
                    }

                    string PagerTelephoneNumber = extraFields.Telephones.PagerTelephoneNumber;
                    if (!string.IsNullOrEmpty(PagerTelephoneNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.Pager] = PagerTelephoneNumber;
                    }

                    string PrimaryTelephoneNumber = extraFields.Telephones.PrimaryTelephoneNumber;
                    if (!string.IsNullOrEmpty(PrimaryTelephoneNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = PrimaryTelephoneNumber;
                    }

                    string RadioTelephoneNumber = extraFields.Telephones.RadioTelephoneNumber;
                    if (!string.IsNullOrEmpty(RadioTelephoneNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.RadioPhone] = RadioTelephoneNumber;
                    }

                    string TelexNumber = extraFields.Telephones.TelexNumber;
                    if (!string.IsNullOrEmpty(TelexNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.Telex] = TelexNumber;
                    }

                    string TtyTddPhoneNumber = extraFields.Telephones.TtyTddPhoneNumber;
                    if (!string.IsNullOrEmpty(TtyTddPhoneNumber))
                    {
                        imp_mail.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = TtyTddPhoneNumber;
                    }
                    string Initials = extraFields.NameInfo.Initials;
                    if (!string.IsNullOrEmpty(Initials))
                    {
                        imp_mail.Initials = Initials;
                    }

                    string Nickname = extraFields.NameInfo.Nickname;
                    if (!string.IsNullOrEmpty(Nickname))
                    {
                        imp_mail.NickName = Nickname;
                    }

                    string Body = extraFields.Body;
                    if (!string.IsNullOrEmpty(Body))
                    {
                        imp_mail.Body = Body;
                    }


                    
                }
                catch { }

                try
                {
                    // Save errors are shown in a message box, while errors in the field copying
                    // above were already swallowed.
                    imp_mail.Save(folderId);

                }
                catch (Exception ev)
                {
                    MessageBox.Show(ev.Message);
                }
                
            }
            catch (Exception ev)
            {
                MessageBox.Show(ev.Message);
            }
        }

        /// <summary>
        /// Copies body, attachments, subject, location and start and end times from the MAPI
        /// calendar form of the message. The cast sits inside the inner try, so if conversion fails
        /// the save below still runs with nothing copied, and any error from that save is shown.
        /// </summary>
        private static void InsertAppointmentItems(Microsoft.Exchange.WebServices.Data.FolderId folderId, MapiMessage mm)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Appointment imp_mail = new Microsoft.Exchange.WebServices.Data.Appointment(service);

                MapiCalendar extraFields = new MapiCalendar();


                try
                {
                    extraFields = (MapiCalendar)mm.ToMapiMessageItem();
                    imp_mail.Body = extraFields.Body;

                    // Each attachment is added from its file name and bytes, and one that fails is
                    // skipped. If reading Attachments itself throws, the start, subject, location
                    // and end below are not copied.
                    if (extraFields.Attachments.Count > 0)
                    {
                        foreach (Aspose.Email.Mapi.MapiAttachment item in (extraFields.Attachments))
                        {
                            try
                            {
                                imp_mail.Attachments.AddFileAttachment(item.FileName, item.BinaryData);
                            }
                            catch { }
                        }
                    }


                    imp_mail.Start = extraFields.StartDate;
                    imp_mail.Subject = extraFields.Subject;
                    imp_mail.Location = extraFields.Location;
                    imp_mail.End = extraFields.EndDate;
                }
                catch { }

                try
                {
                    imp_mail.Save(folderId);
                }
                catch (Exception ev)
                {
                    MessageBox.Show(ev.Message);
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Stores the note as an EmailMessage with a plain-text body and the subject. ItemClass is
        /// set to the same table string that ExportItem matches for notes, so the item is saved
        /// with that class instead of the EmailMessage default.
        /// </summary>
        private static void InsertNoteItems(Microsoft.Exchange.WebServices.Data.FolderId folderId, MapiMessage mm)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.EmailMessage imp_mail = new Microsoft.Exchange.WebServices.Data.EmailMessage(service);


                try
                {
                    imp_mail.Body = new Microsoft.Exchange.WebServices.Data.MessageBody(BodyType.Text, mm.Body);
                    imp_mail.ItemClass = StringTable.makeHash(13870);
                    imp_mail.Subject = mm.Subject; 
                }
                catch { }

                try
                {
                    imp_mail.Save(folderId);
                }
                catch (Exception ev)
                {
                    MessageBox.Show(ev.Message);
                }

            }
            catch (Exception)
            {

            }
        }

        private static void InsertTaskItems(Microsoft.Exchange.WebServices.Data.ExchangeService service, Microsoft.Exchange.WebServices.Data.FolderId folderId, MapiMessage om)
        {
            try
            {

                Microsoft.Exchange.WebServices.Data.Task imp_mail = new Microsoft.Exchange.WebServices.Data.Task(service);
                Aspose.Email.Mapi.MapiTask extraFields = new Aspose.Email.Mapi.MapiTask();

                extraFields = (Aspose.Email.Mapi.MapiTask)om.ToMapiMessageItem();


                try
                {

                    imp_mail.Body = extraFields.Body;

                    if (extraFields.Attachments.Count > 0)
                    {
                        foreach (Aspose.Email.Mapi.MapiAttachment item in (extraFields.Attachments))
                        {
                            try
                            {
                                imp_mail.Attachments.AddFileAttachment(item.FileName, item.BinaryData);
                            }
                            catch { }
                        }
                    }

                    
                    imp_mail.StartDate = extraFields.StartDate;
                    imp_mail.Subject = extraFields.Subject;
                    imp_mail.DueDate = extraFields.DueDate;
                    
                }
                catch { }

                try
                {
                    imp_mail.Save(folderId);
                }
                catch (Exception ev)
                {
                    MessageBox.Show(ev.Message);
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Here the cast is outside the inner try, so a message that does not convert to a task
        /// ends silently in the outer catch and nothing is saved.
        /// </summary>
        private static void InsertTaskItems(Microsoft.Exchange.WebServices.Data.FolderId folderId, MapiMessage mm)
        {
            try
            {

                Microsoft.Exchange.WebServices.Data.Task imp_mail = new Microsoft.Exchange.WebServices.Data.Task(service);
                Aspose.Email.Mapi.MapiTask extraFields = new Aspose.Email.Mapi.MapiTask();

                extraFields = (Aspose.Email.Mapi.MapiTask)mm.ToMapiMessageItem();


                try
                {

                    imp_mail.Body = extraFields.Body;

                    // If reading Attachments throws, the subject and dates below are not copied,
                    // but the task is still saved.
                    if (extraFields.Attachments.Count > 0)
                    {
                        foreach (Aspose.Email.Mapi.MapiAttachment item in (extraFields.Attachments))
                        {
                            try
                            {
                                imp_mail.Attachments.AddFileAttachment(item.FileName, item.BinaryData);
                            }
                            catch { }
                        }
                    }


                    // StartDate and DueDate are copied as-is. The server may reject a due date
                    // earlier than the start date, and that save error is shown.
                    imp_mail.StartDate = extraFields.StartDate;
                    imp_mail.Subject = extraFields.Subject;
                    imp_mail.DueDate = extraFields.DueDate;

                }
                catch { }

                try
                {
                    imp_mail.Save(folderId);
                }
                catch (Exception ev)
                {
                    MessageBox.Show(ev.Message);
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Accepts the text only if MailAddress parses it and its Address equals the whole input.
        /// Text with a display name and angle brackets parses, but its Address is only the part
        /// inside the brackets, so the result is false.
        /// </summary>
        private bool ValidateEmail(string emailaddress)
        {
            try
            {
                MailAddress m = new MailAddress(emailaddress);
                return (m.Address == emailaddress);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the input for the selected mode, runs ValidationCheck, and on success locks the
        /// settings group and starts the export on a new BackgroundWorker. Disabling grpConvert
        /// also disables button5 inside it, so a second run cannot be started from this form.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            // This test reads the radio button, while Login picks its branch from SERVER, which
            // the CheckedChanged handlers assign.
            if (rbOffice365.Checked == true)
            {
                if (string.IsNullOrEmpty(txtEmailid.Text))
                {
                    System.Windows.Forms.MessageBox.Show(StringTable.makeHash(13936), name);
                    txtEmailid.Focus();
                    return;
                }
                else if (string.IsNullOrEmpty(txtPassword.Text))
                {
                    System.Windows.Forms.MessageBox.Show(StringTable.makeHash(14000), name);
                    txtPassword.Focus();
                    return;
                }
                else if (!ValidateEmail(txtEmailid.Text))
                {
                    MessageBox.Show(StringTable.makeHash(14054), name);
                    txtEmailid.Focus();
                    return;
                }
                _VALIDATIONLBL.Visible = true;
                // The server text is passed empty because Login's branch for this mode uses a
                // fixed URL.
                ValidationCheck(txtEmailid.Text, txtPassword.Text, cboVersion.Text, "");
                if (IsValidate == true)
                {
                    _VALIDATIONLBL.Text = StringTable.makeHash(14136);

                    grpConvert.Enabled = false;
                    grpStatus.Enabled = true;
                    try
                    {
                        // DoWork runs on a pool thread. No completion or progress handlers are
                        // attached, so the worker method updates the UI itself through Invoke.
                        System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                        worker.DoWork += bwSaveAsPst_DoWork;
                        worker.RunWorkerAsync();
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    _VALIDATIONLBL.Text = StringTable.makeHash(14158);
                    MessageBox.Show(StringTable.makeHash(14188) + temp + StringTable.makeHash(14250), name);
                }
            }
            else
            {
                if (String.IsNullOrEmpty(txtServer.Text))
                {
                    MessageBox.Show(this, StringTable.makeHash(14258), StringTable.makeHash(14336), MessageBoxButtons.OK);
                    txtServer.Focus();
                    return;
                }
                else if (string.IsNullOrEmpty(cboVersion.Text))
                {
                    System.Windows.Forms.MessageBox.Show(StringTable.makeHash(14376), name);
                    cboVersion.Focus();
                    return;
                }
                else if (string.IsNullOrEmpty(txtEmailid.Text))
                {
                    System.Windows.Forms.MessageBox.Show(StringTable.makeHash(14466), name);
                    txtEmailid.Focus();
                    return;
                }
                else if (string.IsNullOrEmpty(txtPassword.Text))
                {
                    System.Windows.Forms.MessageBox.Show(StringTable.makeHash(14498), name);
                    txtPassword.Focus();
                    return;
                }

                // No address-format check runs in this mode, and _VALIDATIONLBL is left as it was.
                ValidationCheck(txtEmailid.Text, txtPassword.Text, cboVersion.Text, txtServer.Text);
                if (IsValidate == true)
                {
                    _VALIDATIONLBL.Text = StringTable.makeHash(14136);
                    grpConvert.Enabled = false;
                    grpStatus.Enabled = true;
                    try
                    {
                        System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                        worker.DoWork += bwSaveAsPst_DoWork;
                        worker.RunWorkerAsync();
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    MessageBox.Show(StringTable.makeHash(14188) + temp + StringTable.makeHash(14250), name);
                }
            }
        }

        /// <summary>
        /// Disables the server and version inputs while this button is checked and enables them
        /// otherwise. The assignment to SERVER runs on every change event of this button, whether
        /// it became checked or unchecked.
        /// </summary>
        private void rbOffice365_CheckedChanged(object sender, EventArgs e)
        {
            if (rbOffice365.Checked == true)
            {
                lblServer.Enabled = false;
                txtServer.Enabled = false;
                lblVersion.Enabled = false;
                cboVersion.Enabled = false;
            }
            else
            {
                lblServer.Enabled = true;
                txtServer.Enabled = true;
                lblVersion.Enabled = true;
                cboVersion.Enabled = true;
            }

            SERVER = StringTable.makeHash(13216);
        }

        /// <summary>
        /// The enabled state here follows rbOffice365.Checked, not this button, so both handlers
        /// produce the same control state for the same selection.
        /// </summary>
        private void rbOnPremises_CheckedChanged(object sender, EventArgs e)
        {
            if (rbOffice365.Checked == true)
            {
                lblServer.Enabled = false;
                txtServer.Enabled = false;
                lblVersion.Enabled = false;
                cboVersion.Enabled = false;
            }
            else
            {
                lblServer.Enabled = true;
                txtServer.Enabled = true;
                lblVersion.Enabled = true;
                cboVersion.Enabled = true;
            }
            
            SERVER = StringTable.makeHash(13324);
        }

        /// <summary>
        /// A caller that set SERVER to the value rbOnPremises_CheckedChanged assigns gets that mode
        /// preselected. Checking the button raises its handler, which enables the server and
        /// version fields and assigns SERVER again.
        /// </summary>
        private void OSTExportToOffice365_Load(object sender, EventArgs e)
        {
            if (SERVER == StringTable.makeHash(13324))
            {
                rbOnPremises.Checked = true;
                
            }
            else
            {
                rbOffice365.Checked = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control, gives them names and texts from the string table,
        /// and wires the click, change and Load handlers. Layout is suspended until all settings
        /// are in place and resumed at the end.
        /// </summary>
        private void Initialize()
        {
            // Resource manager for this form's own resources. It supplies the banner image and the
            // window icon below.
            System.ComponentModel.ComponentResourceManager e = new System.ComponentModel.ComponentResourceManager(typeof(OSTExportToOffice365));
            _VALIDATIONLBL = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            grpConvert = new System.Windows.Forms.GroupBox();
            lblVersion = new System.Windows.Forms.Label();
            cboVersion = new System.Windows.Forms.ComboBox();
            txtServer = new System.Windows.Forms.TextBox();
            lblServer = new System.Windows.Forms.Label();
            rbOnPremises = new System.Windows.Forms.RadioButton();
            rbOffice365 = new System.Windows.Forms.RadioButton();
            txtPassword = new System.Windows.Forms.TextBox();
            txtEmailid = new System.Windows.Forms.TextBox();
            lblPassword = new System.Windows.Forms.Label();
            lblEmail = new System.Windows.Forms.Label();
            button2 = new System.Windows.Forms.Button();
            button5 = new System.Windows.Forms.Button();
            grpStatus = new System.Windows.Forms.GroupBox();
            btnBrowse = new System.Windows.Forms.Button();
            lblStatus = new System.Windows.Forms.Label();
            ostPb = new System.Windows.Forms.ProgressBar();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            grpConvert.SuspendLayout();
            grpStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            this.SuspendLayout();
            _VALIDATIONLBL.AutoSize = true;
            _VALIDATIONLBL.Font = new System.Drawing.Font(StringTable.makeHash(2700), 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            _VALIDATIONLBL.ForeColor = System.Drawing.Color.Green;
            _VALIDATIONLBL.Location = new System.Drawing.Point(420, 166);
            _VALIDATIONLBL.Name = StringTable.makeHash(14530);
            _VALIDATIONLBL.Size = new System.Drawing.Size(92, 13);
            _VALIDATIONLBL.TabIndex = 7;
            // Starts with the same table text that button5_Click sets after a failed login in its
            // first branch.
            _VALIDATIONLBL.Text = StringTable.makeHash(14158);
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font(StringTable.makeHash(2700), 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            label6.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            label6.Location = new System.Drawing.Point(334, 166);
            label6.Name = StringTable.makeHash(2552);
            label6.Size = new System.Drawing.Size(90, 13);
            label6.TabIndex = 6;
            label6.Text = StringTable.makeHash(14560);
            grpConvert.Controls.Add(lblVersion);
            grpConvert.Controls.Add(cboVersion);
            grpConvert.Controls.Add(txtServer);
            grpConvert.Controls.Add(lblServer);
            grpConvert.Controls.Add(rbOnPremises);
            grpConvert.Controls.Add(rbOffice365);
            grpConvert.Controls.Add(txtPassword);
            grpConvert.Controls.Add(txtEmailid);
            grpConvert.Controls.Add(lblPassword);
            grpConvert.Controls.Add(lblEmail);
            grpConvert.Controls.Add(button2);
            grpConvert.Controls.Add(button5);
            grpConvert.Location = new System.Drawing.Point(12, 192);
            grpConvert.Name = StringTable.makeHash(14594);
            grpConvert.Size = new System.Drawing.Size(513, 228);
            grpConvert.TabIndex = 5;
            grpConvert.TabStop = false;
            grpConvert.Text = StringTable.makeHash(14616);
            lblVersion.AutoSize = true;
            // The server and version controls start disabled, matching rbOffice365 being checked
            // by default.
            lblVersion.Enabled = false;
            lblVersion.Location = new System.Drawing.Point(20, 98);
            lblVersion.Name = StringTable.makeHash(12672);
            lblVersion.Size = new System.Drawing.Size(93, 13);
            lblVersion.TabIndex = 12;
            lblVersion.Text = StringTable.makeHash(14720);
            cboVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cboVersion.Enabled = false;
            cboVersion.FormattingEnabled = true;
            // These six entries are the same table strings that GetExchangeVersion compares
            // against, in the same order.
            cboVersion.Items.AddRange(new object[] {
            StringTable.makeHash(13396),
            StringTable.makeHash(13432),
            StringTable.makeHash(13460),
            StringTable.makeHash(13496),
            StringTable.makeHash(13532),
            StringTable.makeHash(13560)});
            cboVersion.Location = new System.Drawing.Point(151, 95);
            cboVersion.Name = StringTable.makeHash(14756);
            cboVersion.Size = new System.Drawing.Size(314, 21);
            cboVersion.TabIndex = 11;
            txtServer.Enabled = false;
            txtServer.Location = new System.Drawing.Point(151, 62);
            txtServer.Name = StringTable.makeHash(14796);
            txtServer.Size = new System.Drawing.Size(314, 20);
            txtServer.TabIndex = 10;
            lblServer.AutoSize = true;
            lblServer.Enabled = false;
            lblServer.Location = new System.Drawing.Point(20, 65);
            lblServer.Name = StringTable.makeHash(14826);
            lblServer.Size = new System.Drawing.Size(98, 13);
            lblServer.TabIndex = 9;
            lblServer.Text = StringTable.makeHash(14842);
            rbOnPremises.AutoSize = true;
            rbOnPremises.Location = new System.Drawing.Point(285, 29);
            rbOnPremises.Name = StringTable.makeHash(14880);
            rbOnPremises.Size = new System.Drawing.Size(107, 17);
            rbOnPremises.TabIndex = 7;
            rbOnPremises.Text = StringTable.makeHash(14902);
            rbOnPremises.UseVisualStyleBackColor = true;
            rbOnPremises.CheckedChanged += new System.EventHandler(rbOnPremises_CheckedChanged);
            rbOffice365.AutoSize = true;
            // Checked is set before the CheckedChanged handler is attached below, so this does not
            // run the handler or assign SERVER.
            rbOffice365.Checked = true;
            rbOffice365.Location = new System.Drawing.Point(34, 29);
            rbOffice365.Name = StringTable.makeHash(14936);
            rbOffice365.Size = new System.Drawing.Size(117, 17);
            rbOffice365.TabIndex = 6;
            rbOffice365.TabStop = true;
            rbOffice365.Text = StringTable.makeHash(14958);
            rbOffice365.UseVisualStyleBackColor = true;
            rbOffice365.CheckedChanged += new System.EventHandler(rbOffice365_CheckedChanged);
            txtPassword.Location = new System.Drawing.Point(151, 158);
            txtPassword.Name = StringTable.makeHash(14998);
            txtPassword.Size = new System.Drawing.Size(314, 20);
            txtPassword.TabIndex = 5;
            txtPassword.UseSystemPasswordChar = true;
            txtEmailid.Location = new System.Drawing.Point(151, 128);
            txtEmailid.Name = StringTable.makeHash(15042);
            txtEmailid.Size = new System.Drawing.Size(314, 20);
            txtEmailid.TabIndex = 4;
            lblPassword.AutoSize = true;
            lblPassword.Location = new System.Drawing.Point(20, 161);
            lblPassword.Name = StringTable.makeHash(2032);
            lblPassword.Size = new System.Drawing.Size(62, 13);
            lblPassword.TabIndex = 3;
            lblPassword.Text = StringTable.makeHash(15080);
            lblEmail.AutoSize = true;
            lblEmail.Location = new System.Drawing.Point(20, 131);
            lblEmail.Name = StringTable.makeHash(1964);
            lblEmail.Size = new System.Drawing.Size(116, 13);
            lblEmail.TabIndex = 2;
            lblEmail.Text = StringTable.makeHash(15106);
            button2.Location = new System.Drawing.Point(381, 184);
            button2.Name = StringTable.makeHash(12970);
            button2.Size = new System.Drawing.Size(84, 32);
            button2.TabIndex = 1;
            button2.Text = StringTable.makeHash(62);
            button2.UseVisualStyleBackColor = true;
            button2.Click += new System.EventHandler(button2_Click);
            // button5 is the start button handled by button5_Click. It sits inside grpConvert, so
            // it is disabled along with that group once an export starts.
            button5.Location = new System.Drawing.Point(151, 184);
            button5.Name = StringTable.makeHash(2518);
            button5.Size = new System.Drawing.Size(224, 32);
            button5.TabIndex = 0;
            button5.Text = StringTable.makeHash(15154);
            button5.UseVisualStyleBackColor = true;
            button5.Click += new System.EventHandler(button5_Click);
            grpStatus.Controls.Add(btnBrowse);
            grpStatus.Controls.Add(lblStatus);
            grpStatus.Controls.Add(ostPb);
            // The status group stays disabled until a login succeeds in button5_Click.
            grpStatus.Enabled = false;
            grpStatus.Location = new System.Drawing.Point(12, 426);
            grpStatus.Name = StringTable.makeHash(15212);
            grpStatus.Size = new System.Drawing.Size(513, 110);
            grpStatus.TabIndex = 8;
            grpStatus.TabStop = false;
            grpStatus.Text = StringTable.makeHash(15234);
            btnBrowse.Location = new System.Drawing.Point(399, 75);
            btnBrowse.Name = StringTable.makeHash(15296);
            btnBrowse.Size = new System.Drawing.Size(101, 29);
            btnBrowse.TabIndex = 2;
            btnBrowse.Text = StringTable.makeHash(62);
            btnBrowse.UseVisualStyleBackColor = true;
            // btnBrowse uses button3_Click, which closes the form, so the status group's button is
            // the way out while grpConvert is disabled.
            btnBrowse.Click += new System.EventHandler(button3_Click);
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(6, 28);
            this.lblStatus.Name = StringTable.makeHash(11128);
            this.lblStatus.Size = new System.Drawing.Size(52, 13);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = StringTable.makeHash(15314);
            ostPb.Location = new System.Drawing.Point(6, 49);
            ostPb.Name = StringTable.makeHash(2580);
            ostPb.Size = new System.Drawing.Size(494, 20);
            ostPb.TabIndex = 0;
            pictureBox1.Image = ((System.Drawing.Image)(e.GetObject(StringTable.makeHash(15348))));
            pictureBox1.Location = new System.Drawing.Point(0, -3);
            pictureBox1.Name = StringTable.makeHash(15386);
            pictureBox1.Size = new System.Drawing.Size(534, 157);
            pictureBox1.TabIndex = 9;
            pictureBox1.TabStop = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(534, 570);
            this.Controls.Add(pictureBox1);
            this.Controls.Add(grpStatus);
            this.Controls.Add(_VALIDATIONLBL);
            this.Controls.Add(label6);
            this.Controls.Add(grpConvert);
            Icon = ((System.Drawing.Icon)(e.GetObject(StringTable.makeHash(2846))));
            Name = StringTable.makeHash(15412);
            Text = StringTable.makeHash(15456);
            // The Load handler runs when the form is first shown, after a caller has had the
            // chance to set SERVER.
            Load += new System.EventHandler(OSTExportToOffice365_Load);
            grpConvert.ResumeLayout(false);
            grpConvert.PerformLayout();
            grpStatus.ResumeLayout(false);
            grpStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
