/*
 * A bullet that Activate places at a point and aims along an angle in degrees, counted
 * counter-clockwise from +x. Each unpaused frame it moves speed world units along that angle, with
 * its sprite (drawn pointing up) turned to it, and it is destroyed once out of view. Its tag and
 * damage (DamageAttribute) come from the cloned template; copies never activated stay still.
 */
using UnityEngine;

public class BulletBase : MonoBehaviour {

	public float speed = 30f;

	private float angle;
	private Vector3 v3;
	private bool everCalled = false;

	void Update () {

		if (State.paused) {
			return;
		}

		// The parked template and copies that were never activated stay where they are.
		if (!everCalled) {
			return;
		}

		v3.x += Mathf.Cos (angle * Mathf.Deg2Rad) * speed;
		v3.y += Mathf.Sin (angle * Mathf.Deg2Rad) * speed;
		transform.position = v3;

		if (!GetComponent<SpriteRenderer>().isVisible) {
			Destroy (gameObject);
		}
	}

	public void Activate (float x, float y, float angle) {
		this.angle = angle;
		v3 = new Vector3 (x, y, 0);
		transform.position = v3;
		// The template's sprite points up (+y), the way the ship fires at angle 90.
		transform.rotation = Quaternion.Euler (0, 0, angle - 90);
		GetComponent<SpriteRenderer>().enabled = true;
		enabled = true;
		everCalled = true;
	}
}
