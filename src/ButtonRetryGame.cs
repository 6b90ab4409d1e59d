/*
 * Reloads the current level through a curtain transition, optionally behind the confirmation
 * popup. With askConfirmation off, a click fakes a yes, so the next Update starts the curtain at
 * once. Otherwise the click shows the popup and hides this dialog, and Update acts on
 * State.confirmationResult.
 */
using UnityEngine;

public class ButtonRetryGame : MonoBehaviour {
	/// <summary>
	/// Static, so every retry button shares it.
	/// </summary>
	public static bool waitConfirm=false;
	private bool doAction=false;
	public bool askConfirmation = true;
	
	// Update is called once per frame
	void Update () {
		if( !doAction ){
			if(waitConfirm){
				waitConfirm = false;
				if( State.confirmationResult ){
					GameObject.Find("Curtain").GetComponent<Curtain>().Go();
					doAction = true;
				}
			}
		}else{
			if( GameObject.Find("Curtain").GetComponent<Curtain>().done ){
				// Points are transferred only after the curtain is done, just before the reload.
				State.TransferPoint();
				GameObject.Find("Curtain").GetComponent<Curtain>().done = false;
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}
	
	void OnMouseUpAsButton () {
		if( askConfirmation ){
			if(!waitConfirm){
				waitConfirm = true;
				State.popupConfirmationCaller = gameObject.transform.parent.parent.gameObject;
				StageManager.confirmMenu.transform.position = Vector3.zero;
				StageManager.confirmMenu.SetActive(true);
				gameObject.transform.parent.parent.gameObject.SetActive(false);
			}
		}else{
			doAction = false;
			waitConfirm=true;
			State.confirmationResult=true;
		}
	}
}
