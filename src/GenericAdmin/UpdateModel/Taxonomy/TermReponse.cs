using System.Collections.Generic;
using Bellabex.Modules.GenericAdmin.UpdateModel.Dataset;

namespace Bellabex.Modules.GenericAdmin.UpdateModel.Taxonomy
{
    /// <summary>
    /// A node of a taxonomy. Order and Parent place it among the terms, and Parent is nullable.
    /// Media is a media ID or null, and Picto holds CSS classes.
    /// </summary>
    public class TermReponse : DeletableResponse
    {

        /// <summary>
        /// Order of the Node
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Parent of the Node
        /// </summary>
        public int? Parent { get; set; }

        /// <summary>
        /// Titles of the node for each locale
        /// </summary>
        public List<LocalizedTextResponse> Titles { get; set; }

        /// <summary>
        /// Attributes
        /// </summary>
        public List<AttributeResponse> Attributes { get; set; }
        /// <summary>
        /// A Node one Media (which can is an image)
        /// </summary>
        public int? Media { get; set; }
        /// <summary>
        /// Font/CSS to display a picto of the node
        /// Example : GlyphiconHalflings fa fa-4x
        /// </summary>
        public string Picto { get; set; }


    }
}
