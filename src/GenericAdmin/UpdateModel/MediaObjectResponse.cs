/*
 * A media file record: size, MIME type and URL, plus Id and Deleted.
 */
namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    public class MediaObjectResponse : DeletableResponse
    {
        public int Size { get; set; }

        public string MimeType { get; set; }

        public string Url { get; set; }
    }
}
