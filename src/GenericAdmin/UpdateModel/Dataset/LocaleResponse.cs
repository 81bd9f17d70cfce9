/*
 * One locale of the dataset: its code and an optional media with thumbnails.
 */
using RestSharp.Deserializers;

namespace Bellabex.Modules.GenericAdmin.UpdateModel.Dataset
{
    /// <summary>
    /// Locale code
    /// </summary>
    public class LocaleResponse
    {
            public string Code { get; set; }
            public MediaDetailsResponse Media { get; set; }

    }
}
