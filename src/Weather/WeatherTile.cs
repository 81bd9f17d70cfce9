/*
 * Displays the current date in the culture's "dddd dd MMMM" form inside the template's TextBlock
 * named Date. A one-second DispatcherTimer refreshes it, and so does
 * ResourceManagerService.LocaleChanged while the tile is loaded. Each instance registers the
 * WeatherResources resource manager under the key "WeatherResources" when constructed. The timer
 * and the Loaded and Unloaded hooks are set up only on the first template application; later
 * applications just refill _date.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Globalization;
using System.ComponentModel.Composition;
using Dymbrary.Localization;
using Bellabex.Properties;

namespace Bellabex.Modules.Weather
{
    public class WeatherTile : Control
    {
        private TextBlock _date;
        private DispatcherTimer _timer;

        static WeatherTile()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WeatherTile),
                new FrameworkPropertyMetadata(typeof(WeatherTile)));

        }

        public WeatherTile()
        {
            // Runs for every tile constructed, before any template is applied.
            ResourceManagerService.RegisterManager("WeatherResources", WeatherResources.ResourceManager, true);
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Without a TextBlock named Date in the template, _date is null and the following
            // assignment throws.
            _date = Template.FindName("Date", this) as TextBlock;


            _date.Text = DateTime.Now.ToString("dddd dd MMMM", System.Globalization.CultureInfo.CurrentCulture);


            // Re-reads the date each second, so midnight and culture changes show within a second.
            // One timer serves every template, and it runs only while the control is loaded.
            if (_timer != null)
                return;
            _timer = new DispatcherTimer();
            _timer.Tick += delegate (object s, EventArgs a)
            {
                _date.Text = DateTime.Now.ToString("dddd dd MMMM", System.Globalization.CultureInfo.CurrentCulture);
                _date.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(_date.Text);
            };
            _timer.Interval = new TimeSpan(0, 0, 0, 1);
            _timer.Start();

            Loaded += delegate (object s, RoutedEventArgs a)
            {
                ResourceManagerService.LocaleChanged += OnLocaleChanged;
                _timer.Start();
            };
            Unloaded += delegate (object s, RoutedEventArgs a)
            {
                ResourceManagerService.LocaleChanged -= OnLocaleChanged;
                _timer.Stop();
            };
        }

        /// <summary>
        /// Refreshes the text at once when the locale changes, instead of waiting for the next
        /// tick.
        /// </summary>
        private void OnLocaleChanged(object sender, LocaleChangedEventArgs e)
        {
            _date.Text = DateTime.Now.ToString("dddd dd MMMM", System.Globalization.CultureInfo.CurrentCulture);
            _date.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(_date.Text);

        }

    }
}
