// Stand-in for CefSharp.WinForms' ChromiumWebBrowser: a WinForms control that takes the address it is given and its
// settings; it loads and renders nothing.
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control
    {
        public ChromiumWebBrowser(string address)
        {
        }

        public BrowserSettings BrowserSettings { get; set; }

        public void Load(string address)
        {
        }
    }
}
