// Stand-in for XAML Map Control's TileImageLoader: holds the tile cache that the maps share. The stand-in map loads
// no tiles, so nothing reads it.
using Caching;

namespace MapControl
{
    public static class TileImageLoader
    {
        public static ImageFileCache Cache { get; set; }
    }
}
