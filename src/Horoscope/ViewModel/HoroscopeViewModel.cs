/*
 * Loads the daily horoscope RSS feed, turns its items into ZodiacSign objects and keeps
 * per-language copies on disk. Load reads today's cached French file from the temp folder, or else
 * fetches the feed when online, parses it with GetHoroscope and writes French, English and Spanish
 * files through CachingHoroscope. UpdateModule does the fetch without those checks and then sets
 * _isInitialized, which OnLocaleChanged needs before it reloads descriptions from the new
 * language's file. OnZodiacSelection picks the parsed sign matching a button's sign as
 * SelectedZodiacSign.
 */
using System;
using System.ComponentModel.Composition;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.IO;
using Dymbrary.Localization;
using Dymbrary.Utils;
using Dymbrary.ViewModels;
using Bellabex.Modules.Horoscope.Model;
using Dymbrary.Models;

namespace Bellabex.Modules.Horoscope.ViewModel
{
    /// <summary>
    /// Export with ImportingConstructor lets MEF build this view model through the parameterless
    /// constructor.
    /// </summary>
    [Export]
    public class HoroscopeViewModel : BaseViewModel, IModuleViewModel, IUpdatableModule<HoroscopeUpdateParameters>
    {
        // xml TAGS
        private const string DESCRIPTION_TAG = "description";
        /// <summary>
        /// Parsing expects the item elements as direct children of channel.
        /// </summary>
        private const string MAIN_TAG = "channel";
        private const string SIGN_TAG = "item";
        private const string DATE_TAG = "pubDate";
        /// <summary>
        /// Appended to Path.GetTempPath(); files inside are named by today's date as yyyyMMdd, a
        /// dash and a two-letter language code such as fr.
        /// </summary>
        private const string TEMP_FOLDER = "\\Bellabex\\Hotelly\\Horoscope";

        /// <summary>
        /// Created once and reused; loads clear and refill its ZodiacSigns instead of replacing it.
        /// </summary>
        private DailyHoroscope _dailyHoroscope = null;
        private ZodiacSign _selectedZodiacSign;
        private Locale _currentCulture;
        public Locale CurrentCulture
        {
            get { return _currentCulture; }
            set
            {
                _currentCulture = value;
                OnPropertyChanged("CurrentCulture");
            }
        }

        // The host's appSettings key HoroscopeFeedUrl, else the feed's address.
        private readonly string urlRessFeed = ConfigurationManager.AppSettings["HoroscopeFeedUrl"] ?? "http://www.astrocenter.fr/fr/feeds/rss-horoscope-jour.aspx?";

        [ImportingConstructor]
        public HoroscopeViewModel()
        {
            _dailyHoroscope = new DailyHoroscope();
            // Starting as Unavailable makes the first GetHoroscope call run Load.
            _dailyHoroscope.HoroscopeStatus = EHoroscopeStatus.Unavailable;

            ResourceManagerService.LocaleChanged += OnLocaleChanged;
            CurrentCulture = ResourceManagerService.CurrentLocale;
        }

        private void OnLocaleChanged(object sender, LocaleChangedEventArgs e)
        {
            // Before UpdateModule has written the day's language files they may not exist, so
            // locale changes are ignored.
            if(!_isInitialized)
            {
                return;
            }
            ELanguage lan;
            // Only locale names that parse as an ELanguage are handled; others leave the current
            // descriptions as they are.
            if (ELanguageExtensions.TryParse(e.NewLocale.Name, out lan))
            {
                // Reads today's file for the name's lowercased first two letters, e.g. "en-US"
                // loads the file ending "-en". Only descriptions change, so the signs from the
                // last parse must still be present in the same order.
                GetDescription(XElement.Load(Path.GetTempPath() + TEMP_FOLDER + "\\" + DateTime.Now.ToString("yyyyMMdd") + "-" + e.NewLocale.Name.Substring(0, 2).ToLower()));
            }
        }

        public ZodiacSign SelectedZodiacSign
        {
            get { return _selectedZodiacSign; }
            set
            {
                _selectedZodiacSign = value;
                OnPropertyChanged("SelectedZodiacSign");
            }
        }

        /// <summary>
        /// Returns the current horoscope.
        /// </summary>
        /// <returns></returns>
        public DailyHoroscope GetHoroscope()
        {
            // Only an Unavailable status triggers Load; Cached or Available results are returned
            // unchanged.
            if (_dailyHoroscope == null || _dailyHoroscope.HoroscopeStatus == EHoroscopeStatus.Unavailable)
            {
                Load();
            }

            return _dailyHoroscope;
        }

        private void Load()
        {

            // First we try an check in the temp file
            if (File.Exists(Path.GetTempPath() + TEMP_FOLDER + "\\"+DateTime.Now.ToString("yyyyMMdd") + "-fr"))
            {
                // The French file is the feed with descriptions already trimmed by ZodiacSign, so
                // parsing it yields the same signs as the live feed.
                GetHoroscope(XElement.Load(Path.GetTempPath() + TEMP_FOLDER + "\\" + DateTime.Now.ToString("yyyyMMdd") + "-fr"));
                _dailyHoroscope.HoroscopeStatus = EHoroscopeStatus.Cached;
            }
            else // otherwise we request the file if there is internet
            {
                // Without a connection the signs are left as they were and the status stays
                // Unavailable, so the next GetHoroscope call tries again.
                if (!Common.CheckInternetConnection())
                {
                    _dailyHoroscope.HoroscopeStatus = EHoroscopeStatus.Unavailable;
                    return;
                }

                // XElement.Load fetches straight from the URL and throws if the download or the
                // XML fails.
                XElement reader = XElement.Load(urlRessFeed);
                GetHoroscope(reader);
                _dailyHoroscope.HoroscopeStatus = EHoroscopeStatus.Available;
                // Caching runs after parsing because it copies descriptions from ZodiacSigns and
                // then rewrites this same element in place. It runs on this thread, as in
                // UpdateModule, so no other load changes the signs or the folder meanwhile.
                CachingHoroscope(reader);

            }
        }

        /// <summary>
        /// Deletes previous file / translates horoscopes / Stores the new cached file.
        /// </summary>
        /// <param name="reader"></param>
        private void CachingHoroscope(XElement reader)
        {
            // Removing the whole folder deletes earlier days' files, so only today's three files
            // remain afterwards.
            if (Directory.Exists(Path.GetTempPath() + TEMP_FOLDER))
            {
                Directory.Delete(Path.GetTempPath() + TEMP_FOLDER, true);
            }
            if (!File.Exists(Path.GetTempPath() + TEMP_FOLDER + "\\" + DateTime.Now.ToString("yyyyMMdd") + "-fr"))
            {
                // The writers below need the folder, which was just emptied or was absent.
                Directory.CreateDirectory(Path.GetTempPath() + TEMP_FOLDER);
            }
            // Index i must match in items and ZodiacSigns; it does because GetHoroscope built
            // ZodiacSigns from this same element in this order.
            var maxZodiac = reader.Descendants(MAIN_TAG).Elements(SIGN_TAG).Count();
            var items = reader.Descendants(MAIN_TAG).Elements(SIGN_TAG).ToList();
            for (int i = 0; i < maxZodiac; i++)
            {
                // Writes back the trimmed descriptions, so the French file holds only text before
                // any '<'.
                items[i].Element(DESCRIPTION_TAG).Value = _dailyHoroscope.ZodiacSigns[i].Description;
            }
            // false overwrites an existing file instead of appending.
            using (TextWriter writer = new StreamWriter(Path.GetTempPath()+TEMP_FOLDER+"\\"+DateTime.Now.ToString("yyyyMMdd")+"-fr",false))
            {
                writer.WriteLine(reader);
                writer.Close();
            }

            // Each translation starts from the French ZodiacSign text, not from the element, which
            // by now holds the previous language.
            for (int i = 0; i < maxZodiac; i++)
            {
                items[i].Element(DESCRIPTION_TAG).Value = _dailyHoroscope.ZodiacSigns[i].Description.TranslateText(ELanguage.French, ELanguage.English);
            }

            using (TextWriter writer = new StreamWriter(Path.GetTempPath() + TEMP_FOLDER + "\\" + DateTime.Now.ToString("yyyyMMdd") + "-en", false))
            {
                writer.WriteLine(reader);
                writer.Close();
            }

            for (int i = 0; i < maxZodiac; i++)
            {
                // After this loop the element holds Spanish text while ZodiacSigns keep French.
                items[i].Element(DESCRIPTION_TAG).Value = _dailyHoroscope.ZodiacSigns[i].Description.TranslateText(ELanguage.French, ELanguage.Spanish);
            }

            using (TextWriter writer = new StreamWriter(Path.GetTempPath() + TEMP_FOLDER + "\\" + DateTime.Now.ToString("yyyyMMdd") + "-es", false))
            {
                writer.WriteLine(reader);
                writer.Close();
            }
        }

        /// <summary>
        /// Takes the date from the first pubDate only. The previous signs are replaced by the
        /// feed's, in feed order, so an item's position gives its sign.
        /// </summary>
        private void GetHoroscope(XElement reader)
        {
            _dailyHoroscope.ZodiacSigns.Clear();
            // we found the first "pubDate" tag
            foreach (var item in reader.Descendants(DATE_TAG))
            {
                // DateTime.Parse uses the current culture and throws if the date text does not
                // parse.
                _dailyHoroscope.HoroscopeDate = DateTime.Parse(item.Value);
                break;
            }

            // Only channel's direct item children count, both for the loop bound and for the list.
            var maxZodiac = reader.Descendants(MAIN_TAG).Elements(SIGN_TAG).Count();
            var items = reader.Descendants(MAIN_TAG).Elements(SIGN_TAG).ToList();

            for (int i = 0; i < maxZodiac; i++)
            {
                // The loop index fixes the sign, e.g. the item at i = 3 becomes Cancer.
                var zodiac = new ZodiacSign(items[i])
                {
                    Sign = GetZodiacSign(i)
                };

                _dailyHoroscope.ZodiacSigns.Add(zodiac);
            }
        }

        /// <summary>
        /// Unlike GetHoroscope, keeps the existing ZodiacSign objects and only swaps each
        /// Description, which notifies bindings. The file must not hold more items than ZodiacSigns
        /// has entries.
        /// </summary>
        private void GetDescription(XElement reader)
        {

            // we found the first "pubDate" tag
            foreach (var item in reader.Descendants(DATE_TAG))
            {
                _dailyHoroscope.HoroscopeDate = DateTime.Parse(item.Value);
                break;
            }

            var maxZodiac = reader.Descendants(MAIN_TAG).Elements(SIGN_TAG).Count();
            var items = reader.Descendants(MAIN_TAG).Elements(SIGN_TAG).ToList();

            for (int i = 0; i < maxZodiac; i++)
            {
                _dailyHoroscope.ZodiacSigns[i].Description = items[i].Element(DESCRIPTION_TAG).Value;
            }
        }

        /// <summary>
        /// Maps feed position to sign in order from Aries; any position outside 0 to 11 also gives
        /// Aries.
        /// </summary>
        private EZodiacSign GetZodiacSign(int id)
        {
            switch (id)
            {
                case 0:
                    return EZodiacSign.Aries;
                case 1:
                    return EZodiacSign.Taurus;
                case 2:
                    return EZodiacSign.Gemini;
                case 3:
                    return EZodiacSign.Cancer;
                case 4:
                    return EZodiacSign.Leo;
                case 5:
                    return EZodiacSign.Virgo;
                case 6:
                    return EZodiacSign.Libra;
                case 7:
                    return EZodiacSign.Scorpius;
                case 8:
                    return EZodiacSign.Sagittarius;
                case 9:
                    return EZodiacSign.Capricorn;
                case 10:
                    return EZodiacSign.Aquarius;
                case 11:
                    return EZodiacSign.Pisces;
                default:
                    return EZodiacSign.Aries;
            }
        }


        /// <summary>
        /// Takes the first parsed sign equal to currentSign; if none matches, as before any load,
        /// SelectedZodiacSign keeps its previous value.
        /// </summary>
        public void OnZodiacSelection(EZodiacSign currentSign) {

            foreach (ZodiacSign zodiacSign in _dailyHoroscope.ZodiacSigns)
            {
                if (zodiacSign.Sign == currentSign)
                {
                    SelectedZodiacSign = zodiacSign;
                    return;
                }
            }
        }

        /// <summary>
        /// Set only by UpdateModule once the language files are written; OnLocaleChanged checks it.
        /// </summary>
        private bool _isInitialized = false;
        public UpdateError UpdateModule(HoroscopeUpdateParameters args = null)
        {
            // Cleared first so OnLocaleChanged ignores locale changes while the files are
            // rewritten.
            _isInitialized = false;
            // Fetches without Load's cache and internet checks, and leaves HoroscopeStatus as it
            // was.
            XElement reader = XElement.Load(urlRessFeed);
            GetHoroscope(reader);
            CachingHoroscope(reader);
            _isInitialized=true;
            // Returns null on success; failures in loading, parsing or writing throw instead.
            return null;
        }
    }
}
