/*
 * Wires the title screen's buttons once a server-connection flag clears, then routes each click to
 * a sibling component or to Unity's Social API. Start runs as a coroutine, so no listener exists
 * until dominoServerManager.Connecting turns false. Update then shows or hides googlePlusBtn every
 * frame from the local user's sign-in state. Starting the game strips every listener before
 * playing the start animation. The achievements path signs the user in first when needed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TitleUIManager : MonoBehaviour
{
		public Canvas canvas;
		public Button titleLogoBtn;
		public Button gameStartBtn;
		public Button optionBtn;
		public Button googlePlusBtn;
		public Button zukanBtn;
		public Button achievementBtn;
		public Text idViewer;
		string id;
		public Text versionViewer;

		/// <summary>
		/// Polls once per frame. Until the flag drops, clicks on any button do nothing because no
		/// listener has been attached yet.
		/// </summary>
		IEnumerator Start ()
		{
				//ネットクエリ生成完了するまで待つ
				while (dominoServerManager.Connecting) {
						yield return null;
				}

				if (titleLogoBtn != null) {
						titleLogoBtn.onClick.AddListener (OnTitleLogoBtnClick);
				}
				versionViewer.text = "Ver: " + Garvevik.Native.GetAppVersion ();
				if (gameStartBtn != null) {
						gameStartBtn.onClick.AddListener (OnGameStartBtnClick);
				}
				if (optionBtn != null) {
						optionBtn.onClick.AddListener (OnOptionBtnClick);
				}
				if (googlePlusBtn != null) {
						googlePlusBtn.onClick.AddListener (OnGooglePlusBtnClick);
				}
				if (zukanBtn != null) {
						zukanBtn.onClick.AddListener (OnZukanBtnClick);
				}
				if (achievementBtn != null) {
						achievementBtn.onClick.AddListener (OnAchievementBtnClick);
				}
		}
		
		/// <summary>
		/// Re-evaluated every frame, so the button reappears whenever the local user is not
		/// authenticated and hides as soon as a sign-in succeeds.
		/// </summary>
		public void Update ()
		{
				// 参加申請完了か
				if (Social.localUser.authenticated) {
						googlePlusBtn.gameObject.SetActive (false);
				} else {
						googlePlusBtn.gameObject.SetActive (true);
				}
		}
		
		/*------- クリック時の処理 ------*/
		public void OnTitleLogoBtnClick ()
		{
				GetComponent<TitleManager> ().OnStartAnimation ();
		}
		public void OnGameStartBtnClick ()
		{
				// Clearing the listeners added in Start before the animation keeps a second tap,
				// on this or any other title button, from starting the animation again or opening
				// a popup mid-transition.
				if (titleLogoBtn != null) {
						titleLogoBtn.onClick.RemoveAllListeners ();
				}
				if (gameStartBtn != null) {
						gameStartBtn.onClick.RemoveAllListeners ();
				}
				if (optionBtn != null) {
						optionBtn.onClick.RemoveAllListeners ();
				}
				if (googlePlusBtn != null) {
						googlePlusBtn.onClick.RemoveAllListeners ();
				}
				if (zukanBtn != null) {
						zukanBtn.onClick.RemoveAllListeners ();
				}
				if (achievementBtn != null) {
						achievementBtn.onClick.RemoveAllListeners ();
				}
				GetComponent<TitleManager> ().OnStartAnimation ();
		}
		
		void OnOptionBtnClick ()
		{
				GetComponent<OptionPopUpManager> ().PopUp ();
		}
		void OnGooglePlusBtnClick ()
		{
				Social.localUser.Authenticate ((bool success) => {
						if (success) {
								googlePlusBtn.gameObject.SetActive (false);
						} else {
								Garvevik.Native.ShowDialog ("登录失败。 ", "登录失败。       ", null, "CallbackNative");
						}
				});
		}

		void OnZukanBtnClick ()
		{
				GetComponent<ZukanPopUpManager> ().PopUp ();
		}

		void OnAchievementBtnClick ()
		{
				if (!Social.localUser.authenticated) {
						// The achievements UI is shown only inside the success callback, so a
						// failed sign-in ends at the dialog instead.
						Social.localUser.Authenticate (delegate(bool success) {
								if (success) {
										googlePlusBtn.gameObject.SetActive (false);
										Social.ShowAchievementsUI ();
								} else {
										Garvevik.Native.ShowDialog ("登录失败。 ", "登录失败。       ", null, "CallbackNative");
								}
						});
				} else {
						Social.ShowAchievementsUI ();
				}
		}
}
