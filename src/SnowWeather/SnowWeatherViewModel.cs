/*
 * Loads a snow and weather feed and exposes its values as bound properties for a widget that has
 * three panels. UpdateModule calls RefreshWeather, which downloads the feed, reads named fields
 * from the first entry, formats them into strings and sets IsLoaded. The panel commands share
 * WidgetState and four button states: the Informations, Details, Snow and Close commands move
 * between panels, and the three leave commands work out a button's state from whichever panel is
 * showing. When any step of the refresh throws, the error is caught and IsLoaded is set to false.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.ServiceModel.Syndication;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;
using Dymbrary.Models;
using Dymbrary.ViewModels;
using Prism.Commands;

namespace Bellabex.Modules.SnowWeather
{
    /// <summary>
    /// Export registers this class with MEF under its own type, and the ImportingConstructor
    /// attribute on the parameterless constructor lets the container build it with no imports.
    /// </summary>
    [Export]
    public class SnowWeatherViewModel : BaseViewModel, IUpdatableModule<SnowWeatherUpdateParameters>
    {
        #region Properties

        private EButtonState _infoButtonState;
        /// <summary>
        /// The four button-state setters raise PropertyChanged on every assignment, even when the
        /// value is unchanged, unlike the data properties further down. The commands set these
        /// states in groups.
        /// </summary>
        public EButtonState InfoButtonState
        {
            get { return _infoButtonState; }
            set
            {
                _infoButtonState = value;
                OnPropertyChanged("InfoButtonState");
            }
        }

        private EButtonState _weatherButtonState;
        public EButtonState WeatherButtonState
        {
            get { return _weatherButtonState; }
            set
            {
                _weatherButtonState = value;
                OnPropertyChanged("WeatherButtonState");
            }
        }

        private EButtonState _snowButtonState;
        public EButtonState SnowButtonState
        {
            get { return _snowButtonState; }
            set
            {
                _snowButtonState = value;
                OnPropertyChanged("SnowButtonState");
            }
        }

        private EButtonState _closeButtonState;
        public EButtonState CloseButtonState
        {
            get { return _closeButtonState; }
            set
            {
                _closeButtonState = value;
                OnPropertyChanged("CloseButtonState");
            }
        }

        /// <summary>
        /// Starts as true, so the view reports a loaded state before the first refresh runs. After
        /// that, RefreshWeather sets it again on each call.
        /// </summary>
        private bool _isLoaded = true;

        public bool IsLoaded
        {
            get { return _isLoaded; }
            set
            {
                _isLoaded = value;
                OnPropertyChanged("IsLoaded");
            }
        }

        private bool _isConfigured;
        private EWidgetState _widgetState;
        private int _temperature;
        private string _apparentTemperatureHigh;
        private string _imageSource64;
        private string _summary;
        private string _humidity;
        private string _precipitation;
        private string _windSpeed;
        private string _windDirection;
        private string _snowDepthLow;
        private string _snowDepthLast48H;
        private string _snowQuality;
        private ObservableCollection<MiniForecastViewModel> _miniForecast;
        private string _dayOfWeek;
        private string _month;
        private string _day;
        private string _apparentTemperatureLow;
        private string _snowDepthHigh;
        private string _commGene;

        /// <summary>
        /// The commands switch this between WeatherPanel, WeatherDetailsPanel and SnowPanel. The
        /// equality guard skips the notification when a command assigns the panel that is already
        /// showing.
        /// </summary>
        public EWidgetState WidgetState
        {
            get { return _widgetState; }
            set
            {
                if (value == _widgetState) return;

                _widgetState = value;
                OnPropertyChanged("WidgetState");
            }
        }

        public string Month
        {
            get { return _month; }
            set
            {
                if (value == _month) return;

                _month = value;
                OnPropertyChanged("Month");
            }
        }

        public string DayOfWeek
        {
            get { return _dayOfWeek; }
            set
            {
                if (value == _dayOfWeek) return;

                _dayOfWeek = value;
                OnPropertyChanged("DayOfWeek");
            }
        }

        public string Day
        {
            get { return _day; }
            set
            {
                if (value == _day) return;

                _day = value;
                OnPropertyChanged("Day");
            }
        }

        /// <summary>
        /// Filled with int.Parse, so a feed value that is not a whole number throws inside
        /// RefreshWeather, and that refresh ends with IsLoaded set to false.
        /// </summary>
        public int Temperature
        {
            get { return _temperature; }
            set
            {
                if (value == _temperature) return;

                _temperature = value;
                OnPropertyChanged("Temperature");
            }
        }

        public string ApparentTemperatureHigh
        {
            get { return _apparentTemperatureHigh; }
            set
            {
                if (value == _apparentTemperatureHigh) return;

                _apparentTemperatureHigh = value;
                OnPropertyChanged("ApparentTemperatureHigh");
            }
        }

        public string ApparentTemperatureLow
        {
            get { return _apparentTemperatureLow; }
            set
            {
                if (value == _apparentTemperatureLow) return;

                _apparentTemperatureLow = value;
                OnPropertyChanged("ApparentTemperatureLow");
            }
        }

        public string CommGene
        {
            get { return _commGene; }
            set
            {
                if (value == _commGene) return;

                _commGene = value;
                OnPropertyChanged("CommGene");
            }
        }

        public string ImageSource64
        {
            get { return _imageSource64; }
            set
            {
                if (value == _imageSource64) return;

                _imageSource64 = value;
                OnPropertyChanged("ImageSource64");
            }
        }

        public string Summary
        {
            get { return _summary; }
            set
            {
                if (value == _summary) return;

                _summary = value;
                OnPropertyChanged("Summary");
            }
        }

        public string Humidity
        {
            get { return _humidity; }
            set
            {
                if (value == _humidity) return;

                _humidity = value;
                OnPropertyChanged("Humidity");
            }
        }

        public string Precipitation
        {
            get { return _precipitation; }
            set
            {
                if (value == _precipitation) return;

                _precipitation = value;
                OnPropertyChanged("Precipitation");
            }
        }

        public string WindSpeed
        {
            get { return _windSpeed; }
            set
            {
                if (value == _windSpeed) return;

                _windSpeed = value;
                OnPropertyChanged("WindSpeed");
            }
        }

        public string WindDirection
        {
            get { return _windDirection; }
            set
            {
                if (value == _windDirection) return;

                _windDirection = value;
                OnPropertyChanged("WindDirection");
            }
        }

        public string SnowDepthLow
        {
            get { return _snowDepthLow; }
            set
            {
                if (value == _snowDepthLow) return;

                _snowDepthLow = value;
                OnPropertyChanged("SnowDepthLow");
            }
        }

        public string SnowDepthHigh
        {
            get { return _snowDepthHigh; }
            set
            {
                if (value == _snowDepthHigh) return;

                _snowDepthHigh = value;
                OnPropertyChanged("SnowDepthHigh");
            }
        }

        /// <summary>
        /// The notification name ends in a lowercase h, matching the property rather than the
        /// field, so bindings must use that exact spelling.
        /// </summary>
        public string SnowDepthLast48h
        {
            get { return _snowDepthLast48H; }
            set
            {
                if (value == _snowDepthLast48H) return;

                _snowDepthLast48H = value;
                OnPropertyChanged("SnowDepthLast48h");
            }
        }

        public string SnowQuality
        {
            get { return _snowQuality; }
            set
            {
                if (value == _snowQuality) return;

                _snowQuality = value;
                OnPropertyChanged("SnowQuality");
            }
        }

        /// <summary>
        /// RefreshWeather assigns a whole new collection instead of changing the current one, so
        /// views are updated through this setter's PropertyChanged and not through collection
        /// events.
        /// </summary>
        public ObservableCollection<MiniForecastViewModel> MiniForecast
        {
            get { return _miniForecast; }
            set
            {
                _miniForecast = value;
                OnPropertyChanged("MiniForecast");
            }
        }

        #endregion

        #region commands

        /// <summary>
        /// These setters are public, but the constructor is what assigns each command to the
        /// handler method that carries its panel logic.
        /// </summary>
        public ICommand InformationsCommand { get; set; }
        public ICommand DetailsCommand { get; set; }
        public ICommand SnowCommand { get; set; }
        public ICommand CloseCommand { get; set; }
        public ICommand SnowLeaveCommand { get; set; }
        public ICommand DetailsLeaveCommand { get; set; }
        public ICommand LeaveInformationsCommand { get; set; }

        #endregion

        /// <summary>
        /// The host's appSettings key SnowFeedUrl, else the station's feed address.
        /// </summary>
        private static readonly string SnowFeedUrl = ConfigurationManager.AppSettings["SnowFeedUrl"]
            ?? "http://wcf.tourinsoft.com/Syndication/anmsm/YOUR_SYNDICATION_ID/Objects?$filter=substringof('STATANMSM01730052',STATION)";

        #region ctor

        [ImportingConstructor]
        public SnowWeatherViewModel()
        {
            // This is the same resting state that OnCloseCommand restores: the main panel, with
            // all four buttons set to Disable.
            WidgetState = EWidgetState.WeatherPanel;

            CloseButtonState = EButtonState.Disable;
            WeatherButtonState = EButtonState.Disable;
            InfoButtonState = EButtonState.Disable;
            SnowButtonState = EButtonState.Disable;

            InformationsCommand = new DelegateCommand(OnInformationsCommand);
            DetailsCommand = new DelegateCommand(OnDetailsCommand);
            SnowCommand = new DelegateCommand(OnSnowCommand);
            CloseCommand = new DelegateCommand(OnCloseCommand);

            LeaveInformationsCommand = new DelegateCommand(OnLeaveInformationButton);
            SnowLeaveCommand = new DelegateCommand(OnSnowLeave);
            DetailsLeaveCommand = new DelegateCommand(OnDetailsLeave);


            // Holds the same unknown icon that GetImagePath64ByIconName returns by default, until
            // a refresh succeeds and replaces it.
            ImageSource64 =
                "/Bellabex.Modules.SnowWeather;component/Ressources/icons/64x64/unknown.png";

            _isConfigured = false;

            // Gives bindings an empty, non-null collection before the first refresh fills it.
            MiniForecast = new ObservableCollection<MiniForecastViewModel>();
        }
        #endregion

        #region methods

        /// <summary>
        /// The weather button stays at MouseOver only while the details panel is showing; in any
        /// other panel, leaving it resets it to Disable.
        /// </summary>
        public void OnDetailsLeave()
        {
            WeatherButtonState = WidgetState == EWidgetState.WeatherDetailsPanel ? EButtonState.MouseOver : EButtonState.Disable;
        }

        /// <summary>
        /// Same rule as OnDetailsLeave, applied to the snow button and the snow panel.
        /// </summary>
        private void OnSnowLeave()
        {
            SnowButtonState = WidgetState == EWidgetState.SnowPanel ? EButtonState.MouseOver : EButtonState.Disable;
        }

        /// <summary>
        /// The test runs the other way from the two leave handlers above: the info button stays at
        /// MouseOver whenever either the details panel or the snow panel is open, and returns to
        /// Disable only on the main panel.
        /// </summary>
        private void OnLeaveInformationButton()
        {
            InfoButtonState = WidgetState == EWidgetState.WeatherPanel ? EButtonState.Disable : EButtonState.MouseOver;
        }

        /// <summary>
        /// Brings back the constructor's state from any panel and clears all four button states
        /// together.
        /// </summary>
        private void OnCloseCommand()
        {
            CloseButtonState = EButtonState.Disable;
            WidgetState = EWidgetState.WeatherPanel;
            InfoButtonState = EButtonState.Disable;
            WeatherButtonState = EButtonState.Disable;
            SnowButtonState = EButtonState.Disable;
        }

        /// <summary>
        /// Acts only from the details panel; on the main panel or the snow panel it does nothing.
        /// It moves the highlight from the weather button to the snow button.
        /// </summary>
        private void OnSnowCommand()
        {
            if (WidgetState != EWidgetState.WeatherDetailsPanel) return;

            WidgetState = EWidgetState.SnowPanel;
            WeatherButtonState = EButtonState.Disable;
            SnowButtonState = EButtonState.MouseOver;
        }

        /// <summary>
        /// Acts only from the snow panel, so from the main panel the details panel is opened by
        /// OnInformationsCommand instead.
        /// </summary>
        private void OnDetailsCommand()
        {
            if (WidgetState != EWidgetState.SnowPanel) return;

            WidgetState = EWidgetState.WeatherDetailsPanel;
            SnowButtonState = EButtonState.Disable;
            WeatherButtonState = EButtonState.MouseOver;
        }

        /// <summary>
        /// Works as a toggle. On the main panel it opens details and highlights the weather button.
        /// From details or snow it goes back to the main panel but resets only the close and info
        /// buttons, so WeatherButtonState and SnowButtonState keep the values they had.
        /// </summary>
        private void OnInformationsCommand()
        {
            if (WidgetState == EWidgetState.WeatherPanel)
            {
                WidgetState = EWidgetState.WeatherDetailsPanel;
                SnowButtonState = EButtonState.Disable;
                WeatherButtonState = EButtonState.MouseOver;
            }
            else
            {
                CloseButtonState = EButtonState.Disable;
                WidgetState = EWidgetState.WeatherPanel;
                InfoButtonState = EButtonState.Disable;
            }
        }

        /// <summary>
        /// Runs synchronously: the XmlReader fetches the feed on the calling thread, so the caller
        /// waits for the network. Properties are assigned one at a time after parsing. If int.Parse
        /// fails, for example, CommGene and ImageSource64 have already been updated while the rest
        /// still hold their earlier values.
        /// </summary>
        public void RefreshWeather()
        {
            try
            {
                // Each field of the entry is an element in the OData data-services namespace, so
                // every Element lookup below needs this prefix. Without it, a lookup returns null.
                var d = (XNamespace)"http://schemas.microsoft.com/ado/2007/08/dataservices";
                SyndicationFeed feed;
                using (XmlReader reader = XmlReader.Create(SnowFeedUrl))
                    feed = SyndicationFeed.Load(reader);
                // Uses only the first entry. An empty feed makes ElementAt throw, and content that
                // is not XmlSyndicationContent makes the cast throw; the catch below handles both.
                var weatherElement = ((XmlSyndicationContent)feed.Items.ElementAt(0).Content).ReadContent<XElement>();

                // Element returns null for a missing field, and reading .Value on that null
                // throws. A field missing from the feed therefore fails the whole refresh.
                var LastUpdate = weatherElement.Element(d + "DATECHUTE");
                var snowBottomHigh = weatherElement.Element(d + "HNEIGEBASHIVER");
                var snowHighHigh = weatherElement.Element(d + "HNEIGEHAUTHIVER");
                var snowAmount = weatherElement.Element(d + "QUALNEIGEHIVER");
                var temperatureHigh = weatherElement.Element(d + "TEMPBASHIVER");
                var temperatureLow = weatherElement.Element(d + "TEMPHAUTHIVER");
                var windDirectionHigh = weatherElement.Element(d + "DIRVENTHAUTHIVER");
                var windSpeedHigh = weatherElement.Element(d + "VITVENTHAUTHIVER");

                // The values of these three fields are XML fragments, not plain text. Each one is
                // parsed and its title attribute is read. A title of Soleil, for example, becomes
                // the clear-day icon. A fragment that does not parse, or has no title attribute,
                // throws.
                var icon = XElement.Parse(weatherElement.Element(d + "CIELHIVER").Value).Attribute("title");
                var nextDayIcon = XElement.Parse(weatherElement.Element(d + "CIELJ1HIVER").Value).Attribute("title");
                var comment = XElement.Parse(weatherElement.Element(d + "SKIA").Value).Attribute("title");

                // Convert.ToDateTime reads the text using the current culture's date format, so
                // the same feed text can parse differently, or fail, depending on the machine's
                // settings.
                DateTime lastUpdateDate = Convert.ToDateTime(LastUpdate.Value);

                // Both values are local time. If the feed date is in the future, diff is negative:
                // minus 12 hours gives Math.Ceiling(-0.5) = 0, and the text becomes "<0 jours".
                TimeSpan diff = DateTime.Now - lastUpdateDate;

                CommGene = comment.Value;

                ImageSource64 = GetImagePath64ByIconName(icon.Value);
                // TEMPBASHIVER fills both Temperature and ApparentTemperatureLow, and
                // TEMPHAUTHIVER fills ApparentTemperatureHigh. Wind direction and speed come from
                // the HAUT fields.
                Temperature = int.Parse(temperatureHigh.Value);
                ApparentTemperatureLow = temperatureHigh.Value + "°";
                ApparentTemperatureHigh = temperatureLow.Value + "°";
                WindDirection = windDirectionHigh.Value;
                // Units are added with no space in between: a feed value of 15 becomes "15km/h"
                // and 40 becomes "40cm".
                WindSpeed = windSpeedHigh.Value + "km/h";
                SnowDepthLow = snowBottomHigh.Value + "cm";
                SnowDepthHigh = snowHighHigh.Value + "cm";
                SnowQuality = snowAmount.Value;
                // Whole days rounded up: 2 days 20 hours gives "<3 jours", and under 24 hours
                // gives "<1 jours". The figure is the age of the feed date, not a measured depth.
                SnowDepthLast48h = "<" + (int)Math.Ceiling(diff.TotalDays) + " jours";
                // The mini forecast date is always tomorrow, formatted in the current culture: the
                // weekday in upper case, the day number, then the month in upper case.
                DateTime nextDateTime = DateTime.Now.AddDays(1);
                string day = nextDateTime.ToString("dddd", CultureInfo.CurrentCulture).ToUpper();
                // A lone "d" would be read as the standard short-date pattern. The trailing space
                // makes it a custom format that gives only the day of the month, for example "5 ",
                // and Trim then removes the space.
                string monthDay = nextDateTime.ToString("d ", CultureInfo.CurrentCulture).Trim();
                string month = nextDateTime.ToString("MMMM", CultureInfo.CurrentCulture).ToUpper();
                var date = day + " " + monthDay + " " + month;
                // Always holds exactly one entry, for the next day, built from CIELJ1HIVER.
                MiniForecast = new ObservableCollection<MiniForecastViewModel>
                {
                    new MiniForecastViewModel
                    {
                        Date = "J+1 : " + date,
                        Icon = GetImagePath32ByIconName(nextDayIcon.Value)
                    }
                };
                // Set only after every property has been assigned, so true means this call got all
                // the way through.
                IsLoaded = true;
            }
            catch (Exception)
            {
                // Every exception type lands here, from network, parse or missing-field errors,
                // and the properties keep whatever values they had reached.
                IsLoaded = false;
            }
        }

        /// <summary>
        /// Exact, case-sensitive matching on the title text, which is mostly French labels from the
        /// feed plus a few English keys. Nuageux and Couvert share the cloudy icon, and the two
        /// partly cloudy labels share partly-cloud-day. Any other text falls to unknown.png.
        /// </summary>
        private string GetImagePath64ByIconName(string iconName)
        {
            switch (iconName)
            {
                case "Soleil":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/64x64/clear-day.png";
                    }
                case "clear-night":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/64x64/clear-night.png";
                    }
                case "Pluie":
                    {
                        return
                            "/Bellabex.Modules.SnowWeather;component/Ressources/icons/64x64/rain.png";
                    }
                case "Chutes de neige":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/64x64/snow.png";
                    }
                case "Couvert et neige fondue":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/64x64/sleet.png";
                    }
                case "wind":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/64x64/wind.png";
                    }
                case "Brumeux":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/64x64/fog.png";
                    }
                case "Nuageux":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/64x64/cloudy.png";
                    }
                case "Couvert":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/64x64/cloudy.png";
                    }
                case "Légèrement nuageux":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/64x64/partly-cloud-day.png";
                    }
                case "Couvert et éclaircies":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/64x64/partly-cloud-day.png";
                    }
                case "partly-cloudy-night":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/64x64/partly-cloud-night.png";
                    }
                default:
                    {
                        return
                            "/Bellabex.Modules.SnowWeather;component/Ressources/icons/64x64/unknown.png";
                    }
            }
        }

        /// <summary>
        /// Uses the same keys as GetImagePath64ByIconName with the 32x32 folder. A new label has to
        /// be added to both switches, or the two icon sizes will disagree.
        /// </summary>
        private string GetImagePath32ByIconName(string iconName)
        {
            switch (iconName)
            {
                case "Soleil":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/32x32/clear-day.png";
                    }
                case "clear-night":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/32x32/clear-night.png";
                    }
                case "Pluie":
                    {
                        return
                            "/Bellabex.Modules.SnowWeather;component/Ressources/icons/32x32/rain.png";
                    }
                case "Chutes de neige":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/32x32/snow.png";
                    }
                case "Couvert et neige fondue":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/32x32/sleet.png";
                    }
                case "wind":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/32x32/wind.png";
                    }
                case "Brumeux":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/32x32/fog.png";
                    }
                case "Nuageux":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/32x32/cloudy.png";
                    }
                case "Couvert":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/32x32/cloudy.png";
                    }
                case "Légèrement nuageux":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/32x32/partly-cloud-day.png";
                    }
                case "Couvert et éclaircies":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/32x32/partly-cloud-day.png";
                    }
                case "partly-cloudy-night":
                    {
                        return "/Bellabex.Modules.SnowWeather;component/Ressources/icons/32x32/partly-cloud-night.png";
                    }
                default:
                    {
                        return
                            "/Bellabex.Modules.SnowWeather;component/Ressources/icons/32x32/unknown.png";
                    }
            }
        }

        /// <summary>
        /// The args parameter is ignored, and a new UpdateError is returned whether or not the
        /// refresh worked, so callers find out about failure only through IsLoaded.
        /// </summary>
        public UpdateError UpdateModule(SnowWeatherUpdateParameters args = null)
        {
            RefreshWeather();
            return new UpdateError();
        }
        #endregion
    }
}
