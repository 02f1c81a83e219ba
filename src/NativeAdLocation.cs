/// <summary>
/// Where in the menus a native ad shows.
/// </summary>
public enum NativeAdLocation
{
    None,
    Garage,
    Inbox,
}
