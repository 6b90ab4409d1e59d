/*
 * Save and load, menu music, the secret weapon toggle, quit, the hangar, the upgrade
 * shop and the weaponry shop, then the rules they rest on.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the menu scenes (MainMenu, Customize, ShipUpgrade, WeaponSelect) and how Configs saves
/// and loads. Most tests set values on Configs first, then Load a scene and step one frame so the
/// scene shows them. Restart stands in for a new launch: it puts the saved statics back and calls
/// CreateDefaultConfiguration, so anything that survives must have been read from the files in the
/// per-test data folder. Press clicks a button repeatedly without frames in between, and Buy
/// presses a shop row, answers the popup, then steps a frame so the row can refresh.
/// </summary>
public class MenuTests : GameTest
{
	static string Text(string name, int k = 1) => Find<Text>(name, k).text;

	/// <summary>
	/// True while the named object's AudioSource plays.
	/// </summary>
	static bool Playing(string name) => Find<AudioSource>(name).isPlaying;

	/// <summary>The game started again: the saved statics back to their first values, then loaded.</summary>
	static void Restart()
	{
		// Every value reset here is one the round-trip test saves. Whatever reads back after
		// CreateDefaultConfiguration therefore came from disk.
		Configs.defaultValueCreated = Configs.defaultStoreItemCreated = false;
		Configs.point = Configs.coin = Configs.highScore = 0;
		Configs.playerLife = Configs.shipSelectedIndex = 0;
		Configs.optionUseSFX = Configs.optionUseBGM = true;
		Configs.CreateDefaultConfiguration();
	}

	static void Press(string name, int times)
	{
		// No frames pass between clicks, so only the number of clicks counts.
		for (int i = 0; i < times; i++)
			Host.Click(Find(name));
	}

	/// <summary>Presses a shop's k-th buy button and answers the popup with the named button.</summary>
	static void Buy(int k, string answer)
	{
		// k picks the row (1-based) among the shop's ButtonBuy objects.
		Host.Click(Find("ButtonBuy", k));
		Host.Click(Find(answer));
		// This frame lets the shop redraw the row after the sale.
		Frames(1);
	}

	// ---- one test each ----

	[Fact]
	public void Save_and_load_progress_keeps_points_across_a_restart()
	{
		Load("Customize");
		Frames(1);
		Configs.point = 777;
		Configs.optionUseBGM = false;
		// The Back button writes the save and loads MainMenu; 13 frames are enough for the load to
		// be logged.
		Assert.Contains("loaded MainMenu", Run("click ButtonBack", "frames 13"));
		Assert.True(File.Exists(Path.Combine(dataPath, "inventory.dat")));

		Restart();
		Load("Customize");
		Frames(1);
		Assert.Equal("Point: 777", Text("TextPoint"));
		// The BGM option was saved along with the points and is read back after the restart.
		Assert.False(Configs.optionUseBGM);
	}

	[Fact]
	public void Menu_music_is_kept_across_scenes_once_and_follows_the_option()
	{
		Load("MainMenu");
		Frames(1);
		GameObject player = Find("BGMPlayer");
		Assert.True(Playing("BGMPlayer"));
		Load("Customize");
		Load("MainMenu");
		Frames(1);
		Assert.Single(Host.FindAll("BGMPlayer"));
		// Going back to MainMenu does not create a second player; the original object is the one
		// found.
		Assert.Same(player, Find("BGMPlayer"));
		Configs.optionUseBGM = false;
		// Changing the option takes effect within a single frame, in both directions.
		Frames(1);
		Assert.False(Playing("BGMPlayer"));
		Configs.optionUseBGM = true;
		Frames(1);
		Assert.True(Playing("BGMPlayer"));
	}

	[Fact]
	public void Menu_music_stays_silent_when_the_option_is_off()
	{
		Configs.optionUseBGM = false;
		Load("MainMenu");
		// With the option off before the scene loads, the music never starts.
		Frames(2);
		Assert.False(Playing("BGMPlayer"));
	}

	[Fact]
	public void Secret_toggles_on_every_23rd_press_and_arms_slot_1()
	{
		Load("MainMenu");
		Frames(1);
		// 22 presses do nothing. The 23rd turns the secret on, and each further 23 presses switch
		// it again.
		Press("Logo", 22);
		Assert.False(Configs.secretUnlocked);
		Press("Logo", 1);
		Assert.True(Configs.secretUnlocked);
		Assert.True(Playing("Logo"));
		Press("Logo", 23);
		Assert.False(Configs.secretUnlocked);
		Press("Logo", 23);
		Assert.True(Configs.secretUnlocked);

		Load("Stage");
		Frames(1);
		// With the secret on, the Stage puts weapon 7 in the empty second slot and regenerates 2
		// HP every 12 frames.
		Assert.Equal(7, PlayerAct.weaponSlot[1]);
		Assert.Equal(2f, PlayerAct.regenerationValue);
		Assert.Equal(12, PlayerAct.regenerationEach);
	}

	[Fact]
	public void Quit_waits_for_the_curtain_then_drops_the_music_and_quits()
	{
		Load("MainMenu");
		Frames(1);
		// Quit plays out over 12 frames; after the first 11 nothing has quit yet.
		Run("click ButtonQuit", "frames 11");
		Assert.False(Host.QuitRequested);
		Assert.NotEmpty(Host.FindAll("BGMPlayer"));
		Assert.Contains("quit", Run("frames 1"));
		// The curtain has turned to 180 degrees by the frame that logs "quit".
		Assert.Equal(180f, Find("Curtain").transform.rotation.eulerAngles.z, 1);
		Frames(1);
		// The music player is removed one frame after the quit.
		Assert.Empty(Host.FindAll("BGMPlayer"));
	}

	[Fact]
	public void Hangar_shows_ships_and_switches_to_an_available_one()
	{
		Configs.CreateDefaultConfiguration();
		Configs.shipConfig[2].available = true;
		Load("Customize");
		Frames(1);
		// Ship 1 is locked and drawn black at half alpha; ship 2 was unlocked above.
		Assert.Equal(new[] { "Attacker", "Unavailable", "Defender" }, new[] { Text("TextShip_0"), Text("TextShip_1"), Text("TextShip_2") });
		Assert.Equal(new Color(0, 0, 0, 0.5f), Find<SpriteRenderer>("ship_1").color);
		Assert.Equal(new[] { "Laser", "-", "100", "1 HP / 5 sec" },
			new[] { Text("TextWeaponName0"), Text("TextWeaponName1"), Text("TextHealthValue"), Text("TextRegenValue") });
		Assert.StartsWith("Fast ship", Text("TextShipInfo"));

		// Clicking a locked ship leaves the selection at 0.
		Host.Click(Find("ButtonSwitchShip1"));
		Assert.Equal(0, Configs.shipSelectedIndex);
		Host.Click(Find("ButtonSwitchShip2"));
		Assert.Equal(2, Configs.shipSelectedIndex);
		// "1 HP / 3 sec" matches Stage's 90 frames for this ship, at 30 frames a second, just as
		// 150 frames is 5 seconds.
		Assert.Equal(new[] { "Blaster Gun", "130", "1 HP / 3 sec" }, new[] { Text("TextWeaponName0"), Text("TextHealthValue"), Text("TextRegenValue") });
		Assert.Equal(Color.white, Find<SpriteRenderer>("ship_2").color);
		// The selected ship is drawn plain white, and the others white at half alpha.
		Assert.Equal(new Color(1, 1, 1, 0.5f), Find<SpriteRenderer>("ship_0").color);

		// After 13 frames the weapon choice is 1, and exactly one ShipWeaponryManager object
		// exists.
		Run("click ButtonWeapon1", "frames 13");
		Assert.Equal(1, Configs.shipWeaponSelected);
		Assert.Single(Host.FindAll("ShipWeaponryManager"));
	}

	[Fact]
	public void Upgrade_shop_sells_the_next_health_upgrade()
	{
		Configs.CreateDefaultConfiguration();
		Configs.point = 8000;
		Configs.coin = 10;
		Load("ShipUpgrade");
		Frames(1);
		// The second row holds the regeneration upgrade.
		Assert.Equal(new[] { "Health Lv.1", "5000 points", "5 coins" }, new[] { Text("TextItemName"), Text("TextItemPoint"), Text("TextItemCoin") });
		Assert.Equal("Regen Plus", Text("TextItemName", 2));

		Host.Click(Find("ButtonBuy"));
		Assert.Equal(Vector3.zero, Find("MenuConfirmation").transform.position);
		Run("click ButtonYes", "frames 1");
		// 8000 - 5000 = 3000 points and 10 - 5 = 5 coins; the first health level adds 10.
		Assert.Equal(3000, Configs.point);
		Assert.Equal(5, Configs.coin);
		Assert.Equal(10, Configs.shipConfig[0].healthAddition);
		Assert.True(Configs.shipConfig[0].storeItem.healthUpgrade[0].sold);
		Assert.Equal("Health Lv.2", Text("TextItemName"));
		// The header labels count toward the new totals, so they show them only after these 45
		// frames.
		Frames(45);
		Assert.Equal("Point: 3000", Text("TextPoint"));
		Assert.Equal("Coin: 5", Text("TextCoin"));
		Restart();
		// The sale and the new totals were saved, so they come back after a restart.
		Assert.True(Configs.shipConfig[0].storeItem.healthUpgrade[0].sold);
		Assert.Equal(3000, Configs.point);
	}

	[Fact]
	public void Weaponry_shop_sells_the_ships_store_weapon()
	{
		Configs.CreateDefaultConfiguration();
		Configs.point = 70000;
		Configs.coin = 400;
		Load("WeaponSelect");
		Frames(1);
		Assert.Equal(new[] { "Diamond Missile", "68000 points", "350 coins" }, new[] { Text("TextItemName"), Text("TextItemPoint"), Text("TextItemCoin") });

		Buy(1, "ButtonYes");
		// 70000 - 68000 = 2000 points and 400 - 350 = 50 coins; the weapon bought is entry 2 in
		// ship 0's list.
		Assert.Equal(2000, Configs.point);
		Assert.Equal(50, Configs.coin);
		Assert.True(Configs.shipConfig[0].weaponList[2].unlocked);
		Assert.True(Configs.shipConfig[0].storeItem.weaponList[0].sold);
		Assert.Empty(Host.FindAll("ButtonBuy"));
		// A sold row replaces its buy button with a sold label.
		Assert.Single(Host.FindAll("TextItemSold"));

		Configs.shipConfig[1].available = true;
		Configs.point = Configs.coin = 1000000;
		// Ship 2 is still locked, so this click changes nothing; the click on ship 1 then switches
		// the shop to ship 1's stock.
		Host.Click(Find("ButtonShip2"));
		Host.Click(Find("ButtonShip1"));
		Frames(1);
		Assert.Equal("Bomb Launcher", Text("TextItemName"));
		Assert.Single(Host.FindAll("ButtonBuy"));
		Assert.Equal(new Color(1, 1, 1, 0.5f), Find<Image>("ButtonShip0").color);
		Buy(1, "ButtonYes");
		Assert.True(Configs.shipConfig[1].weaponList[5].unlocked);
	}

	// ---- save and load ----

	[Fact]
	public void Save_and_load_round_trips_every_saved_value()
	{
		Configs.CreateDefaultConfiguration();
		Configs.point = 123456;
		Configs.coin = 789;
		Configs.highScore = 4242;
		Configs.playerLife = 3;
		Configs.shipSelectedIndex = 2;
		Configs.optionUseSFX = false;
		Configs.optionUseBGM = false;
		Configs.shipStoreLifeItem[4].sold = true;
		Configs.shipStoreItem[1].sold = true;
		Configs.shipConfig[1].available = true;
		Configs.shipConfig[1].healthAddition = 40;
		Configs.shipConfig[1].regenerationAddition = 2;
		Configs.shipConfig[1].weapon0 = 5;
		Configs.shipConfig[1].weapon1 = 6;
		Configs.shipConfig[1].weaponList[6].unlocked = true;
		Configs.shipConfig[1].weaponList[6].used = true;
		Configs.shipConfig[1].storeItem.healthUpgrade[3].sold = true;
		Configs.shipConfig[1].storeItem.regenUpgrade[1].sold = true;
		Configs.shipConfig[2].storeItem.weaponList[0].sold = true;
		// Both save calls run, because the values set above are spread over both writes.
		Configs.SaveAfterBuyItem();
		Configs.SaveConfiguration();

		Restart();
		Assert.Equal(new long[] { 123456, 789, 4242, 3, 2 },
			new long[] { Configs.point, Configs.coin, Configs.highScore, Configs.playerLife, Configs.shipSelectedIndex });
		Assert.False(Configs.optionUseSFX);
		Assert.False(Configs.optionUseBGM);
		Assert.True(Configs.shipStoreLifeItem[4].sold);
		Assert.False(Configs.shipStoreLifeItem[0].sold);
		Assert.True(Configs.shipStoreItem[1].sold);
		Configs.ShipConfig ship = Configs.shipConfig[1];
		Assert.True(ship.available);
		Assert.False(Configs.shipConfig[2].available);
		Assert.Equal(new[] { 40, 2, 5, 6 }, new[] { ship.healthAddition, ship.regenerationAddition, ship.weapon0, ship.weapon1 });
		Assert.True(ship.weaponList[6].unlocked && ship.weaponList[6].used);
		// Entry 4 of ship 1's list is unlocked by default and entry 5 is not, so the restart must
		// keep those defaults as well as the changes.
		Assert.True(ship.weaponList[4].unlocked);
		Assert.False(ship.weaponList[5].unlocked);
		Assert.True(ship.storeItem.healthUpgrade[3].sold);
		Assert.False(ship.storeItem.healthUpgrade[2].sold);
		Assert.True(ship.storeItem.regenUpgrade[1].sold);
		Assert.True(Configs.shipConfig[2].storeItem.weaponList[0].sold);
		Assert.False(Configs.shipConfig[0].storeItem.weaponList[0].sold);
	}

	[Fact]
	public void Missing_files_leave_the_defaults_and_the_saved_inventory_is_encrypted()
	{
		Configs.point = 5;
		Configs.optionUseBGM = false;
		// With no save files yet, the values already in memory stay as they are.
		Configs.CreateDefaultConfiguration();
		Assert.Equal(5, Configs.point);
		Assert.False(Configs.optionUseBGM);
		Assert.True(Configs.shipConfig[0].available);
		Assert.Equal(3, Configs.shipConfig[0].weapon0);

		Configs.SaveAfterBuyItem();
		string data = File.ReadAllText(Path.Combine(dataPath, "inventory.dat"));
		// The file does not contain the field names in plain text; decrypting it with the same key
		// brings back the point attribute.
		Assert.DoesNotContain("point", data);
		Assert.Contains("point=\"5\"", EncryptionHelper.Decrypt(data, "Not Android"));
	}

	[Fact]
	public void Hangar_shows_bought_health_and_regeneration()
	{
		Configs.CreateDefaultConfiguration();
		Configs.shipConfig[0].healthAddition = 20;
		Configs.shipConfig[0].regenerationAddition = 2;
		Load("Customize");
		// The base value and the bought addition are shown separately, joined by a plus.
		Assert.Equal("100+20", Text("TextHealthValue"));
		Assert.Equal("1+2 HP / 5 sec", Text("TextRegenValue"));
	}

	// ---- shops ----

	[Theory]
	[InlineData(0, 0, "5000 points", "Regen Plus", false)]
	[InlineData(2, 1, "15000 points", "Regen Max", false)]
	[InlineData(5, 2, "25000 points", "Regen Max", true)]
	public void Upgrade_shop_shows_the_first_unsold_level_or_the_last_once_all_are_sold(int healthSold, int regenSold, string healthPrice, string regen, bool allSold)
	{
		Configs.CreateDefaultConfiguration();
		for (int i = 0; i < healthSold; i++)
			Configs.shipConfig[0].storeItem.healthUpgrade[i].sold = true;
		for (int i = 0; i < regenSold; i++)
			Configs.shipConfig[0].storeItem.regenUpgrade[i].sold = true;
		Load("ShipUpgrade");
		Assert.Equal(healthPrice, Text("TextItemPoint"));
		Assert.Equal(regen, Text("TextItemName", 2));
		Assert.Equal(allSold ? 0 : 2, Host.FindAll("ButtonBuy").Count);
		Assert.Equal(allSold ? 2 : 0, Host.FindAll("TextItemSold").Count);
	}

	/// <summary>
	/// Each pair sits on the price line and falls one short in either points or coins. Row 1 costs
	/// 5000 points and 5 coins, row 2 costs 7500 and 7, and the weapon costs 68000 and 350.
	/// </summary>
	[Theory]
	[InlineData("ShipUpgrade", 1, 4999, 5)]
	[InlineData("ShipUpgrade", 1, 5000, 4)]
	[InlineData("ShipUpgrade", 2, 7499, 7)]
	[InlineData("ShipUpgrade", 2, 7500, 6)]
	[InlineData("WeaponSelect", 1, 67999, 350)]
	[InlineData("WeaponSelect", 1, 68000, 349)]
	public void A_purchase_without_enough_points_or_coins_shows_the_credit_popup_and_charges_nothing(string scene, int k, long point, long coin)
	{
		Configs.CreateDefaultConfiguration();
		Configs.point = point;
		Configs.coin = coin;
		Load(scene);
		Frames(1);
		Host.Click(Find("ButtonBuy", k));
		Assert.Equal(Vector3.zero, Find("MenuNotEnoughCredit").transform.position);
		// The confirmation popup stays at y 3000, off screen, while the credit popup sits at the
		// origin.
		Assert.Equal(new Vector3(0, 3000, 0), Find("MenuConfirmation").transform.position);
		Run("click ButtonOK", "frames 2");
		Assert.Empty(Host.FindAll("MenuNotEnoughCredit"));
		// Closing with OK also clears State's popup flag.
		Assert.False(State.havePopup);
		Assert.Equal(point, Configs.point);
		Assert.Equal(coin, Configs.coin);
	}

	[Theory]
	[InlineData("ShipUpgrade", 1)]
	[InlineData("ShipUpgrade", 2)]
	[InlineData("WeaponSelect", 1)]
	public void A_no_buys_nothing(string scene, int k)
	{
		Configs.CreateDefaultConfiguration();
		Configs.point = Configs.coin = 1000000;
		Load(scene);
		Frames(1);
		string row = Text("TextItemName", k);
		Buy(k, "ButtonNo");
		Assert.Empty(Host.FindAll("MenuConfirmation"));
		Assert.False(State.havePopup);
		Assert.Equal(1000000, Configs.point);
		Assert.Equal(1000000, Configs.coin);
		Assert.Equal(row, Text("TextItemName", k));
		// Refusing leaves no save file, so a No writes nothing.
		Assert.False(File.Exists(Path.Combine(dataPath, "inventory.dat")));
	}

	[Fact]
	public void Upgrade_shop_switches_ship_and_sells_both_regeneration_levels()
	{
		Configs.CreateDefaultConfiguration();
		Configs.shipConfig[1].available = true;
		Configs.point = Configs.coin = 1000000;
		Load("ShipUpgrade");
		Frames(1);
		Host.Click(Find("ButtonShip2"));
		// Ship 2 is locked, so the index stays 0; ship 1 was unlocked above, so the next click
		// switches to it.
		Assert.Equal(0, ShipUpgradeManager.currentShipIndex);
		Host.Click(Find("ButtonShip1"));
		Frames(1);
		Assert.Equal(1, ShipUpgradeManager.currentShipIndex);
		// Ship 1's first health level costs 10000 points, twice ship 0's.
		Assert.Equal("10000 points", Text("TextItemPoint"));
		Assert.Equal(Color.white, Find<Image>("ButtonShip1").color);
		Assert.Equal(new Color(0, 0, 0, 0.5f), Find<Image>("ButtonShip2").color);

		Buy(2, "ButtonYes");
		Assert.Equal(1, Configs.shipConfig[1].regenerationAddition);
		Assert.Equal("Regen Max", Text("TextItemName", 2));
		Buy(2, "ButtonYes");
		Assert.Equal(2, Configs.shipConfig[1].regenerationAddition);
		Assert.Equal(1000000 - 7500 - 15000, Configs.point);
		// Regen Plus costs 7500 points and 7 coins, and Regen Max costs 15000 and 150.
		Assert.Equal(1000000 - 7 - 150, Configs.coin);
		Assert.Single(Host.FindAll("TextItemSold"));
		// Buying for ship 1 leaves ship 0's regeneration at 0.
		Assert.Equal(0, Configs.shipConfig[0].regenerationAddition);
	}

	// ---- counting texts ----

	[Theory]
	[InlineData(100, 90, 9, "91")]
	[InlineData(0, 100, 44, "97")]
	public void Point_and_coin_texts_count_to_the_new_total(long from, long to, int framesBefore, string shownBefore)
	{
		Configs.CreateDefaultConfiguration();
		Configs.point = Configs.coin = from;
		Load("Customize");
		Frames(1);
		Assert.Equal("Point: " + from, Text("TextPoint"));
		Configs.point = Configs.coin = to;
		Frames(framesBefore);
		Assert.Equal("Point: " + shownBefore, Text("TextPoint"));
		Assert.Equal("Coin: " + shownBefore, Text("TextCoin"));
		Frames(1);
		Assert.Equal("Point: " + to, Text("TextPoint"));
		Assert.Equal("Coin: " + to, Text("TextCoin"));
	}
}
