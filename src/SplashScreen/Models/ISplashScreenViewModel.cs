/*
 * Declares the contract for a splash screen view model. It combines license management with
 * property change notification, so a view can bind to its loading, connection, download, timer,
 * text, image and button state, and it adds launch request and completion hooks.
 */
using Bellabex.LicenseCheck.Models;
using Bellabex.Modules.SplashScreen.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Bellabex.Modules.SplashScreen.Models
{
    public interface ISplashScreenViewModel : ILicenseManagement, INotifyPropertyChanged
    {
        event EventHandler LaunchRequested;

        bool DownloadPossible { get; set; }
        bool Connected { get; set; }
        bool KeyNeeded { get; set; }
        bool IsLoading { get; set; }
        bool TimerVisible { get; set; }
        int TimerValue { get; set; }
        int DownloadProgress { get; set; }

        string WelcomeText { get; set; }
        string IconSource { get; set; }
        string BackgroundSource { get; set; }

        /// <summary>
        /// Because this is an observable collection, bound views see buttons being added or
        /// removed.
        /// </summary>
        ObservableCollection<ButtonViewModel> ButtonCollection { get; set; }

        bool IsCloseButtonVisible { get; set; }

        void Initialize();
        void OnLaunchCompleted();
    }
}
