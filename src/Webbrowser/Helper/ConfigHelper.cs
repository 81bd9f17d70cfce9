/*
 * Finds or creates the browser's config.xml, an appSettings-style XML file of add elements
 * carrying key and value attributes. GetWebbrowserConfig returns folder\config.xml, first creating
 * the folder and a default file when none exists; an existing file is returned as is, unread.
 * CreateExpressyonConfig writes a smaller file holding only a given StartUrl and IsUrlEditable
 * False. Neither writer adds the linkButtons element that WebbrowserViewModel reads, so such a
 * file yields no link buttons.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NLog;

namespace Bellabex.Modules.Webbrowser.Helper
{
    public static class ConfigHelper
    {
        public static string GetWebbrowserConfig(string folder)
        {
            // For folder C:\Data this gives C:\Data\config.xml, the same path CreateEmptyConfig
            // saves to.
            string config = Path.Combine(folder, "config.xml");


            if (!File.Exists(config))
            {
                // CreateDirectory also builds any missing parent folders.
                CreateFolderIfDoesNotExist(folder);
                config = CreateEmptyConfig(folder);

            }

            return config;
        }

        /// <summary>
        /// Called to create the config file
        /// </summary>
        /// <param name="url">The url the config file will contain</param>
        public static void CreateExpressyonConfig(string config, string url)
        {
            // The config argument is the file path itself; Save replaces any file already there.
            var xml = new XDocument(
                new XDeclaration("1.0", "utf-8", null),
                new XElement("configuration",
                    new XElement("appSettings")
                    ));


            // Single succeeds because the document was just built with exactly one appSettings
            // element.
            xml.Elements("configuration")
                .Elements("appSettings")
                .Single()
                .Add(new XElement("add",
                    new XAttribute("key", "StartUrl"),
                    new XAttribute("value", url)));

            // Written as "False", a spelling that bool.Parse in WebbrowserViewModel accepts.
            xml.Elements("configuration")
                .Elements("appSettings")
                .Single()
                .Add(new XElement("add",
                    new XAttribute("key", "IsUrlEditable"),
                    new XAttribute("value", "False")));



            xml.Save(config);
        }


        public static void CreateFolderIfDoesNotExist(string folder)
        {
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);
        }


        /// <summary>
        /// Creates a config file with default settings in the folder
        /// </summary>
        /// <returns>The path of the config file</returns>
        private static string CreateEmptyConfig(string folder)
        {
            LogManager.GetCurrentClassLogger().Info("Empty field");

            // Same skeleton as CreateExpressyonConfig, followed by six entries in this order:
            // FavIconUrl, Title, StartUrl, IsUrlEditable, IsClosable and IdleTimer.
            var xml = new XDocument(
               new XDeclaration("1.0", "utf-8", null),
               new XElement("configuration",
                   new XElement("appSettings")
               ));

            xml.Elements("configuration")
                .Elements("appSettings")
                .Single()
                .Add(new XElement("add",
                    new XAttribute("key", "FavIconUrl"),
                    new XAttribute("value", "")));

            xml.Elements("configuration")
                .Elements("appSettings")
                .Single()
                .Add(new XElement("add",
                    new XAttribute("key", "Title"),
                    new XAttribute("value", "")));

            xml.Elements("configuration")
                .Elements("appSettings")
                .Single()
                .Add(new XElement("add",
                    new XAttribute("key", "StartUrl"),
                    new XAttribute("value", "www.bellabex.fr")));

            // IsUrlEditable and IsClosable are stored as "True", a spelling bool.Parse accepts.
            xml.Elements("configuration")
                .Elements("appSettings")
                .Single()
                .Add(new XElement("add",
                    new XAttribute("key", "IsUrlEditable"),
                    new XAttribute("value", "True")));

            xml.Elements("configuration")
                .Elements("appSettings")
                .Single()
                .Add(new XElement("add",
                    new XAttribute("key", "IsClosable"),
                    new XAttribute("value", "True")));

            xml.Elements("configuration")
                .Elements("appSettings")
                .Single()
                .Add(new XElement("add",
                    new XAttribute("key", "IdleTimer"),
                    new XAttribute("value", "180")));


            // Recomputes the same path GetWebbrowserConfig built, so the returned value matches
            // it.
            string config = Path.Combine(folder, "config.xml");
            xml.Save(config);
            return config;
        }
    }
}
