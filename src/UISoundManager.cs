/*
 * Gives each button in buttons a sound effect chosen by the id at the same index in seNum, played
 * through the SampleSoundManager singleton. Start first lets patch rewrite some ids. It then
 * builds one pointer-down and one pointer-up trigger entry per supported id and attaches the
 * matching pair to each button through a newly added EventTrigger. For ids 1, 17, 18, 21, 24, 25
 * and 39 the sound plays on pointer up. Id 0 plays on the button's click instead, and any other id
 * gets no sound. All pointer-down handlers are empty.
 */
using UnityEngine;
using System.Collections.Generic;


using UnityEngine.EventSystems;
using UnityEngine.UI;

// UISoundManager.csはUIボタンの音出力制御クラスです
/// <summary>
/// f音付ボタン管理
/// </summary>

    public class UISoundManager : MonoBehaviour
    {
    /// <summary>
    /// Paired with seNum by index. seNum must hold at least buttons.Count entries, since the loop
    /// in Start reads seNum[i] for each button.
    /// </summary>
    public List<Button> buttons = new List<Button>();
    //	IDに対応した音 ID０なら音０
    public List<int> seNum = new List<int>();
        void Start()
        {
		// Must run before the loop below, which reads seNum. Otherwise the HintBtn rewrite would
		// come too late to change any button's sound.
		patch();
            // One entry object per event and id is built here, and the same instance is added to
            // every button sharing that id. For example, three buttons with id 1 all hold entry10
            // and entry11.
            EventTrigger.Entry entry00 = new EventTrigger.Entry();
            entry00.eventID = EventTriggerType.PointerDown;
            entry00.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerDown00(); }
            );
            EventTrigger.Entry entry01 = new EventTrigger.Entry();
            entry01.eventID = EventTriggerType.PointerUp;
            entry01.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerUp00(); }
            );
            
            EventTrigger.Entry entry10 = new EventTrigger.Entry();
            entry10.eventID = EventTriggerType.PointerDown;
            entry10.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerDown01(); }
            );
            EventTrigger.Entry entry11 = new EventTrigger.Entry();
            entry11.eventID = EventTriggerType.PointerUp;
            entry11.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerUp01(); }
            );
            
            // Entry variable names join the id with 0 for pointer down and 1 for pointer up, so
            // entry170 and entry171 belong to id 17.
            EventTrigger.Entry entry170 = new EventTrigger.Entry();
            entry170.eventID = EventTriggerType.PointerDown;
            entry170.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerDown17(); }
            );
            EventTrigger.Entry entry171 = new EventTrigger.Entry();
            entry171.eventID = EventTriggerType.PointerUp;
            entry171.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerUp17(); }
            );
            
            EventTrigger.Entry entry180 = new EventTrigger.Entry();
            entry180.eventID = EventTriggerType.PointerDown;
            entry180.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerDown18(); }
            );
            EventTrigger.Entry entry181 = new EventTrigger.Entry();
            entry181.eventID = EventTriggerType.PointerUp;
            entry181.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerUp18(); }
            );
            
            EventTrigger.Entry entry210 = new EventTrigger.Entry();
            entry210.eventID = EventTriggerType.PointerDown;
            entry210.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerDown21(); }
            );
            EventTrigger.Entry entry211 = new EventTrigger.Entry();
            entry211.eventID = EventTriggerType.PointerUp;
            entry211.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerUp21(); }
            );
            
            EventTrigger.Entry entry240 = new EventTrigger.Entry();
            entry240.eventID = EventTriggerType.PointerDown;
            entry240.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerDown24(); }
            );
            EventTrigger.Entry entry241 = new EventTrigger.Entry();
            entry241.eventID = EventTriggerType.PointerUp;
            entry241.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerUp24(); }
            );
            
            EventTrigger.Entry entry250 = new EventTrigger.Entry();
            entry250.eventID = EventTriggerType.PointerDown;
            entry250.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerDown25(); }
            );
            EventTrigger.Entry entry251 = new EventTrigger.Entry();
            entry251.eventID = EventTriggerType.PointerUp;
            entry251.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerUp25(); }
            );
            
            // Id 39 is one of the values patch can write, so on the HintBtn screen these entries
            // serve buttons 3 to 6, 8 and 9.
            EventTrigger.Entry entry390 = new EventTrigger.Entry();
            entry390.eventID = EventTriggerType.PointerDown;
            entry390.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerDown39(); }
            );
            EventTrigger.Entry entry391 = new EventTrigger.Entry();
            entry391.eventID = EventTriggerType.PointerUp;
            entry391.callback.AddListener(
                (UnityEngine.EventSystems.BaseEventData eventData) => { onPointerUp39(); }
            );
            
            // Every button gets an EventTrigger, even one whose id falls to default and ends up
            // with no entries.
            for(int i=0;i<buttons.Count;i++){
                buttons[i].gameObject.AddComponent<EventTrigger>();
                // Example: with seNum {0, 21}, button 0 gets entry00, entry01 and a click listener
                // playing sound 0. Button 1 gets entry210 and entry211 and plays sound 21 when the
                // pointer is released.
                switch (seNum[i]) {
                    case 0:{
                            buttons[i].GetComponent<EventTrigger>().triggers.Add (entry00);
                        buttons[i].GetComponent<EventTrigger>().triggers.Add (entry01);
                        // Only id 0 plays through onClick, which fires when the press is released
                        // over the same button. The other ids play on pointer up, wherever the
                        // pointer ends.
                        buttons[i].onClick.AddListener(() => { onClick00(); });
                        break;}
                    case 1:{
                            buttons[i].GetComponent<EventTrigger>().triggers.Add (entry10);
                        buttons[i].GetComponent<EventTrigger>().triggers.Add (entry11);
                        break;}
                    case 17:{
                            buttons[i].GetComponent<EventTrigger>().triggers.Add (entry170);
                        buttons[i].GetComponent<EventTrigger>().triggers.Add (entry171);
                        break;}
                    case 18:{
                            buttons[i].GetComponent<EventTrigger>().triggers.Add (entry180);
                        buttons[i].GetComponent<EventTrigger>().triggers.Add (entry181);
                        break;}
                    case 21:{
                            buttons[i].GetComponent<EventTrigger>().triggers.Add (entry210);
                        buttons[i].GetComponent<EventTrigger>().triggers.Add (entry211);
                        break;}
                    case 24:{
                            buttons[i].GetComponent<EventTrigger>().triggers.Add (entry240);
                        buttons[i].GetComponent<EventTrigger>().triggers.Add (entry241);
                        break;}
                    case 25:{
                            buttons[i].GetComponent<EventTrigger>().triggers.Add (entry250);
                        buttons[i].GetComponent<EventTrigger>().triggers.Add (entry251);
                        break;}
                    case 39:{
                            buttons[i].GetComponent<EventTrigger>().triggers.Add (entry390);
                        buttons[i].GetComponent<EventTrigger>().triggers.Add (entry391);
                        break;}

                    // Ids without a case, such as 2, leave the button silent.
                    default:
                        break;
                }
            }

				
        }
	/// <summary>
	/// The pointer-down handlers are all empty, so only a release or a click produces a sound.
	/// </summary>
	public void onPointerDown00() {
		
	}
	public void onPointerUp00() {
		
	}
	/// <summary>
	/// Reached from the click listener added for id 0, not from either trigger entry.
	/// </summary>
	public void onClick00() {
		SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(0);
	}
	public void onPointerDown01() {
		
	}
	/// <summary>
	/// The id passed to PlaySE equals the seNum value that selected this handler, so id 1 plays
	/// sound 1.
	/// </summary>
	public void onPointerUp01() {
		SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(1);
	}
	public void onPointerDown17() {
		
	}
	public void onPointerUp17() {
		SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(17);
	}
	public void onPointerDown18() {
		
	}
	public void onPointerUp18() {
		SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(18);
	}
	public void onPointerDown21() {
		
	}
	public void onPointerUp21() {
		SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(21);
	}
	public void onPointerDown24() {
		
	}
	public void onPointerUp24() {
		SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(24);
	}
	public void onPointerDown25() {
		
	}
	public void onPointerUp25() {
		SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(25);
	}
	public void onPointerDown39() {
		
	}
	public void onPointerUp39() {
		SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(39);
	}
	/// <summary>
	/// When the fourth button is named HintBtn, sound ids are overridden: indices 3–6, 8 and 9
	/// become 39, and index 10 becomes 21. Index 7 keeps its value. That screen needs 11 seNum
	/// entries.
	/// </summary>
	public void patch(){
		// The Count check guards only the buttons list. Once HintBtn matches, seNum is indexed
		// directly up to 10.
		if (buttons.Count > 3 && buttons [3].name == "HintBtn") {
			seNum [3] = 39;
			seNum [4] = 39;
			seNum [5] = 39;
			seNum [6] = 39;
			seNum [8] = 39;
			seNum [9] = 39;
			seNum [10] = 21;
		}
	}
}
