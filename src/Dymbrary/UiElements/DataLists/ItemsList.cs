using System.Windows.Controls;

namespace Dymbrary.UiElements.DataLists
{
    /// <summary>
    /// The kiosk's list of items: a ListBox styled like one.
    /// </summary>
    public class ItemsList : ListBox
    {
    }
}
