/*
 * Specializes the photo gallery for PDF documents: the base constructor fills Photos and
 * subscribes to locale changes, then this class adds a command that publishes a chosen document on
 * DisplayImageEvent and resolves Name again. Because the base subscribes with the virtual
 * OnLocaleChanged, later locale changes run this override instead of the base handler, so only
 * Name is refreshed, not media subtitles.
 */
using Bellabex.Modules.Dysplay.Events;
using Dymbrary.Localization;
using Dymbrary.Models;
using Prism.Commands;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Bellabex.Modules.Dysplay.ProductSheet
{
    public class PdfViewModel : GalleryViewModel
    {
        /////////////////////////////////////////////////////////////   PROPERTIES   //////////////////////////////////////////////////////

        #region Commands
        public ICommand PdfStartCommand { get; set; }

        #endregion
        /////////////////////////////////////////////////////////////   CONSTRUCTOR   ///////////////////////////////////////////////
        public PdfViewModel(List<MediaModel> medias, string icon, Dictionary<ELanguage, string> names, int order)
            : base(medias, icon, names, order)
        {
            // The base constructor has already set Order, so this raises one more change notice
            // with the same value.
            Order = order;
            PdfStartCommand = new DelegateCommand<MediaModel>(OnPdfStart);

            ELanguage parsedLanguage;
            // When the locale's language is missing from Names the first entry is used, and an
            // empty Names makes First throw here.
            if (ELanguageExtensions.TryParse(ResourceManagerService.CurrentLocale.Name, out parsedLanguage))
            {
                Name = Names.ContainsKey(parsedLanguage) ? Names[parsedLanguage] : Names.First().Value;
            }
            Icon = icon;
        }

        private void OnPdfStart(MediaModel media)
        {
            // Until SetEventAggregator supplies an aggregator, a press publishes nothing.
            if (EventAggregator != null)
            {
                EventAggregator.GetEvent<DisplayImageEvent>().Publish(new DisplayImageEventArgs()
                {
                    Sender = this,
                    Media = media
                });
            }
        }
        #region LocaleManagers
        /// <summary>
        /// Event handler activated when the language change
        /// </summary>
        /// <param name="s"> Sender of the locale changed</param>
        /// <param name="e">Locale argument</param>
        protected override void OnLocaleChanged(object s, Dymbrary.Localization.LocaleChangedEventArgs e)
        {
            ELanguage parsedLanguage;

            // Set first so that a locale which does not parse leaves the module's localized PDF
            // label as the name.
            Name = Dysplay.Modules_Pdf;
            //Get derived language for multi country system
            if (ELanguageExtensions.TryParse(e.NewLocale.Name, out parsedLanguage))
            {
                if (Names.ContainsKey(parsedLanguage))
                {
                    Name = Names[parsedLanguage];
                }
                else
                {
                    if(Names.Count() > 0)
                    {
                        Name = Names.First().Value;
                    }
                    else
                    {
                        Name = Dysplay.Modules_Pdf;
                    }
                }
            }
        }
        #endregion
    }
}
