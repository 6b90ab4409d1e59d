/*
 * When a GameController-tagged collider enters, the Player's playerWeaponLevel drops by one, but
 * it stays unchanged if that would take it below zero.
 */
using UnityEngine;

public class ButtonDecreaseWeaponLv : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D fromObject){
		if(fromObject.tag == "GameController"){
			int level = GameObject.Find ("Player").GetComponent<PlayerAct>().playerWeaponLevel;
			level--;
			if(level>=0){
				GameObject.Find ("Player").GetComponent<PlayerAct>().playerWeaponLevel=level;
			}
		}
	}
}
