using System;
using System.Windows.Input;
using Dymbrary.ViewModels;
using Prism.Commands;

namespace Dymbrary.VirtualKeyboard.ViewModel
{
    /// <summary>
    /// One key of the virtual keyboard: what it shows and types in lower and upper case, or the command key it is.
    /// </summary>
    public class VirtualKeyViewModel : BaseViewModel
    {
        private readonly string _lower;
        private readonly string _upper;
        private string _label;
        private bool _isActive;

        public VirtualKeyViewModel(ESpecialKey specialKey, string lower, string upper, double width,
            Action<VirtualKeyViewModel> press)
        {
            SpecialKey = specialKey;
            _lower = lower;
            _upper = upper;
            _label = lower;
            Width = width;
            Command = new DelegateCommand(() => press(this));
        }

        /// <summary>
        /// ESpecialKey.Null for a character key.
        /// </summary>
        public ESpecialKey SpecialKey { get; }

        /// <summary>
        /// The text shown on the key; for a character key, also the text it types.
        /// </summary>
        public string Label
        {
            get { return _label; }
            private set
            {
                _label = value;
                OnPropertyChanged("Label");
            }
        }

        public double Width { get; }

        /// <summary>
        /// True while a Shift or Capslock key is on.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                OnPropertyChanged("IsActive");
            }
        }

        public ICommand Command { get; }

        /// <summary>
        /// Shows the upper or the lower case text.
        /// </summary>
        public void SetUpperCase(bool upperCase)
        {
            Label = upperCase ? _upper : _lower;
        }
    }
}
