using System;
using System.Windows;
using System.Windows.Controls;

namespace Dymbrary.UiElements.Panels
{
    /// <summary>
    /// Lays its children one below another in an endless vertical strip, one slot each, in child order.
    /// Offset is the strip position, in slots, that sits at the middle of the panel: an Offset of i + 0.5
    /// centres child i. Each child is placed at the turn of the loop nearest the middle, so the strip
    /// wraps around and never ends. A slot is as tall as the tallest child wants, or the whole panel when
    /// no child asks for a height. The panel clips what falls outside it and takes touch manipulation, so
    /// that the gestures that move Offset reach it.
    /// </summary>
    public class LoopPanel : Panel
    {
        public static readonly DependencyProperty OffsetProperty =
            DependencyProperty.Register("Offset", typeof(double), typeof(LoopPanel),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsArrange));

        public double Offset
        {
            get { return (double)GetValue(OffsetProperty); }
            set { SetValue(OffsetProperty, value); }
        }

        public LoopPanel()
        {
            ClipToBounds = true;
            IsManipulationEnabled = true;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            double length = 0, across = 0;
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(availableSize);
                length = Math.Max(length, child.DesiredSize.Height);
                across = Math.Max(across, child.DesiredSize.Width);
            }

            // The strip has no end: the panel asks for all the height it is offered, or one slot.
            if (!double.IsInfinity(availableSize.Height))
                length = availableSize.Height;
            return new Size(across, length);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            int count = InternalChildren.Count;

            double slot = 0;
            foreach (UIElement child in InternalChildren)
                slot = Math.Max(slot, child.DesiredSize.Height);
            slot = Math.Min(slot, finalSize.Height);
            if (slot <= 0)
                slot = finalSize.Height;

            for (int i = 0; i < count; i++)
            {
                // Distance, in slots, from the middle of the panel to the middle of child i, folded into
                // [-count/2, count/2) so each child shows on the turn of the loop nearest the middle.
                double distance = i + 0.5 - Offset;
                distance -= count * Math.Floor((distance + count / 2.0) / count);

                double start = finalSize.Height / 2 + (distance - 0.5) * slot;
                InternalChildren[i].Arrange(new Rect(0, start, finalSize.Width, slot));
            }
            return finalSize;
        }
    }
}
