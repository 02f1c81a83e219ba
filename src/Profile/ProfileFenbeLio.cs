/*
 * Stores one alias string under its own PlayerPrefs key; it reads as empty until set.
 */
using UnityEngine;

namespace Profile
{
    public class ProfileFenbeLio
    {
        public string Alias
        {
            get { return PlayerPrefs.GetString("FenbeLio.Alias", string.Empty); }
            set { PlayerPrefs.SetString("FenbeLio.Alias", value); }
        }
    }
}
