using UnityEngine;

public class ButtonCycleWeapon : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D fromObject){
		if(fromObject.tag == "GameController"){
			int x=PlayerAct.weaponSlot[PlayerAct.weaponSlotIndex];
			x++;
			if(x>7){
				x=0;
			}
			PlayerAct.weaponSlot[PlayerAct.weaponSlotIndex]=x;
		}
	}
}
