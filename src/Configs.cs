/*
 * Holds the game's settings, ship stats, shop catalogue and player balances in static fields, and
 * reads and writes them through two XML documents. CreateDefaultConfiguration builds the three
 * ships and then calls CreateDefaultStoreItem. That method fills the shop arrays and then calls
 * LoadInventory and LoadConfiguration, so saved values overwrite the defaults only after every
 * array they index exists. SaveAfterBuyItem encodes the inventory through EncryptionHelper, keyed
 * by the device serial, while SaveConfiguration writes plain XML. On Android both save methods
 * also copy the file to a per-device folder, which the loaders read only when the first copy comes
 * back empty.
 */
using UnityEngine;
using System.Xml.Linq;
using System.Text;
using System.Xml;
using System.IO;

public class Configs
{
    /// <summary>
    /// Per-weapon-slot flags for one ship, kept in ShipConfig.weaponList and indexed by weapon
    /// number; both flags are saved and loaded per slot.
    /// </summary>
    public struct ItemPacket
    {
		public bool unlocked;
		public bool used;
    }

	/// <summary>
	/// Stats and loadout of one ship. The three instances live in shipConfig, and the save and load
	/// loops address them by position 0 to 2.
	/// </summary>
	public struct ShipConfig
	{
		public bool available;
		public string name;
		public int weapon0, weapon1;
		public int healthBase, healthAddition;
		public int regenerationBase, regenerationAddition;
		public int regenerationEach;
		/// <summary>
		/// Created with 8 entries per ship and indexed by the PlayerAct weapon constants, so those
		/// constants must fall in 0–7.
		/// </summary>
		public ItemPacket[] weaponList;
        /// <summary>
        /// Per-ship upgrades; CreateDefaultStoreItem fills its healthUpgrade, regenUpgrade and
        /// weaponList entries, and their sold flags are persisted per ship.
        /// </summary>
        public StoreItemPerShip storeItem;
        public string description;
    }
	
	/// <summary>
	/// One shop entry with two prices (point and coin), a display colour and a persisted sold flag;
	/// code is set only for the entries in shipWeaponList, where it equals the array index.
	/// </summary>
	public struct StoreItem
	{
		public string name;
		public string description;
        public long point;
		public long coin;
		public bool sold;
        public Color titleColor;
        public int code;
	}

	/// <summary>
	/// Not read or written by any method shown here.
	/// </summary>
	public static bool secretUnlocked = false;
	public static bool optionUseSFX = true;
	public static bool optionUseBGM = true;
	/// <summary>
	/// Saved and restored with the inventory, together with highScore, coin, point and
	/// shipSelectedIndex.
	/// </summary>
	public static int playerLife = 0;
	public static long highScore = 0;
	public static long coin = 0;
	public static long point = 0;
	public static int shipSelectedIndex = 0;
	/// <summary>
	/// Unlike shipSelectedIndex, this value is not part of the saved inventory.
	/// </summary>
	public static int shipWeaponSelected = 0;
	/// <summary>
	/// Sized for three ships; the save, load and default loops hard-code 3, so this length must
	/// stay in step with them.
	/// </summary>
	public static ShipConfig[] shipConfig = new ShipConfig[3];    
	/// <summary>
	/// Guard flag set by CreateDefaultConfiguration so that repeated calls do nothing.
	/// </summary>
	public static bool defaultValueCreated = false;

	public static bool defaultStoreItemCreated = false;
	/// <summary>
	/// Entries 0 and 1 hold the two ship purchases; their sold flags are saved in the inventory as
	/// attributes shipStoreItem0sold and shipStoreItem1sold.
	/// </summary>
	public static StoreItem[] shipStoreItem = new StoreItem[2];
	/// <summary>
	/// Five levels of extra lives; the loops read Length, so resizing changes how many sold flags
	/// are written and read.
	/// </summary>
	public static StoreItem[] shipStoreLifeItem = new StoreItem[5];
	/// <summary>
	/// Catalogue of all eight weapons indexed by weapon number; each ship's storeItem.weaponList[0]
	/// gets a copy of one of these entries.
	/// </summary>
	public static StoreItem[] shipWeaponList = new StoreItem[8];

	/// <summary>
	/// Builds the three default ships by reusing one struct value, then runs the shop setup and the
	/// loads. The flag is set before any work, so a call made during setup returns at once.
	/// </summary>
	public static void CreateDefaultConfiguration()
	{
        if (defaultValueCreated == true)
			return;
        defaultValueCreated = true;
        
		// ShipConfig is a struct, so each assignment into shipConfig copies it and later edits to
		// tempship do not reach ships already stored.
		ShipConfig tempship = new ShipConfig();
        
		tempship.available = true;
		tempship.name = "Attacker";
        tempship.description = "Fast ship, high technology attack weapon and has 1 free life";
		tempship.weapon0 = PlayerAct.WEAPON_LASER;
		tempship.weapon1 = PlayerAct.WEAPON_NONE;
		tempship.healthBase = 100;
		tempship.healthAddition = 0;
		tempship.regenerationBase = 1;
		tempship.regenerationAddition = 0;
		tempship.regenerationEach = 5;
		// A fresh array is needed for each ship: arrays are references, so reusing the previous
		// one would make all three ships share the same unlock flags.
		tempship.weaponList = new ItemPacket[8];
		// The starting weapon is unlocked and in use; the slot picked by weapon1 is then set to
		// false on both flags.
		tempship.weaponList[tempship.weapon0].unlocked = true;
		tempship.weaponList[tempship.weapon0].used = true;
		tempship.weaponList[tempship.weapon1].unlocked = false;
		tempship.weaponList[tempship.weapon1].used = false;
		// Each ship gets its own store-item object here, before CreateDefaultStoreItem fills in
		// its upgrade lists.
		tempship.storeItem = new StoreItemPerShip();
		shipConfig[0] = tempship;

		// Ships 1 and 2 start unavailable; the available flag is persisted, so the loaded
		// inventory decides whether they are usable.
		tempship.available = false;
		tempship.name = "Supporter";
        tempship.description = "Have an ability to x2 points that got.";
		tempship.weapon0 = PlayerAct.WEAPON_CANON;
		tempship.weapon1 = PlayerAct.WEAPON_NONE;
		tempship.healthBase = 110;
		tempship.healthAddition = 0;
		tempship.regenerationBase = 1;
		tempship.regenerationAddition = 0;
		tempship.regenerationEach = 4;
		tempship.weaponList = new ItemPacket[8];
		tempship.weaponList[tempship.weapon0].unlocked = true;
		tempship.weaponList[tempship.weapon0].used = true;
		tempship.weaponList[tempship.weapon1].unlocked = false;
		tempship.weaponList[tempship.weapon1].used = false;
		tempship.storeItem = new StoreItemPerShip();
		shipConfig[1] = tempship;

		tempship.available = false;
		tempship.name = "Defender";
        tempship.description = "Good in defense and high technology defense weapon.";
		tempship.weapon0 = PlayerAct.WEAPON_BLASTER;
		tempship.weapon1 = PlayerAct.WEAPON_NONE;
		tempship.healthBase = 130;
		tempship.healthAddition = 0;
		tempship.regenerationBase = 1;
		tempship.regenerationEach = 3;
		tempship.regenerationAddition = 0;
		tempship.weaponList = new ItemPacket[8];
		tempship.weaponList[tempship.weapon0].unlocked = true;
		tempship.weaponList[tempship.weapon0].used = true;
		tempship.weaponList[tempship.weapon1].unlocked = false;
		tempship.weaponList[tempship.weapon1].used = false;
		tempship.storeItem = new StoreItemPerShip();
		shipConfig[2] = tempship;

        // The shop setup runs after all three ships are stored, because its per-ship loop reads
        // shipConfig[i].storeItem.
        CreateDefaultStoreItem();
	}

	/// <summary>
	/// Fills the ship, life and weapon shop entries and each ship's upgrade lists, then loads saved
	/// state over them. Its own flag makes repeated calls do nothing.
	/// </summary>
	public static void CreateDefaultStoreItem()
    {
        if (defaultStoreItemCreated == true)
            return;
        defaultStoreItemCreated = true;

        // StoreItem is a struct, so each entry is copied into temp, edited and written back; the
        // write-back is what stores the change.
        StoreItem temp = shipStoreItem[0];
        temp.name = "Supporter Ship";
        temp.description = "Have an ability to x2 points that got";        
        temp.point = 30000;
        temp.coin = 250;
        temp.sold = false;
        temp.titleColor = new Color(0.76f, 0.33f, 1f, 0.67f);
        shipStoreItem[0] = temp;

        temp = shipStoreItem[1];
        temp.name = "Defender Ship";
        temp.description = "Good in defense & high tech defense weapon";
        temp.point = 30000;
        temp.coin = 250;
        temp.sold = false;
        temp.titleColor = new Color(0f, 0.57f, 1f, 0.67f);
        shipStoreItem[1] = temp;

        // Each life level costs more than the one before it: 15000 points / 10 coins at level 1,
        // rising to 500000 / 500 for the top level.
        temp = shipStoreLifeItem[0];
        temp.name = "Life Lv.1";
        temp.description = "1 extra life can be used at continue";
        temp.point = 15000;
        temp.coin = 10;
        temp.sold = false;
        temp.titleColor = new Color(0.29f, 1f, 0f, 0.67f);
        shipStoreLifeItem[0] = temp;

        temp = shipStoreLifeItem[1];
        temp.name = "Life Lv.2";
        temp.description = "2 extra life can be used at continue";
        temp.point = 50000;
        temp.coin = 50;
        temp.sold = false;
        temp.titleColor = new Color(0.29f, 1f, 0f, 0.67f);
        shipStoreLifeItem[1] = temp;

        temp = shipStoreLifeItem[2];
        temp.name = "Life Lv.3";
        temp.description = "3 extra life can be used at continue";
        temp.point = 100000;
        temp.coin = 100;
        temp.sold = false;
        temp.titleColor = new Color(0.29f, 1f, 0f, 0.67f);
        shipStoreLifeItem[2] = temp;

        temp = shipStoreLifeItem[3];
        temp.name = "Life Lv.4";
        temp.description = "4 extra life can be used at continue";
        temp.point = 250000;
        temp.coin = 250;
        temp.sold = false;
        temp.titleColor = new Color(0.29f, 1f, 0f, 0.67f);
        shipStoreLifeItem[3] = temp;

        temp = shipStoreLifeItem[4];
        temp.name = "Life Max";
        temp.description = "5 extra life can be used at continue";
        temp.point = 500000;
        temp.coin = 500;
        temp.sold = false;
        temp.titleColor = new Color(0.29f, 1f, 0f, 0.67f);
        shipStoreLifeItem[4] = temp;

        // For each ship, sc is a copy of shipConfig[i]; all edits go to that copy and are stored
        // by the assignment at the end of the loop body.
        ShipConfig sc;
        for (int i = 0; i < 3; i++)
        {   
            sc = shipConfig[i];
            switch (i)
            {
                case 0:
                    // The number of health levels differs per ship: 5 for ship 0, 4 for ship 1 and
                    // 2 for ship 2. The save and load loops use healthUpgrade.Length, so they
                    // follow these sizes.
                    sc.storeItem.healthUpgrade = new StoreItem[5];
                    sc.storeItem.healthUpgrade[0] = new StoreItem();
                    temp = sc.storeItem.healthUpgrade[0];
                    temp.name = "Health Lv.1";
                    temp.description = "+10 points HP";
                    temp.point = 5000;
                    temp.coin = 5;
                    temp.sold = false;
                    temp.titleColor = new Color(0f, 0.57f, 1f, 0.67f);
                    sc.storeItem.healthUpgrade[0] = temp;

                    sc.storeItem.healthUpgrade[1] = new StoreItem();
                    temp = sc.storeItem.healthUpgrade[1];
                    temp.name = "Health Lv.2";
                    temp.description = "+20 points HP";
                    temp.point = 10000;
                    temp.coin = 15;
                    temp.sold = false;
                    temp.titleColor = new Color(0f, 0.57f, 1f, 0.67f);
                    sc.storeItem.healthUpgrade[1] = temp;

                    sc.storeItem.healthUpgrade[2] = new StoreItem();
                    temp = sc.storeItem.healthUpgrade[2];
                    temp.name = "Health Lv3";
                    temp.description = "+30 points HP";
                    temp.point = 15000;
                    temp.coin = 25;
                    temp.sold = false;
                    temp.titleColor = new Color(0f, 0.57f, 1f, 0.67f);
                    sc.storeItem.healthUpgrade[2] = temp;

                    sc.storeItem.healthUpgrade[3] = new StoreItem();
                    temp = sc.storeItem.healthUpgrade[2];
                    temp.name = "Health Lv.4";
                    temp.description = "+40 points HP";
                    temp.point = 20000;
                    temp.coin = 35;
                    temp.sold = false;
                    temp.titleColor = new Color(0f, 0.57f, 1f, 0.67f);
                    sc.storeItem.healthUpgrade[3] = temp;

                    sc.storeItem.healthUpgrade[4] = new StoreItem();
                    temp = sc.storeItem.healthUpgrade[2];
                    temp.name = "Health Max";
                    temp.description = "+50 points HP";
                    temp.point = 25000;
                    temp.coin = 45;
                    temp.sold = false;
                    temp.titleColor = new Color(0f, 0.57f, 1f, 0.67f);
                    sc.storeItem.healthUpgrade[4] = temp;
                    break;

                case 1:
                    // Ship 1 has four health levels; its prices start at 10000 points, where ship
                    // 0 starts at 5000.
                    sc.storeItem.healthUpgrade = new StoreItem[4];
                    sc.storeItem.healthUpgrade[0] = new StoreItem();
                    temp = sc.storeItem.healthUpgrade[0];
                    temp.name = "Health Lv.1";
                    temp.description = "+10 points HP";
                    temp.point = 10000;
                    temp.coin = 5;
                    temp.sold = false;
                    temp.titleColor = new Color(0f, 0.57f, 1f, 0.67f);
                    sc.storeItem.healthUpgrade[0] = temp;

                    sc.storeItem.healthUpgrade[1] = new StoreItem();
                    temp = sc.storeItem.healthUpgrade[1];
                    temp.name = "Health Lv.2";
                    temp.description = "+20 points HP";
                    temp.point = 15000;
                    temp.coin = 15;
                    temp.sold = false;
                    temp.titleColor = new Color(0f, 0.57f, 1f, 0.67f);
                    sc.storeItem.healthUpgrade[1] = temp;

                    sc.storeItem.healthUpgrade[2] = new StoreItem();
                    temp = sc.storeItem.healthUpgrade[2];
                    temp.name = "Health Lv.3";
                    temp.description = "+30 points HP";
                    temp.point = 20000;
                    temp.coin = 25;
                    temp.sold = false;
                    temp.titleColor = new Color(0f, 0.57f, 1f, 0.67f);
                    sc.storeItem.healthUpgrade[2] = temp;

                    sc.storeItem.healthUpgrade[3] = new StoreItem();
                    temp = sc.storeItem.healthUpgrade[2];
                    temp.name = "Health Max";
                    temp.description = "+40 points HP";
                    temp.point = 25000;
                    temp.coin = 35;
                    temp.sold = false;
                    temp.titleColor = new Color(0f, 0.57f, 1f, 0.67f);
                    sc.storeItem.healthUpgrade[3] = temp;

                    break;

                case 2:
                    // Ship 2 has two health levels, starting at 15000 points.
                    sc.storeItem.healthUpgrade = new StoreItem[2];
                    sc.storeItem.healthUpgrade[0] = new StoreItem();
                    temp = sc.storeItem.healthUpgrade[0];
                    temp.name = "Health Lv.1";
                    temp.description = "+10 points HP";
                    temp.point = 15000;
                    temp.coin = 5;
                    temp.sold = false;
                    temp.titleColor = new Color(0f, 0.57f, 1f, 0.67f);
                    sc.storeItem.healthUpgrade[0] = temp;

                    sc.storeItem.healthUpgrade[1] = new StoreItem();
                    temp = sc.storeItem.healthUpgrade[1];
                    temp.name = "Health Max";
                    temp.description = "+20 points HP";
                    temp.point = 20000;
                    temp.coin = 15;
                    temp.sold = false;
                    temp.titleColor = new Color(0f, 0.57f, 1f, 0.67f);
                    sc.storeItem.healthUpgrade[1] = temp;

                    break;
            }

            // Every ship gets the same two regeneration upgrades, writing into the regenUpgrade
            // array held by sc.storeItem.
            sc.storeItem.regenUpgrade[0] = new StoreItem();
            temp = sc.storeItem.regenUpgrade[0];
            temp.name = "Regen Plus";
            temp.description = "+1 regeneration point";
            temp.point = 7500;
            temp.coin = 7;
            temp.sold = false;
            temp.titleColor = new Color(0.29f, 1f, 0f, 0.67f);
            sc.storeItem.regenUpgrade[0] = temp;

            sc.storeItem.regenUpgrade[1] = new StoreItem();
            temp = sc.storeItem.regenUpgrade[1];
            temp.name = "Regen Max";
            temp.description = "+2 regeneration point";
            temp.point = 15000;
            temp.coin = 150;
            temp.sold = false;
            temp.titleColor = new Color(0.29f, 1f, 0f, 0.67f);
            sc.storeItem.regenUpgrade[1] = temp;

            // Stores the edited copy back; without this line none of the upgrade lists built above
            // would reach shipConfig.
            shipConfig[i] = sc;
        }

		// Entries 0 and 7 carry point and coin prices far above the other weapons, which range
		// from 50000 to 110000 points.
		temp = shipWeaponList[0];
		temp.code = 0;
        temp.name = "INSANE...";
        temp.description = "What better than nothing?";
        temp.point = 9999999999;
        temp.coin = 9999999999;
        temp.sold = false;
        temp.titleColor = Color.black;
        shipWeaponList[0] = temp;
                  
        temp = shipWeaponList[1];
		temp.code = 1;
        temp.name = "Blaster Gun";
        temp.description = "Power: 45-80   Max Lv. 4";
        temp.point = 110000;
        temp.coin = 350;
        temp.sold = false;
        temp.titleColor = new Color(1f, 0.57f, 0f, 0.67f);
        shipWeaponList[1] = temp;

        temp = shipWeaponList[2];
		temp.code = 2;
        temp.name = "Diamond Missile";
        temp.description = "Power: 40-70   Max Lv. 4";
        temp.point = 68000;
        temp.coin = 350;
        temp.sold = false;
        temp.titleColor = new Color(1f, 0.57f, 0f, 0.67f);
        shipWeaponList[2] = temp;

        temp = shipWeaponList[3];
		temp.code = 3;
        temp.name = "Laser";
        temp.description = "Power: 40-70   Max Lv. 4";
        temp.point = 65000;
        temp.coin = 350;
        temp.sold = false;
        temp.titleColor = new Color(1f, 0.57f, 0f, 0.67f);
        shipWeaponList[3] = temp;

        temp = shipWeaponList[4];
		temp.code = 4;
        temp.name = "Planetary Canon";
        temp.description = "Power: 38-75   Max Lv. 3";
        temp.point = 88000;
        temp.coin = 350;
        temp.sold = false;
        temp.titleColor = new Color(1f, 0.57f, 0f, 0.67f);
        shipWeaponList[4] = temp;

        temp = shipWeaponList[5];
		temp.code = 5;
        temp.name = "Bomb Launcher";
        temp.description = "Power: 28-40   Max Lv. 3";
        temp.point = 100000;
        temp.coin = 350;
        temp.sold = false;
        temp.titleColor = new Color(1f, 0.57f, 0f, 0.67f);
        shipWeaponList[5] = temp;

        temp = shipWeaponList[6];
		temp.code = 6;
        temp.name = "Canon Beam";
        temp.description = "Power: 26-38   Max Lv. 4";
        temp.point = 50000;
        temp.coin = 350;
        temp.sold = false;
        temp.titleColor = new Color(1f, 0.57f, 0f, 0.67f);
        shipWeaponList[6] = temp;

		temp = shipWeaponList[7];
		temp.code = 7;
        temp.name = "Xenopark Phoenix";
        temp.description = "Phoenix Reborn for Xenopark...";
        temp.point = 999999999;
        temp.coin = 999999999;
        temp.sold = false;
        temp.titleColor = new Color(1f, 0.57f, 0f, 0.67f);
        shipWeaponList[7] = temp;

        

        // Each ship's first store weapon slot gets a copy of one catalogue entry chosen by a
        // PlayerAct constant. Because StoreItem is a struct, later changes to shipWeaponList do
        // not reach these copies.
        shipConfig[0].storeItem.weaponList[0] = shipWeaponList[PlayerAct.WEAPON_DIAMOND];
        shipConfig[1].storeItem.weaponList[0] = shipWeaponList[PlayerAct.WEAPON_LAUNCHER];
        shipConfig[2].storeItem.weaponList[0] = shipWeaponList[PlayerAct.WEAPON_BEAM];

        // The loads run last so that values read from disk replace the defaults; any field missing
        // from the files keeps the default set above.
        LoadInventory();
        LoadConfiguration();
    }

	/// <summary>
	/// Writes the whole inventory as attributes on a single inventory element. Attribute names are
	/// built from indices, for example ship 1, weapon slot 3 gives shipConfig1_weaponList3unlocked,
	/// and LoadInventory must build exactly the same names.
	/// </summary>
	public static void SaveAfterBuyItem()
	{
		int i, j;

		StringBuilder sb = new StringBuilder();
		// The writer targets the StringBuilder, so the XML text exists only in memory until Close
		// is called.
		XmlWriter writer = XmlWriter.Create(sb);
		writer.WriteStartDocument();
		writer.WriteStartElement("inventory");
		
		writer.WriteAttributeString("point", point.ToString() );
		writer.WriteAttributeString("coin", coin.ToString() );
		writer.WriteAttributeString("highScore", highScore.ToString() );
		writer.WriteAttributeString("playerLife", playerLife.ToString() );
		writer.WriteAttributeString("shipSelectedIndex", shipSelectedIndex.ToString());

		// The number of life-item flags written follows the array length, so LoadInventory must
		// read with the same length.
		for (i = 0; i < shipStoreLifeItem.Length; i ++)
		{
			writer.WriteAttributeString("shipStoreLifeItem" + i.ToString() + "sold", shipStoreLifeItem[i].sold.ToString());
		}

		for (i = 0; i < shipStoreItem.Length; i ++)
		{
			writer.WriteAttributeString("shipStoreItem" + i.ToString() + "sold", shipStoreItem[i].sold.ToString());
		}

		// Ship count is fixed at 3 here and in LoadInventory.
		for (i = 0; i < 3; i ++)
		{
			writer.WriteAttributeString("shipConfig" + i.ToString() + "_available", shipConfig[i].available.ToString() );
			writer.WriteAttributeString( "shipConfig" + i.ToString() + "_healthAddition", shipConfig[i].healthAddition.ToString() );
			writer.WriteAttributeString( "shipConfig" + i.ToString() + "_regenerationAddition", shipConfig[i].regenerationAddition.ToString() );
            writer.WriteAttributeString( "shipConfig" + i.ToString() + "_weapon0", shipConfig[i].weapon0.ToString() );
            writer.WriteAttributeString( "shipConfig" + i.ToString() + "_weapon1", shipConfig[i].weapon1.ToString() );

            // Each weapon slot gets an unlocked and a used attribute, so eight slots give 16
            // attributes per ship.
            for (j = 0; j < shipConfig[i].weaponList.Length; j++ )
			{
				writer.WriteAttributeString( "shipConfig" + i.ToString() + "_weaponList" + j.ToString() + "unlocked", shipConfig[i].weaponList[j].unlocked.ToString() );
				writer.WriteAttributeString( "shipConfig" + i.ToString() + "_weaponList" + j.ToString() + "used", shipConfig[i].weaponList[j].used.ToString() );
			}

            for (j = 0; j < shipConfig[i].storeItem.healthUpgrade.Length; j++)
            {
                writer.WriteAttributeString("shipConfig" + i.ToString() + "_healthUpgrade" + j.ToString() + "sold", shipConfig[i].storeItem.healthUpgrade[j].sold.ToString());
            }

            for (j = 0; j < shipConfig[i].storeItem.regenUpgrade.Length; j++)
            {
                writer.WriteAttributeString("shipConfig" + i.ToString() + "_regenUpgrade" + j.ToString() + "sold", shipConfig[i].storeItem.regenUpgrade[j].sold.ToString());
            }

            // The store weapon flags share the _weaponList prefix with the slot flags but end in
            // sold, which keeps their names apart from the unlocked and used names.
            for (j = 0; j < shipConfig[i].storeItem.weaponList.Length; j++)
            {
                writer.WriteAttributeString("shipConfig" + i.ToString() + "_weaponList" + j.ToString() + "sold", shipConfig[i].storeItem.weaponList[j].sold.ToString());
            }
		}
		
		// WriteEndDocument closes the open inventory element, and Close flushes the writer so that
		// sb holds the complete XML before it is read.
		writer.WriteEndDocument();
		writer.Close();
		// The serial that keys the encoding here must match the one LoadInventory passes to
		// Decrypt, or the saved file cannot be read back.
		string data = EncryptionHelper.Encrypt(sb.ToString(), AndroidInfo.GetSerial());
        // The primary copy goes to Unity's persistent data path; LoadInventory reads this one
        // first.
        StringHelper.SaveString(Application.persistentDataPath, "inventory.dat", data);

        // On Android a second copy goes to a folder named after the device serial. CreateDirectory
        // does nothing if the folder already exists.
        if (Application.platform == RuntimePlatform.Android)
        {
            string directory = "/sdcard/data/oldschool.air.assault/" + AndroidInfo.GetSerial();
            System.IO.Directory.CreateDirectory(directory);
            StringHelper.SaveString(directory, "inventory.dat", data);
        }
    }

    /// <summary>
    /// Saves the two audio options as attributes on a config element. Unlike the inventory, this
    /// file is written as plain XML without encoding.
    /// </summary>
    public static void SaveConfiguration()
    {
        StringBuilder sb = new StringBuilder();
        XmlWriter writer = XmlWriter.Create(sb);
        writer.WriteStartDocument();
        writer.WriteStartElement("config");

		writer.WriteAttributeString("optionUseSFX", optionUseSFX.ToString() );
		writer.WriteAttributeString("optionUseBGM", optionUseBGM.ToString() );

        writer.WriteEndDocument();
        writer.Close();
        // bool.ToString produces True or False, which bool.Parse in LoadConfiguration accepts
        // back.
        string data = sb.ToString();
        StringHelper.SaveString(Application.persistentDataPath, "config.xml", data);

        if (Application.platform == RuntimePlatform.Android)
        {
            string directory = "/sdcard/data/oldschool.air.assault/" + AndroidInfo.GetSerial();
            System.IO.Directory.CreateDirectory(directory);
            StringHelper.SaveString(directory, "config.xml", data);
        }
    }

	/// <summary>
	/// Restores the inventory written by SaveAfterBuyItem. An empty file, failed decoding or failed
	/// parsing each return early, leaving the in-memory defaults untouched.
	/// </summary>
	public static void LoadInventory()
	{
        string data = StringHelper.LoadString(Application.persistentDataPath, "inventory.dat");
        // An empty result from the persistent path counts as no file; only then, and only on
        // Android, is the per-device copy tried.
        if (data.Length == 0 && Application.platform == RuntimePlatform.Android)
        {
            string directory = "/sdcard/data/oldschool.air.assault/" + AndroidInfo.GetSerial();
            data = StringHelper.LoadString(directory, "inventory.dat");
        }
        // With no data in either place, the current defaults stay in force.
        if (data.Length == 0)
            return;

        string raw;
        // An exception from Decrypt is turned into an empty string, so it is handled by the same
        // empty check as missing data.
        try
        {
            raw = EncryptionHelper.Decrypt(data, AndroidInfo.GetSerial());
        }
        catch
        {
            raw = string.Empty;
        }

		if (raw.Length == 0)
		{
			Debug.Log ("can't unpack >> inventory.dat");
			return;
		}

		// XElement.Parse throws on malformed text; the catch logs the decoded text and returns
		// before any field is changed.
		XElement root = null;
		try
		{
			root = XElement.Parse( raw );
		}
		catch
		{
			Debug.Log ("failed to parse >> inventory.dat");
			Debug.Log ("data = " + raw);
            return;
		}

		// Each value sits in its own try block: a missing attribute makes Attribute return null,
		// so .Value throws, and a bad number makes Parse throw. Either way only that one field
		// keeps its previous value, and loading goes on.
		try
		{
			point = long.Parse(root.Attribute( "point" ).Value);
		}
		catch
		{
			Debug.Log ("failed to aquire: point");
		}

		try
		{
			coin = long.Parse(root.Attribute( "coin" ).Value);
		}
		catch
		{
			Debug.Log ("failed to aquire: coin");
		}

		try
		{
			highScore = long.Parse(root.Attribute( "highScore" ).Value);
		}
		catch
		{
			Debug.Log ("failed to aquire: highScore");
		}

		try
		{
			playerLife = int.Parse(root.Attribute( "playerLife" ).Value);
		}
		catch
		{
			Debug.Log ("failed to aquire: playerLife");
		}
        
		try
		{
			shipSelectedIndex = int.Parse(root.Attribute ( "shipSelectedIndex" ).Value);
		}
		catch
		{
			Debug.Log ("failed to aquire: shipSelectedIndex");
		}

		// Loop bounds come from the current in-memory array lengths, not from the file. Flags
		// absent from the file keep their defaults, and extra attributes in the file are ignored.
		int i, j;

		for (i = 0; i < shipStoreLifeItem.Length; i ++)
		{
			try
			{
                shipStoreLifeItem[i].sold = bool.Parse(root.Attribute("shipStoreLifeItem" + i.ToString() + "sold").Value);
			}
			catch
			{
				Debug.Log ("failed to aquire value");
			}
		}

		for (i = 0; i < shipStoreItem.Length; i ++)
		{
			try
			{
                shipStoreItem[i].sold = bool.Parse(root.Attribute("shipStoreItem" + i.ToString() + "sold").Value);
			}
			catch
			{
				Debug.Log ("failed to aquire value");
			}
		}

		// Restores each ship's availability, additions, weapon choices and flags under the same
		// names SaveAfterBuyItem writes.
		for (i = 0; i < 3; i ++)
		{
			try
			{
                shipConfig[i].available = bool.Parse(root.Attribute("shipConfig" + i.ToString() + "_available").Value);
			}
			catch
			{
				Debug.Log ("failed to aquire value");
			}
			
			try
			{
                shipConfig[i].healthAddition = int.Parse(root.Attribute("shipConfig" + i.ToString() + "_healthAddition").Value);
			}
			catch
			{
				Debug.Log ("failed to aquire value");
			}
			
			try
			{
                shipConfig[i].regenerationAddition = int.Parse(root.Attribute("shipConfig" + i.ToString() + "_regenerationAddition").Value);
			}
			catch
			{
				Debug.Log ("failed to aquire value");
			}
			
			try
			{
                shipConfig[i].weapon0 = int.Parse(root.Attribute("shipConfig" + i.ToString() + "_weapon0").Value);
			}
			catch
			{
				Debug.Log ("failed to aquire value");
			}
			
			try
			{
                shipConfig[i].weapon1 = int.Parse(root.Attribute("shipConfig" + i.ToString() + "_weapon1").Value);
			}
			catch
			{
				Debug.Log ("failed to aquire value");
			}

			// For each slot, unlocked and used are read separately, so one bad attribute does not
			// stop the other from loading.
			for (j = 0; j < shipConfig[i].weaponList.Length; j ++)
			{
				try
				{
                    shipConfig[i].weaponList[j].unlocked = bool.Parse(root.Attribute("shipConfig" + i.ToString() + "_weaponList" + j.ToString() + "unlocked").Value);
				}
				catch
				{
					Debug.Log ("failed to aquire value");
				}
				
				try
				{
                    shipConfig[i].weaponList[j].used = bool.Parse(root.Attribute("shipConfig" + i.ToString() + "_weaponList" + j.ToString() + "used").Value);
				}
				catch
				{
					Debug.Log ("failed to aquire value");
				}
            }

            // healthUpgrade lengths differ per ship (5, 4 and 2), so this loop reads a different
            // number of attributes for each ship.
            for (j = 0; j < shipConfig[i].storeItem.healthUpgrade.Length; j++)
            {
                try
                {
                    shipConfig[i].storeItem.healthUpgrade[j].sold = bool.Parse(root.Attribute("shipConfig" + i.ToString() + "_healthUpgrade" + j.ToString() + "sold").Value);
                }
                catch
                {
                    Debug.Log("failed to aquire value");
                }
            }

            for (j = 0; j < shipConfig[i].storeItem.regenUpgrade.Length; j++)
            {
                try
                {
                    shipConfig[i].storeItem.regenUpgrade[j].sold = bool.Parse(root.Attribute("shipConfig" + i.ToString() + "_regenUpgrade" + j.ToString() + "sold").Value);
                }
                catch
                {
                    Debug.Log("failed to aquire value");
                }
            }

            for (j = 0; j < shipConfig[i].storeItem.weaponList.Length; j++)
            {
                try
                {
                    shipConfig[i].storeItem.weaponList[j].sold = bool.Parse(root.Attribute("shipConfig" + i.ToString() + "_weaponList" + j.ToString() + "sold").Value);
                }
                catch
                {
                    Debug.Log("failed to aquire value");
                }
            }
		}
	}

    /// <summary>
    /// Restores the audio options from config.xml with the same fallback order as LoadInventory,
    /// but parses the text directly without decoding.
    /// </summary>
    public static void LoadConfiguration()
    {
        string data = StringHelper.LoadString(Application.persistentDataPath, "config.xml");
        // The Android per-device copy is read only when the persistent-path file comes back empty.
        if (data.Length == 0 && Application.platform == RuntimePlatform.Android)
        {
            string directory = "/sdcard/data/oldschool.air.assault/" + AndroidInfo.GetSerial();
            data = StringHelper.LoadString(directory, "config.xml");
        }
        if (data.Length == 0)
            return;
        XElement root = null;
        // A parse failure logs and returns, leaving both options at their current values.
        try
        {
            root = XElement.Parse( data );
        }
        catch
        {
            Debug.Log ("failed to parse >> config.xml");
            return;
        }

		// Each option is parsed on its own, so a missing or invalid attribute leaves just that
		// option unchanged.
		try
		{
			optionUseSFX = bool.Parse(root.Attribute( "optionUseSFX" ).Value );
		}
		catch
		{
			Debug.Log ("failed to aquire: optionUseSFX");
		}
        
		try
		{
			optionUseBGM = bool.Parse(root.Attribute( "optionUseBGM" ).Value );
		}
		catch
		{
			Debug.Log ("failed to aquire: optionUseBGM");
		}
	}

}
