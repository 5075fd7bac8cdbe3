using UnityEngine;

/// <summary>
/// The back key (Escape). Every popup sets popUpOpening; with none open, Escape opens the scene's
/// own question: quit on Title, back to the stage select in a stage. An open stage menu counts as open.
/// </summary>
public class BackKey : MonoBehaviour {

	public static bool popUpOpening;
	private bool wasOpening;	//同じキーで閉じたポップアップの後に開かない

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape) && !popUpOpening && !wasOpening) {
			GameEndPopUpManager gameEnd = FindObjectOfType<GameEndPopUpManager> ();
			TitleBackPopUpManager titleBack = FindObjectOfType<TitleBackPopUpManager> ();
			if (gameEnd != null) {
				gameEnd.PopUp ();
			} else if (titleBack != null) {
				titleBack.PopUp (1);
			}
		}
	}

	void LateUpdate () {
		wasOpening = popUpOpening || MenuPopUpManager.openFlag;
	}
}
