/*
 * Holds one day's weather as bindable strings plus a gradient's start and end colours, and maps
 * its DayOfWeek text to a weekday index. Every setter raises PropertyChanged. The constructor
 * overwrites City, Condition, DayOfWeek, Low, High and TempC with fixed sample values. TempF,
 * Humidity and Wind keep "No Data", and Icon, Direction, Chill, Pressure and ConditionCode stay
 * null. GetIndexFromDay needs CurrentCulture to be set first, because that property has no
 * default.
 */
using Dymbrary;
using Dymbrary.Localization;
using Dymbrary.ViewModels;
using System;
using System.Windows.Media;

namespace Bellabex.Modules.Weather
{
    public class WeatherModel : BaseViewModel
    {
        #region Methods

        /// <summary>
        /// Returns the index into the culture's AbbreviatedDayNames, which starts at Sunday, of the
        /// first abbreviation containing DayOfWeek, with both lower-cased; it returns -1 when none
        /// matches. For fr-FR, whose abbreviations run "dim.", "lun.", and so on, the default "LUN"
        /// becomes "lun", is found inside "lun." and yields 1. An empty DayOfWeek is contained in
        /// every name and yields 0.
        /// </summary>
        public int GetIndexFromDay()
        {
            // Only CurrentCulture.Name is used. GetCultureInfo throws CultureNotFoundException for
            // a name .NET does not know, and a null CurrentCulture throws before that.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.GetCultureInfo(CurrentCulture.Name);
            
            for (int i = 0; i < culture.DateTimeFormat.AbbreviatedDayNames.Length; i++)
            {
                if (culture.DateTimeFormat.AbbreviatedDayNames[i].ToLower().Contains(DayOfWeek.ToLower()))
                {
                    return i;
                }
               
            }
            return -1;
        }
        #endregion

        #region Headers

        /// <summary>
        /// Fields that neither the constructor nor a later update touches read "No Data".
        /// </summary>
        private string _city = "No Data";
        /// <summary>
        /// Holds the English enum name of today, such as "Monday", until the constructor replaces
        /// it with "LUN".
        /// </summary>
        private string _dayOfWeek = DateTime.Now.DayOfWeek.ToString();
        private string _condition = "No Data";
        private string _tempF = "No Data";
        private string _tempC = "No Data";
        private string _humidity = "No Data";
        private string _wind = "No Data";
        private string _high = "No Data";
        private string _low = "No Data";
        #endregion
        #region Properties

        /// <summary>
        /// A plain auto-property: changing it raises no PropertyChanged, and it stays null until a
        /// caller sets it.
        /// </summary>
        public Locale CurrentCulture
        {
            get;
            set;
        }

        /// <summary>
        /// Like every setter in this class, it raises PropertyChanged even when the new value
        /// equals the old one.
        /// </summary>
        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
                OnPropertyChanged("City");
            }
        }

        public string Condition
        {
            get { return _condition; }
            set
            {
                _condition = value;
                OnPropertyChanged("Condition");
            }
        }

        public string TempF
        {
            get { return _tempF; }
            set
            {
                _tempF = value;
                OnPropertyChanged("TempF");
            }
        }

        public string TempC
        {
            get { return _tempC; }
            set
            {
                _tempC = value;
                OnPropertyChanged("TempC");
            }
        }

        public string Humidity
        {
            get { return _humidity; }
            set
            {
                _humidity = value;
                OnPropertyChanged("Humidity");
            }
        }

        public string Wind
        {
            get { return _wind; }
            set
            {
                _wind = value;
                OnPropertyChanged("Wind");
            }
        }

        public string High
        {
            get { return _high; }
            set
            {
                _high = value;
                OnPropertyChanged("High");
            }
        }

        public string Low
        {
            get { return _low; }
            set
            {
                _low = value;
                OnPropertyChanged("Low");
            }
        }

        public string DayOfWeek
        {
            get { return _dayOfWeek; }
            set
            {
                _dayOfWeek = value;
                OnPropertyChanged("DayOfWeek");
            }
        }
        /// <summary>
        /// Unlike the text fields above, Icon, Direction, Chill, Pressure and ConditionCode start
        /// null.
        /// </summary>
        private string _icon;

        public string Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        private string _direction;

        public string Direction
        {
            get { return _direction; }
            set
            {
                _direction = value;
                OnPropertyChanged("Direction");
            }
        }

        private string _chill;

        public string Chill
        {
            get { return _chill; }
            set
            {
                _chill = value;
                OnPropertyChanged("Chill");
            }
        }

        private string _pressure;

        public string Pressure
        {
            get { return _pressure; }
            set
            {
                _pressure = value;
                OnPropertyChanged("Pressure");
            }
        }

        private string _conditionCode;

        public string ConditionCode
        {
            get { return _conditionCode; }
            set
            {
                _conditionCode = value;
                OnPropertyChanged("ConditionCode");
            }
        }

        private Color _startColor;
        public Color StartColor
        {
            get { return _startColor; }
            set
            {
                _startColor = value;
                OnPropertyChanged("StartColor");
            }
        }
        private Color _endColor;
        public Color EndColor
        {
            get { return _endColor; }
            set
            {
                _endColor = value;
                OnPropertyChanged("EndColor");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Each assignment goes through its setter and raises PropertyChanged, but nothing can have
        /// subscribed yet, so only the stored values matter.
        /// </summary>
        public WeatherModel()
        {
            City = "Lyon";
            Condition = "Ensoleillé";
            DayOfWeek = "LUN";
            Low = "9°";
            High = "12°";
            TempC = "12°";
        
        }
        #endregion
    }
}
