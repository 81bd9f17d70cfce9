/*
 * Empty parameter object for HoroscopeViewModel.UpdateModule, which ignores it.
 */
namespace Bellabex.Modules.Horoscope.Model
{
    public class HoroscopeUpdateParameters : IUpdateParameters
    {
        public HoroscopeUpdateParameters()
        {
        }
    }
}
