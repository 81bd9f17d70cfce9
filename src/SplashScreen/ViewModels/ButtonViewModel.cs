using System;
using System.Windows;
using System.Windows.Input;
using Dymbrary.ViewModels;
using Prism.Commands;

namespace Bellabex.Modules.SplashScreen.ViewModels
{
    /// <summary>
    /// Represents button.
    /// </summary>
    public class ButtonViewModel : BaseViewModel
    {
        #region (private) members

        /// <summary>
        /// Holds the label text shown on the button.
        /// </summary>
        private string _content;

        #endregion

        #region (public) properties

        /// <summary>
        /// Get or set button content.
        /// </summary>
        public string Content
        {
            get { return _content; }
            set
            {
                _content = value;
                // Raises the change notification on every set, even when the value is unchanged.
                OnPropertyChanged("Content");
            }
        }

        /// <summary>
        /// Create closing button.
        /// </summary>
        public static ButtonViewModel CloseButton { get { return new ButtonViewModel(new Action(() => Application.Current.Shutdown()), "X"); } }

        /// <summary>
        /// Gets or sets button command.
        /// </summary>
        public ICommand ExecuteActionCommand { get; set; }

        #endregion

        /// <summary>
        /// Create new button with specified label bound to the specified action.
        /// </summary>
        /// <param name="action">Action to be executed.</param>
        /// <param name="label">Button label.</param>
        public ButtonViewModel(Action action, string label)
        {
            // No CanExecute predicate is given, so the command always reports that it can execute
            // and the button stays enabled.
            ExecuteActionCommand = new DelegateCommand(action);
            // Assigned through the property so the view picks up the label.
            Content = label;
        }
    }
}
