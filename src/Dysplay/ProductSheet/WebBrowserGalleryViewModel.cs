/*
 * Holds the web links for a gallery tile together with its icon, order and a display name picked
 * from a per-language dictionary. The name is resolved from the current locale in the constructor
 * and again whenever the locale service raises LocaleChanged. Opening a link goes through the
 * OpenWebBrowser command, which publishes the link on OpenWebBrowserEvent, but only after
 * SetEventAggregator has supplied an aggregator; before that, link presses do nothing.
 */
using Bellabex.Modules.Dysplay.Events;
using Dymbrary.Localization;
using Dymbrary.Models;
using Dymbrary.ViewModels;
using Prism.Commands;
using Prism.Events;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Bellabex.Modules.Dysplay.ProductSheet
{
    public class WebBrowserGalleryViewModel : BaseViewModel, IDysplayModule
    {
        /////////////////////////////////////////////////////////////   PROPERTIES   //////////////////////////////////////////////////////
        #region Icon
        /// <summary>
        /// Path of the image picture
        /// </summary>
        private string _icon;
        #endregion


        public Dictionary<ELanguage, string> Names { get; set; }

        #region Commands
        /// <summary>
        /// Called when a web link of the gallery is opened
        /// </summary>
        public ICommand OpenWebBrowser { get; set; }
        #endregion
        public int Order
        {
            get { return _order; }
            set { _order = value; OnPropertyChanged("Order"); }
        }



        /////////////////////////////////////////////////////////////   FIELDS   //////////////////////////////////////////////////////////
        private ObservableCollection<WebLink> _webLinks;
        /// <summary>
        /// Observable collection of web links
        /// </summary>
        public ObservableCollection<WebLink> WebLinks
        {
            get
            {
                return _webLinks;
            }

            set
            {
                _webLinks = value;
                OnPropertyChanged("WebLinks");
            }
        }

        /// <summary>
        /// Null until SetEventAggregator is called; the open-link handler checks for this and skips
        /// publishing.
        /// </summary>
        public IEventAggregator EventAggregator;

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

        /////////////////////////////////////////////////////////////   CONSTRUCTOR   ///////////////////////////////////////////////

        #region order
        private int _order;
        #endregion


        #region nameProperty
        private string _name;
        #endregion
        /// <summary>
        /// Gallery view model constructor
        /// </summary>
        /// <param name="medias"></param>
        /// <param name="icon"></param>
        /// <param name="names"></param>
        /// <param name="order"></param>
        public WebBrowserGalleryViewModel(List<WebLink> medias, string icon, Dictionary<ELanguage, string> names, int order)
        {

            Order = order;

            #region InitLanguageData
            Names = names;
            ELanguage parsedLanguage;
            // If the current locale name does not parse to an ELanguage, Name stays null until a
            // later locale change sets it.
            if (ELanguageExtensions.TryParse(ResourceManagerService.CurrentLocale.Name, out parsedLanguage))
            {

                // A missing language falls back to the first entry in Names; an empty Names makes
                // First throw here, whereas the locale handler shows the module's web label
                // instead.
                Name = Names.ContainsKey(parsedLanguage) ? Names[parsedLanguage] : Names.First().Value;

            }
            // The WebLink arrives as the command parameter and is handed to OnWebBrowserOpening.
            OpenWebBrowser = new DelegateCommand<WebLink>(OnWebBrowserOpening);

            #endregion
            Icon = icon;
            // The links are copied into a new observable collection, so later changes to the
            // caller's list are not seen; a null list throws ArgumentNullException.
            WebLinks = new ObservableCollection<WebLink>(medias);

            // Subscribed after Names is assigned, so the dictionary is already in place when a
            // locale change reaches the handler.
            ResourceManagerService.LocaleChanged += OnLocaleChanged;
        }

        private void OnWebBrowserOpening(WebLink webLink)
        {
            if (EventAggregator != null)
            {
                // Publishes the pressed link with this view model as sender; subscribers decide
                // how to open it.
                EventAggregator.GetEvent<OpenWebBrowserEvent>().Publish(new OpenWebBrowserEventArgs()
                {
                    Sender = this,
                    Media = webLink
                });
            }
        }

        #region LocaleManagers
        /// <summary>
        /// Event handler activated when the language change
        /// </summary>
        /// <param name="s"> Sender of the locale changed</param>
        /// <param name="e">Locale argument</param>
        protected void OnLocaleChanged(object s, Dymbrary.Localization.LocaleChangedEventArgs e)
        {


            ELanguage parsedLanguage;
            // A locale that does not parse leaves Name unchanged.
            if (ELanguageExtensions.TryParse(e.NewLocale.Name, out parsedLanguage))
            {

                if (Names.ContainsKey(parsedLanguage))
                {
                    Name = Names[parsedLanguage];
                }
                else
                {
                    // With Names holding one language and the locale switched to another, that
                    // single entry is shown; only an empty Names falls through to the module's web
                    // label.
                    if (Names.Count() > 0)
                    {
                        Name = Names.First().Value;
                    }
                    else
                    {
                        Name = Dysplay.Modules_Web;
                    }
                }
            }
        }
        #endregion
        /////////////////////////////////////////////////////////////   METHODS   ///////////////////////////////////////////////

        /// <summary>
        /// Permits just to send a pointer
        /// </summary>
        /// <param name="eventAggregator"></param>
        public void SetEventAggregator(IEventAggregator eventAggregator)
        {
            // Must be called before link presses can publish; a later call replaces the
            // aggregator.
            EventAggregator = eventAggregator;
        }
    }
}
