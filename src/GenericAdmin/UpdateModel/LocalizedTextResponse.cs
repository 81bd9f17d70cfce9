namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    /// <summary>
    /// One translation. Lists of these hold one entry per locale code.
    /// </summary>
    public class LocalizedTextResponse
    {
        /// <summary>
        /// Locale of the textual content.
        /// </summary>
        public string Locale { get; set; }
        /// <summary>
        /// Text content.
        /// </summary>
        public string Value { get; set; }
    }
}
