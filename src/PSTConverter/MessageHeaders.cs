namespace PSTConverter
{
    /// <summary>
    /// What every row of the message list has: the icon getters read rows through this type.
    /// </summary>
    public class clsMessageHeader
    {
        public string szATTSTAT = "";
    }

    /// <summary>
    /// A row of the message list: the position of its message in the folder and the texts
    /// that the list's columns show.
    /// </summary>
    public class ExMailHeaderClass : clsMessageHeader
    {
        public int szNo;
        public string szDate = "";
        public string szFrom = "";
        public string szSubject = "";
        public string szTYPE = "";
    }

    /// <summary>
    /// A row of the message list for a linked file.
    /// </summary>
    public class MailLinkList
    {
        public string szATTSTAT = "";
        public string szTYPE = "";
    }

    /// <summary>
    /// A row of the export dialog's progress list: one folder being written.
    /// </summary>
    public class savingLogProgress
    {
        public string mailbox_name;
        public string folder_path;
        public int loaded_message_count;
        public int saved_message_count;
    }

    public class ExMailBoxFolderTreeClass
    {
    }

    public class ExMailBoxDetailsClass
    {
    }

    public class ExMailBoxTableList
    {
    }

    public class ExMailBoxTableColumnList
    {
    }

    public class ExSetColumnNameWithIndex
    {
    }
}
