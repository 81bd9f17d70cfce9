/*
 * A user control that gets its whole look from the default style keyed to ZoomOutButton, set once
 * in the static constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.Dysplay.UiElements
{
    public class ZoomOutButton : UserControl
    {
        static ZoomOutButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZoomOutButton), new FrameworkPropertyMetadata(typeof(ZoomOutButton)));
        }
    }
}
