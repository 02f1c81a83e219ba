/*
 * Handles the splash screen's start button, moving straight into the garage and hangar once,
 * unless the new-user flow asks to skip the garage.
 */
using MelriLor.Core;

public class UISplashScreen : UIScreen
{
	// Actions
	///////////////////////////////////////////////////////
	private bool m_complete = false;
	
	// OnButtonPressed start
	public void _OnButtonClick_TransitionToGarage()
	{
		// m_complete is set only on the garage path, so a press made while the garage is skipped
		// does nothing and a later press is still handled.
		if(m_complete)
            return;

        if (!Singleton<NUFManager>.Instance.ShouldSkipGarage())
        {
            UIController.Animator.SetBool("SkipSplash", true);

            HangarController.Instance.EnterHangar();
            UIController.GarageScreen.gameObject.SetActive(true);
            UIController.Transitioner.CurrentScreen = UIController.GarageScreen;

            Singleton<AudioManager>.Instance.PlayManagedSFX(Singleton<FRAudioLibrary>.Instance.StartButtonPress, false);

            Game.Instance.SetState(Game.GameState.Hangar);

            m_complete = true;

            // The cloud save conflict popup is held back while name entry is in progress.
            if (Singleton<CloudSaveManager>.Instance.HasConflict &&
                Singleton<NUFManager>.Instance.State != NUFManager.NUFState.NameEntry)
            {
                Singleton<CloudSaveManager>.Instance.ShowConflictPopup();
            }
        }
	}
}
