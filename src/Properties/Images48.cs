using System.Drawing;

namespace PDFProtector.Properties
{
    /// <summary>
    /// The 48x48 page images. Each is a PNG embedded beside this class (Properties\*.png); the
    /// shipped files are blank placeholders.
    /// </summary>
    internal class Images48
    {
        internal static Bitmap folder_full
        {
            get { return new Bitmap(typeof(Images48), "folder_full.png"); }
        }

        internal static Bitmap folder_previous
        {
            get { return new Bitmap(typeof(Images48), "folder_previous.png"); }
        }
    }
}
