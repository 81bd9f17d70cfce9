/*
 * Runs the locked menu's items behind a guard. AddItemInMenu gives each item a TouchCommand. A
 * touch records the item passed as the command parameter as current, then either shows the
 * password panel, runs a safe item at once, or asks a yes/no question before running it. The
 * password and confirmation commands finish the flow by hiding their panel and running the current
 * item's action, so they rely on a touch having happened first.
 */
using Bellabex.Modules.LockedMenu.ViewModel.StrategyPattern;
using Prism.Commands;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Dymbrary.UiElements;
using Dymbrary.ViewModels;

namespace Bellabex.Modules.LockedMenu.ViewModel
{
    public class MenuViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the items in the order they were added. The setter is private, so the collection
        /// object stays the same after construction.
        /// </summary>
        private ObservableCollection<MenuControlViewModel> _menuControlViewModels;
        private MenuControlViewModel _currentMenuItemViewModel;
        public ICommand OnPasswordCheckedCommand { get; set; }
        public ICommand OnConfirmationAcceptCommand { get; set; }
        public ICommand OnConfirmationRefusedCommand { get; set; }

        public bool PasswordVisible
        {
            get {return _passwordVisible;}
            set
            {
                _passwordVisible = value;
                OnPropertyChanged("PasswordVisible");
            }
        }

        private bool _passwordVisible;

        public bool ConfirmationVisible
        {
            get {return _confirmationVisible;}
            set
            {
                _confirmationVisible = value;
                OnPropertyChanged("ConfirmationVisible");
            }
        }

        private bool _confirmationVisible;

		public ObservableCollection<MenuControlViewModel> MenuControlViewModels
        {
            get {return _menuControlViewModels;}
            private set {_menuControlViewModels = value;}
        }

        /// <summary>
        /// Decides on each touch whether the password panel is needed. It must be set before the
        /// first touch.
        /// </summary>
        private CheckToExecuteAction _checkToExecuteAction;
        public CheckToExecuteAction ToExecuteAction
        {
            get {return _checkToExecuteAction;}
            set
            {
                _checkToExecuteAction = value;
                OnPropertyChanged("ToExecuteAction");
            }
        }

        public MenuViewModel()
        {
            _menuControlViewModels = new ObservableCollection<MenuControlViewModel>();
            OnPasswordCheckedCommand = new DelegateCommand(PasswordChecked);
            OnConfirmationAcceptCommand = new DelegateCommand(AcceptConfirmation);
            OnConfirmationRefusedCommand = new DelegateCommand(RefuseConfirmation);
            PasswordVisible = false;
		}

        /// <summary>
        /// Only hides the confirmation panel; the current item stays recorded and its action does
        /// not run.
        /// </summary>
        private void RefuseConfirmation()
        {
            ConfirmationVisible = false;
        }

        private void AcceptConfirmation()
        {
            ConfirmationVisible = false;
            _currentMenuItemViewModel.Action();
        }

        /// <summary>
        /// Bound to OnPasswordCheckedCommand. It hides the password panel, then runs the item
        /// recorded by the last touch.
        /// </summary>
        private void PasswordChecked()
        {
            PasswordVisible = false;
            _currentMenuItemViewModel.Action();
        }

        public void AddItemInMenu(MenuControlViewModel menuControlViewModel)
        {
            // The recorded item is the command parameter, not menuControlViewModel, so the view
            // must pass the item as CommandParameter for the right action to run.
            menuControlViewModel.TouchCommand = new DelegateCommand<MenuControlViewModel>(model =>
                                                                      {
                                                                          _currentMenuItemViewModel = model;
                                                                          // The password check takes precedence over IsSafe:
                                                                          // when it returns true, even a safe item waits for
                                                                          // PasswordChecked. For example, Quit (IsSafe false)
                                                                          // with the check returning false opens the modal
                                                                          // message box and runs only on Yes.
                                                                          if (ToExecuteAction.CheckToExecute())
                                                                          {
                                                                              PasswordVisible = true;
                                                                          }
                                                                          else if (model.IsSafe)
                                                                          {
                                                                              _currentMenuItemViewModel.Action();
                                                                          }
                                                                          else
                                                                          {
                                                                              // Blocks until the user answers; any answer other
                                                                              // than Yes leaves the action unrun.
                                                                              var result = DymMessageBox.Show("Etes vous sur de vouloir continuer", "Confirmation",
                                                                                    MessageBoxButton.YesNo);
                                                                              if (result == MessageBoxResult.Yes)
                                                                              {
                                                                                  _currentMenuItemViewModel.Action();
                                                                              }
                                                                          }

                                                                      });
            _menuControlViewModels.Add(menuControlViewModel);
        }
    }
}
