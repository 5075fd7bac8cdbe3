/*
 * Scrolls the stage-select map horizontally by moving areaBase within [scrollMinX, scrollMaxX],
 * and repositions every cloud after each move. A small state machine drives it. In Main the map
 * follows drags read through ExtInput; holding the left or right button switches to
 * ButtonScrollStart at a fixed speed, and releasing it coasts to a stop in ButtonScrollAfter. The
 * left and right buttons are shown or hidden each frame from the current position, and
 * setEnabledAndScrollReset lets pop-ups freeze scrolling.
 */
using UnityEngine;
using UnityEngine.UI;

public class s_cameraControl : MonoBehaviour {

	const int AREA_MAX = 4;
	
	public Transform cloudBase;
	public GameObject areaBase;
	public CanvasScaler canvasScaler;
	public RectTransform firstArea;

	public GameObject susumu;
	public GameObject modoru;
	
	const float BUTTON_SCROLL_DURATION = 0.2f;
	const float BUTTON_SCROLL_SPEED = 800;
	
	ExtInput extInput = new ExtInput();
	
	enum State{
		Default,
		Begin,
		Main,
		ButtonScrollStart,
		ButtonScrollAfter,
	}
	StateManager<State> state = new StateManager<State>();
	
	bool canScroll = true;
	
	bool scrollButtonLIsDown;
	bool scrollButtonRIsDown;
	
	float scrollMaxX;
	float scrollMinX;
	
	CloudGameObject[] cloudArray;
	
	int lastScrollDir = 0;
	
	public ButtonStatus optionBtnStatus;
	public ButtonStatus titleBackBtnStatus;

	private void Awake(){
		int childCount = cloudBase.transform.childCount;
		cloudArray = new CloudGameObject[childCount];
		for(int i=0;i<cloudArray.Length;i++){
			Transform t = cloudBase.GetChild(i);
			cloudArray[i] = t.GetComponent<CloudGameObject>();
		}
		setScrollButtonEnable();
	}

	void Start () {
		Input.multiTouchEnabled = true;
		// scrollMaxX keeps its default of 0, so the range spans three area widths to the left: a
		// 1000-wide area gives −3000 to 0.
		scrollMinX = -(firstArea.sizeDelta.x * (AREA_MAX - 1));
		setCloudBasePosition ();
		state.Goto(State.Begin);
	}
	
	void Update () {
		if(!canScroll){
			setScrollButtonEnable();
			return;
		}
		if(optionBtnStatus.isPressed || titleBackBtnStatus.isPressed){
			return;
		}

		extInput.Update();
		int scrollDir = 0;
		// Holding both buttons leaves scrollDir at 0, so they cancel out.
		if(scrollButtonLIsDown && scrollButtonRIsDown){
		}else if(scrollButtonLIsDown){
			//	レバーが左に倒されているならスクロールを代入
			scrollDir = -1;
		}else if(scrollButtonRIsDown){
			//	レバーが右に倒されているならスクロールを代入
			scrollDir = 1;
		}
		if(scrollDir != 0){
			// The last non-zero direction is kept so that the coast after release continues the
			// same way.
			lastScrollDir = scrollDir;
		}
		
		switch(state.Update()){
		case State.Begin:
			state.Goto(State.Main);
			break;
		case State.Main:
			scrollUpdate();
			if(scrollDir != 0){
				state.Goto(State.ButtonScrollStart);
			}
			break;
		case State.ButtonScrollStart:
			// Left (−1) increases x and right (1) decreases it, at 800 canvas units per second.
			addAreaBaseX(-scrollDir * BUTTON_SCROLL_SPEED * Time.deltaTime);
			if(scrollDir == 0){
				state.Goto(State.ButtonScrollAfter);
			}
			break;
		case State.ButtonScrollAfter:
			// Input gathered during the button scroll is cleared on the first frame of the coast.
			if(state.IsFirst()){
				scrollReset();
			}
			float r = state.GetRateInDuration(BUTTON_SCROLL_DURATION);
			if(scrollDir != 0){
				state.Goto(State.ButtonScrollStart);
			}else if(r >= 1 || extInput.IsMoving()){
				state.Goto(State.Main);
			}else{
				//	時間の経過と共に減速してスクロール
				float d = 1 - r * r;
				float speed = d * BUTTON_SCROLL_SPEED;
				float scrollX = -lastScrollDir * speed * Time.deltaTime;
				
				addAreaBaseX(scrollX);
			}
			break;
		}
		
		//	左右ボタン表示設定
		setScrollButtonEnable();
	}
	
	void setScrollButtonEnable(){
		Vector2 pos = areaBase.transform.localPosition;
		// At either end, the button that would push further is hidden and its held flag is
		// cleared, so scrollDir drops to 0.
		if(pos.x >= scrollMaxX){
			susumu.SetActive(true);
			modoru.SetActive(false);
			scrollButtonLIsDown = false;
		}else if(pos.x <= scrollMinX){
			susumu.SetActive(false);
			modoru.SetActive(true);
			scrollButtonRIsDown = false;
		}else{
			susumu.SetActive(true);
			modoru.SetActive(true);
		}
	}
	
	public void setScrollButtonLIsDown(bool sw){
		scrollButtonLIsDown = sw;
	}
	public void setScrollButtonRIsDown(bool sw){
		scrollButtonRIsDown = sw;
	}
	
	public void setEnabledAndScrollReset(bool sw){
		canScroll = sw;
		scrollReset();
	}
	
	public void setInitialScrollPosition(float setX){
		Vector2 pos = areaBase.transform.position;
		// The target is set in world space first and then clamped to the scroll range in local
		// space.
		areaBase.transform.position = new Vector2(-setX, pos.y);
		Vector2 posLocal = areaBase.transform.localPosition;
		if(posLocal.x > scrollMaxX){
			posLocal.x = scrollMaxX;
		}else if(posLocal.x < scrollMinX){
			posLocal.x = scrollMinX;
		}
		areaBase.transform.localPosition = posLocal;
		setCloudBasePosition ();
	}
	
	void scrollReset(){
		extInput.Reset();
	}
	
	void setCloudBasePosition(){
		for(int i = 0; i < cloudArray.Length; i++){
			cloudArray[i].SetPositionByAreaBase(areaBase.transform.localPosition);
		}
	}
	
	void addAreaBaseX(float addX){
		Vector2 pos = areaBase.transform.localPosition;
		pos.x = Mathf.Clamp(pos.x + addX, scrollMinX, scrollMaxX);
		areaBase.transform.localPosition = new Vector2(pos.x, pos.y);
		setCloudBasePosition ();
	}
	
	void setAreaBaseX(float setX){
		Vector2 pos = areaBase.transform.localPosition;
		areaBase.transform.localPosition = new Vector2(setX, pos.y);
		setCloudBasePosition ();
	}
	
	void scrollUpdate(){
		if(optionBtnStatus.isPressed || titleBackBtnStatus.isPressed){
			return;
		}
		if(extInput.IsMoving()){
			// Converts the drag from screen pixels to canvas units using the reference height: on
			// a 1920-high screen with a 960 reference, a 100-pixel drag moves 50 units.
			float scrollX = extInput.vectorCurrent.x * canvasScaler.referenceResolution.y / Screen.height;
			Vector2 pos = areaBase.transform.localPosition;
			float nextAreaBaseX = pos.x + scrollX;
			
			// A drag past either end stops at the edge and reverses ExtInput's vector.
			if(nextAreaBaseX > scrollMaxX && scrollX > 0){
				nextAreaBaseX = scrollMaxX;
				extInput.ReverseVector();
			}else if(nextAreaBaseX < scrollMinX && scrollX < 0){
				nextAreaBaseX = scrollMinX;
				extInput.ReverseVector();
			}
			setAreaBaseX(nextAreaBaseX);
		}
	}
}
