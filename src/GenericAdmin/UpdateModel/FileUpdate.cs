using System.Linq;
using Bellabex.Modules.GenericAdmin.UpdateModel.Media;
using Newtonsoft.Json;

namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    /// <summary>
    /// A file entry. Size is in bytes and is a long, while MediaObjectResponse.Size is an int.
    /// </summary>
    public class FileUpdate
    {
        public int Id { get; set; }

        /// <summary>
        /// Nullable, so a file need not come from a product.
        /// </summary>
        public int? FromProductId { get; set; }

        /// <summary>
        /// Local path of the file, starting from domain root
        /// </summary>
        public string RessourcePath { get; set; }

        /// <summary>
        /// Size, in Bytes, of the file
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// Mime type of the file (ie: image/jpeg)
        /// </summary>
        public string MimeType { get; set; }
    }
}
