// Stand-in for the Unity engine: Social, the platform's game service (Game Center, Google Play Games). Sign-in succeeds
// only when the host or a test sets Available; each achievements UI shown is counted for reading back.
using UnityEngine.SocialPlatforms;

namespace UnityEngine;

public static class Social
{
    public static bool Available { get; set; }

    public static int AchievementsUIShown { get; private set; }

    public static LocalUser localUser { get; private set; } = new LocalUser();

    public static void ShowAchievementsUI() => AchievementsUIShown++;

    internal static void Reset()
    {
        Available = false;
        AchievementsUIShown = 0;
        localUser = new LocalUser();
    }
}
