/*
 * Sets the coin line on enable, using the singular for one coin: 0 gives no coin collected..., 1
 * gives 1 Coin collected, and 5 gives 5 Coins collected.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowCoin : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable () {
		if( State.nowCoin == 0 ){
			gameObject.GetComponent<Text>().text = "no coin collected...";
		}else if(State.nowCoin == 1){
			gameObject.GetComponent<Text>().text = State.nowCoin.ToString() + " Coin collected";
		}else{
			gameObject.GetComponent<Text>().text = State.nowCoin.ToString() + " Coins collected";
		}
	}
}
