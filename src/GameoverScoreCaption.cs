/*
 * Each time it is enabled, shows NEW HIGHSCORE! if the current score beats the stored high score,
 * otherwise SCORE. A tie counts as no new high score.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameoverScoreCaption : MonoBehaviour {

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
			gameObject.GetComponent<Text>().text = "SCORE";
		}
	}
}
