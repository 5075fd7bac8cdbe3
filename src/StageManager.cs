/*
 * Holds stage-wide flags that other scripts read. On Start it chooses a background track index by
 * scene name, clears BackKey.popUpOpening and deletes this scene's saved coin keys. OnDestroy
 * resets the static SoundCount to 1.
 */
using UnityEngine;

public class StageManager : MonoBehaviour {

	/// <summary>
	/// Read by HeroAction, HeroAnimationController and ItemManager to gate movement and item
	/// handling.
	/// </summary>
	public bool CameraMove = false;
	public bool BackMove = false;
	public bool ReadyRigidbody2D = false;
	public bool ResetFlag = false;
	public static int SoundCount = 1;
	void Start () {
		// Scenes that match none of these names get no PlayBGM call.
		if (Application.loadedLevelName == "20") {
			SampleSoundManager.Instance.PlayBGM (4,true);
		} else if (Application.loadedLevelName == "16") {
			SampleSoundManager.Instance.PlayBGM (3,true);
		} else if (Application.loadedLevelName == "4"||
					Application.loadedLevelName == "9"||
					Application.loadedLevelName == "15"||
				    Application.loadedLevelName == "17"||
					Application.loadedLevelName == "18"||
					Application.loadedLevelName == "19") {
			SampleSoundManager.Instance.PlayBGM (2,true);
		} else if (Application.loadedLevelName == "1"||
					Application.loadedLevelName == "2"||
					Application.loadedLevelName == "3") {
			SampleSoundManager.Instance.PlayBGM (1,true);
		} else if (Application.loadedLevelName == "5"||
					Application.loadedLevelName == "6"||
					Application.loadedLevelName == "7"||
					Application.loadedLevelName == "8") {
			SampleSoundManager.Instance.PlayBGM (5,true);
		} else if (Application.loadedLevelName == "10"||
					Application.loadedLevelName == "11"||
					Application.loadedLevelName == "12"||
					Application.loadedLevelName == "13"||
					Application.loadedLevelName == "14") {
			SampleSoundManager.Instance.PlayBGM (6,true);
		} 
		BackKey.popUpOpening = false;
		for (int i = 0; i < 3; i++) {
			// Deletes three keys; in scene 5 these are COIN5_0, COIN5_1 and COIN5_2.
			Garvevik.SaveDataManager.DeleteKey ("COIN" + Application.loadedLevelName + "_" + i);
		}
	}
	void OnDestroy(){
		SoundCount = 1;	
	}
}
