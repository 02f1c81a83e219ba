using UnityEngine;
using MelriLor.Core;

/// <summary>
/// The new-user flow: a first run straight from the intro, then the popups' steps up to name entry; kept in PlayerPrefs.
/// </summary>
public class NUFManager : Singleton<NUFManager>
{
    private const string StateKey = "NUF.State";

    public NUFManager.NUFState State
    {
        get { return Profile.PlayerProfile.NUF.Completed ? NUFState.Completed : (NUFState)PlayerPrefs.GetInt(StateKey, 0); }
        private set
        {
            PlayerPrefs.SetInt(StateKey, (int)value);
            Profile.PlayerProfile.NUF.Completed = value == NUFState.Completed;
            Profile.PlayerProfile.Save();
        }
    }

    private void Start()
    {
        GameEventManager.Instance.StateChanged += OnGameStateChanged;
    }

    private void OnDestroy()
    {
        GameEventManager.Instance.StateChanged -= OnGameStateChanged;
    }

    public bool ShouldSkipGarage()
    {
        return State == NUFState.FirstRun;
    }

    public void JumpToNameEntry()
    {
        State = NUFState.NameEntry;
    }

    /// <summary>A new-user popup was confirmed: the flow moves on one step.</summary>
    public void ButtonClicked()
    {
        if (State != NUFState.Completed && State != NUFState.FirstRun)
        {
            State = State + 1;
        }
    }

    private void OnGameStateChanged(Game.GameState state)
    {
        if (state == Game.GameState.Crash && State == NUFState.FirstRun)
        {
            State = NUFState.MissingWeaponEntry;
        }
    }

    public enum NUFState
    {
        FirstRun,
        MissingWeaponEntry,
        NameEntry,
        Completed,
    }
}
