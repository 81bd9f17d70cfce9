/*
 * Shows today's date as weekday name, two-digit day and month name in the current culture, inside
 * a TextBlock the template names Date. Each template application refills that TextBlock. The first
 * application also starts a one-second DispatcherTimer and hooks Loaded and Unloaded. Those hooks
 * subscribe to ResourceManagerService.LocaleChanged and restart the timer, then unsubscribe and
 * stop it. The timer and the locale handler write through the Date field, so after a re-applied
 * template they update the new TextBlock.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Globalization;
using System.ComponentModel.Composition;
using Dymbrary.Localization;

namespace Bellabex.Modules.Weather
{
    public class CurrentWeather : Control
    {
        #region Fields

        public TextBlock Date;
        private DispatcherTimer _timer;

        #endregion

        #region Constructors
        
        static CurrentWeather()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CurrentWeather), new FrameworkPropertyMetadata(typeof(CurrentWeather)));
        }
        
        #endregion
        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template must supply a TextBlock named Date; otherwise Date is null and the next
            // line throws.
            Date = Template.FindName("Date", this) as TextBlock;

            Date.Text = DateTime.Now.ToString("dddd dd MMMM", System.Globalization.CultureInfo.CurrentCulture);

            // Ticks every second, so a day change or culture change shows within a second.
            // One timer serves every template, and it runs only while the control is loaded.
            if (_timer != null)
                return;
            _timer = new DispatcherTimer();
            _timer.Tick += delegate (object s, EventArgs a)
            {
                Date.Text = DateTime.Now.ToString("dddd dd MMMM", System.Globalization.CultureInfo.CurrentCulture);
                // Title-casing capitalises lower-case culture names, turning French "lundi" into
                // "Lundi".
                Date.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Date.Text);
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

        private void OnLocaleChanged(object sender, LocaleChangedEventArgs e)
        {
            Date.Text = DateTime.Now.ToString("dddd dd MMMM", System.Globalization.CultureInfo.CurrentCulture);
            Date.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Date.Text);

        }
        #endregion



    }
}
