namespace MelriLor.Core
{
    /// <summary>Online while the game server answers and the player is signed in.</summary>
    public static class NetworkState
    {
        public static NetworkState.Status CurrentState
        {
            get
            {
                if (!GameServer.Online)
                {
                    return Status.Offline;
                }
                return GameServer.SignedIn ? Status.Online : Status.AuthRequired;
            }
        }

        public enum Status
        {
            Online,
            Offline,
            AuthRequired,
        }
    }
}
