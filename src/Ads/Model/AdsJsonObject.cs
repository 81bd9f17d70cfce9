/*
 * Request body of both ad calls: the licence key and a timestamp.
 */
namespace Bellabex.Modules.Ads.Model
{
    public class AdsJsonObject
    {
        public string LicenceKey { get; set; }

        public long Timestamp { get; set; }
    }
}
