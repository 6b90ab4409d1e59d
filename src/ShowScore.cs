/*
 * Writes the current score into this Text whenever the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowScore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable () {
		gameObject.GetComponent<Text>().text = State.nowScore.ToString();
	}
}
