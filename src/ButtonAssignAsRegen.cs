/*
 * Buy button for one regeneration upgrade of one ship, indexed by shipItemIndex and
 * regenItemIndex. A click checks both prices and opens either the not-enough-credit popup or the
 * confirmation menu through State.havePopup. Once that flag clears, Update acts only if this
 * button opened the confirmation and State.confirmationResult is true: it charges coins and
 * points, sets the ship's regeneration bonus, marks the item sold, saves and rebuilds the shop.
 */
using UnityEngine;

public class ButtonAssignAsRegen : MonoBehaviour {
    private bool waitConfirm;
    public int shipItemIndex;
    public int regenItemIndex;
	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (waitConfirm && !State.havePopup)
        {
            waitConfirm = false;
            if (State.confirmationResult)
            {
                Configs.coin  -= Configs.shipConfig[shipItemIndex].storeItem.regenUpgrade[regenItemIndex].coin;
                Configs.point -= Configs.shipConfig[shipItemIndex].storeItem.regenUpgrade[regenItemIndex].point;
                // The regeneration bonus equals the level: index 0 gives 1 and index 1 gives 2.
                Configs.shipConfig[shipItemIndex].regenerationAddition = regenItemIndex+1;
                Configs.shipConfig[shipItemIndex].storeItem.regenUpgrade[regenItemIndex].sold = true;
                Configs.SaveAfterBuyItem();
                ShipUpgradeManager.RefreshItem();
                // A GameObject named ShipUpgradeManager with a ShipUpgradeManager component and an
                // AudioSource must exist in the scene, or this lookup fails.
                GameObject.Find("ShipUpgradeManager").GetComponent<ShipUpgradeManager>().PlayUpgradeSFX();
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
        bool havePointToBuy = Configs.point >= Configs.shipConfig[shipItemIndex].storeItem.regenUpgrade[regenItemIndex].point;
        bool haveCoinToBuy = Configs.coin >= Configs.shipConfig[shipItemIndex].storeItem.regenUpgrade[regenItemIndex].coin ;
        if (!havePointToBuy || !haveCoinToBuy)
        {
            State.havePopup = true;
            State.popupConfirmationCaller = null;
            ShipUpgradeManager.notEnoughCreditNotification.transform.position = Vector3.zero;
            ShipUpgradeManager.notEnoughCreditNotification.SetActive(true);
        }
        else
        {
            if (!waitConfirm)
            {
                waitConfirm = true;
                State.havePopup = true;
                State.popupConfirmationCaller = null;
                ShipUpgradeManager.confirmMenu.transform.position = Vector3.zero;
                ShipUpgradeManager.confirmMenu.SetActive(true);
            }
        }
    }
}
