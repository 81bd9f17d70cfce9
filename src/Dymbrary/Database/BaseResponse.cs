namespace Dymbrary.Database
{
    /// <summary>
    /// Common part of the servers' answers.
    /// </summary>
    public class BaseResponse
    {
        public bool Success { get; set; }

        public int ErrorNumber { get; set; }
    }
}
