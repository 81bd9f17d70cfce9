/*
 * Makes WPF look up a default style keyed on this scroll bar type instead of ScrollBar, so a theme
 * style can restyle it.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Bellabex.Modules.Dysplay
{
    public class DymScrollBar : ScrollBar
    {
        static DymScrollBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DymScrollBar), new FrameworkPropertyMetadata(typeof(DymScrollBar)));
        }
    }
}
