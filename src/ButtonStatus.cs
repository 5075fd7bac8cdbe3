/*
 * Keeps isPressed true while the pointer holds this UI element down, for other code to poll each
 * frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonStatus : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public bool isPressed;

	void Start () 
	{
	}

	void Update ()
	{

	}

	// ボタンを離した時
	public void OnPointerUp(PointerEventData e)
	{
		isPressed = false;
	}

	// ボタンを押した時
	public void OnPointerDown(PointerEventData e)
	{
		isPressed = true;
	}
}
