using System;
using System.Collections.Generic;
using System.Security;
using System.IO;
using System.Text;
using Bellabex.LicenseCheck;
using Dymbrary.Cryption;
using Dymbrary.Extensions;
using Dymbrary.Utils;
using Dymbrary.ViewModels;
using System.Windows.Input;
using Bellabex.Modules.LockedMenu.Events;
using Bellabex.Modules.LockedMenu.Model;
using Bellabex.Modules.LockedMenu.ViewModel.StrategyPattern;
using Bellabex.Modules.Dysplay;
using Prism.Events;

namespace Bellabex.Modules.LockedMenu.ViewModel
{
    public class ScreenMenuViewModel : BaseViewModel
    {
        private ICommand _validatePasswordCommand;
        private MenuViewModel _currentMenuViewModel;
        private bool _menuVisibility;
        private string _errorMsg;
        private bool _lockBackground;
        private SecureString _password;
        private SecureString _securePassword;
        private byte[] _bytePassword;
        private string _currentPassword;
        private string _pemPathFile;
        /// <summary>
        /// Raised through HidePasswordMode after a correct password.
        /// </summary>
        public event EventHandler ResetPassword;


        private bool _isKeyboardVisible = false;
        public bool IsKeyboardVisible
        {
            get => _isKeyboardVisible;
            set
            {
                _isKeyboardVisible = value;
                OnPropertyChanged("IsKeyboardVisible");
            }
        }

        public ICommand OnBackButtonCommand { get; set; }
        public ICommand CloseButtonCommand { get; set; }

        /// <summary>
        /// Static, so all instances and all publishers share one aggregator, and a KeyboardEvent
        /// published anywhere reaches every subscribed instance.
        /// </summary>
        public static IEventAggregator EventAggregator = new EventAggregator();

        public ScreenMenuViewModel(ELockScreenType lockScreenType, List<MenuControlViewModel> menuControls, string pathPEMFile = null, string currentPassword = null)
        {
            Console.WriteLine("path pem file");
            Console.WriteLine(pathPEMFile);
            // With None the constructor returns at once, so the menu, the commands and the
            // strategy stay null.
            if (lockScreenType == ELockScreenType.None)
                return;
            CurrentMenuViewModel = new MenuViewModel();
            OnBackButtonCommand = new Prism.Commands.DelegateCommand(OnButtonExecute);
            CloseButtonCommand = new Prism.Commands.DelegateCommand(CloseButton);
            ValidatePasswordCommand = new Prism.Commands.DelegateCommand(OnPwdValidate);
            foreach (var menuControl in menuControls)
                _currentMenuViewModel.AddItemInMenu(menuControl);
            CurrentPassword = currentPassword;
            PemPathFile = pathPEMFile;
            if (lockScreenType == ELockScreenType.Security && _currentPassword != null)
                _currentMenuViewModel.ToExecuteAction = new PasswordToExecuteAction();
            else
            if (_currentPassword == null || lockScreenType == ELockScreenType.NoSecurity)
                _currentMenuViewModel.ToExecuteAction = new ConfirmToExecuteAction();
            if (lockScreenType == ELockScreenType.NoSecurity)
                return;
            EventAggregator.GetEvent<KeyboardEvent>().Subscribe(OnFocusChanged);
        }


        /// <summary>
        /// The same steps as the string constructor, but the password is kept as a SecureString,
        /// which OnPwdValidate checks in its second branch.
        /// </summary>
        public ScreenMenuViewModel(ELockScreenType lockScreenType, List<MenuControlViewModel> menuControls, SecureString currentPassword = null)
        {
            if (lockScreenType == ELockScreenType.None)
                return;
            CurrentMenuViewModel = new MenuViewModel();
            OnBackButtonCommand = new Prism.Commands.DelegateCommand(OnButtonExecute);
            CloseButtonCommand = new Prism.Commands.DelegateCommand(CloseButton);
            ValidatePasswordCommand = new Prism.Commands.DelegateCommand(OnPwdValidate);
            foreach (var menuControl in menuControls)
                _currentMenuViewModel.AddItemInMenu(menuControl);
            SecurePassword = currentPassword;
            if (lockScreenType == ELockScreenType.Security && _securePassword != null)
                _currentMenuViewModel.ToExecuteAction = new PasswordToExecuteAction();
            else
            if (_securePassword == null || lockScreenType == ELockScreenType.NoSecurity)
                _currentMenuViewModel.ToExecuteAction = new ConfirmToExecuteAction();
            if (lockScreenType == ELockScreenType.NoSecurity)
                return;
            EventAggregator.GetEvent<KeyboardEvent>().Subscribe(OnFocusChanged);
        }
        /// <summary>
        /// The same steps again with a byte array, which is compared directly with the bytes of the
        /// entered password.
        /// </summary>
        public ScreenMenuViewModel(ELockScreenType lockScreenType, List<MenuControlViewModel> menuControls, byte[] currentPassword = null)
        {
            if (lockScreenType == ELockScreenType.None)
                return;
            CurrentMenuViewModel = new MenuViewModel();
            OnBackButtonCommand = new Prism.Commands.DelegateCommand(OnButtonExecute);
            CloseButtonCommand = new Prism.Commands.DelegateCommand(CloseButton);
            ValidatePasswordCommand = new Prism.Commands.DelegateCommand(OnPwdValidate);
            foreach (var menuControl in menuControls)
                _currentMenuViewModel.AddItemInMenu(menuControl);
            BytePassword = currentPassword;
            if (lockScreenType == ELockScreenType.Security && _bytePassword != null)
                _currentMenuViewModel.ToExecuteAction = new PasswordToExecuteAction();
            else
            if (_bytePassword == null || lockScreenType == ELockScreenType.NoSecurity)
                _currentMenuViewModel.ToExecuteAction = new ConfirmToExecuteAction();
            if (lockScreenType == ELockScreenType.NoSecurity)
                return;
            EventAggregator.GetEvent<KeyboardEvent>().Subscribe(OnFocusChanged);
        }

        /// <summary>
        /// Gaining focus shows the keyboard, the password field and the menu together; losing focus
        /// hides all three.
        /// </summary>
        private void OnFocusChanged(CustomKeyboardEventArgs args)
        {
            IsKeyboardVisible = args.GotFocus;
            CurrentMenuViewModel.PasswordVisible = args.GotFocus;
            MenuVisibility = args.GotFocus;
        }

        /// <summary>
        /// Has the same effect as a focus loss, but is triggered by the close command.
        /// </summary>
        private void CloseButton()
        {
            IsKeyboardVisible = false;
            CurrentMenuViewModel.PasswordVisible = false;
            MenuVisibility = false;
        }

        public ICommand ValidatePasswordCommand
        {
            get { return _validatePasswordCommand; }
            set { _validatePasswordCommand = value; }
        }
        public bool LockBackground
        {
            get { return _lockBackground; }
            set
            {
                _lockBackground = value;
                OnPropertyChanged("LockBackground");
            }
        }

        public string ErrorMsg
        {
            get { return _errorMsg; }
            set
            {
                _errorMsg = value;
                OnPropertyChanged("ErrorMsg");
            }
        }
        /// <summary>
        /// The password the user typed; every comparison in OnPwdValidate uses its bytes.
        /// </summary>
        public SecureString PasswordSecureString
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged("PasswordSecureString");
            }
        }
        public bool MenuVisibility
        {
            get
            {
                return _menuVisibility;
            }
            set
            {
                _menuVisibility = value;
                OnPropertyChanged("MenuVisibility");
            }
        }
        public MenuViewModel CurrentMenuViewModel
        {
            get
            {
                return _currentMenuViewModel;
            }
            set
            {
                _currentMenuViewModel = value;
                OnPropertyChanged("CurrentMenuViewModel");
            }
        }

        public string CurrentPassword
        {
            get { return _currentPassword; }
            set
            {
                _currentPassword = value;
                OnPropertyChanged("CurrentPassword");
            }
        }

        public string PemPathFile
        {
            get { return _pemPathFile; }
            set
            {
                _pemPathFile = value;
                OnPropertyChanged("PemPathFile");
            }
        }

        public SecureString SecurePassword
        {
            get { return _securePassword; }
            set
            {
                _securePassword = value;
                OnPropertyChanged("SecurePassword");
            }
        }

        public byte[] BytePassword
        {
            get { return _bytePassword; }
            set
            {
                _bytePassword = value;
                OnPropertyChanged("BytePassword");
            }
        }

        /// <summary>
        /// Clears the background lock, then notifies any ResetPassword listeners.
        /// </summary>
        private void HidePasswordMode()
        {
            LockBackground = false;
            if (ResetPassword != null)
                ResetPassword.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// The first branch needs an encrypted password, a key file path and an existing file.
        /// Otherwise SecurePassword and then BytePassword are tried, in that order. A skipped or
        /// failed check leaves the result false.
        /// </summary>
        private void OnPwdValidate()
        {
            bool isPasswordCorrect = false;
            if (CurrentPassword != null && PemPathFile != null && File.Exists(PemPathFile))
            {
                StringBuilder sb = new StringBuilder();
                // Each line of the key file is split at its midpoint, and both halves are
                // decrypted separately and joined. A line of length 7 splits into 3 and 4
                // characters. The lines are rebuilt with newlines, and that PEM text is then used
                // to decrypt CurrentPassword.
                using (StreamReader sr = new StreamReader(PemPathFile))
                {
                    int line_number = 0;
                    while (sr.ReadLine() is string line)
                    {
                        line_number++;
                        sb.Append(Utils.DecryptString(line.Substring(0, line.Length / 2), "_") + Utils.DecryptString(line.Substring(line.Length / 2), "_"));
                        sb.Append(Environment.NewLine);
                    }
                }
                // The decrypted password is turned into a SecureString first, so both sides are
                // converted to bytes the same way before the comparison.
                isPasswordCorrect = PasswordHashing.SequenceEquals(PasswordSecureString.ToByteArray(), RsaCryption.DecryptTextWithPEMString(CurrentPassword, sb).ToSecureString().ToByteArray());
            }
            else if (SecurePassword != null)
            {
                Console.WriteLine("test password");
                Console.WriteLine(PasswordHashing.SequenceEquals(PasswordSecureString.ToByteArray(), SecurePassword.ToByteArray()));
                isPasswordCorrect = PasswordHashing.SequenceEquals(PasswordSecureString.ToByteArray(), SecurePassword.ToByteArray());
            }
            else if (BytePassword != null)
            {
                isPasswordCorrect = PasswordHashing.SequenceEquals(PasswordSecureString.ToByteArray(), BytePassword);
            }
            else
            {
                Console.WriteLine("Le chemin du fichier semble null ou incorrect.");
            }
            // On success the error text is cleared and the keyboard is hidden around the menu's
            // command. On failure only the error text changes. In both cases the menu is hidden
            // afterwards.
            if (isPasswordCorrect)
            {
                ErrorMsg = "";
                HidePasswordMode();
                _currentMenuViewModel.OnPasswordCheckedCommand.Execute(null);
                IsKeyboardVisible = false;
            }
            else// mauvais PASSWORD
            {
                ErrorMsg = Dysplay.Dysplay.WrongPassword;
            }
            MenuVisibility = false;
        }
        /// <summary>
        /// The back button shows the menu; closing it, losing focus or any validation attempt hides
        /// it again.
        /// </summary>
        private void OnButtonExecute()
        {
            MenuVisibility = true;
        }

    }
}
