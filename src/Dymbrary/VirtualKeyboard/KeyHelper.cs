using Dymbrary.VirtualKeyboard.Event;

namespace Dymbrary.VirtualKeyboard
{
    public static class KeyHelper
    {
        /// <summary>
        /// The command key an event carries, or ESpecialKey.Null when it carries a character.
        /// </summary>
        public static ESpecialKey GetSpecialKey(IVirtualKeyboardEvent virtualKeyboardEvent)
        {
            var keyEvent = virtualKeyboardEvent as VirtualKeyboardEvent;
            return keyEvent != null && keyEvent.IsCommandKey ? keyEvent.SpecialKey : ESpecialKey.Null;
        }
    }
}
