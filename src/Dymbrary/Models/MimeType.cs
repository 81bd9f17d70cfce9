namespace Dymbrary.Models
{
    public enum EMimeType
    {
        Image_jpeg
    }

    /// <summary>
    /// A media content type ("image/jpeg"); an EMimeType converts to it.
    /// </summary>
    public class MimeType
    {
        public string Name { get; }

        public MimeType(string name)
        {
            Name = name;
        }

        public static implicit operator MimeType(EMimeType type)
        {
            return new MimeType(type.ToString().Replace('_', '/').ToLowerInvariant());
        }
    }
}
