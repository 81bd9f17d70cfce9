/*
 * Shows a product's photos and videos in a looping vertical strip, with a thumbnail list beside it
 * that stays in step. The strip position is the LoopPanel Offset, where item i sits at i + 0.5
 * plus whole multiples of the item count. Drags move the strip freely, and when a drag ends
 * ScrollToOffset snaps it with an elastic animation and writes the matching index to the thumbnail
 * list. The thumbnail SelectionChanged handler then pauses the old item's video, plays the new
 * one's, and records the index in the view model. The loop panel is wired only once the dispatcher
 * reaches ContextIdle after OnApplyTemplate.
 */
using Dymbrary.Extensions;
using Dymbrary.UiElements.Panels;
using Dymbrary.Utils;
using Bellabex.Modules.Dysplay.Events;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Prism.Events;
using Point = System.Windows.Point;

namespace Bellabex.Modules.Dysplay.ProductSheet
{
    public class GalleryView : Control
    {
        /// <summary>
        /// Distance in the manipulation's Y translation below which a finished vertical drag snaps
        /// back to the nearest item instead of moving by one.
        /// </summary>
        public static double TAP_TOLERANCE = 20;

        public event EventHandler<ManipulationDeltaEventArgs> OnHorizontalScroll;
        /// <summary>
        /// Photo count taken when the DataContext changes; every wrap and guard in the offset math
        /// divides by it or compares with it.
        /// </summary>
        int _itemCount;

        Dymbrary.UiElements.Panels.LoopPanel _loopPanel;
        /// <summary>
        /// Set while this view is handling a vertical drag on the strip or the thumbnails, and
        /// cleared when that manipulation completes; the inertia handler reads it.
        /// </summary>
        bool _captureTouch;
        ScrollViewer _scrollViewer;
        ItemsControl lbPhotos;
        ListBox lbMini;
        Grid gdPhoto;
        UIElement _zoomButton;
        /// <summary>
        /// Kept from the view model at Loaded so that Unloaded unsubscribes from the same
        /// aggregator.
        /// </summary>
        IEventAggregator _eventAggregator;

        public GalleryViewModel ViewModel
        {
            get { return DataContext as GalleryViewModel; }
            set { DataContext = value; }
        }

        public GalleryView()
        {
            DataContextChanged += OnDataContextChanged;
            IsVisibleChanged += ProductSheet_IsVisibleChanged;
            Loaded += GalleryView_Loaded;
            Unloaded += GalleryView_Unloaded;
        }

        private void GalleryView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Console.WriteLine("unloaded");
            if (_eventAggregator != null)
            {
                _eventAggregator.GetEvent<DisplayImageEvent>().Unsubscribe(OnZoom);
            }

            lbMini.SelectionChanged -= list_SelectionChanged;
            lbMini.MouseLeftButtonDown -= LbMini_OnMouseLeftButtonDown;
            lbMini.ManipulationDelta -= LbMini_OnManipulationDelta;
            lbMini.ManipulationCompleted -= LbMini_OnManipulationCompleted;
        }

        /// <summary>
        /// Subscribes on Loaded and unsubscribes on Unloaded, so zoom notifications only reach a
        /// view that is in the tree. The thumbnail handlers that Unloaded removes are attached
        /// again, once.
        /// </summary>
        private void GalleryView_Loaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            // On the first load OnApplyTemplate has already attached these handlers, so each is
            // removed before it is added to keep a single subscription across repeated Loaded and
            // Unloaded cycles.
            if (lbMini != null)
            {
                lbMini.SelectionChanged -= list_SelectionChanged;
                lbMini.MouseLeftButtonDown -= LbMini_OnMouseLeftButtonDown;
                lbMini.ManipulationDelta -= LbMini_OnManipulationDelta;
                lbMini.ManipulationCompleted -= LbMini_OnManipulationCompleted;
                lbMini.SelectionChanged += list_SelectionChanged;
                lbMini.MouseLeftButtonDown += LbMini_OnMouseLeftButtonDown;
                lbMini.ManipulationDelta += LbMini_OnManipulationDelta;
                lbMini.ManipulationCompleted += LbMini_OnManipulationCompleted;
            }
            // Without a view model no subscription is made, and _eventAggregator keeps whatever
            // value it had before.
            if (ViewModel == null) return;
            _eventAggregator = ViewModel.EventAggregator;
            _eventAggregator.GetEvent<DisplayImageEvent>().Subscribe(OnZoom);
        }

        private void OnZoom(DisplayImageEventArgs obj)
        {
            // Uses the thumbnail selection index to find the matching photo container and pauses
            // any video in it; the pause is queued on the dispatcher at Input priority rather than
            // run inline.
            var mediaPlayer = lbPhotos.ItemContainerGenerator.ContainerFromIndex(lbMini.SelectedIndex).GetChildOfType<MediaPlayer>();
            if (mediaPlayer != null)
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(mediaPlayer.Pause));
            }
        }

        static GalleryView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GalleryView), new FrameworkPropertyMetadata(typeof(GalleryView)));
        }

        public override void OnApplyTemplate()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            base.OnApplyTemplate();
            gdPhoto = Template.FindName("gdPhoto", this) as Grid;
            lbPhotos = Template.FindName("lbPhotos", this) as ItemsControl;
            lbMini = Template.FindName("lbMini", this) as ListBox;

            if (lbMini != null)
            {
                lbMini.SelectionChanged += list_SelectionChanged;
                lbMini.MouseLeftButtonDown += LbMini_OnMouseLeftButtonDown;
                lbMini.ManipulationDelta += LbMini_OnManipulationDelta;
                lbMini.ManipulationCompleted += LbMini_OnManipulationCompleted;

                // Deferred to ContextIdle so the photo list has generated its panel and containers
                // before the LoopPanel and the thumbnail ScrollViewer are searched for.
                Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                {
                    _loopPanel = lbPhotos.GetChildOfType<LoopPanel>();
                    // An offset of 0.5 maps to the first item in GetSelectedIndex.
                    _loopPanel.Offset = 0.5;
                    _loopPanel.ManipulationDelta += GdPhoto_OnManipulationDelta;
                    _loopPanel.ManipulationCompleted += GdPhoto_OnManipulationCompleted;
                    _loopPanel.ManipulationInertiaStarting += LbPhotos_OnManipulationInertiaStarting;
                    _scrollViewer = lbMini.GetChildOfType<ScrollViewer>();

                    if (ViewModel.Photos.Count > 0)
                    {
                        // The view model index is set to 0 first, so when SelectItemIndex(0)
                        // selects thumbnail 0, list_SelectionChanged sees no difference and skips
                        // its own pause, play and scroll.
                        ViewModel.SelectedItemIndex = 0;

                        if (lbPhotos != null)
                        {
                            DependencyObject itemContainer = null;
                            if (lbMini.SelectedIndex < 0)
                            {
                                itemContainer = lbPhotos.ItemContainerGenerator.ContainerFromIndex(0);
                            }
                            else
                            {
                                itemContainer = lbPhotos.ItemContainerGenerator.ContainerFromIndex(lbMini.SelectedIndex);
                            }

                            if (itemContainer != null)
                            {
                                var media = itemContainer.GetChildOfType<MediaPlayer>();
                                if (media != null)
                                {
                                    // Starts the current item's video once the application
                                    // dispatcher is idle.
                                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                        new Action(() =>{ media.Play(); }));
                                }
                            }
                        }

                        // With Offset at 0.5, rounds is floor(0.5 / count) = 0, so the target
                        // stays 0.5 while the thumbnail selection and its scroll position are
                        // updated.
                        SelectItemIndex(0);
                    }
                }));
            }
        }

        void ZoomButtonOnManipulationCompleted(object sender, ManipulationCompletedEventArgs manipulationCompletedEventArgs)
        {
            if (manipulationCompletedEventArgs.TotalManipulation.IsTap())
            {
                ViewModel.SendDisplayEvent();
            }
        }


        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (ViewModel == null)
                return;

            ViewModel.Refresh();
            // The count is read only here, and GetSelectedIndex, SelectItemIndex and
            // HandleTouchEvent all use this value.
            _itemCount = ViewModel.Photos.Count;
        }

        void ProductSheet_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var vis = (bool)e.NewValue;
        }

        private void SwithOffOthers(int index)
        {
        }

        public void SwitchOffVideos()
        {
        }

        void list_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new thumbnail selection that differs from the view model index swaps which video
            // plays and then calls SelectItemIndex. That call's ScrollToOffset sets the same
            // thumbnail index again, so this handler is not re-entered for it.
            if (lbMini.SelectedIndex >= 0 && lbMini.SelectedIndex != ViewModel.SelectedItemIndex)
            {
                var videoPreviouse = lbPhotos.ItemContainerGenerator.ContainerFromIndex(ViewModel.SelectedItemIndex).GetChildOfType<MediaPlayer>();
                if (videoPreviouse != null)
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(videoPreviouse.Pause));
                }

                var videoNext = lbPhotos.ItemContainerGenerator.ContainerFromIndex(lbMini.SelectedIndex).GetChildOfType<MediaPlayer>();

                if (videoNext != null)
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(videoNext.Play));
                }
                SelectItemIndex(lbMini.SelectedIndex);
            }

            // Runs on every selection change, including a cleared selection of -1, so the view
            // model holds the thumbnail list's current index.
            ViewModel.SelectedItemIndex = lbMini.SelectedIndex;
        }


        public void HandleVerticalManipulationDelta(double deltaY)
        {
            if (_itemCount <= 1)
            {
                return;
            }
            // 610 units of vertical drag move the strip by one item; a downward drag (positive Y)
            // lowers the offset.
            _loopPanel.Offset -= deltaY / (690 - 80);
        }

        public void HandleVerticalManipulationCompleted(double totalY)
        {
            if (_itemCount <= 1)
            {
                return;
            }
            // Past the tolerance the strip moves one item in the drag direction. From 2.5, a
            // downward drag reaching 2.3 gives floor(round(2.8, 1)) - 0.5 = 1.5, and an upward
            // drag reaching 2.7 gives ceiling(3.2) - 0.5 = 3.5. Rounding to one decimal means an
            // offset within 0.05 of the start snaps back: 2.52 gives ceiling(3.0) - 0.5 = 2.5.
            if (Math.Abs(totalY) > TAP_TOLERANCE)
            {
                ScrollToOffset(totalY >= 0 ? Math.Floor(Math.Round(_loopPanel.Offset + 0.5, 1)) - 0.5 : Math.Ceiling(Math.Round(_loopPanel.Offset + 0.5, 1)) - 0.5);
            }
            else
            {
                // A short drag snaps to the nearest item: 2.3 gives round(1.8) + 0.5 = 2.5.
                ScrollToOffset(Math.Round(_loopPanel.Offset - 0.5) + 0.5);
            }
        }

        public void MiniHandleVerticalManipulationDelta(double deltaY)
        {
            if (_itemCount <= 1)
            {
                return;
            }
        }

        public void HandleMiniTap(Point screenPosition, IInputElement manipulationContainer)
        {
            double y = screenPosition.Y;
            // Compares only the vertical position with each thumbnail's bounds mapped into the
            // manipulation container; where bounds overlap, the last matching item wins.
            foreach (var item in lbMini.Items)
            {
                var container = lbMini.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
                var bounds = container.TransformToVisual(manipulationContainer as System.Windows.Media.Visual).TransformBounds(new Rect(0, 0, container.ActualWidth, container.ActualHeight));
                if (((y >= bounds.Top)) && ((y <= bounds.Bottom)))
                {
                    lbMini.SelectedItem = item;
                }
            }
        }

        private void btnPrevious_TouchDown(object sender, TouchEventArgs e)
        {
            // Moves to the next higher item offset: 2.5 gives floor(3.5) + 0.5 = 3.5, and a
            // part-way offset such as 2.7 gives floor(3.7) + 0.5 = 3.5.
            var nextOffset = Math.Floor(_loopPanel.Offset + 1) + 0.5;
            ScrollToOffset(nextOffset);
        }

        private void btnNext_TouchDown(object sender, TouchEventArgs e)
        {
            // Moves to the next lower item offset: 2.5 gives ceiling(1.5) - 0.5 = 1.5.
            var nextOffset = Math.Ceiling(_loopPanel.Offset - 1) - 0.5;
            ScrollToOffset(nextOffset);
        }

        private void ScrollToOffset(double targetedOffset)
        {
            // Starts from the current effective Offset, which includes any animation still
            // running, so a new scroll continues from where the strip is on screen.
            var oAnimation = new DoubleAnimation(_loopPanel.Offset, targetedOffset, new Duration(TimeSpan.FromSeconds(0.5)), FillBehavior.Stop)
            {
                EasingFunction = new ElasticEase { EasingMode = EasingMode.EaseOut, Oscillations = 1, Springiness = 6 }
            };
            // FillBehavior.Stop drops the animated value when the animation ends, and assigning
            // the target to the base value right after keeps the strip at the target from then on.
            _loopPanel.BeginAnimation(LoopPanel.OffsetProperty, oAnimation);
            _loopPanel.Offset = targetedOffset;
            // Setting the thumbnail index raises list_SelectionChanged whenever the index changes,
            // which updates the videos and the view model index.
            lbMini.SelectedIndex = GetSelectedIndex(targetedOffset);
            SwithOffOthers(ViewModel.SelectedItemIndex);
            MiniScrollToItem(lbMini.SelectedItem);
        }

        public bool ScreenPointInPhoto(Point screenPoint)
        {
            return gdPhoto.ScreenPointInControl(screenPoint);
        }

        public bool ScreenPointInMini(Point screenPoint)
        {
            return true;
        }

        int GetSelectedIndex(double offset)
        {
            // Maps an offset back to an index in the range 0 to count - 1. With 4 items, 9.5 gives
            // 9 % 4 = 1, and -2.5 gives -3 % 4 + 4 = 1. An offset of -3.5 gives -4 % 4 + 4 = 4,
            // which the range check turns into 0. Math.Round rounds halves to even, so an offset
            // between items such as 1.0 gives index 0.
            int ret = (int) Math.Round(offset - 0.5);
            ret = ret >=0 ? ret % _itemCount: ret % _itemCount + _itemCount;
            if ((ret < 0) || (ret >= _itemCount))
                ret = 0;
            return ret;
        }
        void SelectItemIndex(int id)
        {
            // Keeps the strip in its current lap around the loop. With 4 items and Offset 9.5,
            // rounds = floor(9.5 / 4) = 2, so index 1 targets 1.5 + 8 = 9.5. With Offset -2.5,
            // rounds = ceiling(-0.625) - 1 = -1, so index 1 targets 1.5 - 4 = -2.5. An Offset of
            // exactly 0 takes the second branch and gives rounds = -1.
            double targetOffset = id + 0.5;
            Int32 rounds=0;
            if (_loopPanel.Offset > 0)
                rounds = (int)Math.Floor(_loopPanel.Offset / _itemCount);
            else 
                rounds = ((int)Math.Ceiling(_loopPanel.Offset / _itemCount) - 1);
            targetOffset += rounds * _itemCount;
            ScrollToOffset(targetOffset);
        }

        void MiniScrollToItem(object item)
        {
            if (_scrollViewer == null)
                return;
            var bounds = ListViewExtensions.ListBoxItemBoundsFromObject(item, lbMini);
            if (!bounds.HasValue)
                return;
            double offset = 0;
            // Brings the thumbnail into view with a 50-unit margin below it. The offset is clamped
            // to be non-negative. An item already in the viewport causes no scroll.
            if (bounds.Value.Bottom >= _scrollViewer.VerticalOffset + _scrollViewer.ViewportHeight)
            {
                offset = Math.Max(0, bounds.Value.Bottom - _scrollViewer.ViewportHeight + 50);
            }
            else if (bounds.Value.Top <= _scrollViewer.VerticalOffset)
            {
                offset = Math.Max(0, bounds.Value.Top);
            }
            else
            {
                return;
            }
            _scrollViewer.ScrollToVerticalOffset(offset);
        }

        public void HandleTouchEvent(object sender, TouchEventArgs e)
        {
            if (_itemCount == 0)
                return;
            // Uses the same wrap as GetSelectedIndex; the count check above avoids an integer
            // modulo by zero.
            int id = (int)Math.Round(_loopPanel.Offset - 0.5);
            id = id >= 0 ? id % _itemCount : id % _itemCount + _itemCount;
            if (id >= lbPhotos.Items.Count)
                return;
            var item = ViewModel.Photos[id];
        }
        protected virtual void OnOnHorizontalScroll(ManipulationDeltaEventArgs e)
        {
            // Copies the handler to a local before the null check, so removing the last subscriber
            // between the check and the call cannot lead to a null invocation.
            var handler = OnHorizontalScroll;
            if (handler != null) handler(this, e);
        }

        void GdPhoto_OnManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            // Moves the strip only where vertical motion is at least as large as horizontal
            // motion; a zero move is not marked handled.
            if (Math.Abs(e.DeltaManipulation.Translation.Y) >= Math.Abs(e.DeltaManipulation.Translation.X))
            {
                if (Math.Abs(e.DeltaManipulation.Translation.Y) > 0)
                {
                    this.HandleVerticalManipulationDelta(e.DeltaManipulation.Translation.Y);
                    _captureTouch = true;
                    e.Handled = true;
                }
            }

            // With more than one touch point, each delta sends the display event, whether or not
            // the strip also moved.
            if (e.Manipulators.Count() > 1)
            {
 
                ViewModel.SendDisplayEvent();
            }
        }

        void GdPhoto_OnManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            // Snaps the strip using the drag's total Y, then clears the flag that
            // LbPhotos_OnManipulationInertiaStarting reads.
            this.HandleVerticalManipulationCompleted(e.TotalManipulation.Translation.Y);
            _captureTouch = false;
        }

        void LbPhotos_OnManipulationInertiaStarting(object sender, ManipulationInertiaStartingEventArgs e)
        {
            // Marks the inertia event handled only for a manipulation that this view took as a
            // vertical drag.
            if (_captureTouch)
                e.Handled = true;
        }

        void LbMini_OnManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            if (_scrollViewer != null)
            {
                if (Math.Abs(e.DeltaManipulation.Translation.Y) >= Math.Abs(e.DeltaManipulation.Translation.X))
                {
                    if (Math.Abs(e.DeltaManipulation.Translation.Y) > 0)
                    {
                        // Scrolls the thumbnails directly by the drag, subtracting the delta so
                        // the content follows the finger.
                        _scrollViewer?.ScrollToVerticalOffset(
                            _scrollViewer.VerticalOffset - e.DeltaManipulation.Translation.Y);
                        _captureTouch = true;
                        e.Handled = true;
                    }
                }
            }
        }

        void LbMini_OnManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            _captureTouch = false;
            // A tap selects the thumbnail under the manipulation origin, using the same hit test
            // as mouse clicks.
            if (e.TotalManipulation.IsTap())
            {
                HandleMiniTap(e.ManipulationOrigin, e.ManipulationContainer);
                e.Handled = true;
            }
        }

        void LbMini_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The mouse position is taken relative to the list itself, which also serves as the
            // container for mapping each thumbnail's bounds.
            HandleMiniTap(e.GetPosition(sender as IInputElement), sender as IInputElement);
        }
    }
}
