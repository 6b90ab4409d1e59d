/*
 * Spends one life, lets the player continue, unpauses, and hides the dialog two levels above the
 * button.
 */
using UnityEngine;

public class ButtonContinueGame : MonoBehaviour {
	
	void OnMouseUpAsButton () {
		
		PlayerAct.playerLife--;
		GameObject.Find("Player").GetComponent<PlayerAct>().Continue();
		
		State.paused = false;
		gameObject.transform.parent.parent.gameObject.SetActive(false);
	}
}
