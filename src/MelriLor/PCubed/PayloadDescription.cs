namespace MelriLor.PCubed
{
    /// <summary>
    /// Where a message's payload (an asset bundle) is downloaded from, and its version for the download cache.
    /// </summary>
    public class PayloadDescription
    {
        public string Url;
        public int Version;
    }
}
