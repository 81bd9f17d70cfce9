using System;

namespace Bellabex.Modules.GenericAdmin.UpdateModel.Dataset
{
    /// <summary>
    /// Value is typed object, so its runtime type depends on the JSON deserializer.
    /// </summary>
    public class ValueResponse
    {

        /// <summary>
        /// Locale for the value. If null -> available for all locales
        /// </summary>
        public string Locale { get; set; }
        /// <summary>
        /// Value of the attribute
        /// </summary>
        public Object Value { get; set; } 
    }
}
