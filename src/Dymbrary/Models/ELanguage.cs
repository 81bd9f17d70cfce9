namespace Dymbrary.Models
{
    /// <summary>
    /// The kiosk's languages. French, English, Spanish and EN_US are other names of the same
    /// values, so ToString() may give either name: no code may rest on the text.
    /// </summary>
    public enum ELanguage
    {
        Fr,
        En,
        Es,
        French = Fr,
        English = En,
        Spanish = Es,
        EN_US = En
    }

    public static class ELanguageExtensions
    {
        /// <summary>
        /// Gives the language of a culture name (fr-*, en-*, es-*); false for any other.
        /// </summary>
        public static bool TryParse(string cultureName, out ELanguage language)
        {
            var code = (cultureName ?? "").Split('-')[0].ToLowerInvariant();
            switch (code)
            {
                case "fr":
                    language = ELanguage.Fr;
                    return true;
                case "en":
                    language = ELanguage.En;
                    return true;
                case "es":
                    language = ELanguage.Es;
                    return true;
                default:
                    language = default(ELanguage);
                    return false;
            }
        }
    }
}
