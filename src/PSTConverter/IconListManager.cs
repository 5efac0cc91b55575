using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PSTConverter
{
    /// <summary>
    /// Keeps one icon for each file extension in a small and a large image list, so that a list
    /// of files can show the icon of each file's type.
    /// </summary>
    public class IconListManager
    {
        private readonly ImageList smallImageList;
        private readonly ImageList largeImageList;
        private readonly Dictionary<string, int> extensionIndexes = new Dictionary<string, int>();

        public IconListManager(ImageList smallImageList, ImageList largeImageList)
        {
            this.smallImageList = smallImageList;
            this.largeImageList = largeImageList;
        }

        /// <summary>
        /// Returns the image index of the file's icon, adding the icon to both lists the first
        /// time its extension is seen.
        /// </summary>
        public int AddFileIcon(string filePath)
        {
            string extension = Path.GetExtension(filePath).ToLowerInvariant();
            int index;
            if (!extensionIndexes.TryGetValue(extension, out index))
            {
                Icon icon = Icon.ExtractAssociatedIcon(filePath);
                smallImageList.Images.Add(icon);
                largeImageList.Images.Add(icon);
                index = smallImageList.Images.Count - 1;
                extensionIndexes.Add(extension, index);
            }
            return index;
        }
    }
}
