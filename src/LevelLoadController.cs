using MelriLor.Core;

/// <summary>
/// Starts the level loads of a run and of a retry; tiles load only while a run is set up or played.
/// </summary>
public class LevelLoadController : MelriLor.Core.Singleton<LevelLoadController>
{
    private bool m_runActive;
    private bool m_isLoading;

    public bool LoadingAllowed { get { return m_runActive; } }

    protected override void Awake()
    {
        base.Awake();
        GameEventManager.Instance.StateChanged += OnStateChanged;
    }

    void OnDestroy()
    {
        GameEventManager.Instance.StateChanged -= OnStateChanged;
    }

    public void StartLoad(bool isRetry)
    {
        Log.Debug("LevelLoadController | start load, retry: " + isRetry);
        m_isLoading = true;
        m_runActive = true;
    }

    public void FinishLoad()
    {
        Log.Debug("LevelLoadController | load finished");
        m_isLoading = false;
    }

    /// <summary>
    /// A retry sets the run up again on the level already loaded.
    /// </summary>
    public void StartRetry()
    {
        m_runActive = true;
        Game.Instance.SetState(Game.GameState.InitialisingRun);
    }

    private void OnStateChanged(Game.GameState state)
    {
        if (state == Game.GameState.Hangar || state == Game.GameState.Intro)
        {
            m_runActive = false;
            m_isLoading = false;
        }
    }
}
