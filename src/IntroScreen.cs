/*
 * The splash screen that hands off, on tap, either straight into a run or into the garage.
 */
using UnityEngine;
using MelriLor.Core;

public class IntroScreen : UIScreen
{
	bool m_complete = false;

	protected override void OnEnable ()
	{
		// Skips the base enable when the transitioner already has a current screen.
		if(UIController.Instance.Transitioner.CurrentScreen) {
			return;
		}

		base.OnEnable ();
	}

	public void _OnButtonClick_TransitionToGarage()
	{
		// The handler acts at most once; m_complete also makes the start sound play only on the
		// completing tap.
		if(m_complete) {
			return;
		}

		bool hasConflict = Singleton<CloudSaveManager>.Instance.HasConflict;
		// Without a cloud-save conflict, the new-user flow may skip the garage. The tap is then
		// accepted only while the hangar animator is in HangarIntroIdle, so early taps are dropped
		// and can be repeated.
		if(!hasConflict && Singleton<NUFManager>.Instance.ShouldSkipGarage()) {
			if(CanTapScreen()) {
				UIController.SetTrigger("NUF.SkipGarage");
				HangarController.Instance.StartRun();
				m_complete = true;
			}
		} else if(!UIController.Animator.GetBool("SkipSplash")) {
			UIController.Animator.SetBool("SkipSplash", true);
			HangarController.Instance.EnterHangar();
			// The garage is activated and made current directly, with no transition animation.
			UIController.GarageScreen.gameObject.SetActive(true);
			UIController.Transitioner.CurrentScreen = UIController.GarageScreen;
			Game.Instance.SetState(Game.GameState.Hangar);
			m_complete = true;
			
			if(hasConflict) {
				// With a conflict, players at or before the MissingWeaponEntry stage are sent to
				// name entry; later players get the conflict popup.
				if(Singleton<NUFManager>.Instance.State <= NUFManager.NUFState.MissingWeaponEntry) {
					Singleton<NUFManager>.Instance.JumpToNameEntry();
				} else {
					Singleton<CloudSaveManager>.Instance.ShowConflictPopup();
				}
			}
		}

		if(m_complete) {
			Singleton<AudioManager>.Instance.PlayManagedSFX(Singleton<FRAudioLibrary>.Instance.StartButtonPress, false);
		}
	}

	private bool CanTapScreen() {
		return Game.Instance.HangarController.Animator.GetCurrentAnimatorStateInfo(0).IsName("HangarIntroIdle");
	}
}
