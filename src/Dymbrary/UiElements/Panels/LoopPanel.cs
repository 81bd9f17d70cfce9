using System;
using System.Windows;
using System.Windows.Controls;

namespace Dymbrary.UiElements.Panels
{
    /// <summary>
    /// Lays its children one after another in an endless strip, one slot each, in child order. Offset is
    /// the strip position, in slots, that sits at the middle of the panel: an Offset of i + 0.5 centres
    /// child i. Each child is placed at the turn of the loop nearest the middle, so the strip wraps
    /// around and never ends. A slot is as long as the longest child wants, or the whole panel when no
    /// child asks for a length. The panel clips what falls outside it and takes touch manipulation, so
    /// that the gestures that move Offset reach it.
    /// </summary>
    public class LoopPanel : Panel
    {
        public static readonly DependencyProperty OffsetProperty =
            DependencyProperty.Register("Offset", typeof(double), typeof(LoopPanel),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsArrange));

        /// <summary>
        /// Direction of the strip; Horizontal unless set (a gallery scrolled by vertical swipes sets Vertical).
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(LoopPanel),
                new FrameworkPropertyMetadata(Orientation.Horizontal, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public double Offset
        {
            get { return (double)GetValue(OffsetProperty); }
            set { SetValue(OffsetProperty, value); }
        }

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public LoopPanel()
        {
            ClipToBounds = true;
            IsManipulationEnabled = true;
        }

        bool IsHorizontal
        {
            get { return Orientation == Orientation.Horizontal; }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            double length = 0, across = 0;
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(availableSize);
                length = Math.Max(length, IsHorizontal ? child.DesiredSize.Width : child.DesiredSize.Height);
                across = Math.Max(across, IsHorizontal ? child.DesiredSize.Height : child.DesiredSize.Width);
            }

            // The strip has no end: the panel asks for all the room it is offered along it, or one slot.
            double available = IsHorizontal ? availableSize.Width : availableSize.Height;
            if (!double.IsInfinity(available))
                length = available;
            return IsHorizontal ? new Size(length, across) : new Size(across, length);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            int count = InternalChildren.Count;
            double panelLength = IsHorizontal ? finalSize.Width : finalSize.Height;
            double across = IsHorizontal ? finalSize.Height : finalSize.Width;

            double slot = 0;
            foreach (UIElement child in InternalChildren)
                slot = Math.Max(slot, IsHorizontal ? child.DesiredSize.Width : child.DesiredSize.Height);
            slot = Math.Min(slot, panelLength);
            if (slot <= 0)
                slot = panelLength;

            for (int i = 0; i < count; i++)
            {
                // Distance, in slots, from the middle of the panel to the middle of child i, folded into
                // [-count/2, count/2) so each child shows on the turn of the loop nearest the middle.
                double distance = i + 0.5 - Offset;
                distance -= count * Math.Floor((distance + count / 2.0) / count);

                double start = panelLength / 2 + (distance - 0.5) * slot;
                InternalChildren[i].Arrange(IsHorizontal
                    ? new Rect(start, 0, slot, across)
                    : new Rect(0, start, across, slot));
            }
            return finalSize;
        }
    }
}
