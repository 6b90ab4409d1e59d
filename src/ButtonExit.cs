/*
 * Returns to the main menu through a curtain transition, with no confirmation. A click starts the
 * curtain, and Update then polls each frame until the curtain reports done, then transfers the
 * round's points once (as ButtonRetryGame does) before loading MainMenu.
 */
using UnityEngine;

public class ButtonExit : MonoBehaviour {
	
	private bool called;
	private AudioSource audioS;
	// Use this for initialization
	void Start () {
		// Resets the shared curtain's called flag at start so that a click in this scene can start
		// it.
		GameObject.Find("Curtain").GetComponent<Curtain>().called = false;
		audioS = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if( !called ){
			return;
		}
		if( GameObject.Find("Curtain").GetComponent<Curtain>().done ){
			called = false;
			GameObject.Find("Curtain").GetComponent<Curtain>().done = false;
			State.TransferPoint();
			Application.LoadLevel("MainMenu");
		}
	}
	
	void OnMouseUpAsButton () {
		if( GameObject.Find("Curtain").GetComponent<Curtain>().called ) return;
		called = true;
		if( Configs.optionUseSFX )	audioS.Play();
		GameObject.Find("Curtain").GetComponent<Curtain>().Go();
		
	}
}
