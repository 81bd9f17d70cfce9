using System.Collections.Generic;

namespace Bellabex.Modules.GenericAdmin.UpdateModel.Items
{
    /// <summary>
    /// Relations of one RelationType. Each entry in RelatedFrom and RelatedTo is a RelatedResponse
    /// holding one item ID and its attributes.
    /// </summary>
    public class RelationResponse
    {
        /// <summary>
        /// Type of relationship based on the Product Type
        /// MenuCategory => illustratedBy,hasIcon
        /// </summary>
        public string RelationType { get; set; }
        /// <summary>
        /// List of items that those are related to
        ///             * $relatedFrom = ["RelationType" => [ItemId1, ItemId2 ...]];
        /// </summary>
        public List<RelatedResponse> RelatedFrom { get; set; }
        /// <summary>
        /// List of items that this item is related to
        ///             * $relatedTo = ["RelationType" => [ItemId1, ItemId2 ...]];
        /// </summary>
        public List<RelatedResponse> RelatedTo { get; set; }
    }
}
