using System.Text.RegularExpressions;

namespace Dymbrary.Utils
{
    public static class RegexUtilities
    {
        /// <summary>
        /// Local part: dot-separated runs of the characters an address may hold unquoted; domain: dot-separated
        /// labels of letters, digits and inner hyphens, ending in a label of two letters or more.
        /// </summary>
        static readonly Regex EmailRegex = new Regex(
            @"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@([A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z]{2,}$",
            RegexOptions.CultureInvariant);

        /// <summary>
        /// True when the text is one plain e-mail address, such as "a@b.fr".
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            return !string.IsNullOrEmpty(email) && email.Length <= 254 && EmailRegex.IsMatch(email);
        }
    }
}
