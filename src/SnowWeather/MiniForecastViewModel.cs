/*
 * Holds the icon, date and temperature strings of one small forecast entry for display. Each
 * setter returns early when the new value equals the stored one. Otherwise it stores the value and
 * raises a change notification under the property's name, so bound views refresh only on a real
 * change.
 */
using Dymbrary.ViewModels;

namespace Bellabex.Modules.SnowWeather
{
    /// <summary>
    /// Represents weather overview.
    /// </summary>
    public class MiniForecastViewModel : BaseViewModel
    {
        private string _icon;
        /// <summary>
        /// Gets or sets icon.
        /// </summary>
        public string Icon
        {
            get { return _icon; }
            set
            {
                // Strings compare by value, so assigning equal text, or null while already null,
                // raises no notification.
                if (value == _icon) return;
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        private string _date;
        /// <summary>
        /// Gets or sets date.
        /// </summary>
        public string Date
        {
            get { return _date; }
            set
            {
                if (value == _date) return;
                _date = value;
                OnPropertyChanged("Date");
            }
        }

        private string _temperature;
        /// <summary>
        /// Gets or sets temperature.
        /// </summary>
        public string Temperature
        {
            get { return _temperature; }
            set
            {
                if (value == _temperature) return;
                _temperature = value;
                OnPropertyChanged("Temperature");
            }
        }
    }
}
