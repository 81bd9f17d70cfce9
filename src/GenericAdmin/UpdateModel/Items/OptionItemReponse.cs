using System.Collections.Generic;

namespace Bellabex.Modules.GenericAdmin.UpdateModel.Items
{
    /// <summary>
    /// Links an item to one option. Values lists option value IDs, and the flags are set for this
    /// item alone.
    /// </summary>
    public class OptionItemReponse
    {
        /// <summary>
        /// ID Option
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Collection of Option Value's ID
        /// </summary>
        public List<int> Values { get; set; }
        /// <summary>
        /// Multiple option values can be selected (example Whens)
        /// </summary>
        public bool IsMultiple { get; set; }
        /// <summary>
        /// Required
        /// </summary>
        public bool IsMandatory { get; set; }
    }
}
