// Stand-in for the page-turning Book control: shows the pages of the current sheet side by side (sheet n holds
// items 2n and 2n+1) and turns a sheet at once, with no page curl; the turn's side and duration are not used.
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace BookControl
{
    public class Book : ItemsControl
    {
        public static readonly DependencyProperty CurrentSheetIndexProperty =
            DependencyProperty.Register("CurrentSheetIndex", typeof(int), typeof(Book),
                new FrameworkPropertyMetadata(0, (d, e) => ((Book)d).ShowCurrentSheet(), (d, v) => ((Book)d).CoerceSheetIndex((int)v)));

        public Book()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            ItemsPanel = new ItemsPanelTemplate(panel);
        }

        public int CurrentSheetIndex
        {
            get { return (int)GetValue(CurrentSheetIndexProperty); }
            set { SetValue(CurrentSheetIndexProperty, value); }
        }

        private int LastSheetIndex
        {
            get { return Items.Count == 0 ? 0 : (Items.Count - 1) / 2; }
        }

        public void AnimateToNextPage(bool fromTop, int duration)
        {
            if (CurrentSheetIndex < LastSheetIndex)
                CurrentSheetIndex++;
        }

        public void AnimateToPreviousPage(bool fromTop, int duration)
        {
            if (CurrentSheetIndex > 0)
                CurrentSheetIndex--;
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            CoerceValue(CurrentSheetIndexProperty);
            ShowCurrentSheet();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            Show(element as UIElement, Items.IndexOf(item));
        }

        private object CoerceSheetIndex(int index)
        {
            if (index < 0)
                return 0;
            return index > LastSheetIndex ? LastSheetIndex : index;
        }

        private void ShowCurrentSheet()
        {
            for (int i = 0; i < Items.Count; i++)
                Show(ItemContainerGenerator.ContainerFromIndex(i) as UIElement, i);
        }

        private void Show(UIElement page, int index)
        {
            if (page != null)
                page.Visibility = index / 2 == CurrentSheetIndex ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
