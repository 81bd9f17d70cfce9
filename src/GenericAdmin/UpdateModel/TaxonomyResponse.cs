using System;
using System.Collections.Generic;
using Bellabex.Modules.GenericAdmin.UpdateModel.Taxonomy;

namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    /// <summary>
    /// A taxonomy and its terms. ItemType names the kind of item it applies to. Media is only a
    /// media ID and is null when there is none.
    /// </summary>
    public class TaxonomyResponse
    {
        public int Id { get; set; }
        /// <summary>
        /// Taxonomy name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Type of Item. Required.
        /// </summary>
        public string ItemType { get; set; }

        /// <summary>
        /// Name of the Taxonomy for each locale
        /// </summary>
        public List<LocalizedTextResponse> Titles { get; set; }

        /// <summary>
        /// Terms of the Taxonomy.
        /// </summary>
        public List<TermReponse> Terms { get; set; }

        /// <summary>
        /// Taxonomy has one Media
        /// </summary>
        public int? Media { get; set; }
    }
}
