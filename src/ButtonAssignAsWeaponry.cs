/*
 * Buy button for one weapon in a ship's store. A click checks the point and coin price and opens
 * either the not-enough-credit popup or the confirmation menu of WeaponryShopManager through
 * State.havePopup. When the popup closes after a confirmation this button opened, Update charges
 * both currencies if State.confirmationResult is true, unlocks the weapon, marks the store entry
 * sold, saves, rebuilds the weaponry list and plays its sound.
 */
using UnityEngine;

public class ButtonAssignAsWeaponry : MonoBehaviour {
    private bool waitConfirm;
    public int shipItemIndex;
    public int weaponItemIndex;
    /// <summary>
    /// weaponItemIndex indexes the store's weaponList, while weaponItemCode indexes the ship's own
    /// weaponList; the two are set separately.
    /// </summary>
    public int weaponItemCode;
	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Acts only after the confirmation menu this button opened has closed, not on any other
        // popup.
        if (waitConfirm && !State.havePopup)
        {
            waitConfirm = false;
            if (State.confirmationResult)
            {
                Configs.coin -= Configs.shipConfig[shipItemIndex].storeItem.weaponList[weaponItemIndex].coin;
                Configs.point -= Configs.shipConfig[shipItemIndex].storeItem.weaponList[weaponItemIndex].point;
                // The weapon is unlocked in the ship's list by code and marked sold in the store
                // list by index, so both values must name the same weapon.
                Configs.shipConfig[shipItemIndex].weaponList[weaponItemCode].unlocked = true;
                Configs.shipConfig[shipItemIndex].storeItem.weaponList[weaponItemIndex].sold = true;
                Configs.SaveAfterBuyItem();
                WeaponryShopManager.RefreshItem();
                GameObject.Find("ShipWeaponryManager").GetComponent<WeaponryShopManager>().PlayUpgradeSFX();
                gameObject.SetActive(false);
            }
        }
	}
    void OnMouseUpAsButton()
    {
        if (State.havePopup)
        {
            return;
        }
        bool havePointToBuy = Configs.point >= Configs.shipConfig[shipItemIndex].storeItem.weaponList[weaponItemIndex].point;
        bool haveCoinToBuy = Configs.coin >= Configs.shipConfig[shipItemIndex].storeItem.weaponList[weaponItemIndex].coin;
        if (!havePointToBuy || !haveCoinToBuy)
        {
            State.havePopup = true;
            State.popupConfirmationCaller = null;
            WeaponryShopManager.notEnoughCreditNotification.transform.position = Vector3.zero;
            WeaponryShopManager.notEnoughCreditNotification.SetActive(true);
        }
        else
        {
            if (!waitConfirm)
            {
                waitConfirm = true;
                State.havePopup = true;
                State.popupConfirmationCaller = null;
                WeaponryShopManager.confirmMenu.transform.position = Vector3.zero;
                WeaponryShopManager.confirmMenu.SetActive(true);
            }
        }
    }
}
