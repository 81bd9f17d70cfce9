/*
 * Base JSON object carrying an ApiKey; subclasses add their own fields.
 */
namespace Bellabex.Modules.GenericAdmin.Models
{
    public class BaseJsonObject
    {
        public string ApiKey { get; set; }
    }
}
