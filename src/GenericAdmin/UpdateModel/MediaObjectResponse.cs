namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    /// <summary>
    /// Media entry that FileUpdates resolves by Id. Size is an int here but a long in FileUpdate.
    /// </summary>
    public class MediaObjectResponse : DeletableResponse
    {
        public int Size { get; set; }

        public string MimeType { get; set; }

        public string Url { get; set; }
    }
}
