/*
 * A logic-free control; its static constructor keys its default style to its own type, so that
 * theme style supplies all of its content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Bellabex.Modules.Weather
{
    public class ForecastWeather : Control
    {
        #region Constructors

        static ForecastWeather()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ForecastWeather), new FrameworkPropertyMetadata(typeof(ForecastWeather)));
        }
        #endregion

    }
}
