using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Dymbrary.Extensions
{
    public static class VisualExtensions
    {
        /// <summary>
        /// Largest translation, in device-independent units along each axis, that still counts as a tap.
        /// </summary>
        const double TapTolerance = 10;

        /// <summary>
        /// The first visual descendant of type T, searched depth first; null when there is none or when
        /// the element itself is null (as ContainerFromIndex gives for an index with no container).
        /// </summary>
        public static T GetChildOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            if (!(element is Visual || element is Visual3D))
                return null;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                var found = child as T ?? child.GetChildOfType<T>();
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Runs the action on a touch or a click on the element. A touch also raises a mouse event, which
        /// carries its StylusDevice and is not counted twice.
        /// </summary>
        public static void OnTouchOrClick(this UIElement element, Action action)
        {
            element.TouchUp += (s, e) => action();
            element.MouseLeftButtonUp += (s, e) => { if (e.StylusDevice == null) action(); };
        }

        /// <summary>
        /// True when a manipulation moved no more than a finger's slop: a tap, not a drag.
        /// </summary>
        public static bool IsTap(this ManipulationDelta delta)
        {
            return Math.Abs(delta.Translation.X) <= TapTolerance && Math.Abs(delta.Translation.Y) <= TapTolerance;
        }

        /// <summary>
        /// True when a point given in screen coordinates falls within the element's rendered bounds.
        /// False for an element that is missing, hidden or not shown on screen.
        /// </summary>
        public static bool ScreenPointInControl(this FrameworkElement element, Point screenPoint)
        {
            if (element == null || !element.IsVisible || PresentationSource.FromVisual(element) == null)
                return false;

            return new Rect(element.RenderSize).Contains(element.PointFromScreen(screenPoint));
        }
    }
}
