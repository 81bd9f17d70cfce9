using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Xml.Linq;
using Bellabex.Modules.Webbrowser.Helper;
using Dymbrary.ViewModels;

namespace Bellabex.Modules.Webbrowser
{
    /// <summary>
    /// Address of the CefSharp browser view, read from the browser's config.xml.
    /// </summary>
    [Export]
    public class WebBrowserCefSharpViewModel : BaseViewModel
    {
        private string _address;

        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                OnPropertyChanged("Address");
            }
        }

        /// <summary>
        /// Reads StartUrl from config.xml in CommonApplicationData\Bellabex\&lt;entry exe name&gt;\BrowserConfig, the
        /// folder of the link icons, writing the default config there first if it is missing.
        /// </summary>
        public void Initialize()
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Bellabex",
                Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().ManifestModule.Name), "BrowserConfig");
            var config = XElement.Load(ConfigHelper.GetWebbrowserConfig(folder));
            var startUrl = config.Descendants("appSettings").Descendants().FirstOrDefault(x => x.Attribute("key").Value == "StartUrl");
            Address = HttpUtility.HtmlDecode(startUrl.Attribute("value").Value);
        }
    }
}
