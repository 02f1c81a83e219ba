using UnityEngine;

/// <summary>
/// This attribute is placeholder for a future editor drop-down capabilities that will show a list of current AudioEvents
/// </summary>
public class AudioEventAttribute : PropertyAttribute
{
	/// <summary>
	/// Both kinds are allowed by default.
	/// </summary>
	public AudioEventAttribute(bool allowSFX = true, bool allowMusic=true)
	{
		AllowSFX = allowSFX;
		AllowMusic = allowMusic;
	}

	public bool AllowSFX { get; set; }
	public bool AllowMusic { get; set; }
}
