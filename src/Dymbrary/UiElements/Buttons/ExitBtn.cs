using System.Windows;
using System.Windows.Controls;

namespace Dymbrary.UiElements.Buttons
{
    /// <summary>
    /// The close button (lookless: a cross in a circle, from the theme style).
    /// </summary>
    public class ExitBtn : Control
    {
        static ExitBtn()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ExitBtn), new FrameworkPropertyMetadata(typeof(ExitBtn)));
        }
    }
}
