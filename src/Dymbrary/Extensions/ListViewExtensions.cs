using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dymbrary.Extensions
{
    public static class ListViewExtensions
    {
        /// <summary>
        /// Bounds of the ListBoxItem that holds the item, in the coordinates of the list's items panel
        /// (its scrolled content, as the scroll offsets are); null when the item has no generated container.
        /// </summary>
        public static Rect? ListBoxItemBoundsFromObject(object item, ListBox listBox)
        {
            var container = listBox.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
            if (container == null || !listBox.IsAncestorOf(container))
                return null;

            return container.TransformToAncestor((Visual)VisualTreeHelper.GetParent(container)).TransformBounds(new Rect(container.RenderSize));
        }
    }
}
