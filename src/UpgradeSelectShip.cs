/*
 * Ship selector for the upgrade shop. A click on another available ship makes it current, rebuilds
 * the shop rows and plays this button's sound. A click on the current ship or on an unavailable
 * one does nothing.
 */
using UnityEngine;

public class UpgradeSelectShip : MonoBehaviour {
    public int shipIndex;
	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}
    void OnMouseUpAsButton()
    {
        if (shipIndex != ShipUpgradeManager.currentShipIndex && Configs.shipConfig[shipIndex].available == true)
        {
            ShipUpgradeManager.currentShipIndex = shipIndex;
            ShipUpgradeManager.RefreshItem();
            gameObject.GetComponent<AudioSource>().Play();
        }
    }
}
