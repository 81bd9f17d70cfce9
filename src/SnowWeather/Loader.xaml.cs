using System.Windows.Controls;

namespace Bellabex.Modules.SnowWeather
{
    /// <summary>
    /// Logique d'interaction pour Loader.xaml
    /// </summary>
    public partial class Loader : UserControl
    {
        /// <summary>
        /// This loads the XAML layout. The named ellipses exist only after this call.
        /// </summary>
        public Loader()
        {
            InitializeComponent();
        }
    }
}
