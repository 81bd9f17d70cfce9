/*
 * Bundles a location string and an EWeatherMode as IUpdateParameters; the constructor sets both,
 * and both remain settable afterwards.
 */
namespace Bellabex.Modules.Weather
{
    public class WeatherUpdateParameters : IUpdateParameters
    {
        #region Properties

        public string Location { get; set; }
        public EWeatherMode Mode { get; set; }

        #endregion

        #region Constructors

        public WeatherUpdateParameters(string location, EWeatherMode mode)
        {
            Location = location;
            Mode = mode;
        }

        #endregion
    }
}
