using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dymbrary.View
{
    /// <summary>
    /// A lookless control that shows an image. Each instance looks up the theme style of its own type,
    /// so a derived picture gets its own style without declaring a style key.
    /// </summary>
    public class Picture : Control
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(Picture), new PropertyMetadata(null));

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public Picture()
        {
            DefaultStyleKey = GetType();
        }
    }
}
