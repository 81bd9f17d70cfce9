/*
 * Code-behind for a weather view whose view model is supplied by MEF import. Once loaded, it
 * queues at render priority a call that starts a ten-second DispatcherTimer and asks the view
 * model to update. Each tick starts RefreshWeather on a background task while the view model
 * reports IsLoaded false, and stops the timer once it reports true.
 */
using System;
using System.ComponentModel.Composition;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Dymbrary;
using RestSharp;

namespace Bellabex.Modules.SnowWeather
{
  /// <summary>
  ///   Interaction logic for SnowWeatherView.xaml
  /// </summary>
  [Export]
  public partial class SnowWeatherView : UserControl
  {
    private readonly DispatcherTimer _refreshWeatherDispatcherTimer;

    public SnowWeatherView ()
    {
      InitializeComponent ();
      Loaded += OnLoaded;

      _refreshWeatherDispatcherTimer = new DispatcherTimer ();
      _refreshWeatherDispatcherTimer.Tick += RefreshWeather;
      _refreshWeatherDispatcherTimer.Interval = new TimeSpan (0,
        0,
        0,
        10);
    }

    [Import]
    public SnowWeatherViewModel ViewModel
    {
      get => DataContext as SnowWeatherViewModel;
      set => DataContext = value;
    }

    private void OnLoaded (object sender, RoutedEventArgs e)
    {
      // The import must have set ViewModel before this queued call runs, since it is used without
      // a null check.
      Dispatcher.BeginInvoke (DispatcherPriority.Render,
        new Action (() =>
        {
          _refreshWeatherDispatcherTimer.Start ();
          ViewModel.UpdateModule (new SnowWeatherUpdateParameters ());
        }));
    }

    private void RefreshWeather (object sender, EventArgs eventArgs)
    {
      if (!ViewModel.IsLoaded) {
        // The refresh runs on a task that is not awaited, so the tick returns at once and a later
        // tick can start another refresh while one is still running.
        Task.Factory.StartNew (ViewModel.RefreshWeather);
      }
      else
      {
        _refreshWeatherDispatcherTimer.Stop ();
      }
    }
  }
}
