using UnityEngine;
using System.Collections;

/// <summary>
/// The stage camera: the opening pass over the stage, the stage clamp, and following the chain
/// through CameraFocus while focusFlag is set.
/// </summary>
public class CameraMove : MonoBehaviour {

	public static bool OpeningFrag;		//オープニング中は操作を止める
	public static bool ResetCamera;		//リトライではオープニングを飛ばす
	public bool focusFlag;				//剣が刺さった後は連鎖を追う
	public float openingSpeed = 20f;
	public float openingWait = 1f;

	private MeshCollider clamp;
	private CameraFocus focus;

	void Awake () {
		clamp = GameObject.Find ("StageClamp").GetComponent<MeshCollider> ();
		focus = GetComponent<CameraFocus> ();
		OpeningFrag = !ResetCamera;
	}

	void Start () {
		if (OpeningFrag) {
			StartCoroutine ("Opening");
		}
	}

	void Update () {
		focus.enabled = focusFlag;
	}

	// The camera runs to the far end of the stage and back, then the talk opens.
	IEnumerator Opening () {
		Vector3 home = transform.position;
		Vector3 end = ClampInStage (new Vector3 (clamp.bounds.max.x, home.y, home.z));
		yield return new WaitForSeconds (openingWait);
		foreach (Vector3 target in new Vector3[] { end, home }) {
			while (transform.position != target) {
				transform.position = Vector3.MoveTowards (transform.position, target, openingSpeed * Time.deltaTime);
				yield return null;
			}
			yield return new WaitForSeconds (openingWait);
		}
		OpeningFrag = false;
		FindObjectOfType<TalkPopUpManager> ().PopUp ();
	}

	public void fixCameraPositionInClamp () {
		transform.position = ClampInStage (transform.position);
	}

	// Keeps the camera's view inside StageClamp.
	Vector3 ClampInStage (Vector3 position) {
		float x = Camera.main.orthographicSize * Camera.main.aspect;
		float y = Camera.main.orthographicSize;
		position.x = Mathf.Clamp (position.x, clamp.bounds.min.x + x, clamp.bounds.max.x - x);
		position.y = Mathf.Clamp (position.y, clamp.bounds.min.y + y, clamp.bounds.max.y - y);
		return position;
	}
}
