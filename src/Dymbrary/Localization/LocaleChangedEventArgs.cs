/*
 * Event data carrying the locale that LocaleChanged announces after ChangeLocale.
 */
using System;

namespace Dymbrary.Localization
{
    public class LocaleChangedEventArgs : EventArgs
    {
        public Locale NewLocale { get; }

        public LocaleChangedEventArgs(Locale newLocale)
        {
            NewLocale = newLocale;
        }
    }
}
