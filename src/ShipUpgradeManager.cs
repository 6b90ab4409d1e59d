/*
 * Builds the upgrade shop for the selected ship as two rows cloned from a hidden template: the
 * next health upgrade and the next regeneration upgrade, each with a buy button set to that ship
 * and level. State is static, so the buy buttons and ship selectors can call RefreshItem directly
 * after a purchase or a change of ship. Awake must run before any of them, because it finds the
 * template, canvas and popups and creates the default configuration and store items that
 * RefreshItem reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipUpgradeManager : MonoBehaviour {
    private static GameObject canvas;
    public  static GameObject itemTemplate;
    public static int currentShipIndex = 0;
    /// <summary>
    /// These are the two rows now on screen, with health at 0 and regeneration at 1; each refresh
    /// destroys them before building new ones.
    /// </summary>
    public static GameObject[] sellList = new GameObject[2];
    public static GameObject[] sellListSoldText = new GameObject[2];
    /// <summary>
    /// This is where the next row goes. Each refresh resets it to the template's position, and it
    /// is lowered by gap after every row.
    /// </summary>
    private static Vector3 v3;
    /// <summary>
    /// This is the vertical spacing between rows: the health row sits at the template's position
    /// and the regeneration row 200 below it.
    /// </summary>
    private static float gap = 200;
    private static ButtonAssignAsHealth buttonAssignAsHealth;
    private static ButtonAssignAsRegen buttonAssignAsRegen;
    public static GameObject confirmMenu;
    public static GameObject notEnoughCreditNotification;

    void Awake()
    {
        notEnoughCreditNotification = GameObject.Find("MenuNotEnoughCredit");
        confirmMenu                 = GameObject.Find("MenuConfirmation");
        Configs.CreateDefaultConfiguration();
        Configs.CreateDefaultStoreItem();
        itemTemplate = GameObject.Find("ItemUIObject");
        // Cloned rows are placed under the template's parent.
        canvas = itemTemplate.transform.parent.gameObject;
        // The template stays hidden; each clone is made active only after its texts and button are
        // filled in.
        itemTemplate.SetActive(false);
        currentShipIndex = 0;
		RefreshItem();
    }
	// Update is called once per frame
	void Update ()
    {
		
	}
	/// <summary>
	/// Rebuilds the ship button tints and the two shop rows from Configs. It runs on start, after
	/// each purchase and on every change of ship.
	/// </summary>
	public static void RefreshItem()
    {
        v3 = itemTemplate.transform.position;
        for (int i=0;i<sellList.Length;i++)
        {
            if (sellList[i] != null)
            {
                Destroy(sellList[i]);
            }
        }
        // Buttons ButtonShip0 to ButtonShip2 must exist. The selected one is drawn opaque white,
        // other owned ships half-transparent white, and ships not available half-transparent
        // black.
        for (int i=0;i<3;i++)
        {
            Image buttonImage = GameObject.Find("ButtonShip" + i.ToString()).GetComponent<Image>();
            if (i == currentShipIndex)
            {
                buttonImage.color = Color.white;
            }
            else
            {
                if (Configs.shipConfig[i].available == true)
                {
                    buttonImage.color = new Color(1, 1, 1, 0.5f);
                }
                else
                {
                    buttonImage.color = new Color(0, 0, 0, 0.5f);
                }
            }
        }
        CreateStoreItem();
    }
	public static void CreateStoreItem()
    {
        int index = 0;
        int i;
        for (i=0;i<Configs.shipConfig[currentShipIndex].storeItem.healthUpgrade.Length;i++)
        {
            // Picks the first unsold health upgrade, or the last one once all are sold, so a fully
            // bought ship still shows its top level marked sold. For example, with three levels
            // and the first two sold, index becomes 2.
            if (Configs.shipConfig[currentShipIndex].storeItem.healthUpgrade[i].sold == false || i == Configs.shipConfig[currentShipIndex].storeItem.healthUpgrade.Length -1)
            {
                index = i;
                break;
            }
        }
        GameObject item = Instantiate(itemTemplate);
        item.transform.position = v3;
        v3.y -= gap;
        item.transform.SetParent(canvas.transform);
        item.transform.Find("TextItemName").GetComponent<Text>().text = Configs.shipConfig[currentShipIndex].storeItem.healthUpgrade[index].name;
        item.transform.Find("TextItemName").GetComponent<Text>().color = Configs.shipConfig[currentShipIndex].storeItem.healthUpgrade[index].titleColor;
        item.transform.Find("TextItemDescription").GetComponent<Text>().text = Configs.shipConfig[currentShipIndex].storeItem.healthUpgrade[index].description;
        item.transform.Find("TextItemPoint").GetComponent<Text>().text = Configs.shipConfig[currentShipIndex].storeItem.healthUpgrade[index].point.ToString() + " points";
        // A zero coin price leaves the coin line blank, so a points-only item shows a single
        // price.
        if (Configs.shipConfig[currentShipIndex].storeItem.healthUpgrade[index].coin > 0)
        {
            item.transform.Find("TextItemCoin").GetComponent<Text>().text = Configs.shipConfig[currentShipIndex].storeItem.healthUpgrade[index].coin.ToString() + " coins";
        }
        else
        {
            item.transform.Find("TextItemCoin").GetComponent<Text>().text = string.Empty;
        }
        // A sold item hides its buy button and shows TextItemSold instead.
        item.transform.Find("ButtonBuy").gameObject.SetActive(!Configs.shipConfig[currentShipIndex].storeItem.healthUpgrade[index].sold);
        // The buy component is added at run time and then told which ship and level it buys.
        item.transform.Find("ButtonBuy").gameObject.AddComponent<ButtonAssignAsHealth>();
        buttonAssignAsHealth = item.transform.Find("ButtonBuy").gameObject.GetComponent<ButtonAssignAsHealth>();
        buttonAssignAsHealth.shipItemIndex = currentShipIndex;
        buttonAssignAsHealth.healthItemIndex = index;
        sellListSoldText[0] = item.transform.Find("TextItemSold").gameObject;
        item.transform.Find("TextItemSold").gameObject.SetActive(Configs.shipConfig[currentShipIndex].storeItem.healthUpgrade[index].sold);
        item.SetActive(true);
        sellList[0] = item;

        for (i = 0; i < Configs.shipConfig[currentShipIndex].storeItem.regenUpgrade.Length; i++)
        {
            // Uses the same rule as for health, but stops at index 1 even when that level is sold.
            if (Configs.shipConfig[currentShipIndex].storeItem.regenUpgrade[i].sold == false || i == 1)
            {
                index = i;
                break;
            }
        }
        item = Instantiate(itemTemplate);
        item.transform.position = v3;
        v3.y -= gap;
        item.transform.SetParent(canvas.transform);
        item.transform.Find("TextItemName").GetComponent<Text>().text = Configs.shipConfig[currentShipIndex].storeItem.regenUpgrade[index].name;
        item.transform.Find("TextItemName").GetComponent<Text>().color = Configs.shipConfig[currentShipIndex].storeItem.regenUpgrade[index].titleColor;
        item.transform.Find("TextItemDescription").GetComponent<Text>().text = Configs.shipConfig[currentShipIndex].storeItem.regenUpgrade[index].description;
        item.transform.Find("TextItemPoint").GetComponent<Text>().text = Configs.shipConfig[currentShipIndex].storeItem.regenUpgrade[index].point.ToString() + " points";
        if (Configs.shipConfig[currentShipIndex].storeItem.regenUpgrade[index].coin > 0)
        {
            item.transform.Find("TextItemCoin").GetComponent<Text>().text = Configs.shipConfig[currentShipIndex].storeItem.regenUpgrade[index].coin.ToString() + " coins";
        }
        else
        {
            item.transform.Find("TextItemCoin").GetComponent<Text>().text = string.Empty;
        }
        item.transform.Find("ButtonBuy").gameObject.SetActive(!Configs.shipConfig[currentShipIndex].storeItem.regenUpgrade[index].sold);
        item.transform.Find("ButtonBuy").gameObject.AddComponent<ButtonAssignAsRegen>();
        buttonAssignAsRegen = item.transform.Find("ButtonBuy").gameObject.GetComponent<ButtonAssignAsRegen>();
        buttonAssignAsRegen.shipItemIndex = currentShipIndex;
        buttonAssignAsRegen.regenItemIndex = index;
        sellListSoldText[1] = item.transform.Find("TextItemSold").gameObject;
        item.transform.Find("TextItemSold").gameObject.SetActive(Configs.shipConfig[currentShipIndex].storeItem.regenUpgrade[index].sold);
        item.SetActive(true);
        sellList[1] = item;
    }
    /// <summary>
    /// Plays this manager's AudioSource only when sound effects are enabled in Configs; the buy
    /// buttons call it after a purchase.
    /// </summary>
    public void PlayUpgradeSFX()
    {
        if (Configs.optionUseSFX)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
    }
}
