using UnityEngine;

/// <summary>
/// The screen over a run: the pause button, the force touch bar and the run/crash animation.
/// </summary>
public class RunScreen : UIScreen
{
    [SerializeField] private Animator m_animator = null;
    [SerializeField] private GameObject m_pauseButton = null;
    [SerializeField] private GameObject m_forceTouchBar = null;

    public void SetRunState()
    {
        m_animator.SetBool("Crashed", false);
    }

    public void SetCrashState()
    {
        m_animator.SetBool("Crashed", true);
        HidePauseButton();
        HideForceTouchBar();
    }

    public void ShowPauseButton()
    {
        m_pauseButton.SetActive(true);
    }

    public void HidePauseButton()
    {
        m_pauseButton.SetActive(false);
    }

    public void HideForceTouchBar()
    {
        m_forceTouchBar.SetActive(false);
    }
}
