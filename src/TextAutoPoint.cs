/*
 * Shows the point total in the attached Text and, when Configs.point changes, counts the shown
 * value toward it one step per frame. A new count begins only when none is running, and it always
 * ends exactly on Configs.point.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAutoPoint : MonoBehaviour {
    private float animationCount = 45;
    private long  oldPoint;
    private long  fromPoint;
    private float animationTick = 0;
    private bool  refreshFlag;
	// Use this for initialization
	void Start () 
    {
        oldPoint    = Configs.point;
        fromPoint   = oldPoint;
        refreshFlag = false;
        gameObject.GetComponent<Text>().text = "Point: " + Configs.point.ToString();
	}
	
	// Update is called once per frame
	void Update()
    {
        if (oldPoint != Configs.point && refreshFlag == false)
        {
            animationTick = 0;
            refreshFlag = true;
            fromPoint = oldPoint;
            if (Mathf.Abs(Configs.point - oldPoint) <= 45)
            {
                animationCount = (int)(Mathf.Abs(Configs.point - oldPoint));
            }
            else
            {
                animationCount = 45;
            }
        }
        if (refreshFlag)
        {
            animationTick += 1f;
            // Lerp clamps its fraction to 1 and the cast truncates, so going from 0 to 100 over 45
            // frames shows 2 after the first frame and 100 on the last.
            oldPoint = (long)(Mathf.Lerp(fromPoint, Configs.point, animationTick / animationCount));
            if (animationTick >= animationCount)
            {
                oldPoint = Configs.point;
                refreshFlag = false;
                animationTick = 0;
            }
            gameObject.GetComponent<Text>().text = "Point: " + oldPoint.ToString();
        }
	}
}
