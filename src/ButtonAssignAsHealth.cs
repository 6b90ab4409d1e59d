/*
 * Buy button for one health upgrade of one ship; the shop list sets shipItemIndex and
 * healthItemIndex. A click compares the price with Configs.point and Configs.coin and opens either
 * the not-enough-credit popup or the confirmation menu, raising State.havePopup. Update then waits
 * for that flag to clear and, if State.confirmationResult is true, charges both currencies,
 * records the upgrade, saves and rebuilds the shop.
 */
using UnityEngine;

public class ButtonAssignAsHealth : MonoBehaviour {
    private bool waitConfirm;
    public int shipItemIndex;
    public int healthItemIndex;
	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
        // waitConfirm is set only when this button opened the confirmation menu, so closing the
        // not-enough-credit popup never triggers a purchase here.
        if (waitConfirm && !State.havePopup)
        {
            waitConfirm = false;
            if (State.confirmationResult)
            {
                Configs.coin  -= Configs.shipConfig[shipItemIndex].storeItem.healthUpgrade[healthItemIndex].coin;
                Configs.point -= Configs.shipConfig[shipItemIndex].storeItem.healthUpgrade[healthItemIndex].point;
                // The health bonus is ten per level: index 0 gives 10 and index 2 gives 30.
                Configs.shipConfig[shipItemIndex].healthAddition = (healthItemIndex+1)*10;
                Configs.shipConfig[shipItemIndex].storeItem.healthUpgrade[healthItemIndex].sold = true;
                Configs.SaveAfterBuyItem();
                // RefreshItem destroys the row holding this button and builds a new one for the
                // next level.
                ShipUpgradeManager.RefreshItem();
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
        bool havePointToBuy = Configs.point >= Configs.shipConfig[shipItemIndex].storeItem.healthUpgrade[healthItemIndex].point;
        bool haveCoinToBuy = Configs.coin >= Configs.shipConfig[shipItemIndex].storeItem.healthUpgrade[healthItemIndex].coin ;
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
