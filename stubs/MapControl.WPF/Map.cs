// Stand-in for XAML Map Control's Map: keeps its center, its target zoom level and its items as they are set, and
// draws a plain background with the items in a plain panel; it loads no tiles and places nothing by location.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MapControl
{
    public class Map : ItemsControl
    {
        public static readonly DependencyProperty CenterProperty =
            DependencyProperty.Register("Center", typeof(Location), typeof(Map));

        public static readonly DependencyProperty TargetZoomLevelProperty =
            DependencyProperty.Register("TargetZoomLevel", typeof(double), typeof(Map), new PropertyMetadata(1d));

        public Map()
        {
            Background = Brushes.LightGray;
        }

        public Location Center
        {
            get { return (Location)GetValue(CenterProperty); }
            set { SetValue(CenterProperty, value); }
        }

        public double TargetZoomLevel
        {
            get { return (double)GetValue(TargetZoomLevelProperty); }
            set { SetValue(TargetZoomLevelProperty, value); }
        }
    }
}
