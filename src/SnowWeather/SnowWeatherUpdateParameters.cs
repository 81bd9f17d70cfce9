
namespace Bellabex.Modules.SnowWeather
{
    /// <summary>
    /// Represents weather update parameters.
    /// </summary>
    public class SnowWeatherUpdateParameters : IUpdateParameters
    {
    }
}
