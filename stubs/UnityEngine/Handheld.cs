// Stand-in for the Unity engine: Handheld (the activity indicator's state is kept).
namespace UnityEngine;

public sealed class Handheld
{
    public static AndroidActivityIndicatorStyle activityIndicatorStyle { get; private set; } = AndroidActivityIndicatorStyle.DontShow;

    public static bool activityIndicatorShown { get; private set; }

    public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => activityIndicatorStyle = style;
    public static void StartActivityIndicator() => activityIndicatorShown = true;
    public static void StopActivityIndicator() => activityIndicatorShown = false;
}
