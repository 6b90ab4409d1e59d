/*
 * When a GameController-tagged collider enters, the Player's playerWeaponLevel goes up by one, and
 * nothing here sets an upper limit.
 */
using UnityEngine;

public class ButtonRaiseWeaponLv : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D fromObject){
		if(fromObject.tag == "GameController"){
			int level = GameObject.Find ("Player").GetComponent<PlayerAct>().playerWeaponLevel;
			level++;
			GameObject.Find ("Player").GetComponent<PlayerAct>().playerWeaponLevel=level;
		}
	}
}
