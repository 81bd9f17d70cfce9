/*
 * Holds a title, a name and an HTML description picked by language, and builds a FlowDocument from
 * that HTML on demand. HtmlDocument reads a weakly held document and returns
 * DependencyProperty.UnsetValue while none exists. InstantiateProperty("HtmlDocument") builds the
 * document on the UI thread and posts a change notification back to the caller's context, so the
 * getter is read again. A locale change swaps the HTML, drops the cached document and raises the
 * change, so the cycle repeats in the new language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using Dymbrary;
using Dymbrary.Converters.Async;
using Dymbrary.Converters.Html;
using Dymbrary.Converters.Streams;
using Dymbrary.Localization;
using Dymbrary.Models;
using Dymbrary.ViewModels;

namespace Bellabex.Modules.Dysplay.ProductSheet
{
    public class ServicesViewModel : BaseViewModel, IDysplayModule, IHtmlTextModule, IInstantiateProperty
    {
        private string _name;
        private string _htmlFile;
        /// <summary>
        /// The garbage collector may reclaim the document once nothing else holds it; the getter
        /// then returns UnsetValue again and the document is built anew.
        /// </summary>
        private readonly WeakReference _weakHtml = new WeakReference(null);
        private string _title;
        private int _order;
        private string _icon;

        public int Order
        {
            get => _order;
            set
            {
                _order = value;
                OnPropertyChanged("Order");
            }
        }

        public Dictionary<ELanguage, string> Names { get; set; }
        public Dictionary<ELanguage, string> Titles { get; set; }

        public string HtmlFile
        {
            get { return _htmlFile; }
            set
            {
                _htmlFile = value;
                OnPropertyChanged("HtmlFile");
            }
        }

        public object HtmlDocument
        {
            get { return _weakHtml.Target ?? DependencyProperty.UnsetValue; }
        }

        public Dictionary<ELanguage, string> HtmlDescriptions { get; set; }

        /// <summary>
        /// True when the current HTML text has any non-whitespace content.
        /// </summary>
        public bool HasFeatures
        {
            get { return !string.IsNullOrWhiteSpace(HtmlFile); }
        }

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

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// HtmlDescriptions, Titles and Names each need an EN_US entry whenever the current
        /// language has none, or the constructor throws KeyNotFoundException.
        /// </summary>
        public ServicesViewModel(Dictionary<ELanguage, string> htmlFeatures, Dictionary<ELanguage, string> titles, string icon, 
            Dictionary<ELanguage, string> names, int order) : base()
        {
            Order = order;
            Names = names;
            Titles = titles;
            HtmlDescriptions = htmlFeatures;
            Icon = icon;

            ELanguage currentLocale;
            if (ELanguageExtensions.TryParse(ResourceManagerService.CurrentLocale.Name, out currentLocale))
            {
                HtmlFile = HtmlDescriptions.ContainsKey(currentLocale) ? HtmlDescriptions[currentLocale] : HtmlDescriptions[ELanguage.EN_US];
                Title = Titles.ContainsKey(currentLocale) ? Titles[currentLocale] : Titles[ELanguage.EN_US];
                Name = Names.ContainsKey(currentLocale) ? Names[currentLocale] : Names[ELanguage.EN_US];
            }

            ResourceManagerService.LocaleChanged += OnLocaleChanged;
        }

        /// <summary>
        /// HtmlFile and Title fall back to EN_US only, while Name falls back to the first entry and
        /// then to the resource string.
        /// </summary>
        private void OnLocaleChanged(object s, LocaleChangedEventArgs e)
        {
            ELanguage currentLocale;
            if (ELanguageExtensions.TryParse(e.NewLocale.Name, out currentLocale))
            {
                HtmlFile = HtmlDescriptions.ContainsKey(currentLocale) ? HtmlDescriptions[currentLocale] : HtmlDescriptions[ELanguage.EN_US];
                Title = Titles.ContainsKey(currentLocale) ? Titles[currentLocale] : Titles[ELanguage.EN_US];
                // Dropping the old document before raising the change makes readers get UnsetValue
                // and ask for a rebuild from the new HtmlFile; without this the old language's
                // document would keep showing.
                _weakHtml.Target = null;
                OnPropertyChanged("HtmlDocument");

                if (Names.ContainsKey(currentLocale))
                {
                    Name = Names[currentLocale];
                }
                else if (Names.Count() > 0)
                {
                    Name = Names.First().Value;
                }
                else
                {
                    Name = Dysplay.Modules_Features;
                }
            }
        }

        /// <summary>
        /// Only "HtmlDocument" is handled; any other property name does nothing.
        /// </summary>
        public void InstantiateProperty(string propertyName, CultureInfo culture, SynchronizationContext callbackExecutionContext)
        {
            switch (propertyName)
            {
                case "HtmlDocument":
                    // Invoke blocks the caller until the build finishes on the UI thread, where a
                    // FlowDocument has to be created because it is tied to the thread that made
                    // it.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // Skips the build when a cached document is still alive.
                        if (_weakHtml.Target == null)
                        {
                            // HTML is converted to a XAML string, streamed, then parsed; the cast
                            // throws if the parsed root is not a FlowDocument.
                            using (Stream s = StringToStream.GenerateStreamFromString(HtmlToXamlConverter.ConvertHtmlToXaml(HtmlFile, true)))
                                _weakHtml.Target = (FlowDocument)XamlReader.Load(s);
                        }
                        // The notification is raised in the caller's context; passing the document
                        // as the post's state keeps it strongly referenced until the callback
                        // runs.
                        callbackExecutionContext.Post(o => OnPropertyChanged(propertyName), _weakHtml.Target);
                    });
                    break;
            }
        }
    }
}
