/*
 * Shows the scenarios lines one at a time with a typewriter effect. SetNextLine starts a line, and
 * Update reveals its characters by elapsed time. A click during the reveal shows the whole line at
 * once, and a click afterwards moves to the next line. After the last line it shows the guides for
 * tutorialID, enables taosuBtn and hides the panel.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class TextController : MonoBehaviour
{
	public string[] scenarios;//段落ごとの文
	public GameObject parentPanel;
	[SerializeField]
	private Text uiText;
	[SerializeField, Range (0.001f, 0.3f)]//コメント文一文字の表示時間
	private float intervalForCharacterDisplay = 0.05f;
	private string currentText = string.Empty;
	private float timeElapsed = 1.0f;
	private float timeUntilDisplay = 0;
	private int currentLine = 0;
	private int lastUpdateCharacter = -1;
	private bool toggle;
	private int count;
	public Button taosuBtn;
	public GameObject arrow;
	public GameObject square;
	public GameObject square2;
	
	public int tutorialID;

	//演出が全て表示し終わっているか
	public bool IsCompleteDisplayText {
		get 
		{
			return Time.time > timeElapsed + timeUntilDisplay;
		}
	}

	void Start () {
		PopUp ();
	}

	void PopUp(){
		SetNextLine ();
	}

	void Update ()
	{
		if (IsCompleteDisplayText) 
		{
			if (Input.GetMouseButtonDown (0)) {//演出全て表示後クリックで次の段落へ遷移、または演出スキップへ
				SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE (39);
				if (currentLine < scenarios.Length) {
					SetNextLine();
					count = 0;
				} else {

					if(tutorialID == 1){
						Tutorial1();
					}
					if(tutorialID == 3){
						Tutorial2 ();
					}
					if(tutorialID == 4 || tutorialID == 6){
						Tutorial3 ();
					}

					if (taosuBtn != null) {//倒すボタンのポップ
						taosuBtn.interactable = true;
					}
					parentPanel.gameObject.SetActive(false);
					if(tutorialID != 2){
						GameObject.Find ("Main Camera").GetComponent<cameraControl> ().enabled = true;
					}
				}
			}
			// While a finished line waits, the ▼ marker toggles every 20 frames, and count
			// restarts at 0 on each new line.
			if(count % 20 == 0){
				if (toggle) {
					uiText.text = scenarios [currentLine - 1] + "　▼";
					toggle = !toggle;
				}else{
					uiText.text = scenarios [currentLine - 1] + "　　";
					toggle = !toggle;
				}
			}
			count++;
		} 
		else 
		{
			if (Input.GetMouseButtonDown (0)) {
				// With timeUntilDisplay at 0, the division below gives infinity for any positive
				// elapsed time, and Clamp01 turns that into the full line.
				timeUntilDisplay = 0;//全て表示
			}
		}
		// For example, a 12-character line at 0.05 s per character lasts 0.6 s, and after 0.3 s it
		// shows 6 characters; the rest is padded with full-width spaces to keep the layout.
		int displayCharacterCount = (int)(Mathf.Clamp01 ((Time.time - timeElapsed) / timeUntilDisplay) * currentText.Length);
		if (displayCharacterCount != lastUpdateCharacter) 
		{
			uiText.text = currentText.Substring (0, displayCharacterCount).PadRight (currentText.Length, '　');
			lastUpdateCharacter = displayCharacterCount;
		}
	}

	//次演出段落設定、時間設定
	void SetNextLine ()
	{
		// The two full-width spaces make the reveal length match the width of the blinking marker
		// text added later.
		currentText = scenarios [currentLine]+"　　";
		timeUntilDisplay = currentText.Length * intervalForCharacterDisplay;
		timeElapsed = Time.time;
		currentLine++;
		lastUpdateCharacter = -1;
	}

	void Tutorial1(){
		arrow.SetActive(true);
	}
	void Tutorial2(){
		arrow.SetActive(true);
		square.SetActive(true);
		square2.SetActive(true);
	}
	void Tutorial3(){
		square.SetActive(true);
	}
}
