/*
 * Loads the current stage and the highest unlocked stage from save data (default 1) into statics
 * that stage buttons read. It survives scene loads, starts looping BGM 0 and clears the back-key
 * pop-up flag.
 */
using UnityEngine;
using UnityEngine.UI;//UIを使う時の宣言
using Garvevik;

public class StageSelectManager : MonoBehaviour//分からん時はMonoBehaviourそのものを見ること
{
	public static int releaseStage;

	public static int currentStage = 0;

	//stageBtn押して移動するステージ選択画面に来たかどうか
	public static bool pushNextBtn;

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(this);
		currentStage = Garvevik.SaveDataManager.GetInt("STAGE_NOW", 1);
		releaseStage = Garvevik.SaveDataManager.GetInt("STAGE_RELEASE", 1);
	}

	void Start(){
		SingletonMonoBehaviour<SampleSoundManager>.Instance.PlayBGM (0,true);

		BackKey.popUpOpening = false;
	}
}
