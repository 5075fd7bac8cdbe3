using UnityEngine;

/// <summary>
/// Applies the sound setting: while IsMute is set every sound is silenced through the listener.
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager> {

	public static bool IsMute;

	public void SetVolumeMute () {
		AudioListener.volume = IsMute ? 0f : 1f;
	}
}
