// Part of the Aspose.Email stand-in: writes a message in the file formats the project
// saves. MIME (.eml, and the message inside .emlx) is MimeKit's work and Outlook .msg is
// MsgKit's; the HTML page, the .emlx frame, vCard and iCalendar are written here, since
// the served vCard and iCalendar packages do not restore for .NET Framework 4.8 here.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Aspose.Email.Mapi;
using MimeKit;
using MsgKit;

namespace Aspose.Email
{
    internal static class Formats
    {
        internal static void Write(MapiMessage message, string fileName, MailMessageSaveType format)
        {
            if (format == MailMessageSaveType.HtmlFormat)
            {
                File.WriteAllText(fileName, ToHtml(message), new UTF8Encoding(false));
                return;
            }
            using (MemoryStream mime = new MemoryStream())
            using (FileStream file = File.Create(fileName))
            {
                ToMime(message).WriteTo(mime);
                if (format == MailMessageSaveType.EmlxFormat)
                {
                    // Apple Mail's frame: the message's length in bytes on the first line, the
                    // message, then a property list with its flags.
                    byte[] length = Encoding.ASCII.GetBytes(mime.Length + "\n");
                    file.Write(length, 0, length.Length);
                }
                mime.WriteTo(file);
                if (format == MailMessageSaveType.EmlxFormat)
                {
                    string read = message.Values.ContainsKey("Flags") ? message.Values["Flags"] : "0";
                    byte[] plist = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n<dict>\n\t<key>flags</key>\n\t<integer>" + read + "</integer>\n</dict>\n</plist>\n");
                    file.Write(plist, 0, plist.Length);
                }
            }
        }

        internal static MimeMessage ToMime(MapiMessage message)
        {
            MimeMessage mime = new MimeMessage();
            if (!string.IsNullOrEmpty(message.SenderEmailAddress))
            {
                mime.From.Add(new MailboxAddress(message.SenderName ?? "", message.SenderEmailAddress));
            }
            foreach (MapiRecipient recipient in message.Recipients.Where(r => !string.IsNullOrEmpty(r.EmailAddress)))
            {
                InternetAddressList list = recipient.RecipientType == MapiRecipientType.MAPI_CC ? mime.Cc
                    : recipient.RecipientType == MapiRecipientType.MAPI_BCC ? mime.Bcc : mime.To;
                list.Add(new MailboxAddress(recipient.DisplayName ?? "", recipient.EmailAddress));
            }
            mime.Subject = message.Subject ?? "";
            if (message.DeliveryTime != DateTime.MinValue)
            {
                mime.Date = message.DeliveryTime;
            }
            BodyBuilder body = new BodyBuilder();
            if (message.BodyType == BodyContentType.Html)
            {
                body.HtmlBody = message.BodyHtml;
            }
            else
            {
                body.TextBody = message.Body;
            }
            foreach (MapiAttachment attachment in message.Attachments)
            {
                body.Attachments.Add(attachment.FileName, attachment.BinaryData);
            }
            mime.Body = body.ToMessageBody();
            return mime;
        }

        internal static void WriteMsg(MapiMessage message, string fileName)
        {
            using (MsgKit.Email email = new MsgKit.Email(new Sender(message.SenderEmailAddress ?? "", message.SenderName ?? ""), message.Subject ?? ""))
            {
                foreach (MapiRecipient recipient in message.Recipients)
                {
                    if (recipient.RecipientType == MapiRecipientType.MAPI_CC)
                    {
                        email.Recipients.AddCc(recipient.EmailAddress, recipient.DisplayName);
                    }
                    else if (recipient.RecipientType == MapiRecipientType.MAPI_BCC)
                    {
                        email.Recipients.AddBcc(recipient.EmailAddress, recipient.DisplayName);
                    }
                    else
                    {
                        email.Recipients.AddTo(recipient.EmailAddress, recipient.DisplayName);
                    }
                }
                email.BodyText = message.Body;
                email.BodyHtml = message.BodyHtml;
                email.BodyRtf = message.BodyRtf;
                if (message.DeliveryTime != DateTime.MinValue)
                {
                    email.SentOn = message.ClientSubmitTime == DateTime.MinValue ? message.DeliveryTime : message.ClientSubmitTime;
                    email.ReceivedOn = message.DeliveryTime;
                }
                foreach (MapiAttachment attachment in message.Attachments)
                {
                    email.Attachments.Add(new MemoryStream(attachment.BinaryData), attachment.FileName);
                }
                email.Save(fileName);
            }
        }

        private static string ToHtml(MapiMessage message)
        {
            StringBuilder page = new StringBuilder("<!DOCTYPE html>\n<html>\n<head><meta charset=\"utf-8\"><title>");
            page.Append(WebUtility.HtmlEncode(message.Subject)).Append("</title></head>\n<body>\n<p>");
            page.Append("<b>From:</b> ").Append(WebUtility.HtmlEncode(Address(message.SenderName, message.SenderEmailAddress))).Append("<br>\n");
            foreach (MapiRecipientType type in new[] { MapiRecipientType.MAPI_TO, MapiRecipientType.MAPI_CC })
            {
                string names = string.Join("; ", message.Recipients.Where(r => r.RecipientType == type).Select(r => Address(r.DisplayName, r.EmailAddress)));
                if (names != "")
                {
                    page.Append(type == MapiRecipientType.MAPI_TO ? "<b>To:</b> " : "<b>Cc:</b> ").Append(WebUtility.HtmlEncode(names)).Append("<br>\n");
                }
            }
            if (message.DeliveryTime != DateTime.MinValue)
            {
                page.Append("<b>Sent:</b> ").Append(message.DeliveryTime.ToString("f", CultureInfo.InvariantCulture)).Append("<br>\n");
            }
            page.Append("<b>Subject:</b> ").Append(WebUtility.HtmlEncode(message.Subject));
            if (message.Attachments.Count > 0)
            {
                page.Append("<br>\n<b>Attachments:</b> ").Append(WebUtility.HtmlEncode(string.Join("; ", message.Attachments.Select(a => a.FileName))));
            }
            page.Append("</p>\n<hr>\n");
            page.Append(message.BodyType == BodyContentType.Html ? message.BodyHtml : "<pre>" + WebUtility.HtmlEncode(message.Body) + "</pre>");
            return page.Append("\n</body>\n</html>\n").ToString();
        }

        internal static void WriteVCard(MapiContact contact, string fileName)
        {
            ContactName name = contact.NameInfo;
            StringBuilder card = new StringBuilder();
            Line(card, "BEGIN", "VCARD", false);
            Line(card, "VERSION", "3.0", false);
            Line(card, "FN", name.DisplayName ?? contact.Subject ?? "");
            Line(card, "N", string.Join(";", new[] { name.Surname, name.GivenName, name.MiddleName, "", "" }.Select(Escape)), false);
            Line(card, "NICKNAME", name.Nickname);
            Line(card, "ORG", (Escape(contact.ProfessionalInfo.CompanyName) + ";" + Escape(contact.ProfessionalInfo.DepartmentName)).TrimEnd(';'), false);
            Line(card, "TITLE", contact.ProfessionalInfo.Title);
            Line(card, "ROLE", contact.ProfessionalInfo.Profession);
            foreach (ContactElectronicAddress email in new[] { contact.ElectronicAddresses.Email1, contact.ElectronicAddresses.Email2, contact.ElectronicAddresses.Email3 })
            {
                Line(card, "EMAIL;TYPE=INTERNET", email.EmailAddress);
            }
            ContactTelephones phones = contact.Telephones;
            string[,] telephones =
            {
                { "WORK,VOICE", phones.BusinessTelephoneNumber }, { "WORK,VOICE", phones.Business2TelephoneNumber },
                { "HOME,VOICE", phones.HomeTelephoneNumber }, { "HOME,VOICE", phones.Home2TelephoneNumber },
                { "CELL", phones.MobileTelephoneNumber }, { "CAR", phones.CarTelephoneNumber }, { "PAGER", phones.PagerTelephoneNumber },
                { "ISDN", phones.IsdnNumber }, { "PREF,VOICE", phones.PrimaryTelephoneNumber }, { "VOICE", phones.OtherTelephoneNumber },
                { "VOICE", phones.AssistantTelephoneNumber }, { "VOICE", phones.CallbackTelephoneNumber }, { "WORK,VOICE", phones.CompanyMainTelephoneNumber },
                { "VOICE", phones.RadioTelephoneNumber }, { "VOICE", phones.TelexNumber }, { "VOICE", phones.TtyTddPhoneNumber },
                { "HOME,FAX", contact.ElectronicAddresses.HomeFax.FaxNumber }, { "WORK,FAX", contact.ElectronicAddresses.BusinessFax.FaxNumber },
            };
            for (int index = 0; index < telephones.GetLength(0); index++)
            {
                Line(card, "TEL;TYPE=" + telephones[index, 0], telephones[index, 1]);
            }
            Address(card, "HOME", contact.PhysicalAddresses.HomeAddress);
            Address(card, "WORK", contact.PhysicalAddresses.WorkAddress);
            Address(card, "OTHER", contact.PhysicalAddresses.OtherAddress);
            Line(card, "URL", contact.PersonalInfo.PersonalHomePage);
            Line(card, "URL;TYPE=WORK", contact.PersonalInfo.BusinessHomePage);
            Line(card, "NOTE", contact.Body);
            Line(card, "END", "VCARD", false);
            File.WriteAllText(fileName, card.ToString(), new UTF8Encoding(false));
        }

        internal static void WriteIcs(MapiCalendar appointment, string fileName)
        {
            const string time = "yyyyMMdd'T'HHmmss";
            StringBuilder calendar = new StringBuilder();
            Line(calendar, "BEGIN", "VCALENDAR", false);
            Line(calendar, "VERSION", "2.0", false);
            Line(calendar, "PRODID", "-//PSTConverter//Outlook data-file stand-in//EN", false);
            Line(calendar, "BEGIN", "VEVENT", false);
            Line(calendar, "UID", Guid.NewGuid().ToString(), false);
            Line(calendar, "DTSTAMP", DateTime.UtcNow.ToString(time, CultureInfo.InvariantCulture) + "Z", false);
            Line(calendar, "DTSTART", appointment.StartDate.ToString(time, CultureInfo.InvariantCulture), false);
            Line(calendar, "DTEND", appointment.EndDate.ToString(time, CultureInfo.InvariantCulture), false);
            Line(calendar, "SUMMARY", appointment.Subject ?? "");
            Line(calendar, "LOCATION", appointment.Location);
            if (!string.IsNullOrEmpty(appointment.SenderEmailAddress))
            {
                Line(calendar, "ORGANIZER;CN=\"" + (appointment.SenderName ?? "").Replace("\"", "'") + "\"", "mailto:" + appointment.SenderEmailAddress, false);
            }
            Line(calendar, "DESCRIPTION", appointment.Body);
            Line(calendar, "END", "VEVENT", false);
            Line(calendar, "END", "VCALENDAR", false);
            File.WriteAllText(fileName, calendar.ToString(), new UTF8Encoding(false));
        }

        private static string Address(string name, string address)
        {
            return string.IsNullOrEmpty(address) ? name ?? "" : (name ?? "") + " <" + address + ">";
        }

        private static void Address(StringBuilder card, string type, ContactPhysicalAddress address)
        {
            string street = address.Street ?? address.Address;
            string[] parts = { address.PostOfficeBox, "", street, address.City, address.StateOrProvince, address.PostalCode, address.Country };
            if (parts.Any(p => !string.IsNullOrEmpty(p)))
            {
                Line(card, "ADR;TYPE=" + type, string.Join(";", parts.Select(Escape)), false);
            }
        }

        /// <summary>A content line of vCard or iCalendar; an empty value writes nothing.</summary>
        private static void Line(StringBuilder text, string name, string value, bool escape = true)
        {
            if (!string.IsNullOrEmpty(value))
            {
                text.Append(name).Append(':').Append(escape ? Escape(value) : value).Append("\r\n");
            }
        }

        private static string Escape(string value)
        {
            return (value ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }
    }
}
