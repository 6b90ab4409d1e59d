/*
 * Exits to the main menu after a yes on the confirmation popup, spread over several frames. A
 * click hides this dialog, marks a popup as open and shows the popup. Update waits while havePopup
 * is set, reads the answer once, then transfers points and starts the curtain.
 */
using UnityEngine;

public class ButtonExitGame : MonoBehaviour {
	public static bool waitConfirm=false;
	private bool doAction=false;
	
	void Update () {
        if (State.havePopup) return;
		if( !doAction ){
			if(waitConfirm){
				waitConfirm = false;
				if( State.confirmationResult ){
					State.TransferPoint();
					GameObject.Find("Curtain").GetComponent<Curtain>().Go();
					doAction = true;
				}
			}
		}else{
			// Second phase: loads the menu once the curtain has closed.
			if( GameObject.Find("Curtain").GetComponent<Curtain>().done ){
				GameObject.Find("Curtain").GetComponent<Curtain>().done = false;
				Application.LoadLevel("MainMenu");
			}
		}
	}
	
	void OnMouseUpAsButton () {
		if(!waitConfirm){
			waitConfirm = true;
			State.havePopup = true;
			State.popupConfirmationCaller = gameObject.transform.parent.parent.gameObject;
			StageManager.confirmMenu.transform.position = Vector3.zero;
			StageManager.confirmMenu.SetActive(true);
			gameObject.transform.parent.parent.gameObject.SetActive(false);
		}
	}
}
