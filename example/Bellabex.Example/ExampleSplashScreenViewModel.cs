using System.Collections.ObjectModel;
using Bellabex.Modules.SplashScreen.Models;
using Bellabex.Modules.SplashScreen.ViewModels;

namespace Bellabex.Example
{
    /// <summary>
    /// The example's licence answer. There is no licence server here and none is imitated: every
    /// licence, a key typed in included, is refused, so the launch is never requested.
    /// </summary>
    public class ExampleSplashScreenViewModel : AbstractSplashScreenViewModel
    {
        public override void Initialize()
        {
            WelcomeText = "Bienvenue";
            IsCloseButtonVisible = true;
            ButtonCollection = new ObservableCollection<ButtonViewModel>
            {
                new ButtonViewModel(() => SubscribeLicense(LicenseKey), "Valider")
            };
            CheckLicense();
        }

        public override void CheckLicense()
        {
            // No licence server answers here: the licence is refused.
            LicenseActive = false;
            KeyNeeded = true;
            LicenseStatus = "Licence refusée";
            if (LicenseActive)
                OnLaunchRequested();
        }

        public override void SubscribeLicense(string licenseKey)
        {
            LicenseKey = licenseKey;
            CheckLicense();
        }

        public override void UnSubscribeLicense()
        {
            LicenseKey = null;
            CheckLicense();
        }

        public override void OnLaunchCompleted()
        {
            IsLoading = false;
        }
    }
}
