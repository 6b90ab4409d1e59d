using UnityEngine;

public class ButtonCycleWeapon : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D fromObject){
		if(fromObject.tag == "GameController"){
			int x=PlayerAct.weaponSlot[PlayerAct.weaponSlotIndex];
			x++;
			if(x>PlayerAct.WEAPON_SECRET){
				x=PlayerAct.WEAPON_NONE;
			}
			PlayerAct.weaponSlot[PlayerAct.weaponSlotIndex]=x;
		}
	}
}
