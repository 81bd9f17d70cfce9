/*
 * Adds two writable double dependency properties to a ScrollViewer, because HorizontalOffset and
 * VerticalOffset are read-only and so can't be bound or animated. A binding or a DoubleAnimation
 * can target either new property. Its change callback passes the new value to the CLR setter,
 * which scrolls the viewer. The CLR getters read the viewer's real offsets, not the registered
 * values.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.Dysplay
{
    public class AnimatedScrollViewer : ScrollViewer
    {
        /// <summary>
        /// Setting this in code scrolls at once but leaves MyOffsetProperty's own value unchanged,
        /// so no change callback runs.
        /// </summary>
        public double MyOffset
        {
            get
            {
                return (double)GetValue(HorizontalOffsetProperty);
            }
            set
            {
                ScrollToHorizontalOffset(value);
            }
        }

        public static readonly DependencyProperty MyOffsetProperty =
                                  DependencyProperty.Register("MyOffset", typeof(double), typeof(AnimatedScrollViewer),
                                  new PropertyMetadata(onChanged));

        /// <summary>
        /// WPF calls this only when the registered value changes, so an animation from 0 to 200
        /// scrolls once for each tick value it produces.
        /// </summary>
        private static void onChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AnimatedScrollViewer)d).MyOffset = (double)e.NewValue;
        }

        public double MyVerticalOffset
        {
            get
            {
                return (double)GetValue(VerticalOffsetProperty);
            }
            set
            {
                ScrollToVerticalOffset(value);
            }
        }

        public static readonly DependencyProperty MyVerticalOffsetProperty =
                                  DependencyProperty.Register("MyVerticalOffset", typeof(double), typeof(AnimatedScrollViewer),
                                  new PropertyMetadata(onVerticalChanged));

        private static void onVerticalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AnimatedScrollViewer)d).MyVerticalOffset = (double)e.NewValue;
        }
    }
}
