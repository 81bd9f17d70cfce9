/*
 * Which panel the snow and weather widget shows: weather, weather details or snow.
 */
namespace Bellabex.Modules.SnowWeather
{
    public enum EWidgetState
    {
        WeatherPanel,
        WeatherDetailsPanel,
        SnowPanel
    }
}
