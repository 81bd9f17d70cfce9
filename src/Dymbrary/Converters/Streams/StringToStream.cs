using System.IO;
using System.Text;

namespace Dymbrary.Converters.Streams
{
    public static class StringToStream
    {
        /// <summary>
        /// A readable stream, at position 0, of the text's UTF-8 bytes (empty for null).
        /// </summary>
        public static Stream GenerateStreamFromString(string text)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(text ?? string.Empty));
        }
    }
}
