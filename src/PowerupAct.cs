/*
 * Moves a power-up straight down by fallSpeed world units each unpaused frame, once Create has
 * placed it. A touch from the collector, or leaving every camera's view, destroys it.
 */
using UnityEngine;

public class PowerupAct : MonoBehaviour
{
	
	public float fallSpeed = 1f;
	
	private Vector3 v3;
	
	private bool collided = false;
	private bool everCalled = false;
	private bool destroyFlag = false;
	private bool destroyNow = false;

	

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{

		if (State.paused) {
			return;
		}

		// Copies that were never passed to Create stay still and ignore triggers.
		if (!everCalled) {
			return;
		}

		v3.y -= fallSpeed;
		transform.position = v3;

		if (collided) {
			destroyNow = true;
		}
		
		if (!GetComponent<SpriteRenderer>().isVisible | destroyNow) {
			Destroy (this.gameObject);
		}
		
	}
	
	public void Create (float x, float y)
	{
		transform.position = new Vector3 (x, y, 0);
		// v3 holds the running position, so a move made to the transform elsewhere is overwritten
		// on the next frame.
		v3 = transform.position;
		GetComponent<SpriteRenderer>().enabled = true;
		enabled = true;
		everCalled = true;

	}
	
	void OnTriggerEnter2D (Collider2D fromObject)
	{
		
		if (!everCalled) {
			return;
		}
		
		switch (fromObject.tag) {
		case "PowerupCollector":
			collided = true;
			break;
		}
		
	}
}
