// Stand-in for CefSharp.WinForms' ChromiumWebBrowser: a WinForms control that keeps the address it is given and its
// settings; it renders nothing.
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control
    {
        public ChromiumWebBrowser(string address)
        {
            Address = address;
        }

        public string Address { get; private set; }

        public BrowserSettings BrowserSettings { get; set; }

        public void Load(string address)
        {
            Address = address;
        }
    }
}
