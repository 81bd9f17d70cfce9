/*
 * Queries an update API and keeps a local config.xml whose StartUrl setting matches a given URL.
 * The constructor turns the license key into the value sent as the DymKey header. Start sends one
 * request to the API URL and returns the parsed ExpressyonUpdateResponse. UpdateConfig keeps an
 * existing config whose StartUrl equals the URL; otherwise it deletes the file and writes a new
 * one.
 */
using Dymbrary.Cryption;
using Bellabex.Modules.Expressyon.Data.Models;
using Bellabex.Modules.Webbrowser.Helper;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Bellabex.Modules.Expressyon.Data.Updates
{
    public class ExpressyonUpdate
    {
        private readonly string _apiUrl;
        private readonly string _dymKey;

        public ExpressyonUpdate(string url, string key)
        {
            _apiUrl = url;
            _dymKey = Sha1Cryption.LicenseToDymKey(key);
        }

        public ExpressyonUpdateResponse Start()
        {
            var restClient = new RestSharp.RestClient(_apiUrl);
            var request = new RestSharp.RestRequest();
            request.AddHeader("DymKey", _dymKey);
            return Dymbrary.Utils.RestRequestUtils.Execute<ExpressyonUpdateResponse>(restClient, request);
        }

        public string UpdateConfig(string folder, string url)
        {
            // The folder must exist before config.xml can be written into it below.
            ConfigHelper.CreateFolderIfDoesNotExist(folder);
            string configPath = Path.Combine(folder, "config.xml");
            if (File.Exists(configPath))
            {
                XElement config = XElement.Load(configPath);
                IEnumerable<XElement> elements = config.Descendants("appSettings");
                // Searches all elements under every appSettings element, not only direct children,
                // and takes the first with key StartUrl.
                XElement startUrlElement = elements.Descendants().FirstOrDefault((XElement x) => x.Attribute("key").Value == "StartUrl");
                string urlInXml = startUrlElement?.Attribute("value")?.Value;
                // A missing StartUrl entry gives null, which differs from any non-null url, so the
                // file is rebuilt. A stored value X with url Y also deletes and recreates it.
                if (urlInXml != url)
                {
                    File.Delete(configPath);
                }
                else
                {
                    return configPath;
                }
            }
            // Reached when no config existed or the old one was just deleted.
            ConfigHelper.CreateExpressyonConfig(configPath, url);
            return configPath;
        }
    }
}
