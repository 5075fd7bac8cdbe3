/*
 * Shows and hides an options panel with an iTween scale animation, and switches the sound between
 * on and off. PopUp toggles the panel, and the guard, the close button and Escape all end in
 * Terminate. openFlag records whether the panel is open and is copied to BackKey.popUpOpening on
 * every change. Start only wires the buttons that are assigned, but PopUp, UpdateButtons and
 * Terminate use the panel, the guard and both sound buttons without a null check.
 */
using UnityEngine;
using UnityEngine.UI;
using Garvevik;

/// <summary>
/// Sound on and off. The choice is saved under "Mute" (1 is muted) and applied at once.
/// </summary>
public class OptionPopUpManager : MonoBehaviour
{
	public CanvasRenderer optionPopUp;
	public Button popUpGuard;
	public Button soundOnBtn;
	public Button soundOffBtn;
	public Button closeBtn;

	bool openFlag = false;

	private void Start() {
		if (popUpGuard != null) {
			popUpGuard.onClick.AddListener (OnPopUpGuardClick);
		}
		if (soundOnBtn != null) {
			soundOnBtn.onClick.AddListener (OnSoundOnBtnClick);
		}
		if (soundOffBtn != null) {
			soundOffBtn.onClick.AddListener (OnSoundOffBtnClick);
		}
		if (closeBtn != null) {
			closeBtn.onClick.AddListener (OnCloseBtnClick);
		}
	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(openFlag){
				Terminate();
			}
		}
	}

	//ポップアップ出す、閉じる
	public void PopUp(){
		if (!openFlag) {
			optionPopUp.gameObject.SetActive(true);
			popUpGuard.gameObject.SetActive(true);
			UpdateButtons ();
			// The y scale is set to 0 first, so every opening grows from flat to full height with
			// an overshoot. With ignoretimescale, the tween still runs while the game's time is
			// paused.
			optionPopUp.transform.localScale = new Vector3 (optionPopUp.transform.localScale.x, 0f, optionPopUp.transform.localScale.z);
			iTween.ScaleTo (optionPopUp.gameObject, iTween.Hash ("y", 1.0, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true));
			openFlag = true;
			BackKey.popUpOpening = openFlag;
		} else {
			Terminate ();
		}
	}

	void OnPopUpGuardClick(){
		Terminate ();
	}

	void OnSoundOnBtnClick(){
		SetMute (false);
	}

	void OnSoundOffBtnClick(){
		SetMute (true);
	}

	void OnCloseBtnClick(){
		Terminate ();
	}

	void SetMute(bool mute){
		SoundManager.IsMute = mute;
		SaveDataManager.SetInt ("Mute", mute ? 1 : 0);
		// IsMute is set before the buttons are refreshed, so UpdateButtons disables the button of
		// the choice just made.
		SingletonMonoBehaviour<SoundManager>.Instance.SetVolumeMute ();
		UpdateButtons ();
	}

	// The button of the current setting is the one that can't be pressed.
	void UpdateButtons(){
		soundOnBtn.interactable = SoundManager.IsMute;
		soundOffBtn.interactable = !SoundManager.IsMute;
	}

	void Terminate(){
		// The panel stays active, only flattened to zero height, while the guard is hidden at
		// once. The next PopUp reactivates it and resets its scale.
		iTween.ScaleTo (optionPopUp.gameObject, iTween.Hash ("y", 0.0, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInBack, "ignoretimescale", true));
		popUpGuard.gameObject.SetActive(false);
		openFlag = false;
		BackKey.popUpOpening = openFlag;
	}
}
