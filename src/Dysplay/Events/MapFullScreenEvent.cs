/*
 * Prism pub/sub event that reuses OpenWebBrowserEventArgs as its payload type.
 */
using Prism.Events;

namespace Bellabex.Modules.Dysplay.Events
{
    public class MapFullScreenEvent : PubSubEvent<OpenWebBrowserEventArgs>
    {
        public MapFullScreenEvent() :
            base()
        {

        }
    }
}
