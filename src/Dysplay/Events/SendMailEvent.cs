/*
 * Prism pub/sub event reporting which object tried to send a mail and whether sending succeeded.
 */
using Prism.Events;

namespace Bellabex.Modules.Dysplay.Events
{
    public class SendMailEventArgs
    {
        public object Sender { get; set; }
        public bool MailSent { get; set; }
    }

    public class SendMailEvent : PubSubEvent<SendMailEventArgs>
    {
    }
}
