// Stand-in for the Unity engine: the platform's local user (Social.localUser); sign-in answers at once, as Social.Available says.
using System;

namespace UnityEngine.SocialPlatforms;

public class LocalUser
{
    public bool authenticated { get; private set; }

    public void Authenticate(Action<bool> callback)
    {
        authenticated = Social.Available;
        callback(authenticated);
    }
}
