/*
 * At scene start, hides the MenuPlane, PauseSprite and GameoverSprite sprites; FixedUpdate does
 * nothing on each physics step.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

	void Start () {
		GameObject.Find ("MenuPlane").GetComponent<SpriteRenderer>().enabled=false;
		GameObject.Find ("PauseSprite").GetComponent<SpriteRenderer>().enabled=false;
		GameObject.Find ("GameoverSprite").GetComponent<SpriteRenderer>().enabled=false;
	}

	void FixedUpdate () {
	}

}
