/*
 * Payload of KeyboardEvent: the element that raised it and whether it gained focus.
 */
namespace Bellabex.Modules.LockedMenu.Events
{
    public class CustomKeyboardEventArgs
    {
        public object Sender { get; set; }
        public bool GotFocus { get; set; }
    }
}
