namespace PSTConverter.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// The images of Resources.resx (blank placeholders) for the menus, toolbar and buttons.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("PSTConverter.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap file { get { return (Bitmap)ResourceManager.GetObject("file"); } }

        internal static Bitmap openfolder { get { return (Bitmap)ResourceManager.GetObject("openfolder"); } }

        internal static Bitmap export { get { return (Bitmap)ResourceManager.GetObject("export"); } }

        internal static Bitmap exit1 { get { return (Bitmap)ResourceManager.GetObject("exit1"); } }

        internal static Bitmap shop { get { return (Bitmap)ResourceManager.GetObject("shop"); } }

        internal static Bitmap button_22 { get { return (Bitmap)ResourceManager.GetObject("button_22"); } }
    }
}
