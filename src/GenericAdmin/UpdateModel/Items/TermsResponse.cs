using System.Collections.Generic;

namespace Bellabex.Modules.GenericAdmin.UpdateModel.Items
{
    /// <summary>
    /// An item's terms from one taxonomy, identified by both TaxonomyId and TaxonomyName.
    /// </summary>
    public class TermsResponse
    {
        /// <summary>
        /// ID of Taxonomy
        /// </summary>
        public int TaxonomyId { get; set; }

        /// <summary>
        /// Name of Taxonomy
        /// </summary>
        public string TaxonomyName { get; set; }

        /// <summary>
        /// Collections of ID.
        /// </summary>
        public List<TermsTermResponse> Terms { get; set; }
    }
}
