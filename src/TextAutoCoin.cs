/*
 * Shows the coin total in the attached Text and, when Configs.coin changes, counts the shown value
 * toward it one step per frame rather than jumping. Start seeds the shown value from Configs.coin,
 * and Update begins a new count only when none is running, so a change made during a count is
 * picked up once it ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAutoCoin : MonoBehaviour {
    private float animationCount = 45;
    private long oldCoin;
    private long fromCoin;
    private float animationTick = 0;
    private bool refreshFlag;
	// Use this for initialization
	void Start()
    {
        oldCoin     = Configs.coin;
        fromCoin    = oldCoin;
        refreshFlag = false;
        gameObject.GetComponent<Text>().text = "Coin: " + Configs.coin.ToString();
	}
	
	// Update is called once per frame
	void Update()
    {
		if (oldCoin != Configs.coin && refreshFlag == false)
        {
            animationTick = 0;
            refreshFlag = true;
            fromCoin = oldCoin;
            // A count lasts one frame per unit of difference, capped at 45 frames: a change of 10
            // takes 10 frames, a change of 300 takes 45.
            if (Mathf.Abs(Configs.coin - oldCoin) <= 45)
            {
                animationCount = (int)(Mathf.Abs(Configs.coin - oldCoin));
            }
            else
            {
                animationCount = 45;
            }
        }
        if (refreshFlag)
        {
            animationTick += 1f;
            oldCoin = (long)(Mathf.Lerp(fromCoin, Configs.coin, animationTick / animationCount));
            if (animationTick >= animationCount)
            {
                oldCoin       = Configs.coin;
                refreshFlag   = false;
                animationTick = 0;
            }
            gameObject.GetComponent<Text>().text = "Coin: " + oldCoin.ToString();
        }
	}
}
