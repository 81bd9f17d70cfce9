/*
 * Exercises the Dysplay product sheet view models: mail sending through the SMTP receiver of the
 * StandInServer collection, photo galleries, web links, and the information and services panes.
 * Each view model receives a Prism EventAggregator through SetEventAggregator and publishes its
 * result there, where the tests catch it with a subscription. Localised texts come from
 * dictionaries keyed by ELanguage and follow ResourceManagerService's current locale. InLanguage
 * switches that locale and restores it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;
using Bellabex.Modules.Dysplay;
using Bellabex.Modules.Dysplay.Events;
using Bellabex.Modules.Dysplay.ProductSheet;
using Dymbrary.Localization;
using Dymbrary.Models;
using Prism.Events;
using Xunit;

namespace Bellabex.Modules.Tests
{
    [Collection("StandInServer")]
    public class ProductSheetTests
    {
        /// <summary>
        /// French and English names, used as the name of every view model in these tests.
        /// </summary>
        private static readonly Dictionary<ELanguage, string> Texts = new Dictionary<ELanguage, string> { { ELanguage.Fr, "Contact" }, { ELanguage.En, "Contact us" } };

        /// <summary>
        /// The recipients are passed as one comma-separated string. With copyTo true, the visitor's
        /// address joins the envelope, as the first test checks.
        /// </summary>
        private static MailViewModel NewMail(IEventAggregator events, bool copyTo)
        {
            var mail = new MailViewModel(Texts, "Nom", "Bonjour", "Demande", "accueil@hotel.example,direction@hotel.example", copyTo, "mail.png", Texts, 1);
            mail.SetEventAggregator(events);
            return mail;
        }

        [Fact]
        public void MailViewModel_SendsToEveryAddressWithABlindCopy_AndPublishesTheResult()
        {
            var events = new EventAggregator();
            SendMailEventArgs published = null;
            events.GetEvent<SendMailEvent>().Subscribe(e => published = e);
            // Counts the mail files already present. After sorting by name and skipping them, the
            // single remaining file is the one this send wrote.
            var before = Directory.Exists(StandInServerFixture.MailFolder) ? Directory.GetFiles(StandInServerFixture.MailFolder).Length : 0;
            var mail = NewMail(events, true);
            mail.MailBoxText = "visiteur@example.fr";

            mail.EnterCommand.Execute(null);

            Assert.Equal("Mail envoyé avec succès.", mail.ResultText);
            Assert.True(published.MailSent);
            var sent = File.ReadAllText(Directory.GetFiles(StandInServerFixture.MailFolder).OrderBy(f => f).Skip(before).Single());
            // The envelope lists both configured recipients, followed by the visitor.
            Assert.Contains("X-Envelope-To: accueil@hotel.example, direction@hotel.example, visiteur@example.fr", sent);
            // The visitor's copy is blind: only the envelope names it.
            Assert.Contains("\nTo: accueil@hotel.example, direction@hotel.example\r\n", sent);
            Assert.Contains("Subject: Demande", sent);
            // Sent from the account that authenticates; replies go to the visitor.
            Assert.Contains("\nFrom: \"Bellabex\" <system@mailer.example>\r\n", sent);
            Assert.Contains("Reply-To: visiteur@example.fr", sent);
        }

        [Fact]
        public void MailViewModel_AnInvalidAddressSendsNothing()
        {
            var events = new EventAggregator();
            var published = false;
            events.GetEvent<SendMailEvent>().Subscribe(e => published = true);
            var mail = NewMail(events, false);
            // An address with nothing after the @ fails validation. The result text reports it,
            // and no SendMailEvent is published.
            mail.MailBoxText = "visiteur@";

            mail.EnterCommand.Execute(null);

            Assert.Equal("Mail invalide", mail.ResultText);
            Assert.False(published);
        }
    
        /// <summary>
        /// Runs the check under another culture. The original locale is restored even when an
        /// assertion throws, because the locale is shared by every test.
        /// </summary>
        private static void InLanguage(string cultureName, Action check)
        {
            var original = ResourceManagerService.CurrentLocale.Name;
            try
            {
                ResourceManagerService.ChangeLocale(cultureName);
                check();
            }
            finally
            {
                ResourceManagerService.ChangeLocale(original);
            }
        }

        /// <summary>
        /// Builds French and English subtitles from the path, so each photo's subtitle can be told
        /// apart.
        /// </summary>
        private static MediaModel Media(string path) => new MediaModel { MediaPath = path, Subtitles = new Dictionary<ELanguage, string> { { ELanguage.Fr, "Vue " + path }, { ELanguage.En, "View " + path } } };

        [Fact]
        public void GalleryViewModel_FollowsTheLanguage_AndZoomPublishesTheSelectedMedia()
        {
            var events = new EventAggregator();
            DisplayImageEventArgs published = null;
            events.GetEvent<DisplayImageEvent>().Subscribe(e => published = e);
            var gallery = new GalleryViewModel(new List<MediaModel> { Media("a.jpg"), Media("b.jpg") }, "gallery.png", Texts, 2);
            gallery.SetEventAggregator(events);
            // With no photo selected yet, Zoom publishes nothing.
            gallery.ZoomCommand.Execute(null);
            Assert.Null(published);

            InLanguage("en-US", () =>
            {
                Assert.Equal("Contact us", gallery.Name);
                // An en-US culture selects the En entries for both the gallery name and the photo
                // subtitles.
                Assert.Equal("View b.jpg", gallery.Photos[1].Subtitle);
            });
            gallery.SelectedItemIndex = 1;
            // Once index 1 is selected, Zoom publishes the second photo's media.
            gallery.ZoomCommand.Execute(null);

            Assert.Equal("b.jpg", published.Media.MediaPath);
            Assert.True(gallery.IsArrowBottomThumbnailEnabled);
            var changed = new List<string>();
            // Subscribing at this point records only the notifications raised by SelectNextPhoto.
            gallery.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            gallery.SelectNextPhoto();
            Assert.Contains("NextPhoto", changed);
        }

        [Fact]
        public void GalleryViewModels_WithoutANameInTheLanguage_TakeTheFirstName_AndANullListIsEmpty()
        {
            var english = new Dictionary<ELanguage, string> { { ELanguage.En, "Gallery" } };
            // Under es-ES there is no Spanish entry, so both view models fall back to the
            // dictionary's first name.
            InLanguage("es-ES", () =>
            {
                // A null media list yields an empty Photos collection rather than an exception.
                var gallery = new GalleryViewModel(null, "gallery.png", english, 2);
                Assert.Equal("Gallery", gallery.Name);
                Assert.Empty(gallery.Photos);
                Assert.Equal("Gallery", new WebBrowserGalleryViewModel(new List<WebLink>(), "web.png", english, 4).Name);
            });
        }

        [Fact]
        public void WebBrowserGalleryViewModel_PublishesTheLinkToOpen()
        {
            var events = new EventAggregator();
            OpenWebBrowserEventArgs published = null;
            events.GetEvent<OpenWebBrowserEvent>().Subscribe(e => published = e);
            var link = new WebLink { Url = "https://hotel.example/" };
            var web = new WebBrowserGalleryViewModel(new List<WebLink> { link }, "web.png", Texts, 4);
            web.SetEventAggregator(events);

            // The link passed as the command parameter is the same instance the event carries.
            web.OpenWebBrowser.Execute(link);

            Assert.Same(link, published.Media);
            // en-GB also picks the En text, so the lookup follows the language, not the full
            // culture.
            InLanguage("en-GB", () => Assert.Equal("Contact us", web.Name));
        }

        [Fact]
        public void InformationAndServicesViewModels_FollowTheLanguage()
        {
            var html = new Dictionary<ELanguage, string> { { ELanguage.Fr, "<p>Bienvenue</p>" }, { ELanguage.En, "<p>Welcome</p>" } };
            var information = new InformationViewModel(html, new Dictionary<ELanguage, string> { { ELanguage.Fr, "Suite" }, { ELanguage.En, "Suite room" } }, "suite.jpg", "info.png", Texts, 5);
            var services = new ServicesViewModel(html, new Dictionary<ELanguage, string> { { ELanguage.Fr, "Services" }, { ELanguage.En, "Facilities" } }, "services.png", Texts, 6);

            // Each localised property is read inside the switched locale, so it returns the
            // English entry.
            InLanguage("en-US", () =>
            {
                Assert.Equal("<p>Welcome</p>", information.HtmlFile);
                Assert.Equal("Suite room", information.ProductName);
                Assert.Equal("Facilities", services.Title);
                Assert.Equal("<p>Welcome</p>", services.HtmlFile);
            });
            // Back in French, the same object returns the French name, so the value is looked up
            // on each read.
            InLanguage("fr-FR", () => Assert.Equal("Suite", information.ProductName));
        }
    }
}
