// Stand-in for the Outlook data-file engine of Aspose.Email, a paid library that may not
// be used here; a real .pst/.ost engine would outgrow all its callers. A store is one XML
// file of this stand-in's own (README.md, "The data-file format"): nested folders holding
// messages. Reading loads the whole file; a store opened for writing, or created, is
// written back when it is disposed. Only the members the project's files call.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion { Unicode }

    public enum StandardIpmFolder { Inbox, SentItems, Draft, DeletedItems, Contacts, Tasks, Journals }

    public class PersonalStorage : IDisposable
    {
        private readonly string path;
        private readonly bool writable;

        private PersonalStorage(string path, bool writable, FolderInfo rootFolder)
        {
            this.path = path;
            this.writable = writable;
            RootFolder = rootFolder;
        }

        public FolderInfo RootFolder { get; private set; }

        /// <summary>The store's own properties; its display name is the root folder's.</summary>
        public FolderInfo Store { get { return RootFolder; } }

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            PersonalStorage storage = new PersonalStorage(path, true, new FolderInfo("", "", Guid.NewGuid().ToString("N")));
            storage.Write();
            return storage;
        }

        public static PersonalStorage FromFile(string path)
        {
            return FromFile(path, false);
        }

        public static PersonalStorage FromFile(string path, bool writable)
        {
            XElement root = XDocument.Load(path).Root;
            if (root.Name != "PersonalStorage")
            {
                throw new InvalidDataException(path + " is not a personal storage file.");
            }
            return new PersonalStorage(path, writable, FolderInfo.FromXml(root, null));
        }

        public FolderInfo GetFolderById(string entryId)
        {
            return Find(RootFolder, entryId);
        }

        public MapiMessage ExtractMessage(MessageInfo messageInfo)
        {
            return messageInfo.Message.Copy();
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            string containerClass = folder == StandardIpmFolder.Contacts ? "IPF.Contact"
                : folder == StandardIpmFolder.Tasks ? "IPF.Task"
                : folder == StandardIpmFolder.Journals ? "IPF.Journal" : "IPF.Note";
            return RootFolder.AddSubFolder(name, containerClass);
        }

        public void Dispose()
        {
            if (writable)
            {
                Write();
            }
        }

        private void Write()
        {
            new XDocument(RootFolder.ToXml("PersonalStorage")).Save(path);
        }

        private static FolderInfo Find(FolderInfo folder, string entryId)
        {
            if (folder.EntryId == entryId)
            {
                return folder;
            }
            return folder.EnumerateFolders().Select(f => Find(f, entryId)).FirstOrDefault(f => f != null);
        }
    }

    public class FolderInfo
    {
        private readonly List<FolderInfo> folders = new List<FolderInfo>();
        private readonly List<MapiMessage> messages = new List<MapiMessage>();
        private FolderInfo parent;

        internal FolderInfo(string displayName, string containerClass, string entryId)
        {
            DisplayName = displayName;
            ContainerClass = containerClass;
            EntryId = entryId;
        }

        public string DisplayName { get; private set; }
        public string ContainerClass { get; private set; }
        public string EntryId { get; private set; }
        public int ContentCount { get { return messages.Count; } }

        public void ChangeDisplayName(string name)
        {
            DisplayName = name;
        }

        public FolderInfoCollection GetSubFolders()
        {
            return new FolderInfoCollection(folders.ToList());
        }

        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            return folders.ToArray();
        }

        public MessageInfoCollection GetContents()
        {
            return new MessageInfoCollection(messages.Select(m => new MessageInfo(m)).ToList());
        }

        public FolderInfo AddSubFolder(string name)
        {
            return AddSubFolder(name, "");
        }

        /// <summary>Refuses an empty name and a name that a subfolder here already has.</summary>
        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("A folder needs a name.", "name");
            }
            if (folders.Any(f => f.DisplayName == name))
            {
                throw new InvalidOperationException("A folder named " + name + " already exists.");
            }
            return Add(new FolderInfo(name, containerClass ?? "", Guid.NewGuid().ToString("N")));
        }

        public void AddMessage(MapiMessage message)
        {
            messages.Add(message.Copy());
        }

        /// <summary>The display names from the top down, each after a separator.</summary>
        public string RetrieveFullPath()
        {
            return parent == null ? "" : parent.RetrieveFullPath() + Path.DirectorySeparatorChar + DisplayName;
        }

        internal XElement ToXml(string elementName)
        {
            return new XElement(elementName,
                new XAttribute("name", DisplayName), new XAttribute("class", ContainerClass), new XAttribute("id", EntryId),
                messages.Select(m => m.ToXml()),
                folders.Select(f => f.ToXml("Folder")));
        }

        /// <summary>A folder without an id gets its path as id, so that it is the same at each reading.</summary>
        internal static FolderInfo FromXml(XElement element, FolderInfo parent)
        {
            FolderInfo folder = new FolderInfo((string)element.Attribute("name") ?? "", (string)element.Attribute("class") ?? "", (string)element.Attribute("id"));
            folder.parent = parent;
            folder.EntryId = folder.EntryId ?? folder.RetrieveFullPath();
            folder.messages.AddRange(element.Elements("Message").Select(MapiMessage.FromXml));
            foreach (XElement child in element.Elements("Folder"))
            {
                folder.folders.Add(FromXml(child, folder));
            }
            return folder;
        }

        private FolderInfo Add(FolderInfo folder)
        {
            folder.parent = this;
            folders.Add(folder);
            return folder;
        }
    }

    public class FolderInfoCollection : ReadOnlyCollection<FolderInfo>
    {
        internal FolderInfoCollection(IList<FolderInfo> folders) : base(folders)
        {
        }
    }

    public class MessageInfo
    {
        internal MessageInfo(MapiMessage message)
        {
            Message = message;
        }

        internal MapiMessage Message { get; private set; }
    }

    public class MessageInfoCollection : ReadOnlyCollection<MessageInfo>
    {
        internal MessageInfoCollection(IList<MessageInfo> messages) : base(messages)
        {
        }
    }
}
