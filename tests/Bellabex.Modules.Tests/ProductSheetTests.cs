using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bellabex.Modules.Dysplay.Events;
using Bellabex.Modules.Dysplay.ProductSheet;
using Dymbrary.Models;
using Prism.Events;
using Xunit;

namespace Bellabex.Modules.Tests
{
    [Collection("StandInServer")]
    public class ProductSheetTests
    {
        private static readonly Dictionary<ELanguage, string> Texts = new Dictionary<ELanguage, string> { { ELanguage.Fr, "Contact" }, { ELanguage.En, "Contact us" } };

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
            var before = Directory.Exists(StandInServerFixture.MailFolder) ? Directory.GetFiles(StandInServerFixture.MailFolder).Length : 0;
            var mail = NewMail(events, true);
            mail.MailBoxText = "visiteur@example.fr";

            mail.EnterCommand.Execute(null);

            Assert.Equal("Mail envoyé avec succès.", mail.ResultText);
            Assert.True(published.MailSent);
            var sent = File.ReadAllText(Directory.GetFiles(StandInServerFixture.MailFolder).OrderBy(f => f).Skip(before).Single());
            Assert.Contains("X-Envelope-To: accueil@hotel.example, direction@hotel.example, visiteur@example.fr", sent);
            Assert.Contains("Contact : visiteur@example.fr", sent);
        }

        [Fact]
        public void MailViewModel_AnInvalidAddressSendsNothing()
        {
            var events = new EventAggregator();
            var published = false;
            events.GetEvent<SendMailEvent>().Subscribe(e => published = true);
            var mail = NewMail(events, false);
            mail.MailBoxText = "visiteur@";

            mail.EnterCommand.Execute(null);

            Assert.Equal("Mail invalide", mail.ResultText);
            Assert.False(published);
        }
    }
}
