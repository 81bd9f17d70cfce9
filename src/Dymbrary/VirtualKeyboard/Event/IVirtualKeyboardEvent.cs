namespace Dymbrary.VirtualKeyboard.Event
{
    /// <summary>
    /// A key pressed on the virtual keyboard: a character, or a command key (see KeyHelper.GetSpecialKey).
    /// </summary>
    public interface IVirtualKeyboardEvent
    {
        /// <summary>
        /// True for a command key (Enter, Backspace ...), false for a character.
        /// </summary>
        bool IsCommandKey { get; }

        /// <summary>
        /// The text the key types (empty for a command key).
        /// </summary>
        string GetValue();
    }
}
