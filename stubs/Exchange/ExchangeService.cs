// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices.Data),
// which no registry serves, and for the mailbox it talks to: each service keeps its
// mailbox's folders and items in memory. A call needs the service's Url and credentials,
// as a call to a server would. Only the members OSTExportToOffice365.cs calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion { Exchange2007_SP1, Exchange2010, Exchange2010_SP1, Exchange2010_SP2, Exchange2013, Exchange2013_SP1 }

    public enum WellKnownFolderName { MsgFolderRoot, Inbox }

    public enum MapiPropertyType { Integer }

    public enum BodyType { Text }

    public enum FileAsMapping { LastCommaFirst }

    public enum PhysicalAddressKey { Home, Business, Other }

    public enum EmailAddressKey { EmailAddress1, EmailAddress2, EmailAddress3 }

    public enum PhoneNumberKey
    {
        AssistantPhone, BusinessFax, BusinessPhone, BusinessPhone2, Callback, CarPhone, CompanyMainPhone, HomeFax, HomePhone,
        HomePhone2, Isdn, MobilePhone, OtherTelephone, Pager, PrimaryPhone, RadioPhone, Telex, TtyTddPhone
    }

    public class ExchangeService
    {
        private readonly List<Folder> folders = new List<Folder>();
        private readonly List<Item> items = new List<Item>();
        private readonly Dictionary<WellKnownFolderName, Folder> wellKnown = new Dictionary<WellKnownFolderName, Folder>();

        public ExchangeService() : this(ExchangeVersion.Exchange2013_SP1)
        {
        }

        public ExchangeService(ExchangeVersion requestedServerVersion)
        {
            RequestedServerVersion = requestedServerVersion;
            // A new service's mailbox holds only the root and an Inbox under it, whereas a real
            // Exchange mailbox also has Sent Items, Calendar, Contacts and other default folders.
            Folder root = new Folder(this) { DisplayName = "" };
            folders.Add(root);
            wellKnown[WellKnownFolderName.MsgFolderRoot] = root;
            Folder inbox = new Folder(this) { DisplayName = "Inbox", FolderClass = "IPF.Note", ParentId = root.Id };
            folders.Add(inbox);
            wellKnown[WellKnownFolderName.Inbox] = inbox;
        }

        public ExchangeVersion RequestedServerVersion { get; private set; }
        public WebCredentials Credentials { get; set; }
        public bool UseDefaultCredentials { get; set; }
        public Uri Url { get; set; }

        public FindFoldersResults FindFolders(WellKnownFolderName parentFolderName, FolderView view)
        {
            return FindFolders(Bind(parentFolderName).Id, view);
        }

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            Connect();
            // This returns just the first PageSize folders and gives no sign that more exist,
            // unlike the real FindFoldersResults, which reports MoreAvailable and TotalCount and
            // honours the view's offset.
            return new FindFoldersResults(folders.Where(f => f.ParentId == parentFolderId).Take(view.PageSize).ToList());
        }

        internal Folder Bind(WellKnownFolderName name)
        {
            Connect();
            return wellKnown[name];
        }

        internal void Save(Folder folder, FolderId parentFolderId)
        {
            Check(parentFolderId);
            folder.ParentId = parentFolderId;
            folders.Add(folder);
        }

        internal void Save(Item item, FolderId parentFolderId)
        {
            Check(parentFolderId);
            item.ParentId = parentFolderId;
            items.Add(item);
        }

        private void Check(FolderId folderId)
        {
            Connect();
            if (!folders.Any(f => f.Id == folderId))
            {
                throw new InvalidOperationException("The folder does not exist in the mailbox.");
            }
        }

        /// <summary>
        /// The checks run locally and throw plain .NET exceptions. The real API throws
        /// ServiceLocalException when Url is unset, and the server, not the client, refuses a
        /// request with no valid login.
        /// </summary>
        private void Connect()
        {
            if (Url == null)
            {
                throw new InvalidOperationException("The service has no Url to send the request to.");
            }
            if (Credentials == null && !UseDefaultCredentials)
            {
                throw new UnauthorizedAccessException("The request has no credentials.");
            }
        }
    }

    public class WebCredentials
    {
        public WebCredentials(string username, string password)
        {
            Username = username;
            Password = password;
        }

        public string Username { get; private set; }
        public string Password { get; private set; }
    }

    public class Mailbox
    {
        public Mailbox(string address)
        {
            Address = address;
        }

        public string Address { get; private set; }
    }

    public class FolderView
    {
        public FolderView(int pageSize)
        {
            PageSize = pageSize;
        }

        public int PageSize { get; private set; }
    }

    public sealed class FolderId
    {
    }

    public class FindFoldersResults : IEnumerable<Folder>
    {
        private readonly IList<Folder> folders;

        internal FindFoldersResults(IList<Folder> folders)
        {
            this.folders = folders;
        }

        public IEnumerator<Folder> GetEnumerator()
        {
            return folders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Folder
    {
        private readonly ExchangeService service;

        public Folder(ExchangeService service)
        {
            this.service = service;
            // Here each folder gets its Id when it is constructed, and ids compare by reference;
            // in the real API a new folder has no Id until the server saves it.
            Id = new FolderId();
        }

        public string DisplayName { get; set; }
        public string FolderClass { get; set; }
        public FolderId Id { get; private set; }
        internal FolderId ParentId { get; set; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            return service.Bind(name);
        }

        public void Save(FolderId parentFolderId)
        {
            service.Save(this, parentFolderId);
        }
    }

    public class MessageBody
    {
        public MessageBody(BodyType bodyType, string text)
        {
            BodyType = bodyType;
            Text = text;
        }

        public BodyType BodyType { get; private set; }
        public string Text { get; private set; }

        public static implicit operator MessageBody(string text)
        {
            // In this stub the string becomes a text body, while the real conversion from a string
            // makes an HTML body.
            return new MessageBody(BodyType.Text, text);
        }
    }

    public class AttachmentCollection : Dictionary<string, byte[]>
    {
        public void AddFileAttachment(string name, byte[] content)
        {
            // Keyed by name, a second attachment with the same name replaces the first, whereas
            // the real collection keeps both.
            this[name] = content;
        }
    }

    public abstract class Item
    {
        private readonly ExchangeService service;

        protected Item(ExchangeService service)
        {
            this.service = service;
            Attachments = new AttachmentCollection();
        }

        public string Subject { get; set; }
        public MessageBody Body { get; set; }
        public string ItemClass { get; set; }
        public AttachmentCollection Attachments { get; private set; }
        internal FolderId ParentId { get; set; }

        public void Save(FolderId parentFolderId)
        {
            service.Save(this, parentFolderId);
        }
    }

    public class MimeContent
    {
        public MimeContent(string characterSet, byte[] content)
        {
            CharacterSet = characterSet;
            Content = content;
        }

        public string CharacterSet { get; private set; }
        public byte[] Content { get; private set; }
    }

    public class ExtendedPropertyDefinition
    {
        public ExtendedPropertyDefinition(int tag, MapiPropertyType mapiType)
        {
            Tag = tag;
            MapiType = mapiType;
        }

        public int Tag { get; private set; }
        public MapiPropertyType MapiType { get; private set; }
    }

    public class EmailMessage : Item
    {
        public EmailMessage(ExchangeService service) : base(service)
        {
            ExtendedProperties = new Dictionary<int, object>();
        }

        public MimeContent MimeContent { get; set; }
        public Dictionary<int, object> ExtendedProperties { get; private set; }

        public void SetExtendedProperty(ExtendedPropertyDefinition extendedPropertyDefinition, object value)
        {
            ExtendedProperties[extendedPropertyDefinition.Tag] = value;
        }
    }

    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service)
        {
        }

        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Location { get; set; }
    }

    public class Task : Item
    {
        public Task(ExchangeService service) : base(service)
        {
        }

        public DateTime? StartDate { get; set; }
        public DateTime? DueDate { get; set; }
    }

    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service)
        {
            PhysicalAddresses = new Dictionary<PhysicalAddressKey, PhysicalAddressEntry>();
            EmailAddresses = new Dictionary<EmailAddressKey, EmailAddress>();
            PhoneNumbers = new Dictionary<PhoneNumberKey, string>();
        }

        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string NickName { get; set; }
        public FileAsMapping FileAsMapping { get; set; }
        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string Manager { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string JobTitle { get; set; }
        public string AssistantName { get; set; }
        public string BusinessHomePage { get; set; }
        public string SpouseName { get; set; }
        public Dictionary<PhysicalAddressKey, PhysicalAddressEntry> PhysicalAddresses { get; private set; }
        public Dictionary<EmailAddressKey, EmailAddress> EmailAddresses { get; private set; }
        public Dictionary<PhoneNumberKey, string> PhoneNumbers { get; private set; }
    }

    public class PhysicalAddressEntry
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string CountryOrRegion { get; set; }
    }

    public class EmailAddress
    {
        public string Name { get; set; }
        public string Address { get; set; }
    }
}
