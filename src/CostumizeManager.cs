/*
 * Shows the ship customization screen for three ship slots, using the ship data and selected index
 * in Configs to paint the ship_N sprites, TextShip_N labels, small_box_N markers and the weapon,
 * health, regen and info texts. Awake builds the default configuration, then samples reference
 * colors from the scene, then paints. That order matters because RefreshDisplay overwrites the
 * very sprites and texts whose colors GrabColoring reads. The ship switch buttons change
 * Configs.shipSelectedIndex and call RefreshDisplay again.
 */
using UnityEngine;

public class CostumizeManager : MonoBehaviour
{
	/// <summary>
	/// Short weapon labels, indexed by a ship's weapon0 or weapon1 value. Entry 0 is the empty
	/// slot, and weaponNameLong holds the full label at the same index; each array has eight
	/// entries.
	/// </summary>
	public static string[] weaponName = {"-", "Blaster Gun", "Diamond M.", "Laser", "P. Canon", "Bomb L.", "Canon Beam", "X. Phoenix"};

	public static string[] weaponNameLong = {"None", "Blaster Gun", "Diamond Missile", "Laser", "Planetary Canon", "Bomb Launcher", "Canon Beam", "Xenopark Phoenix"};

	Color shipSelectedTextColor;
	Color shipAvailableTextColor;
	Color shipUnavailableTextColor;

	Color shipAvailableColor;
	Color shipNotSelectedColor;

	Color boxSelectedColor;
	Color boxNotSelectedColor;

	void Awake()
	{
		Configs.CreateDefaultConfiguration ();
		GrabColoring ();
		RefreshDisplay ();
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Slot 0 supplies the selected look and slot 1 the unselected look, so these objects must
	/// still hold their editor-set colors when this runs.
	/// </summary>
	public void GrabColoring()
	{
		shipAvailableColor = GameObject.Find("ship_0").GetComponent<SpriteRenderer>().color;
		shipNotSelectedColor = GameObject.Find("ship_1").GetComponent<SpriteRenderer>().color;

		shipAvailableTextColor = GameObject.Find("TextShip_0").GetComponent<UnityEngine.UI.Text>().color;
		shipSelectedTextColor = shipAvailableTextColor;
		shipUnavailableTextColor = GameObject.Find("TextShip_1").GetComponent<UnityEngine.UI.Text>().color;

		boxSelectedColor = GameObject.Find ("small_box_0").GetComponent<SpriteRenderer>().color;
		boxNotSelectedColor = GameObject.Find ("small_box_1").GetComponent<SpriteRenderer>().color;
	}

	public void RefreshDisplay()
	{
		int i, shipCount;
		string indexText;
		Configs.ShipConfig ship;

		// Fixed at three, so Configs.shipConfig needs at least three entries and the scene needs
		// ship_0 to ship_2 with their labels and boxes.
		shipCount = 3;

		for (i = 0; i < shipCount; i++)
		{

			indexText = i.ToString ();
			ship = Configs.shipConfig[i];

			if (ship.available)
			{
				if (i == Configs.shipSelectedIndex)
				{
					GameObject.Find ("ship_" + indexText).GetComponent<SpriteRenderer>().color = shipAvailableColor;

					GameObject.Find ("TextShip_" + indexText).GetComponent<UnityEngine.UI.Text>().text = ship.name;
					GameObject.Find ("TextShip_" + indexText).GetComponent<UnityEngine.UI.Text>().color = shipSelectedTextColor;
					
					GameObject.Find ("small_box_" + indexText).GetComponent<SpriteRenderer>().color = boxSelectedColor;

					// A weapon value outside 0 to 7 throws here.
					GameObject.Find ("TextWeaponName0").GetComponent<UnityEngine.UI.Text>().text = weaponName[ship.weapon0];
					GameObject.Find ("TextWeaponName1").GetComponent<UnityEngine.UI.Text>().text = weaponName[ship.weapon1];

					// A zero bonus shows only the base, for example 100; a bonus of 20 shows
					// "100+20".
					if (ship.healthAddition == 0)
						GameObject.Find ("TextHealthValue").GetComponent<UnityEngine.UI.Text>().text = ship.healthBase.ToString();
					else
						GameObject.Find ("TextHealthValue").GetComponent<UnityEngine.UI.Text>().text = ship.healthBase.ToString()
							+"+" + ship.healthAddition.ToString ();

					// With a base of 5 and an interval of 2 this reads "5 HP / 2 sec"; a bonus of
					// 3 makes it "5+3 HP / 2 sec".
					if (ship.regenerationAddition == 0)
						GameObject.Find ("TextRegenValue").GetComponent<UnityEngine.UI.Text>().text = ship.regenerationBase.ToString()
							+" HP / "+ship.regenerationEach.ToString ()+" sec";
					else
						GameObject.Find ("TextRegenValue").GetComponent<UnityEngine.UI.Text>().text = ship.regenerationBase.ToString()
							+"+" + ship.regenerationAddition.ToString ()+" HP / "+ship.regenerationEach.ToString ()+" sec";

					GameObject.Find ("TextShipInfo").GetComponent<UnityEngine.UI.Text>().text = ship.description;
				}
				else
				{
					GameObject.Find ("ship_" + indexText).GetComponent<SpriteRenderer>().color = shipNotSelectedColor;

					GameObject.Find ("TextShip_" + indexText).GetComponent<UnityEngine.UI.Text>().text = ship.name;
					GameObject.Find ("TextShip_" + indexText).GetComponent<UnityEngine.UI.Text>().color = shipUnavailableTextColor;

					GameObject.Find ("small_box_" + indexText).GetComponent<SpriteRenderer>().color = boxNotSelectedColor;
				}
			}
			else
			{
				// A locked ship is drawn as half-transparent black, and its real name is hidden.
				GameObject.Find ("ship_" + indexText).GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.5f);

				GameObject.Find ("TextShip_" + indexText).GetComponent<UnityEngine.UI.Text>().text = "Unavailable";
				GameObject.Find ("TextShip_" + indexText).GetComponent<UnityEngine.UI.Text>().color = shipUnavailableTextColor;

				GameObject.Find ("small_box_" + indexText).GetComponent<SpriteRenderer>().color = boxNotSelectedColor;
			}
		}
	}
}
