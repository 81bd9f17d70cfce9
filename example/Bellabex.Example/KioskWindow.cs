/*
 * Builds the kiosk's maximized window when it is constructed. A MEF container over the assembly
 * that defines IUpdatableModule supplies each module's view model and view. The view models are
 * updated with parameters read from the application settings, and the views go into a black
 * TabControl. A password lock screen with shutdown, reboot and quit entries is laid over the tabs
 * in a single Grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Configuration;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Bellabex.Modules;
using Bellabex.Modules.Horoscope.Model;
using Bellabex.Modules.Horoscope.View;
using Bellabex.Modules.Horoscope.ViewModel;
using Bellabex.Modules.ImageViewer;
using Bellabex.Modules.LockedMenu.Model;
using Bellabex.Modules.LockedMenu.View;
using Bellabex.Modules.LockedMenu.ViewModel;
using Bellabex.Modules.SnowWeather;
using Bellabex.Modules.Weather;
using Bellabex.Modules.Webbrowser;
using Bellabex.Modules.Webbrowser.Helper;
using Dymbrary.Extensions;

namespace Bellabex.Example
{
    /// <summary>
    /// The kiosk's window: composes the modules through MEF, gives the updatable ones their
    /// parameters and shows their views, under the lock screen.
    /// </summary>
    public class KioskWindow : Window
    {
        public KioskWindow()
        {
            WindowState = WindowState.Maximized;
            var settings = ConfigurationManager.AppSettings;
            // Every part below is looked up in this one catalog; GetExportedValue throws when a
            // type has no export or more than one.
            var container = new CompositionContainer(new AssemblyCatalog(typeof(IUpdatableModule).Assembly));

            container.GetExportedValue<WeatherViewModel>().UpdateModule(new WeatherUpdateParameters(settings["WeatherLocation"], EWeatherMode.KioskInfo));
            // A relative ImageFolder is resolved against the process's current directory, not the
            // executable's; a missing setting makes GetFullPath throw.
            container.GetExportedValue<ImageViewerViewModel>().UpdateModule(new ImageViewerUpdateParameters(Path.GetFullPath(settings["ImageFolder"])));
            container.GetExportedValue<HoroscopeViewModel>().UpdateModule(new HoroscopeUpdateParameters());
            container.GetExportedValue<SnowWeatherViewModel>().UpdateModule(new SnowWeatherUpdateParameters());
            var browserViewModel = container.GetExportedValue<WebbrowserViewModel>();
            browserViewModel.UpdateModule(new WebbrowserUpdateParameters(ConfigHelper.GetWebbrowserConfig(Path.GetFullPath(settings["BrowserConfigFolder"]))));
            var browserView = container.GetExportedValue<WebbrowserView>();
            // The browser view is handed this updated view model explicitly before it is placed in
            // a tab.
            browserView.ViewModel = browserViewModel;

            var tabs = new TabControl { Background = System.Windows.Media.Brushes.Black };
            tabs.Items.Add(new TabItem { Header = "Météo", Content = container.GetExportedValue<WeatherView>() });
            tabs.Items.Add(new TabItem { Header = "Neige", Content = container.GetExportedValue<SnowWeatherView>() });
            tabs.Items.Add(new TabItem { Header = "Horoscope", Content = container.GetExportedValue<HoroscopeView>() });
            tabs.Items.Add(new TabItem { Header = "Images", Content = container.GetExportedValue<ImageViewerView>() });
            tabs.Items.Add(new TabItem { Header = "Web", Content = browserView });

            var menu = new List<MenuControlViewModel> { MenuControlViewModel.Shutdown, MenuControlViewModel.Reboot, MenuControlViewModel.Quit };
            // A missing LockScreenPassword setting gives an empty SecureString through
            // ToSecureString, not an exception.
            var lockScreen = new ScreenMenu { DataContext = new ScreenMenuViewModel(ELockScreenType.Security, menu, settings["LockScreenPassword"].ToSecureString()) };

            var root = new Grid();
            root.Children.Add(tabs);
            // Added after the tabs in the same Grid cell, the lock screen is drawn over them.
            root.Children.Add(lockScreen);
            Content = root;
        }
    }
}
