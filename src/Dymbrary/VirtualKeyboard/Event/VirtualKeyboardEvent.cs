namespace Dymbrary.VirtualKeyboard.Event
{
    /// <summary>
    /// The event the virtual keyboard raises for each key press.
    /// </summary>
    public class VirtualKeyboardEvent : IVirtualKeyboardEvent
    {
        private readonly string _value;

        /// <summary>
        /// A character key typing the given text.
        /// </summary>
        public VirtualKeyboardEvent(string value)
        {
            _value = value ?? string.Empty;
            SpecialKey = ESpecialKey.Null;
        }

        /// <summary>
        /// A command key.
        /// </summary>
        public VirtualKeyboardEvent(ESpecialKey specialKey)
        {
            _value = string.Empty;
            SpecialKey = specialKey;
        }

        public ESpecialKey SpecialKey { get; }

        public bool IsCommandKey
        {
            get { return SpecialKey != ESpecialKey.Null; }
        }

        public string GetValue()
        {
            return _value;
        }
    }
}
