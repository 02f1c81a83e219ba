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

    /// <summary>Listens from enable, so the scene's first hangar state finds it listening.</summary>
    private void OnEnable()
    {
        GameEventManager.Instance.StateChanged += OnGameStateChanged;
    }

    private void OnDisable()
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

    /// <summary>The steps that a new-user popup shows and its confirm moves on.</summary>
    private bool IsPopupStep
    {
        get { return State != NUFState.Completed && State != NUFState.FirstRun; }
    }

    /// <summary>A new-user popup was confirmed: the flow moves on one step.</summary>
    public void ButtonClicked()
    {
        if (IsPopupStep)
        {
            State = State + 1;
        }
    }

    /// <summary>The first crash ends the first run; back in the hangar, each popup step opens the new-user popup.</summary>
    private void OnGameStateChanged(Game.GameState state)
    {
        if (state == Game.GameState.Crash && State == NUFState.FirstRun)
        {
            State = NUFState.MissingWeaponEntry;
        }
        else if (state == Game.GameState.Hangar && IsPopupStep)
        {
            PopupManager.Instance.OpenPopup<NUFPopupsScreen>(false);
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
