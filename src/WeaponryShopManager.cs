/*
 * Builds the weapon list for the selected ship. It clones a hidden template row once per weapon,
 * stacks the clones downward, and fills in the name, description, point and coin prices, and
 * either a buy button or a sold label. Awake finds the scene objects, prepares the default
 * configuration and store items, hides the template and draws ship 0. RefreshItem redraws
 * everything: it destroys the old rows, tints the three ship buttons and then calls
 * CreateStoreItem. CreateStoreItem starts from the position v3 that RefreshItem has just reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponryShopManager : MonoBehaviour {
	
	private static GameObject canvas;
	public static GameObject itemTemplate;
	private static Vector3 v3;
	private static ButtonAssignAsWeaponry buttonAssignAsWeaponry;
	public static int currentShipIndex=0;
	
	/// <summary>
	/// These hold the current rows and their sold labels. Both have four slots, so a ship's weapon
	/// list must have at most four entries.
	/// </summary>
	public static GameObject[] sellList = new GameObject[4];
	public static GameObject[] sellListSoldText = new GameObject[4];
	/// <summary>
	/// Vertical distance between rows: with the template at y=500, rows land at 500, 300 and 100.
	/// </summary>
	private static float gap= 200f;

	public static GameObject confirmMenu;
	public static GameObject notEnoughCreditNotification;
	
	void Awake () {
		notEnoughCreditNotification = GameObject.Find("MenuNotEnoughCredit");
		confirmMenu = GameObject.Find("MenuConfirmation");
		Configs.CreateDefaultConfiguration();
		Configs.CreateDefaultStoreItem();
		itemTemplate = GameObject.Find("ItemUIObject");
		canvas = itemTemplate.transform.parent.gameObject;
		// The template stays hidden so only the clones show; each clone is activated separately at
		// the end of its setup.
		itemTemplate.SetActive(false);
		currentShipIndex=0;
		RefreshItem();
	}


	void Update () {
		
	}
	
	
	
	public static void RefreshItem(){
		// Resetting the start point on every refresh makes new rows begin at the template's
		// position, not below the last list.
		v3 = itemTemplate.transform.position;
		for(int i=0;i<sellList.Length;i++){
			if( sellList[i] != null ){
				// Clears the previous ship's rows before the new ones are built.
				Object.Destroy(sellList[i]);
			}
		}
		for(int i=0;i<3;i++){
			Image btnBG = GameObject.Find("ButtonShip"+i.ToString()).GetComponent<Image>();
			
			// The selected ship is opaque white, other available ships are half-transparent white,
			// and locked ships are half-transparent black. The loop expects exactly three buttons,
			// named ButtonShip0 to ButtonShip2.
			if(i == currentShipIndex){
				btnBG.color = Color.white;
			}else{
				if( Configs.shipConfig[i].available ){
					btnBG.color = new Color(1.0f,1.0f,1.0f,0.5f);
				}else{
					btnBG.color = new Color(0.0f,0.0f,0.0f,0.5f);
				}						
			}
			
		}	
		CreateStoreItem();
	}
	
	public static void CreateStoreItem(){
		for(int i=0;i<Configs.shipConfig[currentShipIndex].storeItem.weaponList.Length;i++){
			GameObject item = Object.Instantiate(itemTemplate);
			item.transform.position = v3;
			// v3 is shared static state, so each row is placed one gap below the one before it.
			v3.y = v3.y - gap;
			item.transform.SetParent(canvas.transform);
			
			Text txtName = item.transform.Find("TextItemName").GetComponent<Text>();
			txtName.text = Configs.shipConfig[currentShipIndex].storeItem.weaponList[i].name;
			txtName.color = Configs.shipConfig[currentShipIndex].storeItem.weaponList[i].titleColor;
			item.transform.Find("TextItemDescription").GetComponent<Text>().text = Configs.shipConfig[currentShipIndex].storeItem.weaponList[i].description;
			item.transform.Find("TextItemPoint").GetComponent<Text>().text = Configs.shipConfig[currentShipIndex].storeItem.weaponList[i].point.ToString() + " points";
			Text txtCoin = item.transform.Find("TextItemCoin").GetComponent<Text>();
			// A zero coin price leaves the coin text empty, so only the point price shows.
			if(Configs.shipConfig[currentShipIndex].storeItem.weaponList[i].coin>0){
				txtCoin.text = Configs.shipConfig[currentShipIndex].storeItem.weaponList[i].coin.ToString() + " coins";
			}else{
				txtCoin.text = string.Empty;
			}
			
			GameObject btnBuy = item.transform.Find("ButtonBuy").gameObject;
			// The buy button and the sold label are mutually exclusive; the weapon's sold flag
			// drives both.
			btnBuy.SetActive( !(Configs.shipConfig[currentShipIndex].storeItem.weaponList[i].sold) );
			// The fields set below tell this component which ship slot, weapon slot and weapon
			// code the row stands for.
			btnBuy.AddComponent<ButtonAssignAsWeaponry>();
			buttonAssignAsWeaponry = btnBuy.GetComponent<ButtonAssignAsWeaponry>();
			buttonAssignAsWeaponry.shipItemIndex = currentShipIndex;
			buttonAssignAsWeaponry.weaponItemIndex = i;
			buttonAssignAsWeaponry.weaponItemCode = Configs.shipConfig[currentShipIndex].storeItem.weaponList[i].code;
			
			GameObject txtSold = item.transform.Find("TextItemSold").gameObject;
			sellListSoldText[i] = txtSold;
			txtSold.SetActive( Configs.shipConfig[currentShipIndex].storeItem.weaponList[i].sold );
			item.SetActive( true );
			sellList[i] = item;
		}
	}
	
	public void PlayUpgradeSFX(){
		// Plays only when the sound-effects option is on, and needs an AudioSource on this object.
		if( Configs.optionUseSFX ) gameObject.GetComponent<AudioSource>().Play();
	}
}
