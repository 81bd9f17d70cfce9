/*
 * A templated control exported for MEF whose imported WeatherViewModel becomes its DataContext, so
 * template bindings read that view model. Construction registers the WeatherResources resource
 * manager, and applying the template wires the RefreshBtn part to the view model's UpdateModule.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls.Primitives;
using Dymbrary.Extensions;
using Dymbrary.Localization;
using Bellabex.Properties;
using Prism.Commands;
using System.Windows.Controls;

namespace Bellabex.Modules.Weather
{
    [Export]
    public class WeatherView : Control
    {
        #region Properties

        [Import]
        public WeatherViewModel ViewModel
        {
            // Returns null whenever DataContext, which WPF may inherit from a parent, is not a
            // WeatherViewModel.
            get { return DataContext as WeatherViewModel; }
            set { DataContext = value; }
        }

        #endregion

        #region Constructors


        static WeatherView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WeatherView), new FrameworkPropertyMetadata(typeof(WeatherView)));
        }

        public WeatherView()
        {

            // Registered once per instance, before the template is applied.
            ResourceManagerService.RegisterManager("WeatherResources", WeatherResources.ResourceManager, true);

        }

        /// <summary>
        /// A touch or a click on RefreshBtn refetches the last location in the last mode.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ((UIElement)Template.FindName("RefreshBtn", this)).OnTouchOrClick(() => ViewModel.UpdateModule());
        }
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ViewModel.Mode = EWeatherMode.KioskInfo;
       
            ViewModel.GetCurrentConditions("lyon");
        }
        #endregion
    }
}
