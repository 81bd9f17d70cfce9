/*
 * A user control that gets its whole look from the default style keyed to ReadPdfButton, set once
 * in the static constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.Dysplay.UiElements
{
    public class ReadPdfButton : UserControl
    {
        static ReadPdfButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ReadPdfButton), new FrameworkPropertyMetadata(typeof(ReadPdfButton)));
        }
    }
}
