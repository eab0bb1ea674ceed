/*
 * Loads named icons as frozen BitmapImages from the Images folder of an application resource
 * assembly. Each static property calls GetBitmapImage on every read, so each access creates and
 * freezes a new BitmapImage. Callers such as MenuFactory take these images straight into menu
 * items.
 */
using System;
using System.Windows.Media.Imaging;

namespace ValleVex.ManagerShell.Utils
{
    public class ResourceImages
    {
        public static BitmapImage ArrowUp { get { return GetBitmapImage("arrow_up.png"); } }
        public static BitmapImage Copy { get { return GetBitmapImage("CopyHS.png"); } }
        public static BitmapImage Cut { get { return GetBitmapImage("CutHS.png"); } }
        public static BitmapImage Delete { get { return GetBitmapImage("DeleteHS.png"); } }
        public static BitmapImage Explorer { get { return GetBitmapImage("explorer_icon.png"); } }
        public static BitmapImage Paste { get { return GetBitmapImage("PasteHS.png"); } }
        public static BitmapImage Rename { get { return GetBitmapImage("rename.png"); } }
        public static BitmapImage WindowView { get { return GetBitmapImage("window_view.png"); } }
        public static BitmapImage FolderUp { get { return GetBitmapImage("folder_up.png"); } }
        public static BitmapImage Error { get { return GetBitmapImage("error.png"); } }
        /// <summary>
        /// Builds an absolute WPF pack URI into the assembly's component path. The filename is
        /// appended unchanged, so it must match the resource's name and extension under Images.
        /// </summary>
        public static BitmapImage GetBitmapImage(string filename)
        {
            var image = new BitmapImage(new Uri("pack://application:,,,/Garvobex.Um.Shell;component/Images/" + filename, UriKind.Absolute));
            image.Freeze(); // Allows calling from any thread
            return image;
        }

    }
}
