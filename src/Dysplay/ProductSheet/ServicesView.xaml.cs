/*
 * Templated control that scrolls an AnimatedScrollViewer from vertical drags on the template's
 * Touch rectangle. It also lets callers scroll by a delta, reset the scroll and hit-test a screen
 * point against the viewer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Dymbrary.Extensions;
using Bellabex;


namespace Bellabex.Modules.Dysplay.ProductSheet
{
    public class ServicesView : Control
    {
        private AnimatedScrollViewer asvBrowser;

        public ServicesViewModel ViewModel
        {
            get { return DataContext as ServicesViewModel; }
            set { DataContext = value; }
        }

        static ServicesView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ServicesView), new FrameworkPropertyMetadata(typeof(ServicesView)));
        }

        public ServicesView()
        {
            Dymbrary.Localization.ResourceManagerService.RegisterManager("Dysplay", Dysplay.ResourceManager, true);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            asvBrowser = Template.FindName("asvBrowser", this) as AnimatedScrollViewer;
            var touchRectangle = Template.FindName("Touch", this) as Rectangle;

            if (touchRectangle != null)
            {
                touchRectangle.ManipulationDelta += Grid_OnManipulationDelta;
            }
        }

        /// <summary>
        /// Subtracts deltaY from the viewer's offset. asvBrowser is null before the template is
        /// applied or when the part is missing, so these helpers need an applied template.
        /// </summary>
        public void HandleScroll(double deltaY)
        {
            asvBrowser.MyVerticalOffset -= deltaY;
        }

        public bool ScreenPointInBrowser(Point screenPoint)
        {
            return asvBrowser.ScreenPointInControl(screenPoint);
        }

        public void ResetScroll()
        {
            asvBrowser.MyVerticalOffset = 0;
        }

        private void Grid_OnManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            // Mostly horizontal deltas are ignored and left unhandled so they bubble: X 10, Y 3 is
            // skipped, while X 2, Y -8 raises the offset by 8. Equal magnitudes count as vertical.
            if (Math.Abs(e.DeltaManipulation.Translation.Y) < Math.Abs(e.DeltaManipulation.Translation.X)) return;
            HandleScroll(e.DeltaManipulation.Translation.Y);
            e.Handled = true;
        }
    }
}
