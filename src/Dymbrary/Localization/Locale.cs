namespace Dymbrary.Localization
{
    /// <summary>
    /// A language of the kiosk, by culture name (fr-FR, en-US, es-ES ...).
    /// </summary>
    public class Locale
    {
        public string Name { get; }

        public Locale(string name)
        {
            Name = name;
        }
    }
}
