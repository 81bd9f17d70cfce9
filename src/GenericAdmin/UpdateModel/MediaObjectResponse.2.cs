namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    public class MediaObjectResponse
    {
        public string Url { get; set; }

        public int Id { get; set; }

        /// <summary>
        /// Expected file length in bytes. It is compared with the downloaded file to decide whether
        /// to fetch the file again.
        /// </summary>
        public int Size { get; set; }
    }
}
