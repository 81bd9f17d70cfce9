/*
 * Wraps a MediaElement named media, gives its bindings a fresh DymediaElementViewModel and opens a
 * full-screen copy on a click or a touch. SwitchFullScreen hands this control and its media
 * element to a DymediaElementPopup, which paints the same video through a VisualBrush inside a
 * maximized, borderless, topmost window. SetVolume passes values to the view model.
 */
using Bellabex.Modules.Dysplay.VideoPlayer;
using Dymbrary.Extensions;
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.Dysplay
{
    /// <summary>
    /// Logique d'interaction pour DymediaElement.xaml
    /// </summary>
    public partial class DymediaElement : UserControl
    {
        public DymediaElementViewModel ViewModel
        {
            // Returns null if DataContext was later set to an object of another type.
            get { return (DataContext as DymediaElementViewModel); }
            set { this.DataContext = value; }
        }

        public MediaElement MediaElement { get { return media; } }

        public static readonly DependencyProperty SourceProperty =
          DependencyProperty.Register("Source", typeof(string), typeof(DymediaElement),
          new PropertyMetadata(null));
        public string Source
        {
            get { return (string)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public DymediaElement()
        {
            InitializeComponent();
            // Set after InitializeComponent so the XAML bindings resolve against it; the local
            // value also stops DataContext from being inherited from the parent.
            ViewModel = new DymediaElementViewModel();
            Loaded += DymediaElement_Loaded;
            // A click or a touch on the video shows it full screen.
            imgFullscreenTouch.OnTouchOrClick(SwitchFullScreen);
        }

        void DymediaElement_Loaded(object sender, RoutedEventArgs e)
        {
            media.MediaOpened += media_MediaOpened;
            media.MediaEnded += media_MediaEnded;
        }

        void media_MediaEnded(object sender, RoutedEventArgs e)
        {
           
        }

        void media_MediaOpened(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// Builds a popup that mirrors this control's media element and shows it in a full-screen window.
        /// </summary>
        public void SwitchFullScreen()
        {
            DymediaElementPopup popup = new DymediaElementPopup(this, media);
            // The window has no owner and no reference to it is kept; the popup's exit pictures
            // close it.
            new Window { Content = popup, WindowStyle = WindowStyle.None, WindowState = WindowState.Maximized, Topmost = true }.Show();
        }

        public void SetVolume(double volume)
        {
            // Values outside 0 to 1, such as 1.5 or -0.2, are ignored rather than clamped, so the
            // previous volume stays.
            if (volume <= 1 && volume >= 0)
            {
                this.ViewModel.Volume = volume;
            }
        }
    }
}
