/*
 * Prism pub/sub event whose payload pairs the publishing object with a MediaModel item.
 */
using System;
using Dymbrary.Models;
using Prism.Events;

namespace Bellabex.Modules.Dysplay.Events
{
    public class DisplayImageEventArgs : EventArgs
    {
        public object Sender { get; set; }
        public MediaModel Media { get; set; }
    }

    public class DisplayImageEvent : PubSubEvent<DisplayImageEventArgs>
    {
    }
}
