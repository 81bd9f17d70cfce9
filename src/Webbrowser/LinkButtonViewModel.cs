using System;
using Dymbrary.ViewModels;

namespace Bellabex.Modules.Webbrowser
{
    /// <summary>
    /// A link of the browser bar: the address it opens and its icon.
    /// </summary>
    public class LinkButtonViewModel : BaseViewModel
    {
        public LinkButtonViewModel(string url, string iconPath)
        {
            Url = url;
            IconPath = iconPath;
        }

        public string Url { get; }

        public string IconPath { get; }

        /// <summary>
        /// Called with Url when the link is touched.
        /// </summary>
        public Action<string> OnTouchProcess { get; set; }

        /// <summary>
        /// True when url is on the link's host, at the link's path or below it. An address without a scheme is read
        /// as http.
        /// </summary>
        public bool BelongTo(string url)
        {
            Uri link;
            Uri current;
            if (!TryParse(Url, out link) || !TryParse(url, out current))
                return false;

            var path = link.AbsolutePath.TrimEnd('/');
            return string.Equals(link.Host, current.Host, StringComparison.OrdinalIgnoreCase)
                   && (current.AbsolutePath == path || current.AbsolutePath.StartsWith(path + "/", StringComparison.Ordinal));
        }

        private static bool TryParse(string url, out Uri uri)
        {
            uri = null;
            if (string.IsNullOrEmpty(url))
                return false;
            if (!url.Contains("://"))
                url = "http://" + url;
            return Uri.TryCreate(url, UriKind.Absolute, out uri);
        }
    }
}
