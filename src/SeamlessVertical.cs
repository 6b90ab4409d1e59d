/*
 * Moves a sprite and a generated copy of it down by a fixed step each frame, lifting each above
 * the other once it falls below minus one image height.
 */
using UnityEngine;

public class SeamlessVertical : MonoBehaviour 
{
	private GameObject clone;
	private float selfHeight;
	private Vector3 v3;

    public float speed = 1.0f;

    // Use this for initialization
    void Start()
    {
		// World-space height from the renderer bounds; it sets the copy's offset and the wrap
		// threshold.
		selfHeight = GetComponent<SpriteRenderer>().bounds.max.y - GetComponent<SpriteRenderer>().bounds.min.y;
		clone = new GameObject();
		clone.name = gameObject.name + "_clone";
 		clone.AddComponent<SpriteRenderer>();
		SpriteRenderer c_rend = clone.GetComponent<SpriteRenderer>();
        c_rend.sprite = Instantiate(GetComponent<SpriteRenderer>().sprite);
		        
        clone.transform.position = gameObject.transform.position;
        v3 = clone.transform.position;
        v3.y = gameObject.transform.position.y + selfHeight;
        clone.transform.position = v3; 
        clone.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder;
        clone.GetComponent<SpriteRenderer>().color = gameObject.GetComponent<SpriteRenderer>().color;
    }

    void OnEnable()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (State.paused) return;

        if (transform.position.y < - selfHeight)
        {
            v3 = transform.position;
            // Lifting by two heights minus this frame's step keeps the copies one height apart:
            // with height 10 and speed 1, -11 becomes 8 while the copy goes from -1 to -2.
            v3.y += 2 * selfHeight - speed;
            transform.position = v3;
        }
        else
        {
            v3 = transform.position;
            // The step is per frame and is not scaled by frame time.
            v3.y -= speed;
            transform.position = v3;
        }

        if (clone.transform.position.y < - selfHeight)
        {
            v3 = clone.transform.position;
            v3.y += 2 * selfHeight - speed;
            clone.transform.position = v3;
        }
        else
        {
            v3 = clone.transform.position;
            v3.y -= speed;
            clone.transform.position = v3;
        }
    }
}
