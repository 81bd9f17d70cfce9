using System.Collections.Generic;
using Bellabex.Modules.GenericAdmin.UpdateModel.Dataset;

namespace Bellabex.Modules.GenericAdmin.UpdateModel.Items
{
    /// <summary>
    /// One term applied to an item, by ID, with attributes for that use.
    /// </summary>
    public class TermsTermResponse
    {
        /// <summary>
        /// ID of term
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Attributes
        /// </summary>
        public List<AttributeResponse> Attributes { get; set; }
    }
}
