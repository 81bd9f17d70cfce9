using System.Security.Cryptography;
using System.Text;

namespace Dymbrary.Cryption
{
    public static class Sha1Cryption
    {
        /// <summary>
        /// The DymKey of a licence key: the SHA-1 of its UTF-8 bytes, as lower-case hexadecimal.
        /// </summary>
        public static string LicenseToDymKey(string licenseKey)
        {
            using (var sha1 = SHA1.Create())
            {
                var hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(licenseKey));
                var builder = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                    builder.Append(b.ToString("x2"));
                return builder.ToString();
            }
        }
    }
}
