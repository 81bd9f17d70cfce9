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

        /// <summary>
        /// True for the video types ("video/mp4"): the gallery plays them instead of showing a picture.
        /// </summary>
        public bool IsVideo => Name.StartsWith("video/");

        public static implicit operator MimeType(EMimeType type)
        {
            return new MimeType(type.ToString().Replace('_', '/').ToLowerInvariant());
        }
    }
}
