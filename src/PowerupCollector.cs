/*
 * Flags power-up touches; on the next frame it raises the parent PlayerAct's weapon level by one
 * and plays the pickup sound if sound effects are on.
 */
using UnityEngine;

public class PowerupCollector : MonoBehaviour {

	public bool collided = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Several touches in one frame set the same flag, so they raise the level only once.
		if (collided) {
			collided=false;
			transform.parent.gameObject.GetComponent<PlayerAct>().playerWeaponLevel++;
			if(Configs.optionUseSFX){
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}

	void OnTriggerEnter2D (Collider2D fromObject)
	{
		switch (fromObject.tag) {
		case "Powerup":
			collided=true;
			break;
		}
	}
}
