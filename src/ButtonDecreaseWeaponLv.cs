using UnityEngine;

public class ButtonDecreaseWeaponLv : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D fromObject){
		if(fromObject.tag == "GameController"){
			int x = GameObject.Find ("Player").GetComponent<PlayerAct>().playerWeaponLevel;
			x--;
			if(x>=0){
				GameObject.Find ("Player").GetComponent<PlayerAct>().playerWeaponLevel=x;
			}
		}
	}
}
