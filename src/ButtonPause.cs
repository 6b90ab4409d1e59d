/*
 * The stage's pause button. Show and Hide turn its sprite and collider on and off, as
 * ButtonShield's do (PlayerAct hides it while a finger is down). A click while the game runs and
 * no popup is open pauses the game and shows the pause menu; ButtonResumeGame hides it again.
 */
using UnityEngine;

public class ButtonPause : MonoBehaviour {
	bool hided=false;

	void OnMouseUpAsButton () {
		if( State.paused || State.havePopup ){
			return;
		}
		State.paused = true;
		StageManager.pauseMenu.transform.position = Vector3.zero;
		StageManager.pauseMenu.SetActive(true);
	}

	public void Hide(){
		if(!hided){
			GetComponent<SpriteRenderer>().enabled=false;
			GetComponent<BoxCollider2D>().enabled=false;
			hided=true;
		}
	}

	public void Show(){
		if(hided){
			GetComponent<SpriteRenderer>().enabled=true;
			GetComponent<BoxCollider2D>().enabled=true;
			hided=false;
		}
	}
}
