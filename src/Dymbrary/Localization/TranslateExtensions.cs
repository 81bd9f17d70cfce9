using System;
using System.Configuration;
using System.Net;
using System.Text;
using Dymbrary.Models;

namespace Dymbrary.Localization
{
    public static class TranslateExtensions
    {
        /// <summary>
        /// The host's appSettings key TranslationServiceUrl, else the translation service's address.
        /// </summary>
        public static readonly string TranslationServiceUrl = ConfigurationManager.AppSettings["TranslationServiceUrl"] ?? "https://translation.example/translate";

        /// <summary>
        /// Asks the translation service for the text in another language: GET
        /// ?from=fr&amp;to=en&amp;text=..., answered with the translated text as plain UTF-8.
        /// </summary>
        public static string TranslateText(this string text, ELanguage from, ELanguage to)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return client.DownloadString(TranslationServiceUrl + "?from=" + Code(from) + "&to=" + Code(to) + "&text=" + Uri.EscapeDataString(text));
            }
        }

        private static string Code(ELanguage language)
        {
            switch (language)
            {
                case ELanguage.Fr:
                    return "fr";
                case ELanguage.En:
                    return "en";
                case ELanguage.Es:
                    return "es";
                default:
                    throw new ArgumentOutOfRangeException(nameof(language));
            }
        }
    }
}
