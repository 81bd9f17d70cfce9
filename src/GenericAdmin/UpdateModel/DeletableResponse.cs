/*
 * Base for server records that carry an Id and a Deleted flag.
 */
namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    public class DeletableResponse
    {
        public int Id { get; set; }

        public bool Deleted { get; set; }
    }
}
