using System.Collections.Generic;

namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    /// <summary>
    /// One value of an option, joined to it through OptionId. This Id hides DeletableResponse.Id,
    /// so a DeletableResponse reference reads the base property instead.
    /// </summary>
    public class OptionValueResponse : DeletableResponse
    {
        /// <summary>
        /// Titles of the option value for each locale
        /// </summary>
        public List<LocalizedTextResponse> Titles { get; set; }

        /// <summary>
        /// ID of the Option value
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// ID of the corresponding option ValueId
        /// </summary>
        public int OptionId { get; set; }

        /// <summary>
        /// Media
        /// </summary>
        public MediaDetailsResponse Media { get; set; }

        /// <summary>
        /// Font/CSS to display the Picto
        /// Example : GlyphiconHalflings fa fa-4x
        /// </summary>
        public string Picto { get; set; }
    }
}
