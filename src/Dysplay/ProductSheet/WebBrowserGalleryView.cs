/*
 * A templated control styled by the default style keyed to its own type, with a
 * WebBrowserGalleryViewModel as its data context.
 */
using Bellabex.CefSharp.WinForms;
using Dymbrary.Localization;
using Dymbrary.View;
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.Dysplay.ProductSheet
{
    public class WebBrowserGalleryView : Control
    {
        CustomWebBrowser _customWebBrowser;

        public WebBrowserGalleryViewModel ViewModel { get { return DataContext as WebBrowserGalleryViewModel; } set { DataContext = value; } }
        static WebBrowserGalleryView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WebBrowserGalleryView), new FrameworkPropertyMetadata(typeof(WebBrowserGalleryView)));
        }

        public WebBrowserGalleryView()
        {
            // Registers the module's resource manager under the "Dysplay" key each time an
            // instance is constructed.
            ResourceManagerService.RegisterManager("Dysplay", Dysplay.ResourceManager, true);
        }

    }
}
