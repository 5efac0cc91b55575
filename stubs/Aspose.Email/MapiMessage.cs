// Stand-in for the Outlook item classes of Aspose.Email, a paid library that may not be
// used here. A message keeps its simple properties, and the contact, calendar and task
// fields, as named values; PersonalStorage.cs stores them in its XML file, and Formats.cs
// writes the file formats. Only the members the project's files call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Aspose.Email.Mapi
{
    public enum BodyContentType { PlainText, Html, Rtf }

    public enum MapiRecipientType { MAPI_TO, MAPI_CC, MAPI_BCC }

    [Flags]
    public enum MapiMessageFlags { MSGFLAG_READ = 1 }

    public enum ContactSaveFormat { VCard }

    public interface IMapiMessageItem
    {
    }

    public class MapiRecipient
    {
        public string DisplayName { get; internal set; }
        public string EmailAddress { get; internal set; }
        public MapiRecipientType RecipientType { get; internal set; }
    }

    public class MapiRecipientCollection : List<MapiRecipient>
    {
        public void Add(string address, string displayName, MapiRecipientType recipientType)
        {
            Add(new MapiRecipient { EmailAddress = address, DisplayName = displayName, RecipientType = recipientType });
        }
    }

    public class MapiAttachment
    {
        public string FileName { get; internal set; }
        public byte[] BinaryData { get; internal set; }
    }

    public class MapiAttachmentCollection : List<MapiAttachment>
    {
        public void Add(string name, byte[] data)
        {
            Add(new MapiAttachment { FileName = name, BinaryData = data });
        }
    }

    public class MapiMessage : IMapiMessageItem
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        private string body = "";

        public MapiMessage()
        {
            MessageClass = "IPM.Note";
            BodyType = BodyContentType.PlainText;
            Recipients = new MapiRecipientCollection();
            Attachments = new MapiAttachmentCollection();
        }

        public string MessageClass { get { return Get(); } set { Set(value); } }
        public string Subject { get { return Get(); } set { Set(value); } }
        public string SenderName { get { return Get(); } set { Set(value); } }
        public string SenderEmailAddress { get { return Get(); } set { Set(value); } }
        public string SenderSmtpAddress { get { return Get(); } set { Set(value); } }
        public string SentRepresentingName { get { return Get(); } set { Set(value); } }
        public string SentRepresentingEmailAddress { get { return Get(); } set { Set(value); } }

        public DateTime DeliveryTime { get { return GetTime(); } set { SetTime(value); } }
        public DateTime ClientSubmitTime { get { return GetTime(); } set { SetTime(value); } }

        public MapiRecipientCollection Recipients { get; private set; }
        public MapiAttachmentCollection Attachments { get; private set; }
        public BodyContentType BodyType { get; private set; }

        /// <summary>The body as plain text, whatever form it is kept in.</summary>
        public string Body
        {
            get { return BodyType == BodyContentType.PlainText ? body : ToPlainText(body, BodyType); }
        }

        public string BodyHtml
        {
            get { return BodyType == BodyContentType.Html ? body : null; }
        }

        public string BodyRtf
        {
            get { return BodyType == BodyContentType.Rtf ? body : null; }
        }

        public void SetBodyContent(string content, BodyContentType contentType)
        {
            body = content ?? "";
            BodyType = contentType;
        }

        public void SetMessageFlags(MapiMessageFlags flags)
        {
            Values["Flags"] = ((int)flags).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A contact, appointment or task by its message class, filled from the named values;
        /// any other item is the message itself.
        /// </summary>
        public IMapiMessageItem ToMapiMessageItem()
        {
            string messageClass = (MessageClass ?? "").ToUpperInvariant();
            MapiItem item = messageClass.StartsWith("IPM.CONTACT") ? new MapiContact()
                : messageClass.StartsWith("IPM.APPOINTMENT") || messageClass.StartsWith("IPM.SCHEDULE.MEETING") ? new MapiCalendar()
                : messageClass.StartsWith("IPM.TASK") ? (MapiItem)new MapiTask() : null;
            if (item == null)
            {
                return this;
            }
            item.Body = Body;
            item.SenderName = SenderName;
            item.SenderEmailAddress = SenderEmailAddress;
            item.Attachments.AddRange(Attachments);
            foreach (KeyValuePair<string, string> value in Values)
            {
                SetNamedValue(item, value.Key, value.Value);
            }
            return item;
        }

        public void Save(string fileName)
        {
            Formats.WriteMsg(this, fileName);
        }

        public void Save(string fileName, SaveOptions options)
        {
            Formats.Write(this, fileName, options.Format);
        }

        internal XElement ToXml()
        {
            return new XElement("Message",
                Values.Where(v => v.Value != null).Select(v => new XElement("Property", new XAttribute("name", v.Key), v.Value)),
                new XElement("Body", new XAttribute("type", BodyType), body),
                Recipients.Select(r => new XElement("Recipient", new XAttribute("type", r.RecipientType.ToString().Substring(5)),
                    new XAttribute("name", r.DisplayName ?? ""), new XAttribute("address", r.EmailAddress ?? ""))),
                Attachments.Select(a => new XElement("Attachment", new XAttribute("name", a.FileName ?? ""), Convert.ToBase64String(a.BinaryData ?? new byte[0]))));
        }

        internal static MapiMessage FromXml(XElement element)
        {
            MapiMessage message = new MapiMessage();
            foreach (XElement property in element.Elements("Property"))
            {
                message.Values[(string)property.Attribute("name")] = property.Value;
            }
            XElement body = element.Element("Body");
            if (body != null)
            {
                message.SetBodyContent(body.Value, (BodyContentType)Enum.Parse(typeof(BodyContentType), (string)body.Attribute("type") ?? "PlainText", true));
            }
            foreach (XElement recipient in element.Elements("Recipient"))
            {
                MapiRecipientType type = (MapiRecipientType)Enum.Parse(typeof(MapiRecipientType), "MAPI_" + (string)recipient.Attribute("type"), true);
                message.Recipients.Add((string)recipient.Attribute("address"), (string)recipient.Attribute("name"), type);
            }
            foreach (XElement attachment in element.Elements("Attachment"))
            {
                message.Attachments.Add((string)attachment.Attribute("name"), Convert.FromBase64String(attachment.Value));
            }
            return message;
        }

        internal MapiMessage Copy()
        {
            return FromXml(ToXml());
        }

        private string Get([CallerMemberName] string name = null)
        {
            string value;
            return Values.TryGetValue(name, out value) ? value : null;
        }

        private void Set(string value, [CallerMemberName] string name = null)
        {
            Values[name] = value;
        }

        private DateTime GetTime([CallerMemberName] string name = null)
        {
            string value = Get(name);
            return value == null ? DateTime.MinValue : DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        private void SetTime(DateTime value, [CallerMemberName] string name = null)
        {
            Set(value.ToString("o", CultureInfo.InvariantCulture), name);
        }

        /// <summary>Sets a value such as "NameInfo.DisplayName" on the item; unknown names are skipped.</summary>
        private static void SetNamedValue(object target, string name, string value)
        {
            string[] parts = name.Split('.');
            for (int index = 0; target != null && index < parts.Length; index++)
            {
                PropertyInfo property = target.GetType().GetProperty(parts[index]);
                if (property == null)
                {
                    return;
                }
                if (index < parts.Length - 1)
                {
                    target = property.GetValue(target, null);
                }
                else if (property.CanWrite)
                {
                    property.SetValue(target, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture), null);
                }
            }
        }

        private static string ToPlainText(string content, BodyContentType type)
        {
            if (type == BodyContentType.Html)
            {
                content = Regex.Replace(content, @"<(br|/p|/div|/tr)[^>]*>", "\n", RegexOptions.IgnoreCase);
                return System.Net.WebUtility.HtmlDecode(Regex.Replace(content, "<[^>]*>", "")).Trim();
            }
            content = Regex.Replace(content, @"\\par[d]?\b ?", "\n");
            content = Regex.Replace(content, @"\{\\\*[^{}]*\}|\\[a-z]+-?\d* ?|[{}]", "");
            return content.Trim();
        }
    }

    /// <summary>What contacts, appointments and tasks share.</summary>
    public abstract class MapiItem : IMapiMessageItem
    {
        protected MapiItem()
        {
            Attachments = new MapiAttachmentCollection();
        }

        public string Subject { get; set; }
        public string Body { get; set; }
        public MapiAttachmentCollection Attachments { get; private set; }
        internal string SenderName { get; set; }
        internal string SenderEmailAddress { get; set; }
    }

    public class MapiCalendar : MapiItem
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Location { get; set; }

        /// <summary>
        /// The format argument is ignored here and iCalendar is always written, unlike
        /// Aspose.Email, which saves in the format that is passed.
        /// </summary>
        public void Save(string fileName, Aspose.Email.Calendar.AppointmentSaveFormat format)
        {
            Formats.WriteIcs(this, fileName);
        }
    }

    public class MapiTask : MapiItem
    {
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
    }

    public class MapiContact : MapiItem
    {
        public MapiContact()
        {
            NameInfo = new ContactName();
            ProfessionalInfo = new ContactProfession();
            PersonalInfo = new ContactPersonalInfo();
            PhysicalAddresses = new ContactPhysicalAddresses();
            ElectronicAddresses = new ContactElectronicAddresses();
            Telephones = new ContactTelephones();
        }

        public ContactName NameInfo { get; private set; }
        public ContactProfession ProfessionalInfo { get; private set; }
        public ContactPersonalInfo PersonalInfo { get; private set; }
        public ContactPhysicalAddresses PhysicalAddresses { get; private set; }
        public ContactElectronicAddresses ElectronicAddresses { get; private set; }
        public ContactTelephones Telephones { get; private set; }

        /// <summary>
        /// The format argument is ignored here, and the file is always written as a vCard.
        /// </summary>
        public void Save(string fileName, ContactSaveFormat format)
        {
            Formats.WriteVCard(this, fileName);
        }
    }

    public class ContactName
    {
        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string Nickname { get; set; }
    }

    public class ContactProfession
    {
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string ManagerName { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string Title { get; set; }
        public string Assistant { get; set; }
    }

    public class ContactPersonalInfo
    {
        public string PersonalHomePage { get; set; }
        public string BusinessHomePage { get; set; }
        public string SpouseName { get; set; }
    }

    public class ContactPhysicalAddresses
    {
        public ContactPhysicalAddress HomeAddress { get; } = new ContactPhysicalAddress();
        public ContactPhysicalAddress WorkAddress { get; } = new ContactPhysicalAddress();
        public ContactPhysicalAddress OtherAddress { get; } = new ContactPhysicalAddress();
    }

    public class ContactPhysicalAddress
    {
        public string Address { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string PostOfficeBox { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
    }

    public class ContactElectronicAddresses
    {
        public ContactElectronicAddress Email1 { get; } = new ContactElectronicAddress();
        public ContactElectronicAddress Email2 { get; } = new ContactElectronicAddress();
        public ContactElectronicAddress Email3 { get; } = new ContactElectronicAddress();
        public ContactElectronicAddress HomeFax { get; } = new ContactElectronicAddress();
        public ContactElectronicAddress BusinessFax { get; } = new ContactElectronicAddress();
    }

    public class ContactElectronicAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
    }

    public class ContactTelephones
    {
        public string AssistantTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string IsdnNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
    }
}
