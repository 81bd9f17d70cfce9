namespace Dymbrary.VirtualKeyboard
{
    /// <summary>
    /// The command keys of the virtual keyboard. The screens that listen to the keyboard name the same keys
    /// differently (Ent, Escape, ToogleReturn, Back, Previous, Next), so those names are aliases of the same values.
    /// </summary>
    public enum ESpecialKey
    {
        /// <summary>
        /// Not a command key: the event carries a character.
        /// </summary>
        Null = 0,

        /// <summary>
        /// Validates the entry.
        /// </summary>
        Enter,
        Ent = Enter,

        /// <summary>
        /// Closes the keyboard.
        /// </summary>
        Exit,
        Escape = Exit,
        ToogleReturn = Exit,

        /// <summary>
        /// Deletes the character before the caret.
        /// </summary>
        Backspace,
        Back = Backspace,

        /// <summary>
        /// Moves the caret one character to the left.
        /// </summary>
        Left,
        Previous = Left,

        /// <summary>
        /// Moves the caret one character to the right.
        /// </summary>
        Right,
        Next = Right,

        /// <summary>
        /// Upper case for the next character. Handled by the keyboard itself, never raised.
        /// </summary>
        Shift,

        /// <summary>
        /// Upper case until pressed again. Handled by the keyboard itself, never raised.
        /// </summary>
        Capslock,

        /// <summary>
        /// A key that this layout does not have; listeners may name it, the keyboard never raises it.
        /// </summary>
        X
    }
}
