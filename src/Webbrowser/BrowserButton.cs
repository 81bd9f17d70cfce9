using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.Webbrowser
{
    /// <summary>
    /// Button of the browser bar (back, forward, refresh); the view handles its touch.
    /// </summary>
    public class BrowserButton : Control
    {
        static BrowserButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BrowserButton), new FrameworkPropertyMetadata(typeof(BrowserButton)));
        }
    }
}
