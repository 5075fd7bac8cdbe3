using UnityEngine;

/// <summary>
/// Plays sound effects and background music by id, from the clips and sources set in the scene.
/// </summary>
public class SampleSoundManager : SingletonMonoBehaviour<SampleSoundManager> {

	public AudioClip[] se;		//効果音 (0〜49)
	public AudioClip[] bgm;		//BGM (0〜6)
	public AudioSource seSource;
	public AudioSource bgmSource;

	public void PlaySE (int id) {
		seSource.PlayOneShot (se [id]);
	}

	public void PlayBGM (int id, bool loop) {
		bgmSource.clip = bgm [id];
		bgmSource.loop = loop;
		bgmSource.Play ();
	}
}
