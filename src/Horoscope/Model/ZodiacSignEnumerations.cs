using System.Xml.Serialization;
using Bellabex.Modules.GenericAdmin;
using Bellabex.Modules.GenericAdmin.UpdateModel;
using RestSharp;
using Bellabex.Modules.GenericAdmin.Tools;

namespace Bellabex.Modules.Horoscope.Model
{
    #region Enumeration

    /// <summary>
    ///     Enumeration of the different zodiac signs
    /// </summary>
    public enum EZodiacSign
    {
        /// <summary>
        /// Values follow declaration order, from Aries at 0 to Pisces at 11. Reordering the signs
        /// changes their numeric values.
        /// </summary>
        Aries,
        Taurus,
        Gemini,
        Cancer,
        Leo,
        Virgo,
        Libra,
        Scorpius,
        Sagittarius,
        Capricorn,
        Aquarius,
        Pisces
    }

    /// <summary>
    ///     Enumeration of sign states
    /// </summary>
    public enum ESignStatus
    {
        /// <summary>
        /// Normal is the default state of a sign.
        /// </summary>
        Normal,
        Selected
    }
    #endregion
}
