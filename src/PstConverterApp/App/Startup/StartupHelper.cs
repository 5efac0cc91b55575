using System.Net;

namespace App.Startup
{
    /// <summary>
    /// The start-up step that Program.Main runs before the main window is made.
    /// </summary>
    public static class StartupHelper
    {
        /// <summary>
        /// Adds TLS 1.1 and TLS 1.2 to the protocols that web requests may use, keeping those
        /// already allowed.
        /// </summary>
        public static void Initialize()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolTypeExtensions.Tls12 | SecurityProtocolTypeExtensions.Tls11;
        }
    }
}
