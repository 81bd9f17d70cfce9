using System.Windows;
using System.Windows.Controls;

namespace Dymbrary.Extensions
{
    public static class ListViewExtensions
    {
        /// <summary>
        /// Bounds of the ListBoxItem that holds the item, in the list's coordinates; null when the item
        /// has no generated container.
        /// </summary>
        public static Rect? ListBoxItemBoundsFromObject(object item, ListBox listBox)
        {
            var container = listBox.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
            if (container == null || !listBox.IsAncestorOf(container))
                return null;

            return container.TransformToAncestor(listBox).TransformBounds(new Rect(container.RenderSize));
        }
    }
}
