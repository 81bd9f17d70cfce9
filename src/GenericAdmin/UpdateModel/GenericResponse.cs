using Bellabex.Modules.GenericAdmin.UpdateModel.Dataset;

namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    /// <summary>
    /// Answer to UpdateDatas. Timestamp is an epoch, the same kind of value UpdateDatas puts in its
    /// request path.
    /// </summary>
    public class GenericResponse
    {
        /// <summary>
        /// Status of the response
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Epoch of the update
        /// </summary>
        public long Timestamp { get; set; }

        /// <summary>
        /// Code of the response
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// All changed content of the update, grouped by kind.
        /// </summary>
        public UpdatesResponse Updates { get; set; }
    }
}
