using UnityEngine;

namespace Profile
{
    /// <summary>
    /// The new user flow: Completed once the player has finished it.
    /// </summary>
    public class ProfileNUF
    {
        public bool Completed
        {
            get { return PlayerPrefs.GetInt("NUF.Completed", 0) != 0; }
            set { PlayerPrefs.SetInt("NUF.Completed", value ? 1 : 0); }
        }
    }
}
