using System.Windows.Controls;

namespace Bellabex.Modules.SnowWeather
{
    /// <summary>
    /// Logique d'interaction pour ForecastItem.xaml
    /// </summary>
    public partial class ForecastItem : UserControl
    {
        /// <summary>
        /// This loads the XAML layout. The named elements exist only after this call.
        /// </summary>
        public ForecastItem()
        {
            InitializeComponent();
        }
    }
}
