/*
 * A scene-persistent singleton that activates the Google Play Games platform, signs in the local
 * user when isAutoLogin is set, and reports achievements. ReportProgress saves Achievement_<id>
 * locally before reporting the matching key at 100 percent. Both on sign-in and on every resume,
 * each locally saved achievement from 1 to 12 is sent again.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using Garvevik;

public class DominoAchievement : SingletonMonoBehaviour<DominoAchievement>{
	public Button googlePlusBtn;
	bool isAutoLogin = false;

	void Awake () {
		// Any later copy destroys itself, so only the first instance survives scene loads.
		if(this != SingletonMonoBehaviour<DominoAchievement>.Instance) {
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad(this.gameObject);

		GooglePlayGames.PlayGamesPlatform.Activate();
	}
	
	// Use this for initialization
	void Start () {
		if(isAutoLogin == true){
			Login();
		}
	}
	
	void Login(){
		Social.localUser.Authenticate(success => {
			if (success) {
				// Successful sign-in hides the sign-in button.
				googlePlusBtn.gameObject.SetActive(false);

				//최초 한번 호출해서 이미 달성한 업적 보고
				for(int i = 1; i <= 12; ++i){
					if(SaveDataManager.GetBool("Achievement_" + i, false) == true){
						ReportProgress(i);
					}
				}
			}  else 
			{
				Garvevik.Native.ShowDialog("登录失败。 ", "登录失败。       ",  null, "CallbackNative");
			}
		});
	}
	
	public bool isLogin {
		get { return Social.localUser.authenticated; }
	}
	
	//특정 업적 상태 보고
	public static void ReportProgress(int id){
		string str = string.Empty;
		
		//로컬에도 달성여부 기록
		SaveDataManager.SetBool("Achievement_" + id, true);
		
		//달성 업적에 해당하는 통신 키 찾음
		switch(id){
		case 1:
			str = "ACHIEVEMENT_ID_1";
			break;
		case 2:
			str = "ACHIEVEMENT_ID_2";
			break;
		case 3:
			str = "ACHIEVEMENT_ID_3";
			break;
		case 4:
			str = "ACHIEVEMENT_ID_4";
			break;
		case 5:
			str = "ACHIEVEMENT_ID_5";
			break;
		case 6:
			str = "ACHIEVEMENT_ID_6";
			break;
		case 11:
			str = "ACHIEVEMENT_ID_11";
			break;
		case 12:
			str = "ACHIEVEMENT_ID_12";
			break;
		}

		Social.ReportProgress(str, 100, success => {
		});
	}
	
	void OnApplicationPause(bool isPause)
	{
		if(!isPause){
			//스테이지 해금 검사해서 달성 여부 체크
			int stage = SaveDataManager.GetInt("STAGE_RELEASE", 0);
			// The thresholds are separate checks. For example, STAGE_RELEASE 10 reports 3, 4 and
			// 12.
			if(stage > 4) {
				ReportProgress(3);
			}
			if(stage > 9) {
				ReportProgress(4);
			}
			if(stage > 15) {
				ReportProgress(5);
			}
			if(stage > 20) {
				ReportProgress(6);
			}
			
			if(stage > 5) {
				ReportProgress(12);
			}
			
			
			//로컬에 달성했다고 되어있는 업적은 다시 보고
			for(int i = 1; i <= 12; ++i){
				if(SaveDataManager.GetBool("Achievement_" + i, false) == true){
					UnityEngine.Debug.Log("release::"+i);
					ReportProgress(i);
				}
			}
			
		}
		
	}
	
}
