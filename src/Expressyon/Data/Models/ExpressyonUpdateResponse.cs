/*
 * Update reply that adds a URL and a survey flag to BaseResponse's fields.
 */
using Dymbrary.Database;

namespace Bellabex.Modules.Expressyon.Data.Models
{
    public class ExpressyonUpdateResponse : BaseResponse
    {
        public string Url { get; set; }
        public bool HasSurvey { get; set; }
    }
}
