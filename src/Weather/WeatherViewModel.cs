/*
 * Downloads weather for a location from one of two XML web services and turns it into a
 * current-conditions model plus a forecast collection that WPF views bind to. UpdateModule is the
 * entry point and always runs the OpenWeatherMap path, while GetCurrentConditions reads an older
 * YQL feed and converts its imperial values. Both paths use the same steps. They fill the forecast
 * list, copy the first day's high and low into the current model, pick gradient colours from a
 * condition code, and then remove that first day. Each path also records which resource table
 * translated the condition text, so OnLocaleChanged can translate it again and rebuild the day
 * names when the UI language changes.
 */
using Dymbrary.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel.Composition;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Dymbrary.Localization;
using System.Globalization;
using System.Configuration;

namespace Bellabex.Modules.Weather
{
    /// <summary>
    /// Exported through MEF so a host can import it, and refreshed through the IUpdatableModule
    /// contract via UpdateModule.
    /// </summary>
    [Export]
    public class WeatherViewModel : BaseViewModel, IUpdatableModule<WeatherUpdateParameters>
    {
        ObservableCollection<WeatherModel> _forecastWeathers;
        /// <summary>
        /// Both fetch methods assign a new empty collection before loading, and the setter's
        /// notification makes bound lists switch to it; once a fetch finishes it holds only the
        /// days after today.
        /// </summary>
        public ObservableCollection<WeatherModel> ForecastWeathers
        {
            get { return _forecastWeathers; }
            set
            {
                _forecastWeathers = value;
                OnPropertyChanged("ForecastWeathers");
            }
        }
        WeatherModel _currentWeather;
        /// <summary>
        /// Each fetch assigns a new instance first and then keeps setting fields on that same
        /// object.
        /// </summary>
        public WeatherModel CurrentWeather
        {
            get { return _currentWeather; }
            set
            {
                _currentWeather = value;
                OnPropertyChanged("CurrentWeather");
            }
        }

        string _lastLocation;
        /// <summary>
        /// The location text of the last request; UpdateModule reuses it when called with no
        /// parameters.
        /// </summary>
        public string LastLocation
        {
            get { return _lastLocation; }
            set
            {
                _lastLocation = value;
                OnPropertyChanged("LastLocation");
            }
        }

        /// <summary>
        /// Read only by ResolveIcon to choose the small or large icon folder; setting it raises no
        /// notification.
        /// </summary>
        public EWeatherMode Mode { get; set; }

        /// <summary>
        /// The host's appSettings key WeatherServiceUrl, else the OpenWeatherMap address.
        /// </summary>
        private static readonly string WeatherServiceUrl = ConfigurationManager.AppSettings["WeatherServiceUrl"]
            ?? "http://api.openweathermap.org/data/2.5";

        // The table the current condition was read from: WeatherResources or WeatherResourcesOWM.
        private System.Resources.ResourceManager _conditionResources;

        /// <summary>
        /// Subscribes to the static locale event so condition text and day names follow the UI
        /// language.
        /// </summary>
        [ImportingConstructor]
        public WeatherViewModel()
        {
            ResourceManagerService.LocaleChanged += OnLocaleChanged;
        }

        private void OnLocaleChanged(Object sender, LocaleChangedEventArgs e)
        {
            // Any exception here is written to the console and swallowed, so it never reaches
            // whoever raised the locale event.
            try
            {
                Console.WriteLine("onlocale changed");
                Console.WriteLine(this.CurrentWeather); 
                if (this.CurrentWeather != null)
                {
                    // The key is "Code_" plus the stored code, e.g. code "27" gives "Code_27",
                    // looked up in whichever table the last fetch recorded; a null result keeps
                    // the old text.
                    Object condition = _conditionResources.GetObject("Code_" + this.CurrentWeather.ConditionCode, System.Globalization.CultureInfo.CurrentCulture);
                    if (condition != null)
                        this.CurrentWeather.Condition = condition.ToString();

                    this.CurrentWeather.DayOfWeek = DateTime.Now.ToString("dddd", CultureInfo.CurrentCulture);
                    // Upper-cases the first letter because some cultures return lowercase day
                    // names, e.g. "lundi" becomes "Lundi".
                    this.CurrentWeather.DayOfWeek = Char.ToUpper(this.CurrentWeather.DayOfWeek[0]) + this.CurrentWeather.DayOfWeek.Substring(1);
                }

                if (ForecastWeathers != null)
                {
                    DateTime tempDate = DateTime.Now;
                    foreach (WeatherModel tempWeather in ForecastWeathers)
                    {
                        // Adds a day before formatting because today's entry was removed from the
                        // list, so the first remaining item is tomorrow.
                        tempDate = tempDate.AddDays(1);
                        tempWeather.DayOfWeek = tempDate.ToString("dddd", CultureInfo.CurrentCulture);
                        // Keeps a three-letter uppercase abbreviation, e.g. "mardi" becomes "MAR".
                        tempWeather.DayOfWeek = tempWeather.DayOfWeek.Substring(0, 3).ToUpper();
                        tempWeather.CurrentCulture = e.NewLocale;
                    }
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Metttre les données à jour
        /// </summary>
        public void GetCurrentConditions(string location)
        {
            // Same flow as GetCurrentConditionsWithOWM, but fed by one YQL query whose results are
            // converted to Celsius, millibars and km/h here.
            Console.WriteLine("0");
            LastLocation = location;
            ForecastWeathers = new ObservableCollection<WeatherModel>();
            // The location text goes into the query unescaped, and geo.places(1) keeps only the
            // first place that matches it.
            string strLocation = string.Format("https://query.yahooapis.com/v1/public/yql?q=select%20*%20from%20weather.forecast%20where%20woeid%20in%20(select%20woeid%20from%20geo.places(1)%20where%20text%3D%22{0}%22)&format=xml&env=store%3A%2F%2Fdatatables.org%2Falltableswithkeys", location);
            Console.WriteLine("1");
            // Loads synchronously, blocking the calling thread; network and XML errors propagate
            // to the caller.
            XDocument xmDoc = XDocument.Load(strLocation);
            // The location, condition, atmosphere, wind and forecast elements live in this
            // namespace and are not found without it; "item" has no namespace.
            XNamespace w = "http://xml.weather.yahoo.com/ns/rss/1.0";
    
            XElement locElement = xmDoc.Descendants(w + "location").FirstOrDefault();
            XElement conditionElement = xmDoc.Descendants(w + "condition").FirstOrDefault();
            XElement atmoElement = xmDoc.Descendants(w + "atmosphere").FirstOrDefault();
            XElement windElement = xmDoc.Descendants(w + "wind").FirstOrDefault();
            // The forecasts are taken in document order, with today's forecast first.
            List<XElement> forecasts = xmDoc.Descendants("item").FirstOrDefault().Descendants(w + "forecast").ToList();
            string city = locElement.Attribute("city").Value;
            Console.WriteLine("2");
            CurrentWeather = new WeatherModel
            {
                City = city,
                DayOfWeek = DateTime.Now.ToString("dddd", CultureInfo.CurrentCulture),
                Humidity = atmoElement.Attribute("humidity").Value + "%",
                Icon = ResolveIcon(conditionElement.Attribute("code").Value),
                ConditionCode = conditionElement.Attribute("code").Value,
            };
            Console.WriteLine("3"); 
            // Parsing with en-US keeps a '.' decimal point working whatever the user's culture; a
            // failed parse yields "N/A"; e.g. 29.92 × 33.8638866667 = 1013.2, floored to "1013
            // mb".
            CurrentWeather.Pressure = double.TryParse(atmoElement.Attribute("pressure").Value, NumberStyles.Number, CultureInfo.CreateSpecificCulture("en-US"), out double pressure) ? Math.Floor(pressure * 33.8638866667) + " mb" : "N/A";
            // Fahrenheit to Celsius, floored: 50 gives (50 − 32) / 1.8 = 10 → "10°", and 72 gives
            // 22.2 → "22°".
            CurrentWeather.Chill = double.TryParse(windElement.Attribute("chill").Value, NumberStyles.Number, CultureInfo.CreateSpecificCulture("en-US"), out double chill) ? Math.Floor((chill - 32) / 1.8) + "°" : "N/A";
            CurrentWeather.Direction = double.TryParse(windElement.Attribute("direction").Value, NumberStyles.Number, CultureInfo.CreateSpecificCulture("en-US"), out double direction) ? DegToCompass(direction) : "N/A";
            // Miles per hour to km/h, floored: 10 × 1.609344 = 16.09 → "16 km/h".
            CurrentWeather.Wind = double.TryParse(windElement.Attribute("speed").Value, NumberStyles.Number, CultureInfo.CreateSpecificCulture("en-US"), out double speed) ? Math.Floor(speed * 1.609344) + " km/h" : "N/A";
            CurrentWeather.TempC = double.TryParse(conditionElement.Attribute("temp").Value, NumberStyles.Number, CultureInfo.CreateSpecificCulture("en-US"), out double temp) ? Math.Floor((temp - 32) / 1.8) + "°" : "N/A";
            // Records the table so OnLocaleChanged translates the condition from the same source.
            _conditionResources = Properties.WeatherResources.ResourceManager;
            CurrentWeather.Condition = Properties.WeatherResources.ResourceManager.GetObject("Code_" + CurrentWeather.ConditionCode, System.Globalization.CultureInfo.CurrentCulture).ToString();
            CurrentWeather.DayOfWeek = Char.ToUpper(CurrentWeather.DayOfWeek[0]) + CurrentWeather.DayOfWeek.Substring(1);
            Console.WriteLine("4");

            // Starts at today to match the first forecast entry.
            DateTime date = DateTime.Now;
            foreach(XElement forecast in forecasts)
            {
                WeatherModel weat = new WeatherModel
                {
                    City = city,
                    Icon = ResolveIcon(forecast.Attribute("code").Value),
                    High = Math.Floor((double.Parse(forecast.Attribute("high").Value, NumberStyles.Number, CultureInfo.CreateSpecificCulture("en-US")) - 32) / 1.8) + "°",
                    Low = Math.Floor((double.Parse(forecast.Attribute("low").Value, NumberStyles.Number, CultureInfo.CreateSpecificCulture("en-US")) - 32) / 1.8) + "°",
                    Condition = Properties.WeatherResources.ResourceManager.GetObject("Code_" + forecast.Attribute("code").Value, System.Globalization.CultureInfo.CurrentCulture).ToString(),
                };
                weat.DayOfWeek = date.ToString("dddd", CultureInfo.CurrentCulture);
                // The forecast shows a three-letter uppercase day, unlike the full capitalised
                // name on the current model.
                weat.DayOfWeek = weat.DayOfWeek.Substring(0, 3).ToUpper();
                weat.CurrentCulture = ResourceManagerService.CurrentLocale;

                // Runs the Add on the UI thread through the application dispatcher, where the
                // bound collection's change events are raised.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ForecastWeathers.Add(weat);
                });
                date = date.AddDays(1);
            }
            Console.WriteLine("5");
            // Colours come from today's forecast code, not the current-condition code, and need
            // CurrentWeather to be assigned already.
            SetWeather(forecasts[0].Attribute("code").Value);
            // Today's values are copied before the entry is removed; an empty forecast list makes
            // these indexes throw.
            CurrentWeather.Icon = ForecastWeathers[0].Icon;
            CurrentWeather.High = ForecastWeathers[0].High;
            CurrentWeather.Low = ForecastWeathers[0].Low;
            ForecastWeathers.RemoveAt(0);//retire le current forecast
            Console.WriteLine("6");
        }

        /// <summary>
        /// Makes two requests, one for current weather and one for the daily forecast, both with
        /// units=metric, so values need only rounding.
        /// </summary>
        public void GetCurrentConditionsWithOWM(string location)
        {
            LastLocation = location;
            ForecastWeathers = new ObservableCollection<WeatherModel>();
            // The location text is inserted unescaped, and mode=xml asks for the XML form parsed
            // below.
            string strLocation = string.Format(WeatherServiceUrl + "/weather?q={0}&units=metric&appid=YOUR_OPENWEATHERMAP_APPID&mode=xml", location);
            XDocument xmDoc = XDocument.Load(strLocation);

            // Descendants().FirstOrDefault() is the root element, so each lookup searches beneath
            // it for the first match.
            XElement locElement = xmDoc.Descendants().FirstOrDefault().Descendants("city").FirstOrDefault();
            XElement atmoHumElement = xmDoc.Descendants().FirstOrDefault().Descendants("humidity").FirstOrDefault();
            XElement atmoPreElement = xmDoc.Descendants().FirstOrDefault().Descendants("pressure").FirstOrDefault();
            XElement windElement = xmDoc.Descendants("wind").FirstOrDefault();
            XElement conditionElement = xmDoc.Descendants().FirstOrDefault().Descendants("temperature").FirstOrDefault();
            XElement weatherElement = xmDoc.Descendants().FirstOrDefault().Descendants("weather").FirstOrDefault();
            // The city name is the one the service returned, not the query text.
            string city = locElement.Attribute("name").Value;
            CurrentWeather = new WeatherModel
            {
                City = city,
                DayOfWeek = DateTime.Now.ToString("dddd", CultureInfo.CurrentCulture),
                Humidity = atmoHumElement.Attribute("value").Value + atmoHumElement.Attribute("unit").Value,
                Icon = ResolveIconOWM(weatherElement.Attribute("icon").Value),
                ConditionCode = weatherElement.Attribute("number").Value,
                Low = Math.Round(double.Parse(conditionElement.Attribute("min").Value, NumberStyles.Number, CultureInfo.CreateSpecificCulture("en-US")), 0) + "°",
                High = Math.Round(double.Parse(conditionElement.Attribute("max").Value, NumberStyles.Number, CultureInfo.CreateSpecificCulture("en-US")), 0) + "°"
            };
            // Value and unit are shown as the service sends them, joined by a space.
            CurrentWeather.Pressure = atmoPreElement.Attribute("value").Value + " "+ atmoPreElement.Attribute("unit").Value;
            CurrentWeather.Direction = DegToCompass(double.Parse(windElement.Descendants("direction").FirstOrDefault().Attribute("value").Value, NumberStyles.Number, CultureInfo.CreateSpecificCulture("en-US")));
            // Wind speed is the raw value with no unit added.
            CurrentWeather.Wind = windElement.Descendants("speed").FirstOrDefault().Attribute("value").Value;
            CurrentWeather.TempC = Math.Round(double.Parse(conditionElement.Attribute("value").Value, NumberStyles.Number, CultureInfo.CreateSpecificCulture("en-US")), 0) + "°";
            // Records the table so OnLocaleChanged translates the condition from the same source.
            _conditionResources = Properties.WeatherResourcesOWM.ResourceManager;
            CurrentWeather.Condition = Properties.WeatherResourcesOWM.ResourceManager.GetObject("Code_" + weatherElement.Attribute("number").Value, System.Globalization.CultureInfo.CurrentCulture).ToString();

            XDocument forecastDoc = XDocument.Load(string.Format(WeatherServiceUrl + "/forecast/daily?q={0}&units=metric&appid=YOUR_OPENWEATHERMAP_APPID&mode=xml&lang=zh_cn", location));
            // Each time element under forecast is one day, in document order.
            var forecasts = forecastDoc.Descendants().FirstOrDefault().Descendants("forecast").Descendants("time");
            Console.WriteLine(forecasts.Count());

            foreach (XElement forecast in forecasts)
            {
                WeatherModel weat = new WeatherModel
                {
                    City = location,
                    Humidity = forecast.Descendants("humidity").FirstOrDefault().Attribute("value").Value + forecast.Descendants("humidity").FirstOrDefault().Attribute("unit").Value,
                    Icon = ResolveIconOWM(forecast.Descendants("symbol").FirstOrDefault().Attribute("var").Value),
                    High = Math.Round(double.Parse(forecast.Descendants("temperature").FirstOrDefault().Attribute("max").Value, CultureInfo.CreateSpecificCulture("en-US"))).ToString()+"°",
                    Low = Math.Round(double.Parse(forecast.Descendants("temperature").FirstOrDefault().Attribute("min").Value, CultureInfo.CreateSpecificCulture("en-US"))).ToString()+"°",
                    Condition = Properties.WeatherResourcesOWM.ResourceManager.GetObject("Code_" + forecast.Descendants("symbol").FirstOrDefault().Attribute("number").Value, System.Globalization.CultureInfo.CurrentCulture).ToString(),
                    Pressure = forecast.Descendants("pressure").FirstOrDefault().Attribute("value").Value + forecast.Descendants("pressure").FirstOrDefault().Attribute("unit").Value,
                    TempC = Math.Round(double.Parse(forecast.Descendants("temperature").FirstOrDefault().Attribute("day").Value, CultureInfo.CreateSpecificCulture("en-US"))).ToString() + "°",
                    Wind = forecast.Descendants("windSpeed").FirstOrDefault().Attribute("mps").Value + "mps",
                    Direction = DegToCompass(double.Parse(forecast.Descendants("windDirection").FirstOrDefault().Attribute("deg").Value,NumberStyles.Number, CultureInfo.CreateSpecificCulture("en-US"))),
                };
                // Datetime management

                CultureInfo ci = new CultureInfo("fr-FR");
                // The day attribute is parsed with fr-FR rules, and GetDayName then gives the full
                // fr-FR name; OnLocaleChanged later replaces it with the three-letter form.
                DateTime dt = Convert.ToDateTime(forecast.Attribute("day").Value, new CultureInfo("fr-FR"));
                weat.DayOfWeek = ci.DateTimeFormat.GetDayName(dt.DayOfWeek);
                weat.CurrentCulture = ResourceManagerService.CurrentLocale;


                ForecastWeathers.Add(weat);
            }
            // The first forecast day's low and high replace the min and max read from the
            // current-weather response.
            CurrentWeather.Low = ForecastWeathers[0].Low;
            CurrentWeather.High = ForecastWeathers[0].High;
            // Colours follow the current icon code; a value that is not in SetWeatherOWM's list
            // leaves them unset.
            SetWeatherOWM(weatherElement.Attribute("icon").Value);
            // After removal only the following days remain; an empty forecast makes the indexes
            // above throw.
            ForecastWeathers.RemoveAt(0);//retire le current forecast
        }

        public string DegToCompass(double num)
        {
            // Each of the 16 points covers 22.5°, and adding 0.5 before flooring rounds to the
            // nearest point: 100° gives 4.44 + 0.5 → 4 → "E".
            double val = Math.Floor((num / 22.5) + 0.5);
            string[] arr = { "N", "NNE", "NE", "ENE", "E", "ESE", "SE", "SSE", "S", "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW" };
            Console.WriteLine("7");
            // The modulo wraps the top sector back to north: 350° gives 15.56 + 0.5 → 16 → 0 →
            // "N".
            return arr[(int)(val % 16)];
        }


        private string ResolveIcon(string value)
        {
            // Widget and any unlisted mode use the small icons, and KioskInfo uses the large ones;
            // e.g. "32" becomes ".../IconsS/32.png", resolved from the application's launch
            // folder.
            switch(Mode)
            {
                case EWeatherMode.Widget:
                    return "pack://siteoforigin:,,,/Modules/Weather/IconsS/" + value + ".png";
                case EWeatherMode.KioskInfo:
                    return "pack://siteoforigin:,,,/Modules/Weather/IconsL/" + value + ".png";
                default:
                    return "pack://siteoforigin:,,,/Modules/Weather/IconsS/" + value + ".png";
            }
        }

        private string ResolveIconOWM(string value)
        {
                    // Always uses the large OWM icon folder, whatever Mode is.
                    return "pack://siteoforigin:,,,/Modules/Weather/OWM/IconsL/" + value + ".png";
        }

        private void SetWeather (string value)
        {
            // Codes not listed here leave StartColor and EndColor as they were.
            switch(value)
            {
                case "27":
                case "28":
                case "29":
                case "30":
                case "31":
                case "32":
                case "33":
                case "34":
                case "36":
                case "42":
                case "3200":
                    // Sunny Colors
                    CurrentWeather.StartColor = (Color)ColorConverter.ConvertFromString("#FF0B5DA4");
                    CurrentWeather.EndColor = (Color)ColorConverter.ConvertFromString("#FF3FA8E3");
                    break;
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                case "10":
                case "13":
                case "14":
                case "15":
                case "16":
                case "17":
                case "18":
                case "19":
                case "20":
                case "21":
                case "22":
                case "23":
                case "24":
                case "25":
                case "26":
                case "40":
                case "41":
                case "43":
                case "44":
                case "46":
                    // Cloudy Colors
                    CurrentWeather.StartColor = (Color)ColorConverter.ConvertFromString("#FF264B76");
                    CurrentWeather.EndColor = (Color)ColorConverter.ConvertFromString("#FF649CD4");
                    break;
                case "0":
                case "1":
                case "2":
                case "4":
                case "11":
                case "12":
                case "35":
                case "37":
                case "38":
                case "39":
                case "45":
                case "47":
                    // Rainy Colors
                    CurrentWeather.StartColor = (Color)ColorConverter.ConvertFromString("#FF114562");
                    CurrentWeather.EndColor = (Color)ColorConverter.ConvertFromString("#FF3888B6");
                    break;
            }
        }

        private void SetWeatherOWM (string value)
        {
            // Only the day codes listed here set colours; any other value, such as one not ending
            // in "d", leaves them unchanged.
            switch (value)
            {
                case "01d":
                case "02d":
                case "03d":
                    // Sunny Colors
                    CurrentWeather.StartColor = (Color)ColorConverter.ConvertFromString("#FF0B5DA4");
                    CurrentWeather.EndColor = (Color)ColorConverter.ConvertFromString("#FF3FA8E3");
                    break;
                case "04d":
                case "13d":
                case "50d":
                    // Cloudy Colors
                    CurrentWeather.StartColor = (Color)ColorConverter.ConvertFromString("#FF264B76");
                    CurrentWeather.EndColor = (Color)ColorConverter.ConvertFromString("#FF649CD4");
                    break;
                case "09d":
                case "10d":
                case "11d":
                    // Rainy Colors
                    CurrentWeather.StartColor = (Color)ColorConverter.ConvertFromString("#FF114562");
                    CurrentWeather.EndColor = (Color)ColorConverter.ConvertFromString("#FF3888B6");
                    break;
            }
        }

        public UpdateError UpdateModule(WeatherUpdateParameters val = null)
        {

           // A null argument keeps the previous location and mode.
           if(val != null)
           {
                LastLocation = val.Location;
                Mode = val.Mode;
            }
            if (string.IsNullOrEmpty(LastLocation))
            {
                // Falls back to a fixed city when no location has ever been given.
                LastLocation = "lyon";
            }
            // Exceptions from the fetch are not caught here, and the returned UpdateError is
            // always a new instance.
            GetCurrentConditionsWithOWM(LastLocation);
            return (new UpdateError());

        }
    }
}
