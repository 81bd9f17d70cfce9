/*
 * Holds one day's horoscope: a date, a status and a list of zodiac signs, and turns them into one
 * string. The sign list is created empty in the constructor, so it is null only if a caller
 * assigns null through ZodiacSigns.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using Bellabex.Modules.Horoscope.Model;

namespace Bellabex.Modules.Horoscope
{
    public class DailyHoroscope
    {
        #region Private variables

        private EHoroscopeStatus _horoscopeStatus;
        private DateTime _horoscopeDate;
        /// <summary>
        /// An ObservableCollection raises change notifications when signs are added or removed,
        /// without the collection being replaced.
        /// </summary>
        private ObservableCollection<ZodiacSign> _zodiacSigns;

        #endregion

        #region Constructor & Destructor

        public DailyHoroscope()
        {
            this._zodiacSigns = new ObservableCollection<ZodiacSign>();
        }

        #endregion

        #region Public properties

        public ObservableCollection<ZodiacSign> ZodiacSigns
        {
            get { return _zodiacSigns; }
            set { _zodiacSigns = value; }
        }

        public EHoroscopeStatus HoroscopeStatus
        {
            get { return _horoscopeStatus; }
            set { _horoscopeStatus = value; }
        }

        public DateTime HoroscopeDate
        {
            get { return _horoscopeDate; }
            set { _horoscopeDate = value; }
        }

        #endregion

        #region Override methodes

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // The label, the date and each sign's own text are joined with no separators between
            // them.
            sb.Append("Date");
            sb.Append(_horoscopeDate);
            foreach (var zodiacSign in _zodiacSigns)
                sb.Append(zodiacSign);
            return sb.ToString();
        }

        #endregion
    }
}
