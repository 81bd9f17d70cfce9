using System;

namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    /// <summary>
    /// Used by MediaDetailsResponse.Thumbnails. Media holds a media ID, not an object.
    /// </summary>
    public class ThumbnailResponse
    {
        /// <summary>
        /// Code of that to differentiate
        /// Possible default thumbnail : xs|sm|md|lg
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// ID Media
        /// </summary>
        public int Media { get; set; }
    }
}
