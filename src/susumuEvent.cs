/*
 * Relays the press and release of the right scroll button to s_cameraControl.
 */
using UnityEngine;

public class susumuEvent : MonoBehaviour {
	
	public s_cameraControl sCamera;
	
	public void Down(){
		sCamera.setScrollButtonRIsDown(true);
	}
	public void Up(){
		sCamera.setScrollButtonRIsDown(false);
	}
}
