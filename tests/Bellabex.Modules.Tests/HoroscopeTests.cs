/*
 * Exercises HoroscopeViewModel: feed loading, the per-day and per-language cache under the temp
 * folder, sign selection and locale switching. Cache files are named with today's date as
 * yyyyMMdd, a dash and a language code. The tests therefore share state through that folder: one
 * deletes it, and another writes and removes a file of its own.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Bellabex.Modules.Horoscope.Model;
using Bellabex.Modules.Horoscope.ViewModel;
using Dymbrary.Localization;
using Xunit;

namespace Bellabex.Modules.Tests
{
    [Collection("StandInServer")]
    public class HoroscopeTests
    {
        /// <summary>
        /// This path must match the folder the view model writes to, because the tests read and
        /// write these files directly.
        /// </summary>
        private static readonly string CacheFolder = Path.Combine(Path.GetTempPath(), "Bellabex", "Hotelly", "Horoscope");
        /// <summary>
        /// Gives the yyyyMMdd prefix of today's cache file names, from the local date.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        [Fact]
        public void UpdateModule_HoldsTheFeedsSigns_CachesThreeLanguages_AndFollowsTheLanguage()
        {
            var viewModel = new HoroscopeViewModel();

            viewModel.UpdateModule();
            viewModel.OnZodiacSelection(EZodiacSign.Leo);
            var leo = viewModel.SelectedZodiacSign;

            Assert.Equal("Horoscope du jour - Lion", leo.Title);
            Assert.Equal("23/07 - 22/08", leo.Date);
            Assert.StartsWith("Votre charisme", leo.Description);
            // Each of the three language files holds 12 items, one per sign.
            foreach (var language in new[] { "fr", "en", "es" })
                Assert.Equal(12, XElement.Load(Path.Combine(CacheFolder, Today + "-" + language)).Descendants("item").Count());

            // A second update replaces the signs: the selection is today's sign, not the first one.
            viewModel.UpdateModule();
            viewModel.OnZodiacSelection(EZodiacSign.Leo);
            Assert.NotSame(leo, viewModel.SelectedZodiacSign);

            // ChangeLocale alters process-wide state. The original locale is restored in finally,
            // even when the assertion fails.
            var original = ResourceManagerService.CurrentLocale.Name;
            try
            {
                ResourceManagerService.ChangeLocale("es-ES");
                // The sign already selected now yields the Spanish description. Its text follows
                // the locale set after the selection.
                Assert.Equal("[es] Votre charisme fait merveille, osez prendre la parole.", viewModel.SelectedZodiacSign.Description);
            }
            finally
            {
                ResourceManagerService.ChangeLocale(original);
            }
        }

        [Fact]
        public void GetHoroscope_LoadsTheFeedOnce_AndHasCachedItWhenItReturns()
        {
            // Deleting the cache makes GetHoroscope fetch the feed instead of reading a file.
            if (Directory.Exists(CacheFolder))
                Directory.Delete(CacheFolder, true);
            var viewModel = new HoroscopeViewModel();

            var horoscope = viewModel.GetHoroscope();
            var aries = horoscope.ZodiacSigns[0];

            Assert.Equal(EHoroscopeStatus.Available, horoscope.HoroscopeStatus);
            // The Spanish file exists as soon as the first call returns, although the locale was
            // never changed. Caching is therefore finished before GetHoroscope returns.
            Assert.True(File.Exists(Path.Combine(CacheFolder, Today + "-es")));
            // A second call returns the same sign objects, so the feed is loaded once for each
            // view model.
            Assert.Same(aries, viewModel.GetHoroscope().ZodiacSigns[0]);
            Assert.Equal(12, horoscope.ZodiacSigns.Count);
        }

        [Fact]
        public void GetHoroscope_ReadsTodaysCachedFile()
        {
            Directory.CreateDirectory(CacheFolder);
            var cacheFile = Path.Combine(CacheFolder, Today + "-fr");
            // Twelve items run from "Signe 1" to "Signe 12". Index 11 must map to Pisces, so signs
            // are assigned by position in zodiac order.
            var items = Enumerable.Range(1, 12).Select(i => new XElement("item", new XElement("title", "Signe " + i), new XElement("description", "En cache " + i)));
            new XElement("rss", new XElement("channel", new XElement("pubDate", "Sun, 13 Dec 2026 06:00:00 GMT"), items)).Save(cacheFile);
            try
            {
                var horoscope = new HoroscopeViewModel().GetHoroscope();

                // A file already present for today gives Cached status instead of Available.
                Assert.Equal(EHoroscopeStatus.Cached, horoscope.HoroscopeStatus);
                Assert.Equal(12, horoscope.ZodiacSigns.Count);
                Assert.Equal("En cache 12", horoscope.ZodiacSigns[11].Description);
                Assert.Equal(EZodiacSign.Pisces, horoscope.ZodiacSigns[11].Sign);
            }
            finally
            {
                // The file is removed so that the other tests meet no leftover cache from this
                // one.
                File.Delete(cacheFile);
            }
        }
    }
}
