/*
 * Backs a contact form: the visitor types an address, and the enter command validates it, sends a
 * fixed subject and body to configured recipients over SMTP, sets a result text and publishes a
 * SendMailEvent with the outcome. HtmlFile and Name are picked by language at construction and
 * picked again on each locale change reported by ResourceManagerService. SetEventAggregator has to
 * be called before the enter command can run to completion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Windows;
using System.Windows.Input;
using Dymbrary.Localization;
using Bellabex.Modules.Dysplay.Events;
using Dymbrary;
using Dymbrary.Models;
using Dymbrary.Utils;
using Dymbrary.ViewModels;
using MapControl;
using Prism.Commands;
using Prism.Events;

namespace Bellabex.Modules.Dysplay.ProductSheet
{
    public class MailViewModel : BaseViewModel, IDysplayModule, IHtmlTextModule
    {
        public IEventAggregator EventAggregator;

        private int _order;
        /// <summary>
        /// Holds HTML text taken from HtmlDescriptions for the current language, not a path.
        /// </summary>
        private string _htmlFile;

        public string HtmlFile
        {
            get { return _htmlFile; }
            set
            {
                _htmlFile = value;
                OnPropertyChanged("HtmlFile");
            }
        }

        public int Order
        {
            get => _order;
            set
            {
                _order = value;
                OnPropertyChanged("Order");
            }
        }

        // Languages
        public Dictionary<ELanguage, string> Names { get; set; }
        /// <summary>
        /// Keyed by language; the constructor needs an EN_US entry whenever the current language
        /// has none, or the lookup throws KeyNotFoundException.
        /// </summary>
        public Dictionary<ELanguage, string> HtmlDescriptions { get; set; }

        // Mail related        
        private string _mailBody;
        public string MailBody
        {
            get { return _mailBody; }
            set
            {
                _mailBody = value;
                OnPropertyChanged("MailBody");
            }
        }
        /// <summary>
        /// When true, the visitor is added as Bcc and the body gets an extra line noting the copy.
        /// </summary>
        private bool _copyTo;
        public bool CopyTo
        {
            get { return _copyTo; }
            set
            {
                _copyTo = value;
                OnPropertyChanged("CopyTo");
            }
        }

        private string _mailSubject;
        public string MailSubject
        {
            get { return _mailSubject; }
            set
            {
                _mailSubject = value;
                OnPropertyChanged("MailSubject");
            }
        }

        private string _resultText;
        public string ResultText
        {
            get { return _resultText; }
            set
            {
                _resultText = value;
                OnPropertyChanged("ResultText");
            }
        }

        /// <summary>
        /// The address the visitor types; once it passes validation it becomes the reply-to address
        /// and, with CopyTo, the Bcc recipient.
        /// </summary>
        private string _mailBoxText;
        public string MailBoxText
        {
            get { return _mailBoxText; }
            set
            {
                _mailBoxText = value;
                OnPropertyChanged("MailBoxText");
            }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public ICommand EnterCommand { get; set; }
        private string[] _addresses;
        private string _icon;


        public string[] Addresses
        {
            get { return _addresses; }
            set { _addresses = value;
                OnPropertyChanged("Addresses");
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

        /// <summary>
        /// addresses must not be null; it is split on commas with no trimming, so "a,b" gives two
        /// To recipients. If the current locale name does not parse to an ELanguage, HtmlFile and
        /// Name stay null until a later locale change parses.
        /// </summary>
        public MailViewModel(Dictionary<ELanguage, string> htmlFeatures, string name, string mail, string objectMail, string addresses,
            bool copyToChecked, string icon, Dictionary<ELanguage, string> names, int order) : base()
        {
            Order = order;
            Names = names;
            HtmlDescriptions = htmlFeatures;

            MailSubject = objectMail;
            MailBody = mail;
            CopyTo = copyToChecked;
            Addresses = addresses.Split(',');
            Icon = icon;

            ELanguage currentLocale;
            if (ELanguageExtensions.TryParse(ResourceManagerService.CurrentLocale.Name, out currentLocale))
            {
                // Current language first, then EN_US; with neither key present the constructor
                // throws.
                HtmlFile = HtmlDescriptions.ContainsKey(currentLocale) ? HtmlDescriptions[currentLocale] : HtmlDescriptions[ELanguage.EN_US];
                Name = Names.ContainsKey(currentLocale) ? Names[currentLocale] : Names[ELanguage.EN_US];
            }

            EnterCommand = new DelegateCommand(OnEnterPressed);

            // Keeps HtmlFile and Name in step with later language switches.
            ResourceManagerService.LocaleChanged += OnLocaleChanged;
        }

        public void SetEventAggregator(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
        }

        /// <summary>
        /// An invalid address only sets the invalid-address text and publishes nothing. A valid one
        /// runs SendEmail synchronously on the calling thread, sets the success or failure text,
        /// then publishes the result either way.
        /// </summary>
        private void OnEnterPressed()
        {
            if (RegexUtilities.IsValidEmail(MailBoxText))
            {
                bool mailSent = SendEmail(MailBoxText);
                if (mailSent)
                {
                    ResultText = "Mail envoyé avec succès.";
                }
                else
                {
                    ResultText = "Echec de l'envoi du mail";
                }

                // EventAggregator is used without a null check, so this throws if
                // SetEventAggregator was never called.
                EventAggregator.GetEvent<SendMailEvent>().Publish(new SendMailEventArgs() { Sender = this, MailSent = mailSent });

            }
            else
            {
                ResultText = "Mail invalide";
            }
        }

        /// <summary>
        /// Name falls back from the current language to the first entry the dictionary enumerates,
        /// then to the resource string; HtmlFile still needs an EN_US entry when the language is
        /// missing.
        /// </summary>
        private void OnLocaleChanged(object s, LocaleChangedEventArgs e)
        {
            ELanguage currentLocale;
            if (ELanguageExtensions.TryParse(e.NewLocale.Name, out currentLocale))
            {
                HtmlFile = HtmlDescriptions.ContainsKey(currentLocale) ? HtmlDescriptions[currentLocale] : HtmlDescriptions[ELanguage.EN_US];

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
                    Name = Dysplay.Modules_Contact;
                }
            }
        }


        /// <summary>
        /// Any exception, from malformed settings, an unparsable recipient or the SMTP exchange,
        /// yields false. With a null fromAddress nothing is sent and the method still returns true.
        /// </summary>
        public bool SendEmail(string fromAddress)
        {
            try
            {
                // The account's password comes from the host's appSettings key SmtpPassword.
                var account = new NetworkCredential("system@mailer.example", ConfigurationManager.AppSettings["SmtpPassword"]);
                // int.Parse and bool.Parse throw on malformed SmtpPort or SmtpEnableSsl values;
                // the catch below turns that into a false result.
                var smtpClient = new SmtpClient
                {
                    // The host's appSettings keys SmtpHost, SmtpPort and SmtpEnableSsl, else the mail
                    // provider's, over SSL.
                    Host = ConfigurationManager.AppSettings["SmtpHost"] ?? "mail.infomaniak.fr",
                    Port = int.Parse(ConfigurationManager.AppSettings["SmtpPort"] ?? "587"),
                    EnableSsl = bool.Parse(ConfigurationManager.AppSettings["SmtpEnableSsl"] ?? "true"),
                    UseDefaultCredentials = false,
                    Credentials = account
                };
                    
                if (fromAddress != null)
                {
                    // The body is MailBody, a blank line, then "Contact : " followed by the
                    // visitor's address, so recipients can see who wrote even without the reply-to
                    // header.
                    var mailBody = MailBody + "\n" + "\n" + "Contact : " + fromAddress;
                    if (CopyTo)
                    {
                        mailBody += " \n" + "\n" + "(Mail reçu en copie)";
                    }
                    
                    // Sent from the account that authenticates; a reply goes to the visitor.
                    var mes = new MailMessage()
                    {
                        From = new MailAddress(account.UserName, "Bellabex"),
                        Subject = MailSubject,
                        Body = mailBody
                    };
                    mes.ReplyToList.Add(fromAddress);

                    // Each comma-separated entry becomes a To recipient; an entry MailAddress
                    // cannot parse throws here, so nothing is sent and false is returned.
                    foreach (string item in Addresses)
                    {
                        mes.To.Add(item);
                    }
                    
                    // Matches the copy note added to the body above.
                    if (CopyTo)
                    {
                        mes.Bcc.Add(fromAddress);
                    }

                    // Send blocks until the server accepts or rejects the message; both objects
                    // are disposed afterwards, even if Send throws.
                    using (smtpClient)
                    using (mes)
                    {
                        smtpClient.Send(mes);
                    }
                }
                

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            
        }

    }
}
