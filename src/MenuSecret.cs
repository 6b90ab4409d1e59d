/*
 * Every 23rd press on this object flips the secret-unlocked setting and plays a sound, then the
 * count restarts.
 */
using UnityEngine;

public class MenuSecret : MonoBehaviour {

	int count = 0;
	AudioSource audioS;

	// Use this for initialization
	void Start () {
		audioS = GetComponent <AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnMouseDown (){
		count++;
		if (count >= 23) {
			count = 0;
			Configs.secretUnlocked = !Configs.secretUnlocked;

			audioS.Play ();
		}
	}
}
