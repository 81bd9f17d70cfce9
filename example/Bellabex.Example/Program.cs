using System;
using System.Windows;
using Bellabex.Modules.SplashScreen.Views;

namespace Bellabex.Example
{
    /// <summary>
    /// Shows the splash screen; the kiosk window opens only when the splash screen asks for the
    /// launch, which it does for an active licence alone.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var app = new Application { ShutdownMode = ShutdownMode.OnLastWindowClose };
            var splashViewModel = new ExampleSplashScreenViewModel();
            var splash = new Bellabex.Modules.SplashScreen.Views.SplashScreen { ViewModel = splashViewModel };
            splashViewModel.LaunchRequested += (sender, e) =>
            {
                new KioskWindow().Show();
                splash.Close();
                splashViewModel.OnLaunchCompleted();
            };
            splashViewModel.Initialize();
            app.Run(splash);
        }
    }
}
