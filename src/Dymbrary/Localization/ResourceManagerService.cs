using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Threading;

namespace Dymbrary.Localization
{
    /// <summary>
    /// Holds the kiosk's current language and the modules' resource managers. The host changes the
    /// language through ChangeLocale, which raises LocaleChanged.
    /// </summary>
    public static class ResourceManagerService
    {
        private static readonly Dictionary<string, ResourceManager> Managers = new Dictionary<string, ResourceManager>();

        public static Locale CurrentLocale { get; private set; } = new Locale(CultureInfo.CurrentUICulture.Name);

        public static event System.EventHandler<LocaleChangedEventArgs> LocaleChanged;

        /// <summary>
        /// Registers a module's resources under a name; an existing entry is replaced only when asked.
        /// </summary>
        public static void RegisterManager(string managerName, ResourceManager manager, bool replaceExisting)
        {
            lock (Managers)
            {
                if (replaceExisting || !Managers.ContainsKey(managerName))
                    Managers[managerName] = manager;
            }
        }

        /// <summary>
        /// Sets the language of the kiosk (a culture name such as "en-US") and tells the modules.
        /// </summary>
        public static void ChangeLocale(string cultureName)
        {
            var culture = CultureInfo.GetCultureInfo(cultureName);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            CurrentLocale = new Locale(culture.Name);
            LocaleChanged?.Invoke(null, new LocaleChangedEventArgs(CurrentLocale));
        }
    }
}
