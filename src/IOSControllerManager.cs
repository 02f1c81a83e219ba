using MelriLor.Core;

/// <summary>Which game input is connected; the native controller plugin sets these as devices come and go.</summary>
public class IOSControllerManager : Singleton<IOSControllerManager>
{
    public bool ControllersEnabled { get; set; }
    public bool RemoteEnabled { get; set; }
}
