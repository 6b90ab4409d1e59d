/*
 * Touching it with the GameController collider hides the menu controls, shows MenuPlane at the
 * world origin and reloads the current scene. Hide turns off this button and the other menu
 * sprites and texts once, with the hided flag as its guard. Show re-enables only this button and
 * TextRestart.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonRestart : MonoBehaviour {
	bool hided=false;
	// Use this for initialization
	void Start () {
		Hide();
	}

	void OnTriggerEnter2D(Collider2D fromObject){
		if(fromObject.tag == "GameController"){
			Hide();
			// MenuPlane is moved and made visible before the reload starts.
			GameObject.Find("MenuPlane").transform.position=Vector3.zero;
			GameObject.Find ("MenuPlane").GetComponent<SpriteRenderer>().enabled=true;
			// Reloads the current scene by its index, so the scene's objects and their Start calls
			// run again. Static fields such as State.paused keep their values across the reload.
			Application.LoadLevel(Application.loadedLevel);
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
			GetComponent<BoxCollider2D>().enabled=false;
			GameObject.Find ("TextRestart").GetComponent<Text>().enabled=false;
			GameObject.Find ("ButtonContinue").GetComponent<SpriteRenderer>().enabled=false;
			GameObject.Find ("TextContinue").GetComponent<Text>().enabled=false;
			GameObject.Find ("PauseSprite").GetComponent<SpriteRenderer>().enabled=false;
			GameObject.Find ("GameoverSprite").GetComponent<SpriteRenderer>().enabled=false;
			hided=true;
		}
	}
	
	/// <summary>
	/// Show has no hided check, so it always runs. Resetting hided lets the next Hide take effect.
	/// </summary>
	public void Show(){
		GetComponent<SpriteRenderer>().enabled=true;
		GetComponent<BoxCollider2D>().enabled=true;
		GameObject.Find ("TextRestart").GetComponent<Text>().enabled=true;
		hided=false;
	}
}
