// Stand-in for XAML Map Control's ImageFileCache (the tile cache kept in files under a folder): no tile is loaded,
// so nothing is written there.
namespace Caching
{
    public class ImageFileCache
    {
        public ImageFileCache(string name, string rootFolder)
        {
        }
    }
}
