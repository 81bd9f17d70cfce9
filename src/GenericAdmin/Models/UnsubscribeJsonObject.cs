/*
 * JSON object that adds an application ID to the inherited ApiKey.
 */
using System;

namespace Bellabex.Modules.GenericAdmin.Models
{
    public class UnsubscribeJsonObject : BaseJsonObject
    {
        public int ApplicationId { get; set; }
    }
}
