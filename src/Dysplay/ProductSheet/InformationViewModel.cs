/*
 * Holds the localized text of a product information page and builds its image and formatted
 * description only when they are asked for. The constructor picks the HtmlFile, ProductName and
 * Name strings for the current locale from three per-language dictionaries and subscribes to
 * locale changes, which pick them again. Image and HtmlDocument are held only through weak
 * references. A caller asks for one through InstantiateProperty with its property name; the value
 * is rebuilt if it has been collected, and a change notification is then posted to the given
 * synchronization context.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using Dymbrary.Converters.Html;
using Dymbrary.Converters.Streams;
using Dymbrary.Converters.Async;
using Dymbrary.Localization;
using Dymbrary.Models;
using Dymbrary.Utils;
using Dymbrary.ViewModels;

namespace Bellabex.Modules.Dysplay.ProductSheet
{
    public class InformationViewModel : BaseViewModel, IDysplayModule, IHtmlTextModule, IInstantiateProperty
    {

        #region fields


        private string _name;
        private string _htmlFile;
        private string _productName;
        private int _order;
        private string _imagePath;
        private string _icon;

        /// <summary>
        /// Per-language display names, read in the constructor and on each locale change to set
        /// Name.
        /// </summary>
        public Dictionary<ELanguage, string> Names { get; set; }

        #endregion

        #region Properties

        public int Order
        {
            get { return _order; }
            set
            {
                _order = value;
                OnPropertyChanged("Order");
            }
        }

        public string HtmlFile
        {
            get { return _htmlFile; }
            set
            {
                _htmlFile = value;
                OnPropertyChanged("HtmlFile");
            }
        }

        public string ProductName
        {
            get { return _productName; }
            set
            {
                _productName = value;
                OnPropertyChanged("ProductName");
            }
        }

        /// <summary>
        /// Per-language HTML text; the entry for the active language is copied into HtmlFile, which
        /// InstantiateProperty converts into the FlowDocument.
        /// </summary>
        public Dictionary<ELanguage, string> HtmlDescriptions { get; set; }

        public Dictionary<ELanguage, string> ProductNames { get; set; }

        #endregion

        #region Instantiate Async Properties

        /// <summary>
        /// Returns the bitmap while the weak reference still holds it, otherwise
        /// DependencyProperty.UnsetValue, which a WPF binding treats as no value until
        /// InstantiateProperty("Image") supplies one.
        /// </summary>
        public object Image
        {
            get { return _weakImage.Target ?? DependencyProperty.UnsetValue; }
        }

        public object HtmlDocument
        {
            get { return _weakHtml.Target ?? DependencyProperty.UnsetValue; }
        }

        /// <summary>
        /// Weak references let the garbage collector reclaim the bitmap and the document when
        /// nothing else holds them; InstantiateProperty rebuilds them on the next request.
        /// </summary>
        private WeakReference _weakImage = new WeakReference(null);
        private WeakReference _weakHtml = new WeakReference(null);

        #endregion


        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;

                OnPropertyChanged("Name");
            }
        }

        public string Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        public InformationViewModel(Dictionary<ELanguage, string> htmlDescriptions, Dictionary<ELanguage, string> productNames,
            string descriptionImagePath, string icon, Dictionary<ELanguage, string> names, int order)
        {
            Order = order;

            Names = names;

            _imagePath = descriptionImagePath;

            HtmlDescriptions = htmlDescriptions;

            ProductNames = productNames;

            ELanguage cultureName;

            // If the locale name does not parse, the three strings stay null. If it parses but a
            // dictionary has no entry for that language, the English entry is read instead; if
            // English is missing as well, the indexer throws KeyNotFoundException.
            if (ELanguageExtensions.TryParse(ResourceManagerService.CurrentLocale.Name, out cultureName))
            {
                HtmlFile = HtmlDescriptions.ContainsKey(cultureName)
                    ? HtmlDescriptions[cultureName]
                    : HtmlDescriptions[ELanguage.English];

                ProductName = ProductNames.ContainsKey(cultureName)
                    ? ProductNames[cultureName]
                    : ProductNames[ELanguage.English];

                Name = Names.ContainsKey(cultureName)
                    ? Names[cultureName]
                    : Names[ELanguage.English];

            }

            Icon = icon;

            ResourceManagerService.LocaleChanged += OnLocaleChanged;
        }

        /// <summary>
        /// Picks the localized strings again for the new locale and drops the cached document so it
        /// is rebuilt in the new language; the image is kept because _imagePath does not depend on
        /// the locale.
        /// </summary>
        private void OnLocaleChanged(object s, LocaleChangedEventArgs e)
        {
            ELanguage cultureName;

            if (ELanguageExtensions.TryParse(e.NewLocale.Name, out cultureName))
            {
                HtmlFile = HtmlDescriptions.ContainsKey(cultureName)
                    ? HtmlDescriptions[cultureName]
                    : HtmlDescriptions[ELanguage.English];

                ProductName = ProductNames.ContainsKey(cultureName)
                    ? ProductNames[cultureName]
                    : ProductNames[ELanguage.English];

                // Clearing the reference means the next InstantiateProperty("HtmlDocument")
                // converts the new HtmlFile instead of returning the old document.
                _weakHtml.Target = null;

                OnPropertyChanged("HtmlDocument");

                // Unlike the constructor, a missing Name falls back to the first entry in the
                // dictionary's enumeration order, and for an empty dictionary to the
                // Dysplay.Modules_Description resource.
                if (Names.ContainsKey(cultureName))
                {
                    Name = Names[cultureName];
                }
                else if (Names.Count() > 0)
                {
                    Name = Names.First().Value;
                }
                else Name = Dysplay.Modules_Description;
            }
        }

        /// <summary>
        /// Builds the named value if its weak reference is empty, then posts a PropertyChanged for
        /// that name to callbackExecutionContext; names other than Image and HtmlDocument are
        /// ignored.
        /// </summary>
        public void InstantiateProperty(string propertyName, CultureInfo culture, SynchronizationContext callbackExecutionContext)
        {
            switch (propertyName)
            {
                case "Image":

                    // The bitmap is loaded on the calling thread and stored in the weak reference;
                    // passing it as the post's state keeps a strong reference to it while the post
                    // is queued, although the callback only raises the notification.
                    callbackExecutionContext.Post(callbackObj => OnPropertyChanged(propertyName), _weakImage.Target ?? (_weakImage.Target = Images.GetBitmap(_imagePath)));

                    break;
                case "HtmlDocument":

                    // XamlReader creates objects that belong to the calling thread, so the
                    // document is built synchronously on the application dispatcher, and the
                    // caller blocks until it is done.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (_weakHtml.Target == null)
                        {
                            // HtmlFile is converted to a XAML string, wrapped in a stream and
                            // parsed; the cast throws InvalidCastException if the XAML root is not
                            // a FlowDocument.
                            using (var stream = StringToStream.GenerateStreamFromString(HtmlToXamlConverter.ConvertHtmlToXaml(HtmlFile, true)))
                            {
                                var flowDocument = (FlowDocument)XamlReader.Load(stream);
                                flowDocument.FontFamily = new System.Windows.Media.FontFamily("Script MT  Bold");

                                _weakHtml.Target = flowDocument;
                            }
                        }

                        // Posted from inside the dispatcher delegate, with the document as state
                        // so it stays reachable until the notification runs.
                        callbackExecutionContext.Post(callbackObj => OnPropertyChanged(propertyName), _weakHtml.Target);
                    });

                    break;
            }
        }
    }
}
