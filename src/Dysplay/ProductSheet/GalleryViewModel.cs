using Bellabex.Modules.Dysplay.Events;
using Bellabex.Modules.Dysplay.VideoPlayer;
using Dymbrary.Localization;
using Dymbrary.Models;
using Dymbrary.ViewModels;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Bellabex.Modules.Dysplay.ProductSheet
{
    /// <summary>
    /// Gallery of photos and videos for a product sheet. Subtitles and the name follow the current
    /// locale, falling back to the first available entry. Zoom publishes the selected media.
    /// </summary>
    public class GalleryViewModel : BaseViewModel, IDysplayModule
    {
        /////////////////////////////////////////////////////////////   FILEDS   //////////////////////////////////////////////////////////
        private ObservableCollection<MediaModel> _photos;
        /// <summary>
        /// -1 means no selection, and SendDisplayEvent then sends nothing.
        /// </summary>
        private int _selectedItemIndex = -1;
        public IEventAggregator EventAggregator;
        /// <summary>
        /// <see cref="ElementViewModel"/>
        /// </summary>
        private DymediaElementViewModel _dymediaElementViewModel;

        /// <summary>
        /// <see cref="IsArrowThumbnailVisible"/>
        /// </summary>
        private bool _isArrowThumbnailVisible;

        /// <summary>
        ///<see cref="IsArrowTopThumbnailEnabled"/>
        /// </summary>
        private bool _isArrowTopThumbnailEnabled;

        /// <summary>
        ///<see cref="IsArrowBottomThumbnailEnabled"/>
        /// </summary>
        private bool _isArrowBottomThumbnailEnabled;

        /// <summary>
        /// <see cref="IsArrowVisible"/>
        /// </summary>
        private bool _isArrowVisible;

        /// <summary>
        /// Current nubmer of photo displaed in center.
        /// </summary>
        private int _currentPhoto;

        /// <summary>
        /// Number of iamges given.
        /// </summary>
        private int _photoCount;

        /// <summary>
        /// Zoom button on product Sheet
        /// </summary>
        private bool _zoomVisibility;
        private int _order;
        private string _name;
        #region Icons
        /// <summary>
        /// Path of the image picture
        /// </summary>
        private string _icon;
        #endregion


        /////////////////////////////////////////////////////////////   PROPERTIES   //////////////////////////////////////////////////////
        #region nameProperty
        public Dictionary<ELanguage, string> Names { get; set; }
        #endregion
        #region Commands
        /// <summary>
        /// Called when the zoom button of the gallery is pressed
        /// </summary>
        public ICommand ZoomCommand { get; set; }
        #endregion

        #region ArrowVisibility
        /// <summary>
        ///  TRUE -> Arrow visible / FALSE -> Arrow hidden
        /// </summary>
        public bool IsArrowVisible
        {
            get
            {

                // Computed from the item count: the arrows appear from two items up.
                return _photos.Count > 1;
            }

            set
            {
                _isArrowVisible = value;
                OnPropertyChanged("IsArrowVisible");
            }
        }

        /// <summary>
        /// True -> Arrow visible / FALSE -> Arrow hidden
        /// </summary>
        public bool IsArrowThumbnailVisible
        {
            get
            {

                // Thumbnail arrows appear only with more than four items, e.g. five or more.
                return _photos.Count > 4 ? true : false;
            }

            set
            {
                _isArrowThumbnailVisible = value;
                OnPropertyChanged("IsArrowThumbnailVisible");
            }
        }


        /// <summary>
        /// True if arrow top thumbnail Enabled
        /// </summary>
        public bool IsArrowTopThumbnailEnabled
        {
            get
            {
                return _isArrowTopThumbnailEnabled;
            }

            set
            {
                _isArrowTopThumbnailEnabled = value;
                OnPropertyChanged("IsArrowTopThumbnailEnabled");
            }
        }

        /// <summary>
        /// True if arrow bottom thumbnail Enabled
        /// </summary>
        public bool IsArrowBottomThumbnailEnabled
        {
            get
            {
                return _isArrowBottomThumbnailEnabled;
            }

            set
            {
                _isArrowBottomThumbnailEnabled = value;
                OnPropertyChanged("IsArrowBottomThumbnailEnabled");
            }
        }

        /// <summary>
        /// When scroll, set which media is selected
        /// </summary>
        public int SelectedItemIndex
        {
            get
            {

                return _selectedItemIndex;
            }

            set
            {
                // The arrow flags are recomputed only when the index really changes.
                if (_selectedItemIndex != value)
                {


                    _selectedItemIndex = value;

                    //Active the up or bottom arrow
                    if (value == 0)
                    {
                        IsArrowTopThumbnailEnabled = true;
                        IsArrowBottomThumbnailEnabled = false;
                    }
                    else if (value == _photoCount - 1)
                    {
                        IsArrowTopThumbnailEnabled = false;
                        IsArrowBottomThumbnailEnabled = true;
                    }
                    else
                    {
                        IsArrowTopThumbnailEnabled = false;
                        IsArrowBottomThumbnailEnabled = false;
                    }
                }
            }

        }

        #endregion
        /// <summary>
        /// Observable collection of photos and video
        /// </summary>
        public ObservableCollection<MediaModel> Photos
        {
            get
            {
                return _photos;
            }

            set
            {
                _photos = value;
                OnPropertyChanged("Photos");
            }
        }

        /// <summary>
        /// Path of the image picture
        /// </summary>
        public string Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        /// <summary>
        /// Permits to navigate better
        /// </summary>
        public int CurrentPhotoNumber
        {
            get
            {
                return _currentPhoto;
            }

            set
            {
                // Wraps to the opposite end rather than by modulo. With 5 photos, 5 or 7 gives 0
                // and -1 gives 4.
                if (value >= _photoCount)
                {
                    _currentPhoto = 0;
                }
                else
                {
                    if (value < 0)
                    {
                        _currentPhoto = _photoCount - 1;
                    }
                    else
                    {
                        _currentPhoto = value;
                    }
                }
                // PreviousPhoto and NextPhoto are computed from _currentPhoto, so they are raised to
                // refresh their bindings. The notices go out on every set, even when the number is
                // unchanged.
                OnPropertyChanged("PreviousPhoto");
                OnPropertyChanged("NextPhoto");
                OnPropertyChanged("CurrentPhotoNumber");
            }
        }
        public int Order
        {
            get { return _order; }
            set { _order = value; OnPropertyChanged("Order"); }
        }
        /////////////////////////////////////////////////////////////   CONSTRUCTOR   ///////////////////////////////////////////////
        #region constructors
        /// <summary>
        /// Gallery view model constructor
        /// </summary>
        /// <param name="medias"></param>
        /// <param name="icon"></param>
        /// <param name="names"></param>
        /// <param name="order"></param>
        public GalleryViewModel(List<MediaModel> medias, string icon, Dictionary<ELanguage, string> names, int order)
        {
            Order = order;
            #region InitLanguageData

            Names = names;

            // A null list gives an empty Photos and a count of 0.
            Photos = new ObservableCollection<MediaModel>(medias ?? new List<MediaModel>());
            _photoCount = Photos.Count;

            #endregion

            //Init properties
            _currentPhoto = 0;
            Icon = icon;
            ResourceManagerService.LocaleChanged += OnLocaleChanged;
            ELanguage parsedLanguage;

            // The initial name and subtitles follow the current locale. If its name does not parse
            // to an ELanguage, Name stays unset and subtitles are left untouched.
            if (ELanguageExtensions.TryParse(ResourceManagerService.CurrentLocale.Name, out parsedLanguage))
            {
                Name = Names.ContainsKey(parsedLanguage)? Names[parsedLanguage] : Names.First().Value ;
                foreach(MediaModel media in Photos)
                {
                    // Subtitle choice: the matching language, else the first entry in the
                    // dictionary, else an empty string.
                    if (media.Subtitles.ContainsKey(parsedLanguage))
                    {
                        media.Subtitle = media.Subtitles[parsedLanguage];
                    }
                    else
                    {
                        if(media.Subtitles.Count() > 0)
                        {
                            media.Subtitle = media.Subtitles.First().Value;
                        }
                        else
                        {
                            media.Subtitle = "";
                        }
                    }
                }
                // Reassigning the same collection raises a Photos change, so item templates rebind
                // and show the new subtitles.
                Photos = Photos;
            }

            //Init commands
            ZoomCommand = new DelegateCommand(OnZoom);

            //Init thumbnails
            IsArrowTopThumbnailEnabled = true;
            // Starts as though the first item were selected, matching the SelectedItemIndex rule
            // for index 0.
            IsArrowBottomThumbnailEnabled = false;
        }
        #endregion

        private void OnZoom()
        {
            SendDisplayEvent();
        }
        /////////////////////////////////////////////////////////////   METHODS   ///////////////////////////////////////////////

        /// <summary>
        /// Permits just to send a pointer
        /// </summary>
        /// <param name="eventAggregator"></param>
        public void SetEventAggregator(IEventAggregator eventAggregator)
        {
            // Until this is called, zoom publishes nothing.
            EventAggregator = eventAggregator;
        }
        #region LocaleManagers
        /// <summary>
        /// Event handler activated when the language change
        /// </summary>
        /// <param name="s"> Sender of the locale changed</param>
        /// <param name="e">Locale argument</param>
        protected virtual void OnLocaleChanged(object s, Dymbrary.Localization.LocaleChangedEventArgs e)
        {
            // Virtual so PdfViewModel can replace it; an override replaces the whole handler,
            // subtitles included. If the new locale does not parse, nothing changes.
            ELanguage parsedLanguage;

            //Get derived language for multi country system
            if (ELanguageExtensions.TryParse(e.NewLocale.Name, out parsedLanguage))
            {
                foreach (MediaModel media in Photos)
                {
                    if (media.Subtitles.ContainsKey(parsedLanguage))
                    {
                        media.Subtitle = media.Subtitles[parsedLanguage];
                    }
                    else
                    {
                        if(media.Subtitles.Count() > 0)
                        {
                            media.Subtitle = media.Subtitles.First().Value;
                        }
                        else
                        {
                            media.Subtitle = "";
                        }
                    }
                }
                // Reassigned so item templates rebind to the updated subtitles.
                Photos = Photos;

                // Name fallback order: exact language, then the first entry, then the
                // Modules_Gallery resource string when Names is empty.
                if (Names.ContainsKey(parsedLanguage))
                {
                    Name = Names[parsedLanguage];
                }
                else
                {
                    if (Names.Count() > 0)
                    {
                        Name = Names.First().Value;
                    }
                    else
                    {
                        Name = Dysplay.Modules_Gallery;
                    }
                }
            }
        }
        #endregion

        public void Refresh()
        {
            // Passes an empty name, which WPF bindings treat as every property having changed.
            OnPropertyChanged("");
        }
        #region DisplayMedia
        /// <summary>
        /// Display Previous Media
        /// </summary>
        public Uri PreviousPhoto
        {
            get
            {
                // Wraps: from the first item the previous one is the last, e.g. index 0 of 5 gives
                // 4.
                if (_currentPhoto < 1)
                    return GetPhoto(_photoCount - 1);
                else
                    return GetPhoto(_currentPhoto - 1);
            }
        }


        /// <summary>
        /// Display Next Media
        /// </summary>
        public Uri NextPhoto
        {

            get
            {
                // Wraps: from the last item the next one is the first, e.g. index 4 of 5 gives 0.
                if (_currentPhoto >= _photoCount - 1)
                    return GetPhoto(0);
                else
                    return GetPhoto(_currentPhoto + 1);
            }
        }




        public DymediaElementViewModel ElementViewModel
        {
            get
            {
                return _dymediaElementViewModel;
            }

            set
            {
                _dymediaElementViewModel = value;
                OnPropertyChanged("ElementViewModel");
            }
        }


        /// <summary>
        /// Return current media Path
        /// </summary>
        /// <param name="index">Number of the media index</param>
        /// <returns></returns>
        private Uri GetPhoto(int index)
        {
            if (_currentPhoto < 0 || _currentPhoto >= _photoCount)
            {
                return null;
            }
            // new Uri throws on a relative or malformed string, so MediaPath has to be an absolute
            // URI or a rooted file path.
            return new Uri(_photos[index].MediaPath);
        }

        /// <summary>
        /// Dysplay NEXT media
        /// </summary>
        public void SelectNextPhoto()
        {
            // Goes through the setter, so the last item steps on to 0.
            CurrentPhotoNumber++;
        }

        /// <summary>
        /// Display Previous media
        /// </summary>
        public void SelectPreviousPhoto()
        {
            // Stepping back from 0 wraps to the last item.
            CurrentPhotoNumber--;
        }
        #endregion
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        #region Events

        /// <summary>
        /// Send the selected media to be displayed
        /// </summary>
        public void SendDisplayEvent()
        {
            // Without an aggregator or a selected item the zoom press is ignored.
            if (EventAggregator != null && SelectedItemIndex >= 0)
            {
                EventAggregator.GetEvent<DisplayImageEvent>().Publish(new DisplayImageEventArgs()
                {
                    Sender = this,
                    Media = Photos[SelectedItemIndex]
                });
            }
        }

        #endregion
    }
}
