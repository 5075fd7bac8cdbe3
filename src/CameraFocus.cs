/*
 * Puts the camera at a fixed offset from the object named Hero, then each physics step eases it
 * toward that offset from the first entry of gameManager.activated.
 */
using UnityEngine;

public class CameraFocus : MonoBehaviour
{
	public float speed = 2f;

    // Use this for initialization
    void Start()
    {
	    GameObject hero = GameObject.Find("Hero");
	    transform.position = hero.transform.position + new Vector3(0f, 2.5f, -10f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
      	if( gameManager.activated.Count > 0 ){
      		var leaderTransform = (Transform)gameManager.activated[0];
      		if( leaderTransform.position.x >= transform.position.x ){
		      	var diffVec = leaderTransform.position + new Vector3(0f, 2.5f, -10f) - transform.position;
		      	if( diffVec.magnitude > 0f ){
		      		// The step length is the square root of the distance: at distance 4, norm is
		      		// 0.5, so the camera moves 2 * speed * deltaTime.
		      		var norm = Mathf.Sqrt(1f/diffVec.magnitude);
		      		transform.position += diffVec * norm * speed * Time.deltaTime;
		      	}
			}
      	}
    }
}
