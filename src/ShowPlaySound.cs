/*
 * Plays this object's sound when its renderer becomes visible to a camera, if sound effects are
 * enabled.
 */
using UnityEngine;

public class ShowPlaySound : MonoBehaviour {
	
	private AudioSource audio;
	// Use this for initialization
	void Awake () {
		audio	=	GetComponent<AudioSource>();
	}
	
	void OnBecameVisible () {
		if( Configs.optionUseSFX ){
			audio.Play();
		}
	}
}
