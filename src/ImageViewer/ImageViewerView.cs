/*
 * Shows one image that can be panned and pinch-zoomed by touch, beside a list of images.
 * OnApplyTemplate puts a translate-then-scale transform group on the template's Image and hooks
 * its manipulation events. Each delta goes through ManipulateImage, which limits panning to how
 * far the zoomed image overflows the screen and accepts a zoom step only while the scale stays
 * between 1.01 and 2. When a gesture ends, the image either resets or shifts so that no edge
 * leaves a gap. Choosing another list item also resets it. The screen is taken as 1920 by 1080
 * throughout.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Bellabex.Modules.ImageViewer;
using Dymbrary.UiElements.DataLists;

namespace Bellabex.Modules.ImageViewer
{
    [Export]
    public class ImageViewerView : Control
    {
        [Import]
        public ImageViewerViewModel ViewModel
        {
            get
            {
                return DataContext as ImageViewerViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        /// <summary>
        /// Template parts, set in OnApplyTemplate; they stay null if the template lacks them.
        /// </summary>
        public Image Image;
        public ItemsList Images;
        public TranslateTransform Translate
        {
            get { return _translate; }
            set { _translate = value; }
        }

        public ScaleTransform Scale
        {
            get { return _scale; }
            set { _scale = value; }
        }

        public TransformGroup Group
        {
            get { return _transformGroup; }
            set { _transformGroup = value; }
        }

        /// <summary>
        /// The translate comes before the scale in the group, so an offset of 10 moves the image 10
        /// × ScaleX pixels on screen.
        /// </summary>
        private TranslateTransform _translate = new TranslateTransform();
        private ScaleTransform _scale = new ScaleTransform();
        private TransformGroup _transformGroup = new TransformGroup();

        public const int MOVE_TOLERANCE = 0;

        static ImageViewerView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageViewerView), new FrameworkPropertyMetadata(typeof(ImageViewerView)));
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _transformGroup.Children.Add(_translate);
            _transformGroup.Children.Add(_scale);

            Image = Template.FindName("Image", this) as Image;
            if (Image != null)
            {
                Image.IsManipulationEnabled = true;
                Image.ManipulationDelta += ImageOnManipulationDelta;
                Image.ManipulationCompleted += ImageOnManipulationCompleted;
                Image.RenderTransform = _transformGroup;
                // Scaling around the centre keeps a zoomed image centred rather than growing from
                // its top-left corner.
                Image.RenderTransformOrigin = new Point(0.5, 0.5);
            }
            Images = Template.FindName("Images", this) as ItemsList;
            if (Images != null)
            {
                // Choosing another image drops the zoom and pan left from the previous one.
                Images.SelectionChanged += Reset;
                // Marking boundary feedback handled stops WPF's default window shift when a list
                // scroll reaches its end.
                Images.ManipulationBoundaryFeedback += Images_OnManipulationBoundaryFeedback;
            }
        }

        private void Reset(object sender, SelectionChangedEventArgs e)
        {
            _scale.ScaleX = 1.0;
            _scale.ScaleY = 1.0;
            _translate.X = 0;
            _translate.Y = 0;
        }

        /// <summary>
        /// After a gesture, a picture smaller than the screen snaps back to normal. Otherwise each
        /// edge that leaves a gap is pulled back. Example: topLeft.X = 40 moves the image 40 left.
        /// The gap is measured on screen, and the translation is scaled after it, so the gap is
        /// divided by the scale.
        /// </summary>
        private void ImageOnManipulationCompleted(object sender, ManipulationCompletedEventArgs manipulationCompletedEventArgs)
        {
            Console.WriteLine("ImageOnManipulationCompleted()");
            var uie = sender as UIElement;

            if (GetRenderedHeight(Image) < 1080 || GetRenderedWidth(Image) < 1920)
            {
                Reset(null, null);
                return;
            }

            Point topLeft = uie.TransformToAncestor(this).Transform(new Point(0, 0));
            Point bottomRight = uie.TransformToAncestor(this).Transform(new Point(Image.ActualWidth, Image.ActualHeight));

            // Only one side is corrected on each axis; a gap on the left takes precedence over a
            // gap on the right.
            if (topLeft.X > 0)
                _translate.X -= topLeft.X / _scale.ScaleX;
            else if (bottomRight.X < 1920)
                _translate.X += (1920 - bottomRight.X) / _scale.ScaleX;

            if (topLeft.Y > 0)
                _translate.Y -= topLeft.Y / _scale.ScaleY;
            else if (bottomRight.Y < 1080)
                _translate.Y += (1080 - bottomRight.Y) / _scale.ScaleY;
        }


        /// <summary>
        /// Maps a 1080-unit vertical segment from the element into this control and returns its
        /// length, so the translation cancels out and the result is 1080 times the vertical scale
        /// in between. At ScaleY 1.5 it returns 1620, and any scale below 1 triggers the reset
        /// above. The width version does the same with 1920.
        /// </summary>
        public double GetRenderedHeight(UIElement uiElement)
        {
            var transform = uiElement.TransformToVisual(this);
            Vector p1 = (Vector)transform.Transform(new Point(0, 0));
            return ((Vector)transform.Transform(new Point(0, 1080)) - p1).Length;
        }
        public double GetRenderedWidth(UIElement uiElement)
        {
            var transform = uiElement.TransformToVisual(this);
            Vector p1 = (Vector)transform.Transform(new Point(0, 0));
            return ((Vector)transform.Transform(new Point(1920, 0)) - p1).Length;
        }

        private void ImageOnManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            ManipulateImage(e.DeltaManipulation.Translation.X, e.DeltaManipulation.Translation.Y, e.DeltaManipulation.Scale.X, e.DeltaManipulation.Scale.Y);
        }

        public void ManipulateImage(double deltaManipulationTranslationX, double deltaManipulationTranslationY, double deltaManipulationScaleX, double deltaManipulationScaleY)
        {
            // Panning is allowed only while the new offset on screen stays under half the overflow
            // past 1950. Example: a width of 1920 at scale 1.5 gives (2880 − 1950) / 2 = 465, so X
            // may move while |X| < 310. At scale 1 the bound is negative, so no panning happens.
            if (Math.Abs(_translate.X + deltaManipulationTranslationX) * _scale.ScaleX < (Image.ActualWidth * _scale.ScaleX - 1950) / 2)
                _translate.X += deltaManipulationTranslationX;

            if (Math.Abs(_translate.Y + deltaManipulationTranslationY) * _scale.ScaleY < (Image.ActualHeight * _scale.ScaleY - 1110) / 2)
                _translate.Y += deltaManipulationTranslationY;

            // A step is accepted if the resulting scale on either axis lies in [1.01, 2]. From
            // 1.0, the first accepted step must be at least 1.01; from 1.9, a step of 1.1 gives
            // 2.09 and is refused.
            if (1.01 <= _scale.ScaleX * deltaManipulationScaleX && _scale.ScaleX * deltaManipulationScaleX <= 2
                || 1.01 <= _scale.ScaleY * deltaManipulationScaleY && _scale.ScaleY * deltaManipulationScaleY <= 2)
            {
                // When zooming out, the offset is multiplied by the step to the fourth power,
                // which pulls the image back toward the centre: a step of 0.9 keeps about 66% of
                // it.
                if (deltaManipulationScaleX < 1 || deltaManipulationScaleY < 1)
                {
                    _translate.X *= deltaManipulationScaleX * deltaManipulationScaleX * deltaManipulationScaleX * deltaManipulationScaleX;
                    _translate.Y *= deltaManipulationScaleY * deltaManipulationScaleY * deltaManipulationScaleY * deltaManipulationScaleY;
                }
                _scale.ScaleX *= deltaManipulationScaleX;
                _scale.ScaleY *= deltaManipulationScaleY;
            }
        }

        private void Images_OnManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e) => e.Handled = true;
    }
}
