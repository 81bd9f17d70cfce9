using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Bellabex.Modules.Dysplay.VideoPlayer;
using Dymbrary.Extensions;

namespace Bellabex.Modules.Dysplay
{
    /// <summary>
    /// Logique d'interaction pour DymediaElementPopup.xaml
    /// </summary>
    [Export]
    public partial class DymediaElementPopup : UserControl
    {
        /// <summary>
        /// The view model lives in DataContext; the getter returns null if DataContext holds
        /// another type.
        /// </summary>
        public DymediaElementViewModel ViewModel
        {
            get { return (DataContext as DymediaElementViewModel); }
            set { this.DataContext = value; }
        }

        private DymediaElement dymediaElement;
        private DispatcherTimer looper;

        public static readonly DependencyProperty FillProperty =
          DependencyProperty.Register("Fill", typeof(VisualBrush), typeof(DymediaElementPopup),
          new PropertyMetadata());
        public VisualBrush Fill
        {
            get { return (VisualBrush)GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }

        public static readonly DependencyProperty ImgSourceProperty =
          DependencyProperty.Register("ImgSource", typeof(Uri), typeof(DymediaElementPopup),
          new PropertyMetadata());
        /// <summary>
        /// Source de l'image de Preview du MediaElement
        /// </summary>
        [System.ComponentModel.Category("Configuration")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Source de l'image de Preview du MediaElement")]
        public Uri ImgSource
        {
            get { return (Uri)GetValue(ImgSourceProperty); }
            set { SetValue(ImgSourceProperty, value); }
        }

        /// <summary>
        /// dme supplies the position and duration for the slider. me is painted through a
        /// VisualBrush, so the popup shows the caller's live frames without a second player.
        /// </summary>
        public DymediaElementPopup(DymediaElement dme, MediaElement me)
        {
            dymediaElement = dme;
            InitializeComponent();
            Fill = new VisualBrush(me);
            SynchronizeProperties();
            Loaded += DymediaElementPopup_Loaded;
            // The slider's timer runs only while the popup is loaded.
            Unloaded += (sender, e) => looper?.Stop();
            // A click or a touch on the exit picture closes the full-screen window that holds the popup.
            imgExit.OnTouchOrClick(() => Window.GetWindow(this).Close());
            imgExitTouch.OnTouchOrClick(() => Window.GetWindow(this).Close());
        }

        /// <summary>
        /// The slider range is in milliseconds; while the duration is still unknown, the timer sets
        /// it once the media has opened. A reload starts the same timer again.
        /// </summary>
        private void DymediaElementPopup_Loaded(object sender, RoutedEventArgs e)
        {
            if (dymediaElement.MediaElement.NaturalDuration.HasTimeSpan)
                sliderProgress.Maximum = dymediaElement.MediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
            if (looper == null)
            {
                looper = new DispatcherTimer();
                // Polls every 100 ms, ten slider updates a second, since MediaElement raises no event
                // as its position moves.
                looper.Interval = TimeSpan.FromSeconds(0.1);
                looper.Tick += looper_Tick;
            }
            looper.Start();
        }

        public void SynchronizeProperties()
        {
        }

        private void looper_Tick(object sender, EventArgs e)
        {
            // Skips updates while the duration is unknown or zero, so the slider moves only for
            // media with a real length.
            if (dymediaElement.MediaElement.NaturalDuration.HasTimeSpan && dymediaElement.MediaElement.NaturalDuration.TimeSpan.TotalMilliseconds > 0)
            {
                sliderProgress.Maximum = dymediaElement.MediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
                sliderProgress.Value = dymediaElement.MediaElement.Position.TotalMilliseconds;
            }
        }
    }
}
