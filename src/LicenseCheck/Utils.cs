using System;

namespace Bellabex.LicenseCheck
{
    public static class Utils
    {
        /// <summary>
        /// Would decode one half of a line of the lock screen's hidden key file. The key file is the
        /// code's own hidden resource, which this build does not decode: this always throws.
        /// </summary>
        public static string DecryptString(string cipherText, string key)
        {
            throw new NotSupportedException("The lock screen's hidden key file is not decoded in this build.");
        }
    }
}
