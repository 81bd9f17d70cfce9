using System;
using System.Collections.Generic;

namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    /// <summary>
    /// Items of one Type. FileUpdates iterates Items, so the list must not be null.
    /// </summary>
    public class ItemObjectResponse
    {
        /// <summary>
        /// Type of Item. Required.
        /// </summary>
        public string Type { get; set; }

        public List<ItemsResponse> Items { get; set; }
    }
}
