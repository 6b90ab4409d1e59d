/*
 * Ship selector for the weaponry shop. A click on another available ship makes it current in
 * WeaponryShopManager, rebuilds its list and plays this button's sound. A click on the current
 * ship or on an unavailable one does nothing.
 */
using UnityEngine;
public class WeaponrySelectShip : MonoBehaviour {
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
        if (shipIndex != WeaponryShopManager.currentShipIndex && Configs.shipConfig[shipIndex].available == true)
        {
            WeaponryShopManager.currentShipIndex = shipIndex;
            WeaponryShopManager.RefreshItem();
            gameObject.GetComponent<AudioSource>().Play();
        }
    }
}
