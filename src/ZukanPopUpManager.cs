/*
 * Runs a paged encyclopedia popup of 28 entries. PopUp fills the name and description arrays and
 * shows page pageNum. It then pauses the game by setting Time.timeScale to 0 and scales the panel
 * open with iTween set to ignore the time scale. The back and forward buttons step pageNum with
 * wraparound and redraw text and texture through UpdateData. Closing goes through Terminate,
 * whether triggered by the guard, the close button, the Escape key or a second PopUp call.
 * Terminate restores the time scale and clears openFlag and BackKey.popUpOpening 0.3 seconds
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZukanPopUpManager : MonoBehaviour
{
	// 図鑑ページの最大ページ数
	public const int MAX_PAGE_NUM = 2*14;
	// 図鑑の現在ページ番号
	public int pageNum = 1;
	// ----------------------------------
	// Referencesフィールド
	// ----------------------------------
	public CanvasRenderer zukanPopUp;
	public Button popUpGuard;
	public Button closeBtn;
	public Button modoruBtn;
	public Button susumuBtn;

	// テキスト
	public Text zukanNo;
	// ドミノの画像
	public RawImage dominoImage;
	// ドミノ名
	public Text dominoName;
	// 説明
	public Text description;

	// ドミノ名称データ
	public string[] dominoNameData = new string[MAX_PAGE_NUM];
	// 説明データ
	public string[] descriptionData = new string[MAX_PAGE_NUM];

	// ポップアップ画面が開かれているか
	bool openFlag;

	// ----------------------------------
	// MonoBehaviourメソッド
	// ----------------------------------
	void Start ()
	{
		if (popUpGuard != null) {
			popUpGuard.onClick.AddListener(OnpopUpGuardClick);
		}
		if (closeBtn != null) {
			closeBtn.onClick.AddListener(OnCloseBtnClick);
		}
		if (modoruBtn != null) {
			modoruBtn.onClick.AddListener(OnModoruBtnClick);
		}
		if (susumuBtn != null) {
			susumuBtn.onClick.AddListener(OnSusumuBtnClick);
		}
	}

	void Update ()
	{
		// バックキーを押して戻るとき
		if(Input.GetKeyDown(KeyCode.Escape) && openFlag)
		{
			// Guarded by openFlag, which stays true until PopEnd runs, so Escape pressed during
			// the closing animation also reaches Terminate.
			Terminate();
		}

	}
	// ---------------------------------------
	// ポップアップメソッド
	// ---------------------------------------
	// ポップアップ
	public void PopUp ()
	{
		if (!openFlag) {
			// データ初期化
			InitData ();
			// Runs after InitData because it reads the arrays InitData fills. pageNum is kept from
			// the last visit, so reopening shows the page last viewed.
			UpdateData ();

			zukanPopUp.gameObject.SetActive(true);
			popUpGuard.gameObject.SetActive(true);
			// Starting at zero x scale makes the ScaleTo below grow the panel horizontally from
			// nothing to full width.
			zukanPopUp.transform.localScale = 
				new Vector3 (0, zukanPopUp.transform.localScale.y, zukanPopUp.transform.localScale.z);
			
			// 表示アニメーション
			iTween.ScaleTo (zukanPopUp.gameObject, iTween.Hash (
				"x", 1.0
				, "islocal", true
				, "time", 0.5f
				, "easetype", iTween.EaseType.easeOutBack
				, "ignoretimescale", true
				));
			// The tween keeps running after this pause only because it was started with
			// ignoretimescale.
			Time.timeScale = 0;
			openFlag = true;
			// バックキー判別
			BackKey.popUpOpening = openFlag;
		} else {
			Terminate();
		}
	}
	
	void OnpopUpGuardClick(){
		Terminate ();
	}

	void OnCloseBtnClick(){
		Terminate ();
	}
	
	void OnModoruBtnClick(){
		// Example: on page 1, going back gives 0, which wraps to 28.
		this.pageNum--;
		if (this.pageNum < 1) {
			this.pageNum = MAX_PAGE_NUM;
		}
		UpdateData ();
	}

	void OnSusumuBtnClick(){
		// Example: from page 28 this gives 29, which wraps to 1.
		this.pageNum++;
		if (this.pageNum > MAX_PAGE_NUM) {
			this.pageNum = 1;
		}
		UpdateData ();
	}
	
	void Terminate(){
		SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(21); //キャンセル効果音
		iTween.ScaleTo (zukanPopUp.gameObject, iTween.Hash (
						"x", 0.0
						, "islocal", true
						, "time", 0.3f
						, "easetype", iTween.EaseType.easeInBack
						, "ignoretimescale", true));
		// The guard hides at once while the panel is still shrinking. zukanPopUp itself stays
		// active at zero x scale.
		popUpGuard.gameObject.SetActive (false);
		Time.timeScale = 1;
		// Invoke counts scaled time, so restoring timeScale to 1 first lets PopEnd fire after 0.3
		// seconds, matching the tween length.
		Invoke ("PopEnd", 0.3f);
	}

	void PopEnd(){
		openFlag = false;
		BackKey.popUpOpening = openFlag;
	}

	void UpdateData(){
		// PadLeft gives two digits: page 5 shows 05 and page 28 shows 28. The texture path below
		// uses the plain number, so page 5 loads Textures/Zukan/5.
		zukanNo.text = "图鉴No. " + pageNum.ToString().PadLeft(2, '0');
		dominoName.text = dominoNameData [pageNum - 1];
		description.text = descriptionData [pageNum - 1];
		
		// 画像
		dominoImage.texture = Resources.Load<Texture2D>("Textures/Zukan/" + pageNum.ToString());
	}

	// ------------------------
	// 各種データ初期化
	// ------------------------
	void InitData(){
		// ドミノ名称データ格納
		// 第一弾ドミノ
		dominoNameData[0] = "球多米诺";
		// Index i holds the entry for page i + 1, matching the pageNum - 1 lookup in UpdateData.
		dominoNameData[1] = "小多米诺";
		dominoNameData[2] = "长多米诺";
		dominoNameData[3] = "三角多米诺";
		dominoNameData[4] = "四角多米诺";
		dominoNameData[5] = "旗多米诺";
		
		dominoNameData[6] = "F多米诺";
		dominoNameData[7] = "S多米诺";
		dominoNameData[8] = "K多米诺";
		dominoNameData[9] = "N多米诺";
		dominoNameData[10] = "A多米诺";
		dominoNameData[11] = "H多米诺";
		dominoNameData[12] = "T多米诺";
		dominoNameData[13] = "L多米诺";
		dominoNameData[14] = "脚多米诺";
		dominoNameData[15] = "齿轮多米诺";
		
		dominoNameData[16] = "碗多米诺";
		dominoNameData[17] = "伸多米诺";
		dominoNameData[18] = "大炮多米诺";
		dominoNameData[19] = "羽多米诺";
		dominoNameData[20] = "地鼠多米诺";
		dominoNameData[21] = "大多米诺";
		dominoNameData[22] = "六角多米诺";
		dominoNameData[23] = "标志多米诺";
		dominoNameData[24] = "大多米诺";
		dominoNameData[25] = "六角多米诺";
		dominoNameData[26] = "标志多米诺";
		dominoNameData[27] = "魔王多米诺";

		// ドミノ説明文データ格納
		// 第一弾ドミノ
		descriptionData[0] = "牌面为0-0的多米诺。小时候和碗多米诺，长大后和大炮多米诺一起行动。" +
			"            ";
		descriptionData[1] = "牌面为1-0的多米诺。梦想着通过长角或三只合体，提升牌面的数字。" +
			"                ";
		descriptionData[2] = "牌面为1-1的多米诺。小多米诺发现了变长就不容易被推到，而变成这样。并不大。" +
			"                ";
		descriptionData[3] = "牌面为牌面为2-0的多米诺。总是有人乘在上面，接下上方掉落的物体。缺点是自己也会倒下。" +
			"              ";
		descriptionData[4] = "牌面为2-1的多米诺。在“不会被推倒”的方面倒是很接近正确答案。可是自己也无法行走了，总是乘在别人头上。" +
			"               ";
		descriptionData[5] = "牌面为2-2的多米诺。小多米诺的目标的一个终点。带领其他多米诺的指挥官。" +
			"          ";
		descriptionData[6] = "牌面为3-0的多米诺。快要摔倒时被棘多米诺们帮助了。后来一直是这样。" +
			"              ";
		descriptionData[7] = "牌面为3-1的多米诺。一起讨论怎样能变成强大的多米诺，进行尝试的一种结果。他们才刚刚站在起跑线上。" +
			"                 ";
		descriptionData[8] = "牌面为3-2的多米诺。互相靠在一起，增加了安定感的小多米诺们。他们知道怎么不会被推倒。" +
			"          ";
		descriptionData[9] = "牌面为3-3的多米诺。靠得太近，就会自然地和小多米诺们黏在一起。并没有抬起腿来，却不知道为什么变成这样了。" +
			"               ";
		descriptionData[10] = "牌面为4-0的多米诺。学会互相支撑的小多米诺们。左右对称是他们的美学。" +
			"              ";
		descriptionData[11] = "牌面为4-1的多米诺。通过手牵手得到了强大的小多米诺们。他们相信，对称即是安定。" +
			"                    ";
		descriptionData[12] = "牌面为4-2的多米诺。不知何为倾斜，总是想要支撑他人的愿望实现了的多米诺。上部太大就容易倒下。" +
			"                      ";
		descriptionData[13] = "牌面为4-3的多米诺。得到了不会轻易倒下的身体。不过看起来左侧缺了一块。" +
			"                     ";
		descriptionData[14] = "牌面为4-4的多米诺。看到被滚动的球打倒的同伴，决定长出腿来。不用说也知道，变得更容易推倒了。" +
			"             ";
		descriptionData[15] = "牌面为5-0的多米诺。凹凸有致的巨大球多米诺。正在训练怎样不会眼花缭乱。" +
			"         ";
		descriptionData[16] = "牌面为5-1的多米诺。适合搬运小型的球多米诺。不小心掉出来就完了。小小的多米诺们非常顽皮。" +
			"                       ";
		descriptionData[17] = "牌面为5-2的多米诺。倒下可以，可是不想掉进悬崖下面。这样的长多米诺所寻觅到的没有极限的境地。" +
			"            ";
		descriptionData[18] = "牌面为5-3的多米诺。脱离了进化的框框，突然变异的模样。可是好像不太明白用法。" +
			"             ";
		descriptionData[19] = "牌面为5-4的多米诺。和脚多米诺想法相同，不过他们想要停留在空中。即使能做到的只是慢慢跳跃，他也确实接近了梦想。" +
			"             ";
		descriptionData[20] = "牌面为5-5的多米诺。作为陷阱而生存的他总是在地里待机。因此出现在地面上，就会因为耀眼而昏厥。" +
			"                      ";
		descriptionData[21] = "牌面为6-0的多米诺。腿多米诺想要变得更大、更大，终于到达了6的牌面。可是忘记了本心，脚边变得不稳。" +
			"              ";
		descriptionData[22] = "牌面为6-1的多米诺。追求不用行动的强大的四角多米诺增加了边的数目。确实变得难以推倒了，可弱点也暴露在外。" +
			"          ";
		descriptionData[23] = "牌面为6-2的多米诺。性格胆小，比起不被推倒的形状，选择了不会被推到的地点。勇者禁止通行。" +
			"      ";
		descriptionData[24] = "牌面为6-3的多米诺。既然被别的多米诺撞到腿就会倒下，那就不需要同伴了。孤独是一种强大，强大却不是孤独。" +
			"       ";
		descriptionData[25] = "牌面为6-4的多米诺。即使舍弃六边形的形状，也想变得更强。对他而言的强大就是牌面与压迫感。" +
			"             ";
		descriptionData[26] = "牌面为6-5的多米诺。带着部下小多米诺来了。可还是躲在小房间里。自己不愿意直接战斗。" +
			"                   ";
		descriptionData[27] = "牌面为6-6的多米诺。带领一切多米诺的魔王。企图将全世界都变成多米诺，完成究极的多米诺骨牌。第一张牌当然是自己。" +
			"             ";

	}
}
