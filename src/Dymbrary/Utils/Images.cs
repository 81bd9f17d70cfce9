using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace Dymbrary.Utils
{
    public static class Images
    {
        /// <summary>
        /// Loads the picture at a file path or absolute URI, fully read and frozen so that any thread may
        /// use it. Null for an empty path or a missing file.
        /// </summary>
        public static BitmapImage GetBitmap(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;

            Uri uri;
            if (File.Exists(path))
                uri = new Uri(Path.GetFullPath(path));
            else if (!Uri.TryCreate(path, UriKind.Absolute, out uri) || uri.IsFile)
                return null;

            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.UriSource = uri;
            bitmap.EndInit();
            if (bitmap.CanFreeze)
                bitmap.Freeze();
            return bitmap;
        }
    }
}
