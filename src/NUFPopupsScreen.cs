/*
 * A new-user-flow instruction popup. It can pause the game and picks the phone, controller or
 * remote version of its content.
 */
using UnityEngine;
using MelriLor.Core;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NUFPopupsScreen : UIPopup
{
	public bool PauseGame;

	[HideInInspector]
	public bool IsNewUserFlow = true;
	
	public Button[] ConfirmButtons;

	public GameObject PhoneNUF;
	public GameObject ControllerNUF;
	public GameObject RemoteNUF;

	public bool ClosePopUp;

	protected override void Awake()
	{
		base.Awake();
		InitialiseButtonSFX();
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();

		//Pause the game if this popup requires it
		if(PauseGame) {
			// TogglePause flips the state, so it is called only when the game is not already
			// paused.
			if(!PauseManager.IsPaused) {
				PauseManager.TogglePause();
			}
		}

		IOSControllerManager iosControllerManager = Singleton<IOSControllerManager>.Instance;
		// Controllers or a TV take priority over the remote, and the phone version is the
		// fallback.
		if(iosControllerManager.ControllersEnabled || TVDetector.IsTV) {
			EnableGameObject(PhoneNUF, false);
			EnableGameObject(ControllerNUF, true);
			EnableGameObject(RemoteNUF, false);

			if(ConfirmButtons != null) {
				for(int i = 0; i < ConfirmButtons.Length; ++i) {
					// Setting the normal trigger to the highlighted one makes the confirm buttons
					// look highlighted even when they are not selected.
					ConfirmButtons[i].animationTriggers.normalTrigger = ConfirmButtons[i].animationTriggers.highlightedTrigger;
				}
			}
		} else if(iosControllerManager.RemoteEnabled) {
			EnableGameObject(PhoneNUF, false);
			EnableGameObject(ControllerNUF, false);
			EnableGameObject(RemoteNUF, true);

			if(ConfirmButtons != null) {
				for(int i = 0; i < ConfirmButtons.Length; ++i) {
					ConfirmButtons[i].animationTriggers.normalTrigger = ConfirmButtons[i].animationTriggers.highlightedTrigger;
				}
			}
		} else {
			EnableGameObject(PhoneNUF, true);
			EnableGameObject(ControllerNUF, false);
			EnableGameObject(RemoteNUF, false);
		}

		SelectDefaultObject();
	}

	public override void OnTransitionInFinished ()
	{
		base.OnTransitionInFinished ();
		// Default focus is set again after the transition, as well as on enable.
		SelectDefaultObject();
	}

	public virtual void OnButtonClicked() {
		// When ClosePopUp is set, this closes the popup and unpauses whenever the game is paused,
		// whoever paused it. The new-user-flow manager is always told about the click.
		if(ClosePopUp) {
			PopupManager.Instance.ClosePopup(null);

			if(PauseManager.IsPaused) {
				PauseManager.TogglePause();
			}
		}

		Singleton<NUFManager>.Instance.ButtonClicked();
	}

	private void EnableGameObject(GameObject go, bool enable) {
		if(go != null) {
			go.SetActive(enable);
		}
	}
}
