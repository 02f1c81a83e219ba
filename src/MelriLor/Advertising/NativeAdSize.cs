namespace MelriLor.Advertising
{
    /// <summary>
    /// Image sizes a native ad carries; views pick one for phones and one for tablets.
    /// </summary>
    public enum NativeAdSize
    {
        None,
        Small,
        Medium,
        Large,
    }
}
