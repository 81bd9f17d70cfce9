using System.Windows.Forms;
using CefSharp.WinForms;

namespace Bellabex.CefSharp.WinForms
{
    /// <summary>
    /// WinForms control that hosts a CefSharp browser filling it.
    /// </summary>
    public class CustomWebBrowser : UserControl
    {
        /// <summary>
        /// Creates the hosted browser on the given address.
        /// </summary>
        public CustomWebBrowser(string address)
        {
            Browser = new ChromiumWebBrowser(address) { Dock = DockStyle.Fill };
            Controls.Add(Browser);
        }

        /// <summary>
        /// The hosted browser.
        /// </summary>
        public ChromiumWebBrowser Browser { get; }

        /// <summary>
        /// Loads the address in the hosted browser.
        /// </summary>
        public void LoadAddress(string address)
        {
            Browser.Load(address);
        }
    }
}
