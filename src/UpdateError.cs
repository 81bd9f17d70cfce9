namespace Bellabex.Modules
{
    /// <summary>
    /// Result of IUpdatableModule.UpdateModule. The parameterless form is a success with code 0.
    /// </summary>
    public class UpdateError
    {
        public int Code { get; }

        public string Message { get; }

        public bool Success { get; }

        public UpdateError() : this(0, "", true)
        {
        }

        public UpdateError(int code, string message, bool success)
        {
            Code = code;
            Message = message;
            Success = success;
        }
    }
}
