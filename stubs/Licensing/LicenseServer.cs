// Stand-in for the vendor's licence (activation) server, which can't be had here. It always
// refuses: it issues no licence, and no key passes it. Only what ActivateSoftware calls.
namespace Licensing
{
    public class LicenseServer
    {
        /// <summary>Sends an activation key for a product and returns the server's answer.</summary>
        public string Activate(string product, string key)
        {
            return "The licence server refused the activation key.";
        }
    }
}
