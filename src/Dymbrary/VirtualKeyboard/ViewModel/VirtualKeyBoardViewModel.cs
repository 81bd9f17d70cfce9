using System;
using System.Linq;
using Dymbrary.ViewModels;
using Dymbrary.VirtualKeyboard.Event;

namespace Dymbrary.VirtualKeyboard.ViewModel
{
    /// <summary>
    /// An AZERTY keyboard: rows of keys; each key press raises OnVirtualKeyboardEvent with its character or command
    /// key. Shift (for the next character) and Capslock (until pressed again) switch the case and raise nothing.
    /// </summary>
    public class VirtualKeyBoardViewModel : BaseViewModel
    {
        private const double KeyWidth = 60;
        private const double WideKeyWidth = 124;

        private bool _isManipulable;
        private bool _shift;
        private bool _capslock;

        public VirtualKeyBoardViewModel()
        {
            Rows = new[]
            {
                Characters("1234567890", "&é\"'(-è_çà")
                    .Concat(new[] { Special(ESpecialKey.Backspace, "⌫") }).ToArray(),
                Characters("azertyuiop", "AZERTYUIOP")
                    .Concat(new[] { Special(ESpecialKey.Enter, "↵") }).ToArray(),
                Characters("qsdfghjklm@", "QSDFGHJKLM@"),
                new[] { Special(ESpecialKey.Shift, "⇧") }
                    .Concat(Characters("wxcvbn,./", "WXCVBN?;:")).ToArray(),
                new[]
                {
                    Special(ESpecialKey.Capslock, "⇪"),
                    Special(ESpecialKey.Left, "←", KeyWidth),
                    new VirtualKeyViewModel(ESpecialKey.Null, " ", " ", 380, Press),
                    Special(ESpecialKey.Right, "→", KeyWidth),
                    Special(ESpecialKey.Exit, "✕")
                }
            };
        }

        /// <summary>
        /// Raised for every key but Shift and Capslock.
        /// </summary>
        public event Action<object, IVirtualKeyboardEvent> OnVirtualKeyboardEvent;

        /// <summary>
        /// Raised after the Enter key's OnVirtualKeyboardEvent.
        /// </summary>
        public event Action EnterPressed;

        /// <summary>
        /// Raised after the Exit (Escape) key's OnVirtualKeyboardEvent.
        /// </summary>
        public event Action EscapePressed;

        /// <summary>
        /// The key rows, top to bottom.
        /// </summary>
        public VirtualKeyViewModel[][] Rows { get; }

        /// <summary>
        /// When true, the keyboard view can be dragged by touch.
        /// </summary>
        public bool IsManipulable
        {
            get { return _isManipulable; }
            set
            {
                _isManipulable = value;
                OnPropertyChanged("IsManipulable");
            }
        }

        private VirtualKeyViewModel[] Characters(string lower, string upper)
        {
            return lower.Select((c, i) => new VirtualKeyViewModel(ESpecialKey.Null, c.ToString(), upper[i].ToString(),
                KeyWidth, Press)).ToArray();
        }

        private VirtualKeyViewModel Special(ESpecialKey specialKey, string label, double width = WideKeyWidth)
        {
            return new VirtualKeyViewModel(specialKey, label, label, width, Press);
        }

        private void Press(VirtualKeyViewModel key)
        {
            switch (key.SpecialKey)
            {
                case ESpecialKey.Null:
                    OnVirtualKeyboardEvent?.Invoke(this, new VirtualKeyboardEvent(key.Label));
                    if (_shift)
                    {
                        _shift = false;
                        UpdateCase();
                    }
                    return;
                case ESpecialKey.Shift:
                    _shift = !_shift;
                    UpdateCase();
                    return;
                case ESpecialKey.Capslock:
                    _capslock = !_capslock;
                    UpdateCase();
                    return;
            }

            OnVirtualKeyboardEvent?.Invoke(this, new VirtualKeyboardEvent(key.SpecialKey));
            if (key.SpecialKey == ESpecialKey.Enter)
                EnterPressed?.Invoke();
            else if (key.SpecialKey == ESpecialKey.Exit)
                EscapePressed?.Invoke();
        }

        private void UpdateCase()
        {
            bool upperCase = _shift != _capslock;
            foreach (var key in Rows.SelectMany(row => row))
            {
                key.SetUpperCase(upperCase);
                if (key.SpecialKey == ESpecialKey.Shift)
                    key.IsActive = _shift;
                else if (key.SpecialKey == ESpecialKey.Capslock)
                    key.IsActive = _capslock;
            }
        }
    }
}
