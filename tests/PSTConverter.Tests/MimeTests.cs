using System.IO;
using Xunit;

namespace PSTConverter.Tests
{
    public class MimeTests
    {
        /// <summary>
        /// The export dialog's EML writer builds the message through the MIME classes; parsing the
        /// file gives it back. Its separators come from the hidden table: "1054" between
        /// addresses, "1060" between an address and its name, "1072" between attachments, and
        /// "1078" names a text body.
        /// </summary>
        [Fact]
        public void A_message_built_and_written_parses_back_with_its_parts()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pstconverter-tests");
            Directory.CreateDirectory(folder);
            string attachment = Path.Combine(folder, "notes.txt");
            File.WriteAllText(attachment, "Some notes");
            string eml = Path.Combine(folder, "built.eml");
            using (SaveostpstOptions dialog = new SaveostpstOptions())
            {
                Ui.Call(dialog, "SaveOstEmailAsEml", eml, folder, "Body text", "1078", attachment, "ann@example.org1060Ann Lee",
                    "bob@example.org1060Bob Ray1054cy@example.org", "", "", "2024-05-06 09:15:00", "Hello");
            }
            Mime mime = Mime.Parse(eml);
            Assert.Equal("Hello", mime.MainEntity.Subject);
            Assert.Equal("Ann Lee", mime.MainEntity.From[0].DisplayName);
            Assert.Equal(new[] { "bob@example.org", "cy@example.org" }, mime.MainEntity.To.ConvertAll(a => a.EmailAddress));
            Assert.Equal("Body text", mime.BodyText);
            Assert.Equal("notes.txt", mime.Attachments[0].ContentDisposition_FileName);
            Assert.Equal("Some notes", System.Text.Encoding.UTF8.GetString(mime.Attachments[0].Data));
        }
    }
}
