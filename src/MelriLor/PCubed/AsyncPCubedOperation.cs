namespace MelriLor.PCubed
{
    /// <summary>
    /// A server request in flight; IsDone once it has answered.
    /// </summary>
    public class AsyncPCubedOperation<T>
    {
        public bool IsDone { get; set; }
    }
}
