/*
 * A user control that gets its whole look from the default style keyed to ZoomButton, set once in
 * the static constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.Dysplay.UiElements
{
    public class ZoomButton : UserControl
    {
        static ZoomButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZoomButton), new FrameworkPropertyMetadata(typeof(ZoomButton)));
        }
    }
}
