using System.Collections.Generic;

namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    public class LocalizedTextResponse
    {
        public List<LocalizationResponse> Localizations { get; set; }

        /// <summary>
        /// AdsManager uses this Value as the ad name and does not read Localizations.
        /// </summary>
        public string Value { get; set; }
    }
}
