/*
 * Browser-bar view model whose settings come from a config XML file. UpdateModule loads the file's
 * root element into _storedxElement when the given path exists. Initialize then resets the bar
 * state and, if an element is stored, reads StartUrl and IsUrlEditable from appSettings and builds
 * one LinkButton per linkButtons entry, so UpdateModule must run before Initialize for the file to
 * take effect. Tapping a link button calls GoToUrl, which raises UrlRequest. Most setters skip
 * notification when the value is unchanged; CurrentUrl, LinkButtons, StartUrl and IsUrlEditable
 * always notify.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using Dymbrary;
using Dymbrary.ViewModels;
using Prism.Commands;
using System.Web;

namespace Bellabex.Modules.Webbrowser
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class WebbrowserViewModel : BaseViewModel, IUpdatableModule<WebbrowserUpdateParameters>
    {
        #region Fields

        /// <summary>
        /// Root element of the last config loaded. It is null until UpdateModule finds a file, and
        /// it is kept across later Initialize calls and failed loads.
        /// </summary>
        private XElement _storedxElement;
        private bool _isSplitted;
        private bool _isUrlFocused;
        private string _htmlTitle;
        private bool _isZoomed;
        private bool _isLoading;
        
        private BrowserBarPosition _browserBarPosition;
        private ObservableCollection<LinkButton> _linkButtons;
        #endregion

        #region Events
        /// <summary>
        /// Raised with the target url string as sender and an empty EventArgs, so handlers must
        /// cast sender to string to read it.
        /// </summary>
        public event EventHandler UrlRequest;

        #endregion

        #region Properties
        private string _currentUrl;

        public string CurrentUrl
        {
            get { return _currentUrl; }
            set
            {
                _currentUrl = value;
                Console.WriteLine("current Url set = " + value);
                OnPropertyChanged("CurrentUrl");
            }
        }


        public ObservableCollection<LinkButton> LinkButtons
        {
            // Created lazily on first read without a change notification; Initialize later swaps
            // in a fresh collection through the setter.
            get { return _linkButtons ?? (_linkButtons = new ObservableCollection<LinkButton>()); }
            set
            {
                _linkButtons = value;
                OnPropertyChanged("LinkButtons");
            }
        }


        public BrowserBarPosition BrowserBarPosition
        {
            get { return _browserBarPosition; }
            set
            {
                if (value == _browserBarPosition)
                    return;
                _browserBarPosition = value;
                OnPropertyChanged("BrowserBarPosition");
            }
        }

        public bool IsUrlFocused
        {
            get { return _isUrlFocused; }
            set
            {
                if (_isUrlFocused == value)
                    return;
                _isUrlFocused = value;
                OnPropertyChanged("IsUrlFocused");


            }
        }

        public string HtmlTitle
        {
            get { return _htmlTitle; }
            set
            {
                if (value == _htmlTitle)
                    return;
                _htmlTitle = value;
                OnPropertyChanged("HtmlTitle");
            }
        }

        public bool IsSplitted
        {
            get { return _isSplitted; }
            set
            {
                if (value.Equals(_isSplitted))
                    return;
                _isSplitted = value;
                OnPropertyChanged("IsSplitted");
            }
        }

        public bool IsZoomed
        {
            get { return _isZoomed; }
            set
            {
                if (value.Equals(_isZoomed))
                    return;
                _isZoomed = value;
                OnPropertyChanged("IsZoomed");
            }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                if (value.Equals(_isLoading))
                    return;
                _isLoading = value;
                OnPropertyChanged("IsLoading");
            }
        }

        /// <summary>
        /// Initialize replaces this with the "domain=" form only when no config is stored; with a
        /// config, Initialize does not touch it.
        /// </summary>
        private string _favIconUrl = "http://www.google.com/s2/favicons?domain=http://www.google.com";

        public string FavIconUrl
        {
            get { return _favIconUrl; }
            set
            {
                if (value == _favIconUrl)
                    return;
                _favIconUrl = value;
                OnPropertyChanged("FavIconUrl");
            }
        }

        private string _startUrl;

        public string StartUrl
        {
            get { return _startUrl; }
            set
            {
                _startUrl = value;
                OnPropertyChanged("StartUrl");
            }
        }

        private bool _isUrlEditable;

        public bool IsUrlEditable
        {
            get { return _isUrlEditable; }
            set
            {
                _isUrlEditable = value;
                OnPropertyChanged("IsUrlEditable");
            }
        }


        /// <summary>
        /// Plain auto-properties without notifications: Initialize sets this to 500 and
        /// KeyboardBottomMargin to 20, and a binding that read the earlier 0 is not told.
        /// </summary>
        public double KeyboardTranslationRange
        {
            get;
            set;
        }


        public double KeyboardBottomMargin
        {
            get;
            set;
        }


        #endregion

        #region Constructors

        [ImportingConstructor]
        public WebbrowserViewModel()
        {
        }

        #endregion

        #region Methods
        /// <summary>
        /// Every call resets the bar to Bottom, unsplit and not loading, and discards earlier link
        /// buttons before rebuilding them, so repeat calls do not duplicate buttons.
        /// </summary>
        public void Initialize()
        {
            
            BrowserBarPosition = BrowserBarPosition.Bottom;
            IsSplitted = false;
            IsLoading = false;


            LinkButtons = new ObservableCollection<LinkButton>();
            if (_storedxElement == null)
            {
                FavIconUrl = "http://www.google.com/s2/favicons?domain=";
            }
            else
            {
                // The stored file must contain an appSettings element holding StartUrl and
                // IsUrlEditable entries, and each element under it needs a key attribute;
                // otherwise these lookups throw NullReferenceException.
                var el = _storedxElement.Descendants("appSettings").FirstOrDefault();
                // The value is decoded again after XML parsing, so text written as &amp;amp; in
                // the file ends up as a single &.
                StartUrl = HttpUtility.HtmlDecode(el.Descendants().FirstOrDefault(x => x.Attribute("key").Value == "StartUrl").Attribute("value").Value);
                Console.WriteLine("starturl "+ StartUrl);
                // bool.Parse accepts "True" or "False" in any letter case and with surrounding
                // spaces, as ConfigHelper writes them; any other value throws FormatException.
                IsUrlEditable = bool.Parse(el.Descendants().FirstOrDefault(x => x.Attribute("key").Value == "IsUrlEditable").Attribute("value").Value);
                // Counts every descendant of each linkButtons element. Each one becomes a button
                // whose key attribute is the url and whose value attribute is the icon file name.
                var count = _storedxElement.Descendants("linkButtons").Descendants().Count();
                for (int i = 0; i < count; i++)
                {
                    // Icons resolve under CommonApplicationData\Bellabex\<entry exe
                    // name>\BrowserConfig; for App.exe and value "home.png" this gives
                    // ...\Bellabex\App\BrowserConfig\home.png.
                    var storedDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Bellabex",
                Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().ManifestModule.Name), "BrowserConfig");
                    var url = _storedxElement.Descendants("linkButtons").Descendants().ElementAt(i).Attribute("key").Value;
                    var path = Path.Combine(storedDataPath, _storedxElement.Descendants("linkButtons").Descendants().ElementAt(i).Attribute("value").Value);
                    // The button's view model gets GoToUrl as its touch action, so a tap raises
                    // UrlRequest with this button's url.
                    var l = new LinkButton(url, path);
                    (l.DataContext as LinkButtonViewModel).OnTouchProcess = GoToUrl;
                    LinkButtons.Add(l);
                }
            }
            KeyboardBottomMargin = 20;
            KeyboardTranslationRange = 500;
        }

        private void GoToUrl(string url)
        {
            UrlRequest?.Invoke(url, new EventArgs());
        }


        /// <summary>
        /// Flips only between Top and Bottom; TopHidden and BottomHidden are left unchanged.
        /// </summary>
        public void SwapBarPosition()
        {
            switch (BrowserBarPosition)
            {
                case BrowserBarPosition.Top:
                    BrowserBarPosition = BrowserBarPosition.Bottom;
                    break;
                case BrowserBarPosition.Bottom:
                    BrowserBarPosition = BrowserBarPosition.Top;
                    break;
            }
        }

        /// <summary>
        /// Toggles visibility on the same side: Top becomes TopHidden and back, and Bottom becomes
        /// BottomHidden and back.
        /// </summary>
        public void SwapBarBarVisibility()
        {
            switch (BrowserBarPosition)
            {
                case BrowserBarPosition.TopHidden:
                    BrowserBarPosition = BrowserBarPosition.Top;
                    break;
                case BrowserBarPosition.BottomHidden:
                    BrowserBarPosition = BrowserBarPosition.Bottom;
                    break;
                case BrowserBarPosition.Top:
                    BrowserBarPosition = BrowserBarPosition.TopHidden;
                    break;
                case BrowserBarPosition.Bottom:
                    BrowserBarPosition = BrowserBarPosition.BottomHidden;
                    break;

            }
        }

        #endregion

        #region Override Methods
        /// <summary>
        /// Only stores the parsed file; nothing on screen changes until Initialize runs again. A
        /// null argument or a missing file leaves the previous element. Malformed XML makes
        /// XElement.Load throw before the field is replaced. Every call returns a new UpdateError.
        /// </summary>
        public UpdateError UpdateModule(WebbrowserUpdateParameters args = null)
        {

            if (args != null)
            {
                var configPath = args.ConfigPath;
                if (File.Exists(configPath))
                {

                    _storedxElement = XElement.Load(configPath);

                }
            }
            
            return new UpdateError() ;
        }

        #endregion

    }
}
