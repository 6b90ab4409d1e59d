/*
 * When a GameController-tagged collider enters, the active slot's weapon id goes up by one,
 * wrapping past WEAPON_SECRET back to WEAPON_NONE.
 */
using UnityEngine;

public class ButtonCycleWeapon : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D fromObject){
		if(fromObject.tag == "GameController"){
			int weapon=PlayerAct.weaponSlot[PlayerAct.weaponSlotIndex];
			weapon++;
			if(weapon>PlayerAct.WEAPON_SECRET){
				weapon=PlayerAct.WEAPON_NONE;
			}
			PlayerAct.weaponSlot[PlayerAct.weaponSlotIndex]=weapon;
		}
	}
}
