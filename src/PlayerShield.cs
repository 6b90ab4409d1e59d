/*
 * Shows a shield sprite and collider for a set number of frames after CreateShield places it, then
 * hides both when the count reaches zero. Contact with enemies or enemy bullets turns the sprite
 * fully opaque for four frames and plays the hit sound. The countdown and the tint both freeze
 * while State.paused is set.
 */
using UnityEngine;

public class PlayerShield : MonoBehaviour {

	private Color normalColor = new Color(1f,1f,1f,0.618f);
	private Color hittedColor = Color.white;

	private int tickDown=0;

	private bool hitted=false;
	private int hitDispTick=0;

	private AudioSource audio;

	// Use this for initialization
	void Start () {
		audio=GetComponent<AudioSource>();
		GetComponent<SpriteRenderer>().color=normalColor;
	}
	
	// Update is called once per frame
	void Update () {

		if (State.paused) {
			return;
		}

		// A negative count means the shield has already expired. The zero frame hides it once and
		// drops the count to -1, so later frames skip everything, including the tint reset.
		if (tickDown<0) {
			return;
		}
		else if(tickDown==0){
			GetComponent<SpriteRenderer>().enabled=false;
			GetComponent<PolygonCollider2D>().enabled=false;
		}
		tickDown--;

		if(hitted){
			hitDispTick--;
			if(hitDispTick<=0){
				GetComponent<SpriteRenderer>().color=normalColor;
				hitted=false;
			}
		}
	}

	public void CreateShield(Vector3 position,int tick){
		GetComponent<SpriteRenderer>().enabled=true;
		GetComponent<PolygonCollider2D>().enabled=true;
		gameObject.transform.position=position;
		// The tick is counted in unpaused Update frames, and calling this again while the shield
		// is up restarts the countdown.
		tickDown=tick;
	}

	void OnTriggerStay2D(Collider2D fromObject){
		
		
		if (State.paused) {
			return;
		}

		switch(fromObject.tag){

		case "Enemy":
		case "EnemyBullet":
			hitted=true;
			hitDispTick=4;
			GetComponent<SpriteRenderer>().color=hittedColor;
			if(!audio.isPlaying){
				audio.Play();
			}
			break;
			
		}

	}
	void OnTriggerEnter2D(Collider2D fromObject){

		if (State.paused) {
			return;
		}

		switch(fromObject.tag){
			
		case "Enemy":
		case "EnemyBullet":
			hitted=true;
			hitDispTick=4;
			GetComponent<SpriteRenderer>().color=hittedColor;
			if(!audio.isPlaying){
				audio.Play();
			}
			break;
			
		}
	}
}
