/*
 * Button handlers that load scenes by name and start or stop recording, with global audio muted
 * while recording.
 */
using UnityEngine;

public class kamTestManager : MonoBehaviour {

    public void toKamTEST()
    {
        //カムテストに進む
        Application.LoadLevel("KamTest");
    }

    public void toTitle()
    {
        //タイトルに戻る
        Application.LoadLevel("Title");

    }

    public void RecTest()
    {
        AudioListener.volume = 0;  //音声遮断
        Garvevik.LobiManager.Rec();
    }

    public void RecStop()
    {
        // Sets a fixed 0.36 volume, not the level in effect before RecTest.
        AudioListener.volume = 0.36f; //音声オーン
        Garvevik.LobiManager.Stop();
        Garvevik.LobiManager.ShowView("Test", "TEST", 0, "", "");
    }
}
