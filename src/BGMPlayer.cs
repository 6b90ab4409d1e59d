/*
 * Keeps a single background music player alive across scene loads, and each frame starts or stops
 * its audio when Configs.optionUseBGM changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGMPlayer : MonoBehaviour {


	static BGMPlayer instance;
	static AudioSource audioSource;
	static bool playBGM = false;

	// Use this for initialization
	void Start () {
		// The first instance is kept across scene loads; later copies destroy themselves so two
		// tracks never play at once.
		if (instance == null) {
			instance = this;

			DontDestroyOnLoad( this.gameObject );

			audioSource = GetComponent<AudioSource>();
			if (Configs.optionUseBGM) {
				audioSource.Play ();
			}
		}
		else {
			Destroy (this.gameObject);
		}
	}

	void Update ()
	{
		if (audioSource != null) {
			if (playBGM != Configs.optionUseBGM) {
				playBGM = Configs.optionUseBGM;
				if (playBGM) {
					audioSource.Play ();
				}
				else {
					audioSource.Stop ();
				}
			}
		}
	}

	public void DestroyBGMPlayer() {
		if (instance != null) {
			instance = null;

			audioSource.Stop ();
			Destroy (this.gameObject);
		}
	}
}
