/*
 * Pans and zooms the orthographic main camera from touch input, within the bounds of the
 * StageClamp collider. MobileInput runs only outside the opening and while StageManager is not
 * moving the camera. A one-finger drag sets targetPosition and the swipe flag, and two fingers
 * change orthographicSize directly. Each frame Update eases the camera toward targetPosition until
 * it is within 0.1, then CameraMove.fixCameraPositionInClamp keeps it in range.
 */
using UnityEngine;

public class cameraControl : MonoBehaviour {

	private float flickCoefficient; //フリック時のスピード係数
	public float swipeSpeed = 50;	// カメラの移動速度
	private bool swipe;
	/// <summary>
	/// Set in Start to half the clamp's height; for bounds from y -10 to 30 it is 20, so the fully
	/// zoomed-out view spans the stage height.
	/// </summary>
	private float maxOrthographicSize; //カメラの視野角
	private float minOrthographicSize; //カメラの視野角
	
	public GameObject StageManager;
	
	private Vector3 targetPosition;
	
	public MeshCollider clamp;
	
	private CameraMove cameraMove;
	private StageManager stageManager;
	

	void Start () {
		//タッチを有効にする
		Input.multiTouchEnabled = true;
		
		//ステージの範囲を取得
		clamp = GameObject.Find ("StageClamp").transform.GetComponent <MeshCollider> ();

		//視野角を定める
		maxOrthographicSize = (clamp.bounds.max.y - clamp.bounds.min.y) / 2;
		// These constants replace any value given in the Inspector, including swipeSpeed.
		minOrthographicSize = 5.0f;
		flickCoefficient = 3.0f;
		swipeSpeed = 10.0f;
		stageManager = this.StageManager.GetComponent <StageManager> ();
		cameraMove = transform.GetComponent <CameraMove>();
	}
	
	void Update () {

		if (CameraMove.OpeningFrag == false && stageManager.CameraMove == false) {
			MobileInput();	// スマホ操作処理
		}

		//カメラの移動を制御する
		if (swipe == true) {
			// The interpolation factor is deltaTime * 10, so at 60 fps each frame covers about 17%
			// of the remaining distance.
			transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * swipeSpeed);
			if (closeAtTargetPoint () == true) {
				swipe = false;
			}
		}

		//カメラの位置をクランプ内に収める
		cameraMove.fixCameraPositionInClamp ();
	}
	
		
	private void DesktopInput()
	{
		float x = -Input.GetAxis ("Mouse X");
		float y = -Input.GetAxis ("Mouse Y");

		float z = Input.GetAxis ("Mouse ScrollWheel");

		if(x != 0 || y != 0)
		{
			//視点の移動に乗算する係数。フリック量が大きければ大きいほど、視点の移動量が大きくなる
			float fShift = Camera.main.orthographicSize/ maxOrthographicSize;
			if(Input.GetMouseButton (0) == true) {
				targetPosition = transform.position + new Vector3(x, y, 0) * fShift * flickCoefficient;
				
				//画面外にtargetPositionが移動するなら修正する
				fixTargetPosition ();
				swipe = true;
			}
		}
		
		//Cameraのズーム機能
		if(z != 0)
		{
			Camera.main.orthographicSize -= z * Time.deltaTime * 500;
		}

		//クランプする
		Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize, minOrthographicSize, maxOrthographicSize);


	}

	/// <summary>
	/// fShift is orthographicSize / maxOrthographicSize, so panning is smaller when zoomed in.
	/// Example: size 10 with max 20 gives 0.5.
	/// </summary>
	private void MobileInput ()
	{
		//視点の移動に乗算する係数。フリック量が大きければ大きいほど、視点の移動量が大きくなる
		float fShift = Camera.main.orthographicSize / maxOrthographicSize;

		//タッチされていなかったら、何もしないように戻る
		if (Input.touchCount == 0) 
		{
			return; 
		}

		if ( Input.touchCount == 1)
		{
			//スワイプによるカメラの視点の移動。移動量は10で割る。
			if (Input.touches[0].phase == TouchPhase.Began) {
			} else if (Input.touches[0].phase == TouchPhase.Moved) {
				float x = -Input.touches[0].deltaPosition.x / 10;
				float y = -Input.touches[0].deltaPosition.y / 10;
				// Example: deltaPosition.x 40 gives x -4, and with fShift 0.5 and flickCoefficient
				// 3 the target moves -6 units.
				targetPosition = transform.position + new Vector3(x, y, 0) * fShift * flickCoefficient;

				//画面外にtargetPositionが移動するなら修正する
				fixTargetPosition ();
				swipe = true;
			}
		}else if (Input.touchCount > 1){

			//pinchとよばれる、カメラ視野角度を決めるズームの処理
			Vector2 pos1 = new Vector2 ();
			Vector2 pos2 = new Vector2 ();
			Vector2 del1 = new Vector2 ();
			Vector2 del2 = new Vector2 ();
			
			
			// Loop over the touches
			for (int i=0; i<2; i++)
			{
				// Fetch the touch
				Touch touch2 = Input.touches[i];
				
				// If either of the first two touches ends, the pinch is skipped for this frame.
				if (touch2.phase == TouchPhase.Ended)
					break;
				
				if (touch2.phase == TouchPhase.Moved)
				{ // In order to access the position of a touch, use the .position property of the touch.
					
					
					float pinchDelta = 0.0f;
					if (i == 0)
					{
						pos1 = touch2.position;
						del1 = touch2.deltaPosition;
					} else {
						pos2 = touch2.position;
						del2 = touch2.deltaPosition;
						
						// pinchDelta sums the x delta of the right-hand touch and the y delta of
						// the upper touch. If touch 0 did not move this frame, pos1 and del1 stay
						// zero.
						if (pos1.x > pos2.x) {
							pinchDelta = del1.x;
						} else {
							pinchDelta = del2.x;
						}
						
						if (pos1.y > pos2.y) {
							pinchDelta += del1.y;
						} else {
							pinchDelta += del2.y;
						}
						
						// Example: the right finger moves +6 in x and the upper finger +4 in y,
						// giving 10, which lowers the size by 10 * deltaTime and zooms in; the
						// result is then kept between 5 and maxOrthographicSize.
						Camera.main.orthographicSize -= pinchDelta * Time.deltaTime ;
						Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize, minOrthographicSize, maxOrthographicSize);
					}
				}
			}
		}
	}
	
	private bool closeAtTargetPoint ()
	{
		// Within 0.1 units, Update clears swipe and stops easing.
		if((targetPosition - transform.position).magnitude <= 0.1f)	// 0.1f以下に近づいたら、Update の if (swipe == true) {からの処理が実行されないようにする。
			
		{
			return true;
			
		}
		return false;
		
	}
	/// <summary>
	/// スワイプなどでターゲットポイントを移動させる時、
	/// はみ出ないようにクランプする。
	/// </summary>
	/// 
	private void fixTargetPosition()
	{
		Vector3 max = clamp.bounds.max;
		Vector3 min = clamp.bounds.min;
		
		// These are the half-width and half-height of the current view in world units.
		float x = Camera.main.orthographicSize * Camera.main.aspect;
		float y = Camera.main.orthographicSize;
		
		// The target is kept far enough inside the bounds for the view edges to stay inside.
		// Example: size 5, aspect 1.6 and bounds x -20 to 20 limit x to -12 to 12.
		targetPosition.x = Mathf.Clamp(targetPosition.x, min.x + x, max.x - x);
		targetPosition.y = Mathf.Clamp(targetPosition.y, min.y + y, max.y - y);
		}
	}
