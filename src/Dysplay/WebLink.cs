/*
 * Pairs a web address with an ID and a media path for the link.
 */
namespace Bellabex.Modules.Dysplay
{
    public class WebLink
    {
        public int WebLinkId { get; set; }
        public string WebLinkMediaPath { get; set; }
        public string Url { get; set; }
    }
}
