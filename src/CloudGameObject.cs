using UnityEngine;

/// <summary>
/// A cloud on the stage select; it follows the scroll of the area base at its own rate.
/// </summary>
public class CloudGameObject : MonoBehaviour {

	public float followRate = 0.5f;
	private Vector3 basePosition;

	void Awake () {
		basePosition = transform.localPosition;
	}

	public void SetPositionByAreaBase (Vector2 areaBasePosition) {
		transform.localPosition = new Vector3 (basePosition.x + areaBasePosition.x * followRate, basePosition.y, basePosition.z);
	}
}
