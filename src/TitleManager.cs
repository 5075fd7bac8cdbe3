/*
 * Runs the title screen. Start resets Time.timeScale to 1, applies the saved Mute setting and
 * starts background music half a second later. OnStartAnimation plays the start image's touched
 * animation along with the transition, and OnTransitionComplete then loads StageSelect.
 */
using UnityEngine;
using Garvevik;
using UnityEngine.UI;

public class TitleManager : MonoBehaviour {
	private const string ZUCKS_MEDIA_ID = "YOUR_ZUCKS_MEDIA_ID";
	
	public EMTransition transition;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		if (SaveDataManager.GetInt("Mute", 0) == 1) {
			SoundManager.IsMute = true;
			SingletonMonoBehaviour<SoundManager>.Instance.SetVolumeMute();
		} else {
			SoundManager.IsMute = false;
			SingletonMonoBehaviour<SoundManager>.Instance.SetVolumeMute();
		}
		Invoke("DelayFunc", 0.5f);
		BackKey.popUpOpening = false;
	}

	void OnDestroy () {
	}

	void DelayFunc() {
		SingletonMonoBehaviour<SampleSoundManager>.Instance.PlayBGM(0, true);
	}

	public void OnStartAnimation () {
		GameObject.Find("GameStartImage").GetComponent<Animator>().SetBool("isTouched", true);
		// Making it the last sibling draws the transition above the other UI under the same
		// parent.
		transition.transform.SetAsLastSibling();
		transition.Play();
	}

	public void OnTransitionComplete () {
		Application.LoadLevel("StageSelect");
	}
}
