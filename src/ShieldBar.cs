/*
 * Shows a bar sprite for a set number of frames, with its x scale set to 0.1 times the ratio
 * passed in. The renderer is hidden when the count reaches zero, and the count runs even while
 * paused.
 */
using UnityEngine;

public class ShieldBar : MonoBehaviour {

	private const float defaultRatio = 0.1f;

	private int tickDown = 0;

	private Vector3 scale;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(tickDown<0){
			return;
		}
		else if(tickDown==0){
			GetComponent<SpriteRenderer>().enabled=false;
		}
		tickDown--;
	}


	public void Create(Vector3 position,int tick,float ratio){

		gameObject.transform.position=position;

		scale=gameObject.transform.localScale;
		// E.g. ratio 0.5 gives x scale 0.05, while y and z keep their current values.
		scale.x=defaultRatio*ratio;
		gameObject.transform.localScale=scale;

		GetComponent<SpriteRenderer>().enabled=true;

		tickDown=tick;
	}

}
