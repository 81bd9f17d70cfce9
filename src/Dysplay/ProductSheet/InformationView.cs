/*
 * Shows product information in an AnimatedScrollViewer taken from the template, and scrolls it
 * either through vertical drags on a template rectangle named Touch or through calls to
 * HandleScroll and ResetScroll.
 */
using Dymbrary.Extensions;
using Dymbrary.Localization;
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml.Serialization;
using Dymbrary.Utils;


namespace Bellabex.Modules.Dysplay.ProductSheet
{
    public class InformationView : System.Windows.Controls.Control
    {

        public InformationViewModel ViewModel
        {
            get { return DataContext as InformationViewModel; }
            set { DataContext = value; }
        }

        static InformationView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InformationView), new FrameworkPropertyMetadata(typeof(InformationView)));
        }

        public InformationView()
        {
            // Registers the Dysplay resource manager each time a view is constructed.
            ResourceManagerService.RegisterManager("Dysplay", Dysplay.ResourceManager, true);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Without the Touch rectangle in the template, no drag handler is attached.
            var gdTouch = Template.FindName("Touch", this) as Rectangle;
            if (gdTouch != null)
            {
                gdTouch.ManipulationDelta += Grid_OnManipulationDelta;
            }
            asvBrowser = Template.FindName("asvBrowser", this) as AnimatedScrollViewer;
        }

        public void HandleScroll(double deltaY)
        {
            // Subtracting the delta makes a downward drag lower the offset, so the content follows
            // the finger.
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

        AnimatedScrollViewer asvBrowser;



        void Grid_OnManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            // Only drags whose vertical motion is at least as large as their horizontal motion
            // scroll the content and are marked handled.
            if (Math.Abs(e.DeltaManipulation.Translation.Y) >= Math.Abs(e.DeltaManipulation.Translation.X))
            {
                HandleScroll(e.DeltaManipulation.Translation.Y);
                e.Handled = true;
            }
        }
    }
}
