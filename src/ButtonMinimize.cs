/*
 * Shrinks the assigned RectTransform to 80% of the scale it had in Awake while a pointer is held
 * down on this object, and restores that scale when the pointer is released.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonMinimize : MonoBehaviour, IPointerDownHandler, IPointerUpHandler{
	public RectTransform rect;
	public Button button;							//将来的にボタンのタグを識別するため

	private Vector3 defaultScale;					// 初期スケール
	private Vector3 minimumScale;					// 押下時ボタンの大きさ

	void Awake() {
		// 初期スケールを取得
		defaultScale = rect.localScale;
		// 1(Origin Scale)から 0.8 = 20% Smaller Buttonを取得
		minimumScale = rect.localScale * 0.8f;
	}

	public void OnPointerDown (PointerEventData eventData){
		rect.localScale = minimumScale;
	}

	public void OnPointerUp (PointerEventData eventData){
		rect.localScale = defaultScale;
	}
		
}
