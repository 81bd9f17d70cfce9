using System.Windows.Controls;

namespace Dymbrary.UiElements.Buttons
{
    /// <summary>
    /// The close button that the lock screen names.
    /// </summary>
    public class ExitBtn : Control
    {
    }
}
