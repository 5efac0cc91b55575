// Stand-in for the program's own hidden string table, which is not part of this
// checkout. It stays undecoded: both methods return the key's number as text, so
// makeHash(1282) gives "1282". Labels, messages and some file names therefore show
// numbers, while comparisons between the same keys still hold.
using System.Globalization;

namespace ResourceStrings
{
    public static class StringTable
    {
        public static string makeHash(int key)
        {
            return key.ToString(CultureInfo.InvariantCulture);
        }

        public static string ncOQPPXCFC(int key)
        {
            return key.ToString(CultureInfo.InvariantCulture);
        }
    }
}
