/*
 * Server's answer to an update check: BaseResponse's status fields plus a HasUpdates flag.
 */
using Dymbrary.Database;

namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    public class CheckUpdateResponse : BaseResponse
    {
        public bool HasUpdates { get; set; }
    }
}
