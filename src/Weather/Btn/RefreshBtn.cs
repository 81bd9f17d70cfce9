/*
 * Declares a lookless WPF control whose template comes from a style keyed to its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.Weather.Btn
{
    public class RefreshBtn : Control
    {
        static RefreshBtn()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RefreshBtn), new FrameworkPropertyMetadata(typeof(RefreshBtn)));
        }
    }
}
