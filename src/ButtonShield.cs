/*
 * Sets the shared PlayerAct.buttonShield flag when the GameController collider enters. Entries are
 * ignored while State.paused is set. Hide and Show switch the sprite and both the circle and box
 * colliders together, and the hided flag guards them so repeat calls do nothing.
 */
using UnityEngine;

public class ButtonShield : MonoBehaviour {
	bool hided=false;
	void OnTriggerEnter2D(Collider2D fromObject){
		// The pause check comes first, so a touch made during a pause is dropped, not held until
		// later.
		if(State.paused){
			return;
		}
		if(fromObject.tag == "GameController"){
			PlayerAct.buttonShield=true;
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
			GetComponent<SpriteRenderer>().enabled=false;
			GetComponent<CircleCollider2D>().enabled=false;
			GetComponent<BoxCollider2D>().enabled=false;
			hided=true;
		}
	}
	
	public void Show(){
		if(hided){
			GetComponent<SpriteRenderer>().enabled=true;
			GetComponent<CircleCollider2D>().enabled=true;
			GetComponent<BoxCollider2D>().enabled=true;
			hided=false;
		}
	}
}
