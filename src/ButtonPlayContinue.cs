/*
 * Touching it with the GameController collider calls PlayerAct.Continue, clears State.paused and
 * hides the menu. Hide and Show switch rendering and collision together, and the hided flag guards
 * them so repeat calls do nothing. Hide also turns off the restart button, both texts, MenuPlane
 * and the pause and game-over sprites, while Show brings back only this button, TextContinue and
 * GameoverSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPlayContinue : MonoBehaviour {
	bool hided=false;
	// Use this for initialization
	void Start () {
		// The hided flag starts false, so this first Hide runs in full. Other button scripts also
		// hide shared objects in their Start, and Unity does not fix that order.
		Hide();
	}

	void OnTriggerEnter2D(Collider2D fromObject){
		if(fromObject.tag == "GameController"){
			GameObject.Find ("Player").GetComponent<PlayerAct>().Continue();
			State.paused=false;
			Hide();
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
			// Turning off the collider stops a hidden button from still firing OnTriggerEnter2D.
			GetComponent<SpriteRenderer>().enabled=false;
			GetComponent<BoxCollider2D>().enabled=false;
			
			GameObject.Find ("ButtonRestart").GetComponent<SpriteRenderer>().enabled=false;
			GameObject.Find ("ButtonRestart").GetComponent<BoxCollider2D>().enabled=false;
			GameObject.Find ("TextRestart").GetComponent<Text>().enabled=false;
			GameObject.Find ("TextContinue").GetComponent<Text>().enabled=false;
			GameObject.Find ("MenuPlane").GetComponent<SpriteRenderer>().enabled=false;
			GameObject.Find ("PauseSprite").GetComponent<SpriteRenderer>().enabled=false;
			GameObject.Find ("GameoverSprite").GetComponent<SpriteRenderer>().enabled=false;
			hided=true;
		}
	}
	
	public void Show(){
		if(hided){
			GetComponent<SpriteRenderer>().enabled=true;
			GetComponent<BoxCollider2D>().enabled=true;
			
			GameObject.Find ("GameoverSprite").GetComponent<SpriteRenderer>().enabled=true;
			GameObject.Find ("TextContinue").GetComponent<Text>().enabled=true;
			hided=false;
		}
	}
}
