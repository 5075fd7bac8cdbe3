/*
 * Relays the press and release of the left scroll button to s_cameraControl.
 */
using UnityEngine;

public class modoruEvent : MonoBehaviour {
	
	public s_cameraControl sCamera;
	
	public void Down(){
		sCamera.setScrollButtonLIsDown(true);
	}
	public void Up(){
		sCamera.setScrollButtonLIsDown(false);
	}
}
