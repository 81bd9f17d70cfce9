namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    /// <summary>
    /// Base for entities with an Id that the server can flag as Deleted.
    /// </summary>
    public class DeletableResponse
    {
        public int Id { get; set; }
        public bool Deleted { get; set; }
    }
}
