/*
 * Holds the shared enums for attachment disposition and mail authentication kinds, and puts
 * protocol constants into the System.Net and System.Security.Authentication namespaces, so code
 * using those namespaces can reach them.
 */
using System.Net;
using System.Security.Authentication;
using System.Windows.Forms;

namespace PSTConverter
{
    public enum ContentDisposition_enum
    {
        Attachment   = 0,
        Inline       = 1,
        NotSpecified = 30,
        Unknown      = 40
    }
}

//====================================EXTENSIONS===========================================
namespace System.Net
{
    public static class SecurityProtocolTypeExtensions
    {
        /// <summary>
        /// Casting a raw integer gives a typed enum value even when the enum declares no member
        /// with that name.
        /// </summary>
        public const SecurityProtocolType Tls12       = (SecurityProtocolType) 3072;
        public const SecurityProtocolType Tls11       = (SecurityProtocolType) 768;
        public const SecurityProtocolType SystemDefault = (SecurityProtocolType) 0;
    }
}
namespace System.Security.Authentication
{
    public static class SslProtocolsExtensions
    {
        public const SslProtocols Tls12 = (SslProtocols) 3072;
        public const SslProtocols Tls11 = (SslProtocols) 768;
    }
}

namespace PSTConverter
{
    /// <summary>
    /// The members take the implicit values 0 to 4 in declared order, so reordering them changes
    /// their numbers.
    /// </summary>
    public enum AuthType { Plain, APOP, LOGIN, CRAM_MD5, DIGEST_MD5 };
}
