using System.Collections.Generic;

namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    /// <summary>
    /// One translation. Lists of these hold one entry per locale code.
    /// </summary>
    public class LocalizedTextResponse
    {
        public List<LocalizationResponse> Localizations { get; set; }

        /// <summary>
        /// Locale of the textual content.
        /// </summary>
        public string Locale { get; set; }
        /// <summary>
        /// Text content. AdsManager uses this Value as the ad name and does not read Localizations.
        /// </summary>
        public string Value { get; set; }
    }
}
