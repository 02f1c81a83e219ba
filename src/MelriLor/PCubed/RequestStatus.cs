namespace MelriLor.PCubed
{
    /// <summary>
    /// How a server request ended: PCubedErrorType.None when it succeeded.
    /// </summary>
    public class RequestStatus
    {
        public PCubedErrorType PCubedError { get; set; }
    }
}
