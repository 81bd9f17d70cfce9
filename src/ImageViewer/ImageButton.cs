/*
 * A control with no behavior of its own; its look comes from the default style keyed by
 * ImageButton.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.ImageViewer
{
    public class ImageButton : Control
    {
        static ImageButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButton), new FrameworkPropertyMetadata(typeof(ImageButton)));
        }
    }
}
