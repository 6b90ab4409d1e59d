/*
 * Scrolls a background sprite down without end by pairing it with a runtime copy stacked one
 * sprite height above it, wrapping each piece back up once it falls below -height. CycleBackground
 * starts a 50-frame fade to black. At full black both pieces switch to the next entry of bgList,
 * then fade back to white over 50 frames. Scrolling and fading both stop while State.paused is
 * set.
 */
using UnityEngine;

public class SeamlessVerticalMulti : MonoBehaviour {

	private GameObject clone;
	
	private SpriteRenderer sp0;
	private SpriteRenderer sp1;
	private Color col;
	
	private float selfHeight;
	
	private Vector3 v3;
	
	private int nowIndex=0;
	private int cycleTick=0;
	
	//0 normal state
	//1 fading to black
	//2 fading from black
	private int cycleMode=0;
	
	public float speed = 1f;
	
	private int cycleMax=50;
	
	public Sprite[] bgList = new Sprite[]{};

	// Use this for initialization
	void Start () {

		sp0=GetComponent<SpriteRenderer>();
		
		// Taken from the renderer bounds, so the height is in world units and includes scale.
		selfHeight = GetComponent<SpriteRenderer> ().bounds.max.y - GetComponent<SpriteRenderer> ().bounds.min.y;
		
		clone = new GameObject ();
		clone.name = gameObject.name + "_clone";
		clone.AddComponent<SpriteRenderer> ();
		
		sp1=clone.GetComponent<SpriteRenderer>();
		
		sp1.sprite = Instantiate (GetComponent<SpriteRenderer> ().sprite);
		
		clone.transform.position = gameObject.transform.position;
		
		v3 = clone.transform.position;
		
		v3.y = gameObject.transform.position.y + selfHeight;
		
		clone.transform.position = v3;
		
		clone.GetComponent<SpriteRenderer> ().sortingOrder = GetComponent<SpriteRenderer> ().sortingOrder;
	}
	
	void OnEnable(){
		
	}

	// Update is called once per frame
	void Update () {
	
		if(State.paused){
			return;
		}
		
		//main
		if (transform.position.y < -selfHeight) {
			v3 = transform.position;
			// Jumping up two heights puts this piece directly above the other one. Subtracting
			// speed keeps this frame's movement, so the pair stays exactly one height apart.
			v3.y = v3.y + (2.0f * selfHeight - speed);
			transform.position = v3;
		} else {
			v3 = transform.position;
			v3.y -= speed;
			transform.position = v3;
		}
		
		//clone
		if (clone.transform.position.y < -selfHeight) {
			v3 = clone.transform.position;
			v3.y = v3.y + (2.0f * selfHeight - speed);
			clone.transform.position = v3;
		} else {
			v3 = clone.transform.position;
			v3.y -= speed;
			clone.transform.position = v3;
		}
		
		if (cycleMode == 1) {
			
			cycleTick++;
			// cycleTick/cycleMax runs from 1/50 to 50/50, so the colour reaches pure black on the
			// 50th frame.
			col=Color.Lerp(Color.white,Color.black,(float)cycleTick/(float)cycleMax);
			
			sp0.color=col;
			sp1.color=col;
			
			if(cycleTick>=cycleMax){
				cycleTick=0;
				cycleMode=2;
				
				// The new sprite goes on only at full black, which hides the swap; bgList needs at
				// least one entry by this point.
				sp0.sprite=bgList[nowIndex];
				sp1.sprite=sp0.sprite;
			}
			
		} else if (cycleMode == 2) {
			
			cycleTick++;
			col=Color.Lerp(Color.black,Color.white,(float)cycleTick/(float)cycleMax);
			
			sp0.color=col;
			sp1.color=col;
			
			if(cycleTick>=cycleMax){
				cycleTick=0;
				cycleMode=0;
			}
			
		}//end if
	}//end Update()
	
	public void CycleBackground(){
		// Wraps past the end; with three sprites the order is 1, 2, 0. A call made mid-fade
		// restarts the fade from white.
		nowIndex++;
		if (nowIndex >= bgList.Length) {
			nowIndex=0;
		}
		cycleTick=0;
		cycleMode=1;
	}
}
