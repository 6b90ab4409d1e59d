/*
 * On enable, shows NEW HIGHSCORE! when the current score exceeds the stored high score, otherwise
 * HI followed by that score, for example HI 1200.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinHighscoreShow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable () {
		if( State.nowScore > Configs.highScore ){
			gameObject.GetComponent<Text>().text = "NEW HIGHSCORE!";
		}else{
			gameObject.GetComponent<Text>().text = "HI " + Configs.highScore.ToString();
		}
	}
}
