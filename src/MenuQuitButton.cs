/*
 * A click with no popup open plays a sound if effects are on and starts the curtain. Update then
 * polls each frame until the curtain is done, destroys the music player and quits.
 */
using UnityEngine;

public class MenuQuitButton : MonoBehaviour {
	private bool called = false;
	private AudioSource audio;

	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!called)
			return;

		if (State.havePopup)
			return;

		if (GameObject.Find ("Curtain").GetComponent <Curtain> ().done) {
			GameObject.Find ("Curtain").GetComponent <Curtain> ().done = false;
			GameObject.Find("BGMPlayer").GetComponent<BGMPlayer>().DestroyBGMPlayer();

			Application.Quit ();
		}
	}

	void OnMouseUpAsButton () {

		if (State.havePopup)
			return;

		// Skip if the curtain was already started, so Go is not called twice.
		if (GameObject.Find ("Curtain").GetComponent <Curtain> ().called)
			return;

		called = true;
		if (Configs.optionUseSFX)
			audio.Play ();
		GameObject.Find ("Curtain").GetComponent <Curtain> ().Go ();
	}
}
