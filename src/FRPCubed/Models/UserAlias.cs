/*
 * Change writes the alias to the profile, saves the whole profile, then raises
 * UserAliasChangedEvent, so listeners see the value already saved.
 */
using System;

namespace FRPCubed.Models
{
    /// <summary>The player's leaderboard name, kept in the profile.</summary>
    public class UserAlias
    {
        public static event Action UserAliasChangedEvent;

        public static void Change(string alias)
        {
            Profile.PlayerProfile.FenbeLio.Alias = alias;
            Profile.PlayerProfile.Save();
            if (UserAliasChangedEvent != null)
            {
                UserAliasChangedEvent();
            }
        }
    }
}
