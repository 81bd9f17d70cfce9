/*
 * Hosts a CefSharp-based CustomWebBrowser inside the XAML's windowFormHost and points it at the
 * view model's Address. On every Loaded it calls ViewModel.Initialize. The first time, it builds
 * the browser with script-opened windows disabled and hosts it; on later loads it only navigates
 * the existing browser. MEF creates a separate instance per import, so each view owns its browser.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition ;
using Bellabex.CefSharp.WinForms;
using Bellabex.Modules.Webbrowser;

using CefSharp;

namespace Bellabex.Modules.Webbrowser.Views
{
    /// <summary>
    /// Interaction logic for WebBrowserCefSharp.xaml
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class WebBrowserCefSharp
    {
        #region Fields

        private CustomWebBrowser _customWebBrowser;
        
        #endregion
        #region Properties

        [Import]
        public WebBrowserCefSharpViewModel ViewModel
        {
            get { return DataContext as WebBrowserCefSharpViewModel; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Assigning Browser before the first Loaded makes OnLoaded take the existing-browser
        /// branch, so it only loads the address and never places that browser in windowFormHost.
        /// </summary>
        public CustomWebBrowser Browser
        {
            get { return _customWebBrowser; }
            set { _customWebBrowser = value; }
        }

        #endregion

        #region Constructors

        public WebBrowserCefSharp()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }
        
        #endregion
        #region Methods
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ViewModel.Initialize();
            if (_customWebBrowser == null)
            {
                _customWebBrowser = new CustomWebBrowser(ViewModel.Address);
                // With JavascriptOpenWindows disabled, page scripts cannot open new windows. The
                // settings are given before hosting creates the native browser.
                _customWebBrowser.Browser.BrowserSettings = new BrowserSettings() { JavascriptOpenWindows = CefState.Disabled };
                windowFormHost.Child = _customWebBrowser;
            }
            else
            {
                LoadAddress(ViewModel.Address);
            }
        }

        /// <summary>
        /// Needs the browser to exist, which happens on the first Loaded; before that,
        /// _customWebBrowser is null.
        /// </summary>
        public void LoadAddress(string address)
        {
            _customWebBrowser.LoadAddress(address);
        }
        #endregion

    }
}
