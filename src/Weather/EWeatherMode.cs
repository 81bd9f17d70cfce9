namespace Bellabex.Modules.Weather
{
    /// <summary>
    /// The view mode of the weather.
    /// </summary>
    public enum EWeatherMode
    {
        /// <summary>
        /// Shown as a widget rather than as kiosk info.
        /// </summary>
        Widget,
        KioskInfo
    }
}
