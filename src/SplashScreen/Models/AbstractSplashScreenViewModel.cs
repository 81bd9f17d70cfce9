using System;
using System.Collections.ObjectModel;
using Dymbrary.ViewModels;
using Bellabex.LicenseCheck.Models;
using Bellabex.Modules.SplashScreen.ViewModels;

namespace Bellabex.Modules.SplashScreen.Models
{
    /// <summary>
    /// Represents splash screen view model.
    /// </summary>
    public abstract class AbstractSplashScreenViewModel : BaseViewModel, ISplashScreenViewModel, ILicenseManagement
    {
        /// <summary>
        /// Only derived classes can create this. Fields start at their defaults: null strings,
        /// false flags, zero counters, and a null ButtonCollection until one is assigned.
        /// </summary>
        protected AbstractSplashScreenViewModel()
        {
        }

        #region (private) members

        private string _licenseStatus;
        private string _licenseKey;
        /// <summary>
        /// The flags are independent. No setter updates another, so a derived class must keep
        /// LicenseActive, KeyNeeded, Connected and DownloadPossible consistent itself.
        /// </summary>
        private bool _licenseActive;
        private bool _downloadPossible;
        private bool _connected;
        private bool _keyNeeded;
        private bool _isLoading;
        private bool _timerVisible;
        private int _timerValue;
        private int _downloadProgress;
        /// <summary>
        /// Protected so derived classes can reach it. Writing the field directly skips the
        /// WelcomeText notification, so the view and its fade animation only react to the property
        /// setter.
        /// </summary>
        protected string _welcomeText;
        private ObservableCollection<ButtonViewModel> _buttonCollection;
        private string _iconSource;
        private string _backgroundSource;
        private bool _isCloseButtonVisible;

        #endregion

        /// <summary>
        /// Subscribe license with the specified key.
        /// </summary>
        public abstract void SubscribeLicense(string licenseKey);
        /// <summary>
        /// Reset license subscription.
        /// </summary>
        public abstract void UnSubscribeLicense();
        /// <summary>
        /// Check license status.
        /// </summary>
        public abstract void CheckLicense();
        /// <summary>
        /// Initialize this module. Ie. user input, server check, etc.
        /// </summary>
        public abstract void Initialize();
        /// <summary>
        /// Gets called when the app is ready to launch.
        /// </summary>
        public abstract void OnLaunchCompleted();

        #region (public) properties

        /// <summary>
        /// Raised when the app is requested to launch.
        /// </summary>
        public event EventHandler LaunchRequested;
        protected virtual void OnLaunchRequested()
        {
            // Copied to a local first so a subscriber removed between the null check and the call
            // cannot leave a null handler to invoke.
            EventHandler handler = LaunchRequested;
            if (handler != null)
            {
                // With no subscribers nothing happens. Only derived classes can raise the launch
                // request.
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Gets or sets license status.
        /// </summary>
        public string LicenseStatus
        {
            get { return _licenseStatus; }
            set
            {
                // Like every setter here, this notifies even when the value is the same, so bound
                // elements refresh on each assignment.
                _licenseStatus = value;
                OnPropertyChanged("LicenseStatus");
            }
        }
        /// <summary>
        /// Gets or sets license key.
        /// </summary>
        public string LicenseKey
        {
            get { return _licenseKey; }
            set
            {
                _licenseKey = value;
                OnPropertyChanged("LicenseKey");
            }
        }
        /// <summary>
        /// Indicates if license is active.
        /// </summary>
        public bool LicenseActive
        {
            get { return _licenseActive; }
            set
            {
                _licenseActive = value;
                OnPropertyChanged("LicenseActive");
            }
        }
        /// <summary>
        /// Indicates if download is possible.
        /// </summary>
        public bool DownloadPossible
        {
            get { return _downloadPossible; ; }
            set
            {
                _downloadPossible = value;
                OnPropertyChanged("DownloadPossible");
            }
        }
        /// <summary>
        /// Indicates if connected.
        /// </summary>
        public bool Connected
        {
            get { return _connected; }
            set
            {
                _connected = value;
                OnPropertyChanged("Connected");
            }
        }
        /// <summary>
        /// indicates whether license is needed.
        /// </summary>
        public bool KeyNeeded
        {
            get { return _keyNeeded; }
            set
            {
                _keyNeeded = value;
                OnPropertyChanged("KeyNeeded");
            }
        }
        /// <summary>
        /// Indicates if currently loading.
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                OnPropertyChanged("IsLoading");
            }
        }
        /// <summary>
        /// Indicates if timer is currently visible.
        /// </summary>
        public bool TimerVisible
        {
            get { return _timerVisible; }
            set
            {
                _timerVisible = value;
                OnPropertyChanged("TimerVisible");
            }
        }
        /// <summary>
        /// Current value of the timer bar.
        /// </summary>
        public int TimerValue
        {
            get { return _timerValue; }
            set
            {
                // No range is enforced. The value is passed to the view exactly as assigned.
                _timerValue = value;
                OnPropertyChanged("TimerValue");
            }
        }
        /// <summary>
        /// Shows transfer progress.
        /// </summary>
        public int DownloadProgress
        {
            get { return _downloadProgress; }
            set
            {
                // Not clamped. Whatever range the bound progress display expects must be kept by
                // the caller.
                _downloadProgress = value;
                OnPropertyChanged("DownloadProgress");
            }
        }
        /// <summary>
        /// Gets or sets welcome text.
        /// </summary>
        public string WelcomeText
        {
            get { return _welcomeText; }
            set
            {
                _welcomeText = value;
                OnPropertyChanged("WelcomeText");
            }
        }
        /// <summary>
        /// Gets or sets icon source.
        /// </summary>
        public string IconSource
        {
            get { return _iconSource; }
            set
            {
                _iconSource = value;
                OnPropertyChanged("IconSource");
            }
        }
        /// <summary>
        /// Gets or sets background source.
        /// </summary>
        public string BackgroundSource
        {
            get { return _backgroundSource; }
            set
            {
                _backgroundSource = value;
                OnPropertyChanged("BackgroundSource");
            }
        }
        /// <summary>
        /// Gets or sets button collection.
        /// </summary>
        public ObservableCollection<ButtonViewModel> ButtonCollection
        {
            get { return _buttonCollection; }
            set
            {
                // Replacing the collection raises this notification. Adding to or removing from
                // the existing collection notifies through ObservableCollection instead.
                _buttonCollection = value;
                OnPropertyChanged("ButtonCollection");
            }
        }
        /// <summary>
        /// Gets or sets is close button visible.
        /// </summary>
        public bool IsCloseButtonVisible
        {
            get { return _isCloseButtonVisible; }
            set
            {
                _isCloseButtonVisible = value;
                Console.WriteLine(_isCloseButtonVisible);
                OnPropertyChanged("IsCloseButtonVisible");
            }
        }

        #endregion
    }
}
