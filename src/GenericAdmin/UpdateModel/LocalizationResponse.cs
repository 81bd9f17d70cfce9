/*
 * A text value paired with its locale, as a response model.
 */
namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    public class LocalizationResponse
    {
        public string Value { get; set; }

        public string Locale { get; set; }
    }
}
