/*
 * A plain, non-MonoBehaviour hub of public delegate fields that game systems use to publish and
 * subscribe to events, reached through a lazily created static Instance. A delegate field stays
 * null until something subscribes, so publishers check for null before invoking, as Game does for
 * StateChanged and RunRetry. EndSection and EndRow are UnityEvents created with the manager, so
 * they start non-null.
 */
using System;

using UnityEngine;
using UnityEngine.Events;

public class GameEventManager
{
	public System.Action RunRetry;

	
	public System.Action<float> EnteredSection;
	public System.Action SectionEndZoneEntered;
	public System.Action<int> EnteredNewTileColumn;
	
	public System.Action<float> CameraShake;
	public System.Action<float, Vector3> CameraShakePositional;
    public System.Action<float, Vector3> CameraShakeDirectional;
	public System.Action<float, float> CameraShakeNoisy;
	public System.Action<float, float> CameraFlash;
	public System.Action<float> CameraFOVChange;

	public System.Action CannonballModeStarted;
	public System.Action CannonballModeEnded;

	public System.Action<int> CoinPickedUp;
	public System.Action<int> GemPickedUp;

	public System.Action<PowerUpData> PowerUpActivated;
	public System.Action<PowerUpData> PowerUpDeactivated;

	public System.Action<GameObject> ApproachingSectionEndMarker;
	public System.Action PassedSectionEndMarker;
	public System.Action<GameObject,int> ApproachingBestDistanceMarker;
	public System.Action PassedBestDistanceMarker;
    public System.Action<GameObject, int> ApproachingLastDeathMarker;
	public System.Action PassedLastDeathMarker;
	public System.Action<GameObject,int, string> ApproachingOtherPlayerMarker;
	public System.Action PassedOtherPlayerMarker;

    public System.Action MarkersRemoved;
    public System.Action GhostsCreated;

	public System.Action<Vector3> LevelOriginMoved;

	public System.Action<GameObject> LevelTileLoaded;

	[Tooltip("Triggered when end of section has been reached")]
	public UnityEvent EndSection = new UnityEvent();

	[Tooltip("Triggered when end of row has been reached")]
	public UnityEvent EndRow = new UnityEvent();
	public System.Action<Tile, int, int> TileShift;
	public System.Action LevelLoaderFadingComplete;
	
	
	/// <summary>
	/// Raised by Game.SetState after the state field changes, carrying the new state.
	/// </summary>
	public System.Action<Game.GameState> StateChanged;
	public System.Action<int> SectionReached;

	public System.Action HangerEntered;
	public System.Action<TileSet> ActivatePending;
	public System.Action DayResetEvent;
	public System.Action MapResetEvent;
	public System.Action<Collision> ShipCrashedWith;
	public System.Action EnteredResultsScreen;


	/// <summary>
	/// Public, so outside code can replace or clear it. Once cleared, the next Instance access
	/// builds a fresh manager whose delegate fields are null, dropping all subscriptions.
	/// </summary>
	public static GameEventManager s_instance;
	public static GameEventManager Instance 
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new GameEventManager ();
			}

			return s_instance;
		}
		private set
		{
			s_instance = value;
		}
	}
}
