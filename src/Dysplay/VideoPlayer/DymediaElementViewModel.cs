using Dymbrary.ViewModels;
using Prism.Commands;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Bellabex.Modules.Dysplay.VideoPlayer
{
    /// <summary>
    /// State of the video player: media state, progress, volume, mute, image and source. Play,
    /// pause and fullscreen only write to the console, and mute toggles Mute.
    /// </summary>
    public class DymediaElementViewModel : BaseViewModel
    {
        /////////////////////////////////////////////////////////////   FIELDS   ///////////////////////////////////////////////////////////////


        /// <summary>
        /// Playing timer
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _progresTimer;

        /// <summary>
        /// Progress of the mediaPlayer
        /// </summary>
        private double _progress;

        /// <summary>
        /// When video is playing
        /// </summary>
        private bool _isPlayingVideo;

        /// <summary>
        /// Mute state of the video
        /// </summary>
        private bool _mute;
        #region Icons
        /// <summary>
        /// Path of the image picture
        /// </summary>
        private string _imgSource;

        private string _source;

        private double _volume;

        #endregion

        /////////////////////////////////////////////////////////////   PROPERTIES   ///////////////////////////////////////////////////////////

        #region Commands
        public ICommand PlayCommand { get; set; }
        public ICommand PauseCommand { get; set; }
        public ICommand FullScreenCommand { get; set; }
        public ICommand MuteCommand { get; set; }
        public ICommand ExitCommand { get; set; }
        #endregion

        /// <summary>
        /// Custom MediaState
        /// </summary>
        private MediaState _mediaState = MediaState.Stop;

        /////////////////////////////////////////////////////////////   CONSTRUCTOR   ///////////////////////////////////////////////////////

        public DymediaElementViewModel()
        {
            _progresTimer = new System.Windows.Threading.DispatcherTimer();
            // Ticks five times a second once started. The timer is created stopped, and ticks run
            // on the dispatcher thread that created it.
            _progresTimer.Interval = TimeSpan.FromSeconds(0.2);
            _progresTimer.Tick += ProgressTimer_Tick;

            //Init commands
            PlayCommand = new DelegateCommand(Play);
            PauseCommand = new DelegateCommand(Pause);
            FullScreenCommand = new DelegateCommand(FullScreen);
            MuteCommand = new DelegateCommand(SwitchMute);
        }

        #region Accessors
        public bool IsPlaying
        {
            get { return _mediaState == MediaState.Play; }
        }

        /// <summary>
        /// Check if is stopped 
        /// </summary>
        public bool IsStopped
        {
            get { return _mediaState == MediaState.Stop; }
        }

        /// <summary>
        /// Get true if the Dymadia Element is paused
        /// </summary>
        public bool IsPaused
        {
            get { return _mediaState == MediaState.Pause; }
        }

        /// <summary>
        /// Get the current State
        /// </summary>
        public MediaState MediaState
        {
            get { return _mediaState; }

            internal set
            {
                // Only a real change notifies, so setting the same state twice raises nothing.
                if (_mediaState != value)
                {
                    _mediaState = value;
                    // IsPlayingVideo stays true for both Play and Pause. Only Stop clears it.
                    IsPlayingVideo = !IsStopped;
                    OnPropertyChanged("MediaState");
                    // The derived flags read _mediaState, so they are raised after the field is
                    // set.
                    OnPropertyChanged("IsStopped");
                    OnPropertyChanged("IsPlaying");
                    OnPropertyChanged("IsPaused");
                }
            }
        }

        public double Volume
        {
            get
            {
                return _volume;
            }
            set
            {
                // Stored as given, with no range check and no equality test, so every set raises a
                // change.
                _volume = value;
                OnPropertyChanged("Volume");
            }
        }

        /// <summary>
        /// Check if video is playing return true if the the video playing otherwise return false
        /// </summary>
        public bool IsPlayingVideo
        {
            get
            {

                return _isPlayingVideo;
            }

            set
            {
                _isPlayingVideo = value;
                OnPropertyChanged("IsPlayingVideo");
            }
        }

        /// <summary>
        /// The progress of the media player
        /// </summary>
        public double Progress
        {
            get
            {
                return _progress;
            }

            set
            {
                _progress = value;
                OnPropertyChanged("Progress");
            }
        }
        /// <summary>
        /// return MuteStatus
        /// </summary>
        public bool Mute
        {
            get
            {

                return _mute;
            }

            set
            {
                _mute = value;
                OnPropertyChanged("Mute");
            }
        }

        public string ImgSource
        {
            get { return _imgSource; }
            set
            {
                _imgSource = value;
                OnPropertyChanged("ImgSource");
            }
        }
        public String Source
        {
            get { return _source; }
            set
            {
                _source = value;
                OnPropertyChanged("Source");
            }
        }
        #endregion
        /////////////////////////////////////////////////////////////   METHODS   ///////////////////////////////////////////////////////////////
        /// <summary>
        /// Switch mute command from true to false
        /// </summary>
        private void SwitchMute()
        {
            // Goes through the property so bound views see the toggle.
            Mute = !Mute;
        }

        /// <summary>
        /// Write the fullscreen request to the console
        /// </summary>
        private void FullScreen()
        {
            System.Console.WriteLine("fullscreen");
        }

        /// <summary>
        /// Write the pause request to the console
        /// </summary>
        private void Pause()
        {
            System.Console.WriteLine("pause");
        }

        /// <summary>
        /// Write the play request to the console
        /// </summary>
        private void Play()
        {
            System.Console.WriteLine("play");
        }

        /// <summary>
        /// Timer 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressTimer_Tick(object sender, EventArgs e)
        {
        }
    }
}
