using System;
using System.Text;

namespace Dymbrary.Cryption
{
    public static class RsaCryption
    {
        /// <summary>
        /// Would decrypt the text with the RSA key rebuilt from the lock screen's hidden key file. That file hides
        /// the code's own resource from its reader, so no decoder is written: this always throws.
        /// </summary>
        public static string DecryptTextWithPEMString(string text, StringBuilder pemKey)
        {
            throw new NotSupportedException(
                "The hidden key file is not decoded in this build: use a SecureString or byte[] password instead.");
        }
    }
}
