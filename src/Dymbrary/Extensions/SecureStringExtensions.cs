using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace Dymbrary.Extensions
{
    public static class SecureStringExtensions
    {
        /// <summary>
        /// The UTF-8 bytes of the secure string's characters (empty for null). The unmanaged copy and the
        /// character buffer are cleared before returning.
        /// </summary>
        public static byte[] ToByteArray(this SecureString value)
        {
            if (value == null || value.Length == 0)
                return new byte[0];

            var chars = new char[value.Length];
            IntPtr pointer = Marshal.SecureStringToGlobalAllocUnicode(value);
            try
            {
                Marshal.Copy(pointer, chars, 0, chars.Length);
                return Encoding.UTF8.GetBytes(chars);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
                Array.Clear(chars, 0, chars.Length);
            }
        }

        /// <summary>
        /// A read-only SecureString holding the string's characters (empty for null).
        /// </summary>
        public static SecureString ToSecureString(this string value)
        {
            var secure = new SecureString();
            foreach (char c in value ?? string.Empty)
                secure.AppendChar(c);
            secure.MakeReadOnly();
            return secure;
        }
    }
}
