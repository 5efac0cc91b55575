/*
 * Maps MIME messages between files and a small tree model, using MimeKit. Parse loads a file,
 * copies its body tree into MimeEntity objects through FromMimeKit, and puts addresses, subject
 * and date on the main entity. ToFile does the reverse through ToMimeKit and
 * AddressList.ToMimeKit. The main entity therefore carries both the message headers and the body's
 * own type, data and children. Media types are stored as strings and turned into the enum only
 * when read, so types that the enum does not name survive a parse-and-write round trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MK = MimeKit;

namespace PSTConverter
{
    /// <summary>
    /// MediaTypeName builds each media type from a member name by turning the first underscore into
    /// a slash. A new member must contain an underscore, for example Multipart_alternative for
    /// multipart/alternative.
    /// </summary>
    public enum MediaType_enum
    {
        Text_plain,
        Text_html,
        Multipart_mixed,
        Application_octet_stream
    }

    public enum ContentTransferEncoding_enum
    {
        QuotedPrintable,
        Base64
    }

    /// <summary>
    /// A MIME message as a tree of entities, the main entity holding the headers. MimeKit writes
    /// the tree to a file and parses a file into one.
    /// </summary>
    public class Mime
    {
        public Mime()
        {
            MainEntity = new MimeEntity();
        }

        public MimeEntity MainEntity { get; private set; }

        /// <summary>The main entity and every entity below it.</summary>
        public MimeEntity[] MimeEntities
        {
            // The tree is flattened depth-first with parents first. A multipart/mixed holding a
            // text part and an attachment gives [mixed, text, attachment]. Each read builds a new
            // array.
            get { return MainEntity.SelfAndDescendants().ToArray(); }
        }

        public MimeEntity[] Attachments
        {
            // Parts marked inline are left out, even when they carry a file name.
            get { return MimeEntities.Where(e => e.ContentDisposition == ContentDisposition_enum.Attachment).ToArray(); }
        }

        public string BodyText
        {
            get { return Body(MediaType_enum.Text_plain); }
        }

        public string BodyHtml
        {
            get { return Body(MediaType_enum.Text_html); }
        }

        public static Mime Parse(string fileName)
        {
            MK.MimeMessage message = MK.MimeMessage.Load(fileName);
            Mime mime = new Mime();
            // message.Body is the top body part. For a single-part message, the main entity is
            // that part itself, with its data.
            mime.MainEntity = MimeEntity.FromMimeKit(message.Body);
            mime.MainEntity.From = AddressList.FromMimeKit(message.From);
            mime.MainEntity.To = AddressList.FromMimeKit(message.To);
            mime.MainEntity.Cc = AddressList.FromMimeKit(message.Cc);
            mime.MainEntity.Bcc = AddressList.FromMimeKit(message.Bcc);
            mime.MainEntity.Subject = message.Subject;
            // MinValue is passed through as "no date", which ToFile also checks for. Any other
            // date is converted to this machine's zone and loses its offset: a +02:00 header read
            // on a UTC+1 machine comes back one hour earlier.
            mime.MainEntity.Date = message.Date == DateTimeOffset.MinValue ? DateTime.MinValue : message.Date.LocalDateTime;
            return mime;
        }

        public void ToFile(string fileName)
        {
            MK.MimeMessage message = new MK.MimeMessage();
            // ToMimeKit skips null lists, so a built message without From writes no sender.
            AddressList.ToMimeKit(MainEntity.From, message.From);
            AddressList.ToMimeKit(MainEntity.To, message.To);
            AddressList.ToMimeKit(MainEntity.Cc, message.Cc);
            AddressList.ToMimeKit(MainEntity.Bcc, message.Bcc);
            message.Subject = MainEntity.Subject ?? "";
            if (MainEntity.Date != DateTime.MinValue)
            {
                // DateTime converts implicitly to DateTimeOffset. A Local or Unspecified value
                // takes this machine's offset.
                message.Date = MainEntity.Date;
            }
            // Only MainEntity's headers are written. From, To, Subject or Date set on child
            // entities never reach the file.
            message.Body = MainEntity.ToMimeKit();
            message.WriteTo(fileName);
        }

        private string Body(MediaType_enum type)
        {
            // Because the flat list is searched, a body nested inside multiparts is found. The
            // first match in depth-first order wins, and null means no such part exists.
            MimeEntity body = MimeEntities.FirstOrDefault(e => e.ContentType == type && e.ContentDisposition != ContentDisposition_enum.Attachment);
            return body == null ? null : body.DataText;
        }
    }

    /// <summary>
    /// A part of a MIME message: its headers, its content and the parts inside it.
    /// </summary>
    public class MimeEntity
    {
        private string mediaType = "text/plain";
        /// <summary>
        /// Null means no encoding has been chosen, and ToMimeKit then leaves the choice to MimeKit.
        /// In that case the getter reads QuotedPrintable, the enum's first member.
        /// </summary>
        private ContentTransferEncoding_enum? encoding;
        /// <summary>
        /// This field is set only by FromMimeKit.
        /// </summary>
        private byte[] dataEncoded;

        public MimeEntity()
        {
            ChildEntities = new MimeEntityCollection();
            ContentDisposition = ContentDisposition_enum.NotSpecified;
        }

        public AddressList From { get; set; }
        public AddressList To { get; set; }
        public AddressList Cc { get; set; }
        public AddressList Bcc { get; set; }
        public string Subject { get; set; }
        public DateTime Date { get; set; }
        public MimeEntityCollection ChildEntities { get; private set; }
        public ContentDisposition_enum ContentDisposition { get; set; }
        public string ContentDisposition_FileName { get; set; }

        /// <summary>A media type that the enum does not name reads as Application_octet_stream.</summary>
        public MediaType_enum ContentType
        {
            // A read never changes mediaType. For example, "image/png" matches no member and reads
            // as Application_octet_stream. FromMimeKit lower-cases types, so "Text/HTML" still
            // matches Text_html.
            get { return Enum.GetValues(typeof(MediaType_enum)).Cast<MediaType_enum>().Where(t => MediaTypeName(t) == mediaType).DefaultIfEmpty(MediaType_enum.Application_octet_stream).First(); }
            // Setting any value replaces an unlisted type. Writing back the value read from
            // image/png turns the part into application/octet-stream.
            set { mediaType = MediaTypeName(value); }
        }

        public ContentTransferEncoding_enum ContentTransferEncoding
        {
            get { return encoding.GetValueOrDefault(); }
            set { encoding = value; }
        }

        /// <summary>The decoded content.</summary>
        public byte[] Data { get; private set; }

        /// <summary>
        /// For an entity parsed from a file, the content as the file holds it, in its transfer
        /// encoding; for an entity built here, the decoded data.
        /// </summary>
        public byte[] DataEncoded
        {
            get { return dataEncoded ?? Data; }
        }

        public string DataText
        {
            // The bytes are always decoded as UTF-8. FromMimeKit stores text parts as UTF-8, and
            // ToMimeKit labels text as utf-8, so text read or written here stays consistent.
            get { return Data == null ? null : Encoding.UTF8.GetString(Data); }
            set { Data = value == null ? null : Encoding.UTF8.GetBytes(value); }
        }

        public void DataFromFile(string fileName)
        {
            Data = File.ReadAllBytes(fileName);
        }

        internal IEnumerable<MimeEntity> SelfAndDescendants()
        {
            return new[] { this }.Concat(ChildEntities.SelectMany(c => c.SelfAndDescendants()));
        }

        internal MK.MimeEntity ToMimeKit()
        {
            // mediaType always holds a slash, because it comes either from MediaTypeName or from
            // MimeKit's MimeType. type[1] is therefore the subtype.
            string[] type = mediaType.Split('/');
            if (type[0] == "multipart")
            {
                // A multipart's own Data is not written. Only its children, converted recursively,
                // make up its content.
                MK.Multipart multipart = new MK.Multipart(type[1]);
                foreach (MimeEntity child in ChildEntities)
                {
                    multipart.Add(child.ToMimeKit());
                }
                return multipart;
            }
            MK.MimePart part = type[0] == "text" ? new MK.TextPart(type[1]) : new MK.MimePart(type[0], type[1]);
            if (type[0] == "text")
            {
                // The charset is declared as utf-8 to match how DataText stores text.
                part.ContentType.Charset = "utf-8";
            }
            // The decoded data is given to MimeKit, which applies the transfer encoding when
            // writing. Null Data writes an empty part.
            part.Content = new MK.MimeContent(new MemoryStream(Data ?? new byte[0]));
            if (encoding.HasValue)
            {
                part.ContentTransferEncoding = encoding == ContentTransferEncoding_enum.Base64 ? MK.ContentEncoding.Base64 : MK.ContentEncoding.QuotedPrintable;
            }
            // NotSpecified writes no Content-Disposition header. A file name counts only for
            // attachment and inline parts.
            if (ContentDisposition == ContentDisposition_enum.Attachment || ContentDisposition == ContentDisposition_enum.Inline)
            {
                part.ContentDisposition = new MK.ContentDisposition(ContentDisposition == ContentDisposition_enum.Attachment ? MK.ContentDisposition.Attachment : MK.ContentDisposition.Inline);
                part.ContentDisposition.FileName = ContentDisposition_FileName;
            }
            return part;
        }

        internal static MimeEntity FromMimeKit(MK.MimeEntity entity)
        {
            MimeEntity result = new MimeEntity();
            // The type is lower-cased so that the ContentType getter can match enum names.
            result.mediaType = entity.ContentType.MimeType.ToLowerInvariant();
            MK.Multipart multipart = entity as MK.Multipart;
            MK.MimePart part = entity as MK.MimePart;
            // An entity that is neither a Multipart nor a MimePart, such as a MessagePart holding
            // an embedded message, keeps only its media type: no data and no children.
            if (multipart != null)
            {
                foreach (MK.MimeEntity child in multipart)
                {
                    result.ChildEntities.Add(FromMimeKit(child));
                }
            }
            else if (part != null)
            {
                // No header gives NotSpecified, an attachment disposition gives Attachment, and
                // any other disposition gives Inline.
                result.ContentDisposition = part.ContentDisposition == null ? ContentDisposition_enum.NotSpecified
                    : part.IsAttachment ? ContentDisposition_enum.Attachment : ContentDisposition_enum.Inline;
                result.ContentDisposition_FileName = part.FileName;
                // Other transfer encodings, such as 7bit, 8bit or binary, leave encoding null.
                if (part.ContentTransferEncoding == MK.ContentEncoding.Base64 || part.ContentTransferEncoding == MK.ContentEncoding.QuotedPrintable)
                {
                    result.encoding = part.ContentTransferEncoding == MK.ContentEncoding.Base64 ? ContentTransferEncoding_enum.Base64 : ContentTransferEncoding_enum.QuotedPrintable;
                }
                using (MemoryStream decoded = new MemoryStream())
                using (MemoryStream encoded = new MemoryStream())
                {
                    part.Content.DecodeTo(decoded);
                    part.Content.WriteTo(encoded);
                    // For text parts, MimeKit decodes Text using the part's charset, and the
                    // result is re-encoded as UTF-8. A Latin-1 part thus gets UTF-8 Data, while
                    // dataEncoded keeps the original bytes. The decoded stream is used only for
                    // non-text parts.
                    result.Data = part is MK.TextPart ? Encoding.UTF8.GetBytes(((MK.TextPart)part).Text) : decoded.ToArray();
                    result.dataEncoded = encoded.ToArray();
                }
            }
            return result;
        }

        /// <summary>Text_plain gives "text/plain", Application_octet_stream "application/octet-stream".</summary>
        private static string MediaTypeName(MediaType_enum type)
        {
            // Trace: Application_octet_stream becomes "application_octet_stream". The separator is
            // at index 11, and the remainder "octet_stream" becomes "octet-stream". A name without
            // an underscore would give a separator of -1, and Substring would throw.
            string name = type.ToString().ToLowerInvariant();
            int separator = name.IndexOf('_');
            return name.Substring(0, separator) + "/" + name.Substring(separator + 1).Replace('_', '-');
        }
    }

    public class MimeEntityCollection : List<MimeEntity>
    {
        /// <summary>Adds a new, empty entity and returns it.</summary>
        public MimeEntity Add()
        {
            MimeEntity entity = new MimeEntity();
            // This calls List's Add(MimeEntity), so the new child goes last in order.
            Add(entity);
            return entity;
        }
    }

    public class AddressList : List<MailboxAddress>
    {
        internal static AddressList FromMimeKit(MK.InternetAddressList addresses)
        {
            AddressList list = new AddressList();
            // Mailboxes also yields the members of group addresses, so group names are dropped and
            // only their mailboxes are kept.
            list.AddRange(addresses.Mailboxes.Select(m => new MailboxAddress(m.Address, m.Name)));
            return list;
        }

        internal static void ToMimeKit(AddressList list, MK.InternetAddressList addresses)
        {
            if (list != null)
            {
                // A null display name is written as an empty name, so only the address appears.
                addresses.AddRange(list.Select(a => new MK.MailboxAddress(a.DisplayName ?? "", a.EmailAddress)));
            }
        }
    }

    public class MailboxAddress
    {
        public MailboxAddress(string emailAddress) : this(emailAddress, "")
        {
        }

        public MailboxAddress(string emailAddress, string displayName)
        {
            EmailAddress = emailAddress;
            DisplayName = displayName;
        }

        public string EmailAddress { get; private set; }
        public string DisplayName { get; private set; }
    }
}
