/*
 * Horoscope status values: available, unavailable or cached.
 */
namespace Bellabex.Modules.Horoscope.Model
{
    public enum EHoroscopeStatus
    {
        Available,
        Unavailable,
        Cached
    }
}
