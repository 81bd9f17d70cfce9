/*
 * Describes the buttons of the locked menu. Each item view model carries a per-language label, an
 * icon geometry, the action the button runs and an IsSafe flag that lets MenuViewModel run it
 * without asking. Three internal subclasses fill these in for quitting the application, rebooting
 * and shutting down the machine, all marked not safe; the static Shutdown, Quit and Reboot
 * properties build them. Labels are looked up from the current Dymbrary locale, and a locale
 * change raises ButtonLabel's change notification so bound text refreshes.
 */
using Dymbrary.Localization;
using Dymbrary.Models;
using Dymbrary.VirtualKeyboard;
using Dymbrary.ViewModels;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Prism.Commands;

namespace Bellabex.Modules.LockedMenu.ViewModel
{
	internal class MenuControlCloseAppViewModel : MenuControlViewModel
    {


        public MenuControlCloseAppViewModel()
        {
            // Labels are keyed by ELanguage; a locale with no entry here gives a null ButtonLabel.
            Action = CloseApp; LocalizedLabel = new Dictionary<ELanguage, string>() { { ELanguage.Fr, "Quitter" }, { ELanguage.En, "Quit" }, { ELanguage.Es, "Dejar" } };
            // The icon comes from path mini-language data parsed into a Geometry.
            IconData =
                Geometry.Parse("M10.9,17.7H0V0h10.9v1.7H1.7V16h9.1V17.7z M13,8.9L8.3,4.2v3H4.4v3.3h3.9v3L13,8.9z");
            // Not safe, so touching it asks for a password or a yes/no confirmation before Action
            // runs.
            IsSafe = false;

        }

		private void CloseApp()
		{
			// Ends the process at once with exit code 1, without going through the WPF application
			// shutdown sequence.
			Environment.Exit(1);
		}
	}

	internal class MenuControlRebootViewModel : MenuControlViewModel
    {
        public MenuControlRebootViewModel()
        {
            Action = RebootComputer; LocalizedLabel = new Dictionary<ELanguage, string>() { { ELanguage.Fr, "Redémarrer" }, { ELanguage.En, "Reboot" }, { ELanguage.Es, "Rearrancar" } };
            IconData =
        Geometry.Parse(
            "M17.1,14.2c0.5-1,0.8-2.1,0.9-3.3h-2.6c-0.1,0.7-0.3,1.4-0.5,2L17.1,14.2z M14.2,14c-0.4,0.6-0.9,1-1.5,1.5l1.3,2.3c0.9-0.6,1.8-1.5,2.4-2.4L14.2,14z M11.7,16.2c-0.6,0.3-1.3,0.5-2,0.5v2.6c1.2-0.1,2.3-0.4,3.3-0.9L11.7,16.2z M8.4,16.7c-3.2-0.3-5.8-3-5.8-6.4c0-2.1,1.1-4,2.7-5.2L4,2.8c-2.4,1.6-4,4.4-4,7.5c0,4.8,3.7,8.7,8.4,9L8.4,16.7L8.4,16.7z M15.4,9.7H18c-0.1-1.2-0.4-2.3-0.9-3.3l-2.2,1.3C15.2,8.3,15.3,9,15.4,9.7z M14.2,6.6l2.3-1.3c-0.6-0.9-1.5-1.8-2.4-2.4l-1.3,2.3C13.3,5.5,13.8,6,14.2,6.6z M7.7,0h2.6v7.7H7.7V0z");
    		IsSafe = false;
		}
		private void RebootComputer()
		{
			// Runs the Windows shutdown tool: /r restarts, /t 0 gives no delay, and /f closes
			// running applications without waiting for them.
			Process.Start("shutdown", "/r /t 0 /f");
		}
	}

	internal class MenuControlShutdownViewModel : MenuControlViewModel
    {
        public MenuControlShutdownViewModel()
        {
            Action = ShutdownComputer; LocalizedLabel = new Dictionary<ELanguage, string>() { { ELanguage.Fr, "Arrêter" }, { ELanguage.En, "Shutdown" }, { ELanguage.Es, "Apagar" } };
            IconData =
			Geometry.Parse(
				"M18,10.3c0,5-4,9-9,9s-9-4-9-9c0-3.1,1.6-5.8,4-7.5l1.3,2.2c-1.6,1.2-2.7,3.1-2.7,5.2c0,3.6,2.9,6.4,6.4,6.4s6.4-2.9,6.4-6.4c0-2.1-1.1-4-2.7-5.2L14,2.8C16.4,4.4,18,7.2,18,10.3z M7.7,7.7h2.6V0H7.7V7.7z");
    		IsSafe = false;
		}

		private void ShutdownComputer()
		{
			// /s powers off instead of restarting; the other flags match the reboot item.
			Process.Start("shutdown", "/s /t 0 /f");
		}
	}

	public class MenuControlViewModel : BaseViewModel
	{
		/// <summary>
		/// Each read builds a new instance, so two reads give two distinct items with separate
		/// labels and commands.
		/// </summary>
		public static MenuControlViewModel Shutdown {get {return new MenuControlShutdownViewModel();}}
        public static MenuControlViewModel Quit {get {return new MenuControlCloseAppViewModel();}}
		public static MenuControlViewModel Reboot {get {return new MenuControlRebootViewModel();}}

		public ICommand TouchCommand { get; set; }

        public string ButtonLabel
        {
            // Converts the current locale name to an ELanguage and looks that key up. The TryParse
            // result is ignored, so the key used is whatever the out value holds after parsing.
            get {
                ELanguage language;
                ELanguageExtensions.TryParse(Dymbrary.Localization.ResourceManagerService.CurrentLocale.Name, out language);
                if(LocalizedLabel.ContainsKey(language))
                {
                    return LocalizedLabel[language];
                }

                return null;
            }
            set
            {
                // Writes into LocalizedLabel for the current language only; other languages keep
                // their text.
                ELanguage language;
                ELanguageExtensions.TryParse(Dymbrary.Localization.ResourceManagerService.CurrentLocale.Name, out language);
                LocalizedLabel[language] = value;
                OnPropertyChanged("ButtonLabel");
            }
        }

        private string _buttonLabel;

        public Dictionary<ELanguage, string> LocalizedLabel { get; set; }

        public Geometry IconData
        {
            get {return _iconData;}
            set
            {
                _iconData = value;
                OnPropertyChanged("IconData");
            }
        }

        private Geometry _iconData;

        public Action Action
        {
            get {return _action;}
            set
            {
                _action = value;
                OnPropertyChanged("Action");
            }
        }

        private Action _action;

		private bool _isSafe;
		public bool IsSafe
		{
			get {return _isSafe;}
			set
			{
				_isSafe = value;
			}
		}

		public MenuControlViewModel()
        {
            Dymbrary.Localization.ResourceManagerService.LocaleChanged+=this.OnLocaleChanged;
        }

		private  void OnLocaleChanged(object sender, Dymbrary.Localization.LocaleChangedEventArgs e)
		{
			// The self-assignment goes through the setter to raise ButtonLabel's change
			// notification in the new locale. When that language has no entry, null is stored
			// under it.
			ButtonLabel = ButtonLabel;
		}
	}
}
