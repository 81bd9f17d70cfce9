using System.Collections.Generic;
using Bellabex.Modules.GenericAdmin.UpdateModel.Dataset;

namespace Bellabex.Modules.GenericAdmin.UpdateModel.Items
{
    /// <summary>
    /// One end of a relation: Item is the related item's ID, with attributes of the link.
    /// </summary>
    public class RelatedResponse
    {
        /// <summary>
        /// Id of the item
        /// </summary>
        public int Item { get; set; }

        /// <summary>
        /// Attributes such as Quantity, Delay, etc...
        /// </summary>
        public List<AttributeResponse> Attributes { get; set; }
    }
}
