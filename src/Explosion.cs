/*
 * Create places, scales and randomly rotates the explosion and arms it. Each unpaused frame then
 * shows the next sprite, and the object is destroyed after the last one.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
	public Sprite[] sprite = new Sprite[7];

	bool everCalled = false;
	int tick = 0;
	SpriteRenderer spriteRenderer;
	Vector3 v3;
	Quaternion qtr;

	void Awake () {
		spriteRenderer = GetComponent <SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (State.paused)
			return;

		if (!everCalled)
			return;

		// With 7 sprites, frames 0 to 6 are shown, and when tick reaches 7 the object is
		// destroyed.
		spriteRenderer.sprite = sprite [tick];
		tick++;
		if (tick >= sprite.Length)
			Destroy (gameObject);
	}

	public void Create (Vector3 position, float scale = 1f){
		transform.position = position;
		enabled = true;
		everCalled = true;

		transform.localScale = Vector3.one * scale;

		qtr = transform.rotation;
		v3 = qtr.eulerAngles;
		v3.z = Random.value * 360f;
		qtr.eulerAngles = v3;
		transform.rotation = qtr;

		tick = 0;
	}
}
