/*
 * Touching it with the GameController collider hides the pause controls and clears State.paused.
 * Hide calls ButtonRestart.Hide and then also turns off the restart button's sprite and collider
 * directly, along with this button, TextResume, MenuPlane and PauseSprite. Show re-enables only
 * this button and TextResume.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonResume : MonoBehaviour {
	bool hided=false;
	// Use this for initialization
	void Start () {
		Hide();
	}

	void OnTriggerEnter2D(Collider2D fromObject){
		if(fromObject.tag == "GameController"){
			// Resetting hided forces the next Hide to run even if this button was already marked
			// as hidden.
			hided=false;
			Hide();
			State.paused=false;
		}

	}
	private void OnTriggerStay2D(Collider2D fromObject){
		if(fromObject.tag == "GameController"){
			if(PlayerAct.onButton){
				
			}
			
		}
	}
	private void OnTriggerExit2D(Collider2D fromObject){
		if(fromObject.tag == "GameController"){
			
		}
	}

	public void Hide(){
		if(!hided){
			GameObject.Find ("ButtonRestart").GetComponent<ButtonRestart>().Hide();
			
			// These repeat what ButtonRestart.Hide disables, so the restart button still ends up
			// hidden when its own hided flag makes that call do nothing.
			GameObject.Find ("ButtonRestart").GetComponent<SpriteRenderer>().enabled=false;
			GameObject.Find("ButtonRestart").GetComponent<BoxCollider2D>().enabled=false;
			GetComponent<SpriteRenderer>().enabled=false;
			GetComponent<BoxCollider2D>().enabled=false;
			GameObject.Find ("TextResume").GetComponent<Text>().enabled=false;
			GameObject.Find ("MenuPlane").GetComponent<SpriteRenderer>().enabled=false;
			GameObject.Find ("PauseSprite").GetComponent<SpriteRenderer>().enabled=false;
			hided=true;
		}
	}
	
	public void Show(){
		if(hided){
			GetComponent<SpriteRenderer>().enabled=true;
			GetComponent<BoxCollider2D>().enabled=true;
			
			GameObject.Find ("TextResume").GetComponent<Text>().enabled=true;
			hided=false;
		}
	}
}
