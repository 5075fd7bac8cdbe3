/*
 * Shows a per-stage hint pop-up with three hints, each unlocked once the stage has been played
 * enough times. Start takes the stage number from the numeric scene name and shows the hint and
 * menu badges when the save key HINT_BADGE_<stage> is 1. PopUp fills the texts from the play count
 * and the hint table, widens the panel from zero and clears the badge. Closing by button, guard or
 * Escape plays a sound and shrinks the panel, and clears openFlag and BackKey.popUpOpening at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using Garvevik;

public class HintPopUpManager: MonoBehaviour {

	public CanvasRenderer hintPopUp;
	public Button popUpGuard;
	public Button closeBtn;
	public Text stageNo;
	/// <summary>
	/// Each of these arrays holds one entry per hint, indexed 0 to HINT_NUM − 1.
	/// </summary>
	public Text[] label = new Text[HINT_NUM];
	public Text[] description = new Text[HINT_NUM];
	public Text[] playNum = new Text[HINT_NUM];
	public Image[] blind = new Image[HINT_NUM];
	public Image hintBadge;
	public Image menuBadge;
	public int[] playNumCondition = new int[HINT_NUM];

	private bool openFlag;
	private int pageNum = 1;
	private int MAX_PAGE_NUM = 20;
	/// <summary>
	/// Rows are stages 1 to 20 stored at pageNum − 1 and columns are the three hints; InitData
	/// refills it on each opening.
	/// </summary>
	private string[,] descriptionData = new string[20, HINT_NUM];

	public const int HINT_NUM = 3;
	// Use this for initialization
	void Start () {
		if (popUpGuard != null) {
			popUpGuard.onClick.AddListener(OnpopUpGuardClick);
		}
		
		if (closeBtn != null) {
			closeBtn.onClick.AddListener(OnCloseBtnClick);
		}
		// int.Parse throws when the loaded scene name is not an integer.
		pageNum = int.Parse(Application.loadedLevelName);
		if (SaveDataManager.GetInt("HINT_BADGE_" + pageNum, 0) == 1) {
			hintBadge.enabled = true;
			menuBadge.enabled = true;
		}
		// These thresholds overwrite any inspector values: hint 1 unlocks at 5 plays, hint 2 at 10
		// and hint 3 at 15.
		playNumCondition[0] = 5;
		playNumCondition[1] = 10;
		playNumCondition[2] = 15;
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (openFlag) {
				Terminate();
			}
		}
	}

	public void PopUp() {
		if (!openFlag) {
			hintPopUp.gameObject.SetActive(true);
			popUpGuard.gameObject.SetActive(true);
			InitData();
			UpdateData();
			hintPopUp.transform.localScale = new Vector3 (0f, hintPopUp.transform.localScale.y, hintPopUp.transform.localScale.z);
			// Scales x from 0 to 0.4 over half a second, ignoring Time.timeScale so the animation
			// still runs when it is 0.
			iTween.ScaleTo(hintPopUp.gameObject, iTween.Hash("x", 0.4, "islocal", true, "time", 0.5f, "easetype", "easeOutBack", "ignoretimescale", true));
			openFlag = true;
			BackKey.popUpOpening = openFlag;
			// Viewing the hints resets the badge key to 0, so later loads of this stage keep the
			// badges hidden until the key is set to 1 again.
			SaveDataManager.SetInt("HINT_BADGE_" + pageNum, 0);
			hintBadge.enabled = false;
			menuBadge.enabled = false;
		} else {
			Terminate();
		}
	}

	private void OnpopUpGuardClick() {
		Terminate();
	}
	
	private void OnCloseBtnClick() {
		Terminate();
	}

	private void Terminate () {
		SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(21);
		iTween.ScaleTo (hintPopUp.gameObject, iTween.Hash ("x", 0.0, "islocal", true, "time", 0.3f, "easetype", "easeInBack", "ignoretimescale", true));
		popUpGuard.gameObject.SetActive (false);
		openFlag = false;
		BackKey.popUpOpening = openFlag;
	}
	
	private void OnPopUpGuardClick() {
		Terminate();
	}

	private void UpdateData () {
		// The stage number is padded to two digits after the fixed label prefix, e.g. 5 becomes
		// 05.
		stageNo.text = "关卡  " + pageNum.ToString().PadLeft(2,'0');
		
		int currentCnt = SaveDataManager.GetInt("PLAY_NUM_" + pageNum, 0);
		for (int i = 0; i < HINT_NUM; i++) {
			// Progress is capped at each threshold: with 7 plays the three counters read 5/5, 7/10
			// and 7/15.
			playNum[i].text = (currentCnt > playNumCondition[i] ? playNumCondition[i] : currentCnt) + "/" + playNumCondition[i];
			// pageNum must be 1 to 20 here; a larger stage number indexes past the table and
			// throws.
			description[i].text = descriptionData[pageNum - 1, i];
			// A blind image covers each locked hint and is hidden once the play count reaches that
			// hint's threshold; with 7 plays only the first hint is uncovered.
			if (currentCnt >= playNumCondition[i]) {
				blind[i].gameObject.SetActive(false);
			}
		}
	}

	private void InitData () {
		descriptionData[0,0] = "无 ";
		descriptionData[0,1] = "无 ";
		descriptionData[0,2] = "无 ";
		descriptionData[1,0] = "把道具放在空荡荡的地方吧！        ";
		descriptionData[1,1] = "从「道具带」中取出「棍棒」吧！     ";
		descriptionData[1,2] = "继续放下很多很多的道具吧！       ";
		descriptionData[2,0] = "在多米诺上面放上「棍棒」吧！      ";
		descriptionData[2,1] = "放在附近，就会自动移动到多米诺的正上方哦！ ";
		descriptionData[2,2] = "下个关卡也使用这个配置吧！     ";
		descriptionData[3,0] = "先将道具放在多米诺上吧！         ";
		descriptionData[3,1] = "在前面第3个多米诺上放「棍棒」吧！          ";
		descriptionData[3,2] = "将「棍棒」放在缝隙中吧！     ";
		descriptionData[4,0] = "在墙壁上放「锅盖」吧！         ";
		descriptionData[4,1] = "F形的多米诺很容易倒下！      ";
		descriptionData[4,2] = "下个关卡也使用这个配置吧！     ";
		descriptionData[5,0] = "使用「锅盖」翻越墙壁吧！          ";
		descriptionData[5,1] = "在墙壁上放「锅盖」吧！         ";
		descriptionData[5,2] = "腿长的多米诺，要瞄准身体部分才能推倒！         ";
		descriptionData[6,0] = "有些关卡不需要使用所有道具！          ";
		descriptionData[6,1] = "将「锅盖」放在上面的平地上吧！     ";
		descriptionData[6,2] = "「锅盖」应该放在左端。         ";
		descriptionData[7,0] = "巧妙使用旋转棒，推倒长腿多米诺吧！       ";
		descriptionData[7,1] = "「锅盖」放在旋转棒前面吧！         ";
		descriptionData[7,2] = "「锅盖」放在多米诺上面吧！        ";
		descriptionData[8,0] = "这个BOSS要把炮弹打进嘴里才能打倒    ";
		descriptionData[8,1] = "大炮前的跷跷板要用「锅盖」…       ";
		descriptionData[8,2] = "东西不能放在硬币上哦       ";
		descriptionData[9,0] = "在缝隙中放上「铁枪」吧！      ";
		descriptionData[9,1] = "使用「锅盖」拿到硬币吧          ";
		descriptionData[9,2] = "记住像这样爬上台阶的配置吧        ";
		descriptionData[10,0] = "巧妙使用会伸长的多米诺吧  ";
		descriptionData[10,1] = "好像需要使用「锅盖」拿到硬币        ";
		descriptionData[10,2] = "用「棍棒」推动「锅盖」吧！          ";
		descriptionData[11,0] = "把「棍棒」放在不够的地方吧！        ";
		descriptionData[11,1] = "巧妙使用倒下后会旋转的多米诺吧    ";
		descriptionData[11,2] = "将「棍棒」分别放在台座上吧！        ";
		descriptionData[12,0] = "齿轮多米诺转半圈就能推倒了    ";
		descriptionData[12,1] = "「棍棒」用在最后吧！    ";
		descriptionData[12,2] = "「锅盖」放在最开始的两只之一上吧！        ";
		descriptionData[13,0] = "地面上的多米诺碰到道具就出来了！        ";
		descriptionData[13,1] = "在齿轮上放1个「锅盖」吧！         ";
		descriptionData[13,2] = "用剩下的「锅盖」推倒深处的多米诺吧！   ";
		descriptionData[14,0] = "推倒杯子状的多米诺！   ";
		descriptionData[14,1] = "用「锅盖」推倒杯子状的多米诺吧！     ";
		descriptionData[14,2] = "「锅盖」放在大炮多米诺和小多米诺中间吧！      ";
		descriptionData[15,0] = "打中塔的正中央吧！    ";
		descriptionData[15,1] = "这样角度真的不够了…    ";
		descriptionData[15,2] = "长角多米诺的旁边！   ";
		descriptionData[16,0] = "跨过最开始的台阶，需要将道具叠放！             ";
		descriptionData[16,1] = "跨过最开始的台阶需要4个道具           ";
		descriptionData[16,2] = "在「棍棒」上放「铁枪」可以推倒台阶上的多米诺！         ";
		descriptionData[17,0] = "将炮弹丢进BOSS嘴里吧！  ";
		descriptionData[17,1] = "要使用道具「棍棒」完成！        ";
		descriptionData[17,2] = "「锅盖」可以用来移动上面的大炮！         ";
		descriptionData[18,0] = "「锅盖」2个都放在多米诺上面吧！      ";
		descriptionData[18,1] = "试验一下「锅盖」该放在哪里吧！          ";
		descriptionData[18,2] = "「棍棒」放在第5个多米诺上面！   ";
		descriptionData[19,0] = "失败了也多多挑战吧…！！           ";
		descriptionData[19,1] = "「棍棒」放在大炮右边      ";
		descriptionData[19,2] = "「锅盖」放在左边第4个…    ";
	}

}
