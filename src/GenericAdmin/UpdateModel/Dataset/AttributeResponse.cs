using System.Collections.Generic;

namespace Bellabex.Modules.GenericAdmin.UpdateModel.Dataset
{
    /// <summary>
    /// A named attribute. Values can hold one entry per locale.
    /// </summary>
    public class AttributeResponse
    {
        /// <summary>
        /// Name of the attribute
        /// </summary>
        public string Name { get; set; }
        public List<ValueResponse> Values { get; set; } 
    }
}
