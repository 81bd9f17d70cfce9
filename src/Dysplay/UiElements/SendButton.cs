/*
 * A user control that gets its whole look from the default style keyed to SendButton, set once in
 * the static constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.Dysplay.UiElements
{
    public class SendButton : UserControl
    {
        static SendButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SendButton), new FrameworkPropertyMetadata(typeof(SendButton)));
        }
    }
}
