/*
 * Prism pub/sub event whose payload pairs the publishing object with a WebLink; the map
 * full-screen event reuses it.
 */
using Dymbrary.Models;
using Prism.Events;

namespace Bellabex.Modules.Dysplay.Events
{
    public class OpenWebBrowserEventArgs : System.EventArgs
    {
        public object Sender { get; set; }
        public WebLink Media { get; set; }
    }

    public class OpenWebBrowserEvent : PubSubEvent<OpenWebBrowserEventArgs>
    {
    }
}
