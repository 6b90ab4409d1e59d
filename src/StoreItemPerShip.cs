/*
 * Groups one ship's store items, with array sizes of one weapon, three health upgrades and two
 * regen upgrades.
 */
using UnityEngine;

public class StoreItemPerShip {

	public Configs.StoreItem[] weaponList = new Configs.StoreItem[1];
	
	public Configs.StoreItem[] healthUpgrade = new Configs.StoreItem[3];
	
	public Configs.StoreItem[] regenUpgrade = new Configs.StoreItem[2];

}
