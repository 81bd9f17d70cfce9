/*
 * Exercises SnowWeatherViewModel: loading values from the snow feed of the StandInServer
 * collection, dropping IsLoaded to false for a feed without entries, and the commands that move
 * between the widget's three panels.
 */
using System;
using System.IO;
using System.Linq;
using Bellabex.Modules.SnowWeather;
using Xunit;

namespace Bellabex.Modules.Tests
{
    [Collection("StandInServer")]
    public class SnowWeatherTests
    {
        [Fact]
        public void UpdateModule_FillsTheStationsValuesAndTomorrowsForecast()
        {
            var viewModel = new SnowWeatherViewModel();

            // Default parameters are enough here. The asserted values come from
            // data/feeds/snow.xml in the test output folder, which the fixture's server is given
            // as its data folder.
            viewModel.UpdateModule(new SnowWeatherUpdateParameters());

            Assert.True(viewModel.IsLoaded);
            // Temperature is numeric, while the other values are display strings with their units
            // already attached.
            Assert.Equal(-3, viewModel.Temperature);
            Assert.Equal("-3°", viewModel.ApparentTemperatureLow);
            Assert.Equal("-9°", viewModel.ApparentTemperatureHigh);
            Assert.Equal("25km/h", viewModel.WindSpeed);
            Assert.Equal("NO", viewModel.WindDirection);
            Assert.Equal("45cm", viewModel.SnowDepthLow);
            Assert.Equal("120cm", viewModel.SnowDepthHigh);
            Assert.Equal("Poudreuse", viewModel.SnowQuality);
            Assert.Equal("Toutes les pistes sont ouvertes.", viewModel.CommGene);
            Assert.EndsWith("/64x64/clear-day.png", viewModel.ImageSource64);
            // There must be exactly one forecast, and its date is labelled J+1.
            var forecast = viewModel.MiniForecast.Single();
            Assert.StartsWith("J+1 : ", forecast.Date);
            Assert.EndsWith("/32x32/snow.png", forecast.Icon);
        }

        [Fact]
        public void RefreshWeather_TurnsIsLoadedFalse_ForAFeedWithoutEntries()
        {
            var feed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "feeds", "snow.xml");
            // The original text is kept so that finally can restore the shared feed file for the
            // other tests in the collection.
            var original = File.ReadAllText(feed);
            var viewModel = new SnowWeatherViewModel();
            // A first refresh on the real feed sets IsLoaded to true. The later false therefore
            // comes from the empty feed, not from an initial value.
            viewModel.RefreshWeather();
            Assert.True(viewModel.IsLoaded);
            try
            {
                // This is a valid Atom feed that holds no entry elements.
                File.WriteAllText(feed, "<feed xmlns=\"http://www.w3.org/2005/Atom\"><id>x</id><title>Objects</title><updated>2026-12-13T07:00:00Z</updated></feed>");

                viewModel.RefreshWeather();

                Assert.False(viewModel.IsLoaded);
            }
            finally
            {
                File.WriteAllText(feed, original);
            }
        }

        [Fact]
        public void PanelCommands_MoveBetweenTheThreePanels()
        {
            var viewModel = new SnowWeatherViewModel();

            // SnowCommand's result depends on the current panel. From the start it gives
            // WeatherPanel, but from WeatherDetailsPanel it gives SnowPanel. Details leads to
            // WeatherDetailsPanel, and Close returns to WeatherPanel.
            viewModel.SnowCommand.Execute(null);
            Assert.Equal(EWidgetState.WeatherPanel, viewModel.WidgetState);
            viewModel.InformationsCommand.Execute(null);
            Assert.Equal(EWidgetState.WeatherDetailsPanel, viewModel.WidgetState);
            viewModel.SnowCommand.Execute(null);
            Assert.Equal(EWidgetState.SnowPanel, viewModel.WidgetState);
            viewModel.DetailsCommand.Execute(null);
            Assert.Equal(EWidgetState.WeatherDetailsPanel, viewModel.WidgetState);
            viewModel.CloseCommand.Execute(null);
            Assert.Equal(EWidgetState.WeatherPanel, viewModel.WidgetState);
        }
    }
}
