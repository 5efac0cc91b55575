using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace PSTConverter
{
    /// <summary>
    /// A folder of the loaded file, its node in the folder tree and, once the folder has been
    /// read, its messages and their rows in the message list.
    /// </summary>
    public class clsFolderList
    {
        public FolderInfo folderInfo;
        public TreeNode TreeNode;
        public List<MapiMessage> MessageList;
        public List<ExMailHeaderClass> MessageHeaderList;
    }
}
