/*
 * Collects a coin when an item, monster, field object or antenna enters its trigger while the
 * stage manager reports camera movement. It then saves the pickup and plays the coin effect.
 */
using UnityEngine;
using Garvevik;

public class getCoin : MonoBehaviour
{

    public int coinID = 0;
    public GameObject StageManager;
    private string saveName;

    // Use this for initialization
    void Start()
    {
        StageManager = GameObject.Find("StageManager");
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Item" || other.tag == "monster" || other.tag == "fieldObject" || other.name.IndexOf("Antenna") >= 0)
        {
            if (StageManager.GetComponent<StageManager>().CameraMove == true)
            {
                // Builds one key per stage and coin, e.g. level "3" with coinID 2 gives COIN3_2.
                saveName = "COIN" + Application.loadedLevelName + "_" + coinID;

                SaveDataManager.SetInt(saveName, 1);

                GetCoinEffect();
            }
        }
    }

    public void GetCoinEffect()
    {
        // Disabling the renderer and collider hides the coin and stops further triggers from it.
        GetComponent<Renderer>().enabled = false;
        GetComponent<CircleCollider2D>().enabled = false;
        SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(26);
        ParticleSystem particle = gameObject.transform.FindChild("CoinEffect").gameObject.GetComponent<ParticleSystem>();

        particle.Play();
    }

}
