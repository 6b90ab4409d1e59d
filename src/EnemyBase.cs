/*
 * An ordinary enemy. Create places it at its spawn point with a travel angle in degrees, counted
 * counter-clockwise from +x as in State.CreateEnemy. Each unpaused frame it moves speed world units
 * along that angle, and once it has been in view and has left it, it is destroyed. Each
 * PlayerBullet that hits it, and each touch of the PlayerShield, costs it that object's damage
 * (DamageAttribute) and tints it red for three frames, as Boss does. With no hit points left it
 * explodes, adds its score and coin, drops a power-up if Create asked for one, and is destroyed.
 * Copies that were never passed to Create stay still and ignore triggers.
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour {

	public float speed = 8f;
	public float hitPoint = 30f;
	public long score = 1;
	public int coin = 0;

	private bool everCalled = false;
	private bool dropPowerup = false;
	private bool seen = false;
	private bool hitted = false;
	private int hitDispTick = 0;

	private Color normalColor = Color.white;
	private Color hittedColor = Color.Lerp(Color.white, Color.red, 0.24f);

	private SpriteRenderer spriteRenderer;
	private AudioSource audio;
	private Vector3 v3;
	private float angle;
	private GameObject tmpObj;

	void Awake () {
		audio = GetComponent<AudioSource>();

		spriteRenderer = GetComponent<SpriteRenderer>();
		normalColor = spriteRenderer.color;
		hittedColor = Color.Lerp(spriteRenderer.color, Color.red, 0.24f);
	}

	void Update () {

		if(State.paused)
			return;

		if(!everCalled)
			return;

		if(hitPoint <= 0.0f) {
			GetComponent<CircleCollider2D>().enabled = false;

			tmpObj = GameObject.Instantiate(GameObject.Find("Explosion"));
			tmpObj.GetComponent<Explosion>().Create(transform.position);

			State.AddScore(score);
			State.AddCoin(coin);
			if(dropPowerup) {
				GameObject obPowerup = GameObject.Instantiate(GameObject.Find("Powerup"));
				obPowerup.GetComponent<PowerupAct>().Create(transform.position.x, transform.position.y);
			}

			Destroy(gameObject);
			return;
		}

		if(hitDispTick > 0 && hitted) {
			hitDispTick --;
			if(hitDispTick <= 0) {
				hitted = false;
				spriteRenderer.color = normalColor;
			}
		}

		v3.x += Mathf.Cos(angle * Mathf.Deg2Rad) * speed;
		v3.y += Mathf.Sin(angle * Mathf.Deg2Rad) * speed;
		transform.position = v3;

		// Enemies spawn outside the view, so only leaving it after being seen removes them.
		if(spriteRenderer.isVisible) {
			seen = true;
		}
		else if(seen) {
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D fromObject) {

		if(!everCalled)
			return;

		switch(fromObject.tag) {

			case "PlayerShield":
			case "PlayerBullet":
				if(hitPoint > 0) {
					hitted = true;
					hitDispTick = 3;
					spriteRenderer.color = hittedColor;
					hitPoint -= fromObject.gameObject.GetComponent<DamageAttribute>().damage;

					if(Configs.optionUseSFX && !audio.isPlaying) {
						audio.Play();
					}
				}
				break;
		}
	}

	public void Create(float x, float y, float angle, bool dropPowerup) {
		v3.x = x;
		v3.y = y;
		v3.z = 0;
		transform.position = v3;
		this.angle = angle;
		this.dropPowerup = dropPowerup;
		GetComponent<SpriteRenderer>().enabled = true;
		enabled = true;
		everCalled = true;
	}
}
