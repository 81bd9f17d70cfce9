/*
 * Reference to a media by Id, with thumbnails, resolved against UpdatesResponse.Medias.
 */
using System.Collections.Generic;

namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    public class MediaDetailsResponse
    {
        public int Id { get; set; }
        public List<ThumbnailResponse> Thumbnails { get; set; }
    }
}
