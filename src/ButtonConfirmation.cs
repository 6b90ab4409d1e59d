/*
 * Stores this button's yes or no in State.confirmationResult, clears the popup flag, reshows the
 * dialog that asked, and hides the popup two levels up.
 */
using UnityEngine;

public class ButtonConfirmation : MonoBehaviour {
	
	public bool value;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseUpAsButton () {
		State.havePopup = false;
		State.confirmationResult = value;
		if( State.popupConfirmationCaller != null ){
			State.popupConfirmationCaller.SetActive(true);
		}
		gameObject.transform.parent.parent.gameObject.SetActive(false);
	}
}
