using System;
using System.Collections.Generic;

namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    /// <summary>
    /// An option that items can carry, with one Titles and Questions entry per locale.
    /// DefaultMultiple and DefaultMandatory sit beside each item's own IsMultiple and IsMandatory
    /// in OptionItemReponse.
    /// </summary>
    public class OptionResponse : DeletableResponse
    {
        /// <summary>
        /// Type of option (list, bool)
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Font/CSS to display the Picto
        /// Example : GlyphiconHalflings fa fa-4x
        /// </summary>
        public string Picto { get; set; }

        /// <summary>
        /// Titles of the option for each locale
        /// </summary>
        public List<LocalizedTextResponse> Titles { get; set; }
        /// <summary>
        /// Question about the option for each locale
        /// </summary>
        public List<LocalizedTextResponse> Questions { get; set; }


        /// <summary>
        /// Media
        /// </summary>
        public MediaDetailsResponse Media { get; set; }

        /// <summary>
        /// Default +/- multiple (ie : multiple values for a value of the option)
        /// </summary>
        public bool DefaultMultiple { get; set; }

        /// <summary>
        /// Default +/- mandatory (ie : must have one value)
        /// </summary>
        public bool DefaultMandatory { get; set; }
    }
}
