// Stand-in for the save options and licence class of Aspose.Email, a paid library that
// may not be used here. Only the members the project's files call.
using System.IO;

namespace Aspose.Email
{
    public enum MailMessageSaveType { EmlFormat, EmlxFormat, HtmlFormat }

    public class SaveOptions
    {
        private SaveOptions(MailMessageSaveType format)
        {
            Format = format;
        }

        public static SaveOptions DefaultEml { get { return new SaveOptions(MailMessageSaveType.EmlFormat); } }

        public static SaveOptions DefaultHtml { get { return new SaveOptions(MailMessageSaveType.HtmlFormat); } }

        internal MailMessageSaveType Format { get; private set; }

        public static SaveOptions CreateSaveOptions(MailMessageSaveType saveType)
        {
            return new SaveOptions(saveType);
        }
    }

    /// <summary>Takes the licence stream and licenses nothing: the stand-in needs none.</summary>
    public class License
    {
        public void SetLicense(Stream stream)
        {
        }
    }
}

namespace Aspose.Email.Calendar
{
    public enum AppointmentSaveFormat { Ics }
}
