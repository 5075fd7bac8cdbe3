/*
 * A scene-persistent singleton that, whenever the app resumes on iPhone, passes its code and event
 * code to ZucksMeasurePlugin.setConversionWithcode.
 */
using UnityEngine;

public class DominoManager : SingletonMonoBehaviour<DominoManager> {

	void Awake () {
		if(this != SingletonMonoBehaviour<DominoManager>.Instance) {
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad(this.gameObject);
	}

	void Start () {
	
	}

	void Update () {
	
	}
	
	void OnApplicationPause(bool pause) {
		if(!pause){
			if (Application.platform == RuntimePlatform.IPhonePlayer){
				string code = "YOUR_CONVERSION_CODE";
				string eventCode = "YOUR_EVENT_CODE";
				ZucksMeasurePlugin.setConversionWithcode(code, eventCode);
				
			}
		}
	}
}
