using UnityEngine;

public class woodBarSound : MonoBehaviour
{
    int barSeCount = 0;

    void OnCollisionEnter2D(Collision2D other)
    {
        //when the cannon fire

        if (other.transform.name == "CanonBody")
        {
            SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(48);
        }

        //to limit the count of SE
        if (barSeCount == 0)
        {
            SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(49);
            barSeCount++;
        }

    }

}
