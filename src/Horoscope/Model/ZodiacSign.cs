/*
 * View model for one sign's daily horoscope, read from a single RSS item element. The constructor
 * pulls description, title and link text from the item's children; the caller sets Sign
 * afterwards, and Date derives a day/month range from it. Only Description raises a change
 * notification, so bindings refresh when another language's text is swapped in, while Title, Link
 * and Sign are set without notifying.
 */
using System.Text;
using System.Xml.Linq;
using Dymbrary.ViewModels;

namespace Bellabex.Modules.Horoscope.Model
{
    public class ZodiacSign : BaseViewModel
    {
        private const string DESCRIPTION_TAG = "description";
        private const string TITLE_TAG = "title";
        private const string LINK_TAG = "link";

        private EZodiacSign _eZodiacSign;
        private string _title;
        private string _link;
        private string _description;

        /// <summary>
        /// Title of the daily horoscope
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
            }
        }

        /// <summary>
        /// Link to the daily horoscope
        /// </summary>
        public string Link
        {
            get { return _link; }
            set
            {
                _link = value;
            }
        }

        /// <summary>
        /// Description of the daily horoscope
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Zodiac sign that corresponds to the daily horoscope
        /// </summary>
        public EZodiacSign Sign
        {
            get { return _eZodiacSign; }
            set
            {
                _eZodiacSign = value;
            }
        }

        /// <summary>
        /// Date on which the horoscope is applied
        /// </summary>
        public string Date
        {
            get { return GetDate(); }
        }

        /// <summary>
        /// rssFeed is one item element, not the whole feed; Element looks only at its direct
        /// children, and any missing one gives an empty string.
        /// </summary>
        public ZodiacSign(XElement rssFeed)
        {
            _description = TryGetXmlValue(rssFeed.Element(DESCRIPTION_TAG));
            _title = TryGetXmlValue(rssFeed.Element(TITLE_TAG));
            _link = TryGetXmlValue(rssFeed.Element(LINK_TAG));
        }

        private string TryGetXmlValue(XElement element)
        {
            // Keeps only the text before the first '<', dropping markup embedded in the text.
            // Example: "Good day<br/>more" gives "Good day"; text without '<' is kept whole.
            return element!=null?element.Value.Split('<')[0]:string.Empty;
            
        }

        /// <summary>
        /// Debug text with one labelled line each for description, title and link.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Descritpion: ");
            sb.Append(_description);
            sb.Append("\n");
            sb.Append("Title: ");
            sb.Append(Title);
            sb.Append("\n");
            sb.Append("Link: ");
            sb.Append(Link);
            sb.Append("\n");

            return sb.ToString();
        }

        /// <summary>
        /// Gets the date response from the zodiac sign
        /// </summary>
        /// <returns></returns>
        public string GetDate()
        {
            // Ranges are written day/month; any value not listed gives an empty string.
            switch (Sign)
            {
                case EZodiacSign.Aries:
                    return "21/03 - 20/04";
                case EZodiacSign.Taurus:
                    return "21/04 - 21/05";
                case EZodiacSign.Gemini:
                    return "22/05 - 21/06";
                case EZodiacSign.Cancer:
                    return "22/06 - 22/07";
                case EZodiacSign.Leo:
                    return "23/07 - 22/08";
                case EZodiacSign.Virgo:
                    return "23/08 - 23/09";
                case EZodiacSign.Libra:
                    return "24/09 - 23/10";
                case EZodiacSign.Scorpius:
                    return "24/10 - 22/11";
                case EZodiacSign.Sagittarius:
                    return "23/11 - 21/12";
                case EZodiacSign.Capricorn:
                    // Capricorn's range crosses the year end, from 22/12 to 20/01.
                    return "22/12- 20/01";
                case EZodiacSign.Aquarius:
                    return "21/01 - 19/02";
                case EZodiacSign.Pisces:
                    return "20/02 - 20/03";
                default:
                    return "";
            }

        }


    }

}
