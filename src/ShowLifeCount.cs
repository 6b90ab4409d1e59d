/*
 * Shows the player's remaining lives as a number each time this text is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowLifeCount : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable () {
		gameObject.GetComponent<Text>().text = PlayerAct.playerLife.ToString();
	}
}
