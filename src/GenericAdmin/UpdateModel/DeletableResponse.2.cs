namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    public class DeletableResponse
    {
        public int Id { get; set; }

        /// <summary>
        /// When true, AdsManager removes the matching ad and the Images list skips this item.
        /// </summary>
        public bool Deleted { get; set; }
    }
}
