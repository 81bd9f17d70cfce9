/*
 * A Prism pub-sub event that ScreenMenuViewModel subscribes to for keyboard focus changes.
 */
using Prism.Events;

namespace Bellabex.Modules.LockedMenu.Events
{
    public class KeyboardEvent : PubSubEvent<CustomKeyboardEventArgs> { }
}
