using System.Collections.Generic;
using Bellabex.Modules.GenericAdmin.UpdateModel.Dataset;
using Bellabex.Modules.GenericAdmin.UpdateModel.Items;

namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    /// <summary>
    /// One item of an update. Order and Parent place it among items, and Parent is nullable. Terms,
    /// Relations and Options refer to taxonomies, other items and options by ID. FileUpdates reads
    /// Medias, where null entries are skipped.
    /// </summary>
    public class ItemsResponse : DeletableResponse
    {
        /// <summary>
        /// Order of the Item
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Parent of the Item
        /// </summary>
        public int? Parent { get; set; }

        /// <summary>
        /// Titles of the Item for each locale
        /// </summary>
        public List<LocalizedTextResponse> Titles { get; set; }

        /// <summary>
        /// Attributes
        /// </summary>
        public List<AttributeResponse> Attributes { get; set; }

        /// <summary>
        /// Terms of the Item.
        /// </summary>
        public List<TermsResponse> Terms { get; set; }

        /// <summary>
        /// Relations of the Item.
        /// </summary>
        public List<RelationResponse> Relations { get; set; }

        /// <summary>
        /// Medias linked to this item.
        /// </summary>
        public List<MediaResponse> Medias { get; set; }

        /// <summary>
        /// Options of the Item.
        /// </summary>
        public List<OptionItemReponse> Options { get; set; }
    }
}
