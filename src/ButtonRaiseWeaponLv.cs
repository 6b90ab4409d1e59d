using UnityEngine;

public class ButtonRaiseWeaponLv : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D fromObject){
		if(fromObject.tag == "GameController"){
			int x = GameObject.Find ("Player").GetComponent<PlayerAct>().playerWeaponLevel;
			x++;
			GameObject.Find ("Player").GetComponent<PlayerAct>().playerWeaponLevel=x;
		}
	}
}
