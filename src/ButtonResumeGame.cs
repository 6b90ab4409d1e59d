/*
 * Unpauses the game and hides the dialog that is the button's grandparent.
 */
using UnityEngine;

public class ButtonResumeGame : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseUpAsButton () {
		
		State.paused = false;
		gameObject.transform.parent.parent.gameObject.SetActive(false);
	}
}
