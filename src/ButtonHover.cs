/*
 * Shows whether the GameController collider is over this sprite by changing its alpha, using the
 * shared static PlayerAct.onButton flag together with this instance's own isActive flag, which the
 * trigger callbacks set.
 */
using UnityEngine;

public class ButtonHover : MonoBehaviour {
	public bool isActive=false;
	void Start () {
	}

	void Update () {
		if(State.paused){
			return;
		}
		// Both flags must hold because any button can set the static onButton, while isActive
		// keeps only the touched one bright (alpha 0.85 against 0.5).
		if(PlayerAct.onButton&&isActive){
			GetComponent<SpriteRenderer>().color=new Color(1f,1f,1f,0.85f);
		}else{
			GetComponent<SpriteRenderer>().color=new Color(1f,1f,1f,0.5f);
		}
		// Once onButton goes false, every instance drops isActive on its next frame.
		if(!PlayerAct.onButton){
			isActive=false;
		}
	}

	void OnTriggerEnter2D(Collider2D fromObject){
		if(fromObject.tag == "GameController"){
			PlayerAct.onButton=true;
			isActive=true;
		}
	}
	private void OnTriggerStay2D(Collider2D fromObject){
		if(fromObject.tag == "GameController"){
			if(PlayerAct.onButton){
				isActive=true;
			}
			
		}
	}
	
	private void OnTriggerExit2D(Collider2D fromObject){
		if(fromObject.tag == "GameController"){
			isActive=false;
		}
	}
}
