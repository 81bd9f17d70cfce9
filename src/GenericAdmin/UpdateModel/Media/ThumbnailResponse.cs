using System;

namespace Bellabex.Modules.GenericAdmin.UpdateModel.Media
{
    /// <summary>
    /// Same shape as UpdateModel.ThumbnailResponse but a separate type. Neither converts to the
    /// other.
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
