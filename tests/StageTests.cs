/*
 * Stage start, enemy waves, steering, shooting and combat, through the example's Stage
 * scene; then the rules they rest on (formations, level and win entries, background cycle, the
 * secret weapon's slot, ship profiles, each weapon's bullets and level cap, kills).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Loads the Stage scene through Run commands and checks stage start, enemy waves, steering,
/// firing, formations, level and win entries, the background cycle and kills. It reads the results
/// from clone names, positions and HUD labels. Helpers list live clones of a template, compare
/// positions to one decimal place, and summarize the player bullets in flight by template, so each
/// theory row can pin one rule with a single string or count.
/// </summary>
public class StageTests : GameTest
{
	static string Text(string name) => Find<Text>(name).text;

	/// <summary>
	/// The game names each copy after its template with "(Clone)" added.
	/// </summary>
	static List<GameObject> Clones(string template) => Host.FindAll(template + "(Clone)");

	static void AssertAt(float x, float y, GameObject go)
	{
		// Precision 1 means the values must agree when rounded to one decimal place.
		Assert.Equal(x, go.transform.position.x, 1);
		Assert.Equal(y, go.transform.position.y, 1);
	}

	/// <summary>Player bullets fired, as "template xN" sorted by name.</summary>
	static string Fired() => string.Join(", ", Host.Objects
		.Where(o => o.activeInHierarchy && o.tag == "PlayerBullet" && o.name.EndsWith("(Clone)"))
		.GroupBy(o => o.name.Replace("(Clone)", "")).OrderBy(g => g.Key).Select(g => g.Key + " x" + g.Count()));

	[Fact]
	public void Stage_start_sets_up_the_run_from_the_configs()
	{
		Run("load Stage", "frames 1");

		Assert.Equal("Level 0", Text("TextLevel"));
		Assert.Equal("Score: 0", Text("TextScore"));
		Assert.Equal("100", Text("TextLifeValue"));
		Assert.Equal("attacker_01", Find<SpriteRenderer>("Player").sprite.name);
		Assert.Equal(1, PlayerAct.playerLife);
		// Slot 0 holds weapon 3 and slot 1 is empty (0), so there is no secret-weapon slider.
		Assert.Equal(new[] { 3, 0 }, PlayerAct.weaponSlot);
		Assert.Empty(Host.FindAll("SliderBase"));
		foreach (string menu in new[] { "MenuPause", "MenuContinue", "MenuGameover", "MenuWin", "MenuConfirmation" })
			Assert.Empty(Host.FindAll(menu));
		var stage = Find<StageManager>("StageManager");
		// The spawn list ends with the Win entry and contains ten LevelUp entries before it.
		Assert.Equal("Win", stage.spawnList[stage.enemyCount - 1].name);
		Assert.Equal(10, stage.spawnList.Take(stage.enemyCount).Count(s => s.name == "LevelUp"));
		Assert.False(State.paused);
	}

	[Fact]
	public void Enemy_waves_spawn_enemies_and_raise_the_level()
	{
		Run("load Stage", "frames 75");
		// Nothing has spawned after 75 frames; the first wave enemy appears on frame 76, at y
		// 1000.
		Assert.Empty(Clones("EnemyRSS1"));

		Run("frames 1");
		GameObject enemy = Assert.Single(Clones("EnemyRSS1"));
		Assert.Equal(1000, enemy.transform.position.y, 1);

		Run("frames 1100");
		// After 1176 frames the first LevelUp entry has been reached.
		Assert.Equal("Level 1", Text("TextLevel"));
	}

	[Fact]
	public void A_finger_drags_the_ship_keeping_its_offset_and_region()
	{
		Run("load Stage", "frames 1", "touch 1 540 700", "frames 1");
		// The pause button hides while a finger is down.
		Assert.False(Find<SpriteRenderer>("PauseButton").enabled);
		AssertAt(0, -512, Find("Player"));

		// The finger went down 252 above the ship; the ship follows it 252 below.
		Run("touch 1 640 800", "frames 10");
		AssertAt(100, -412, Find("Player"));

		Run("touch 1 0 0", "frames 30");
		// Following the finger one-for-one would take the ship well past (-450, -870), so the ship
		// stops at the edge of its allowed region.
		AssertAt(-450, -870, Find("Player"));

		Run("release 1", "frames 1");
		Assert.True(Find<SpriteRenderer>("PauseButton").enabled);
	}

	[Fact]
	public void The_ship_fires_its_weapon_upward()
	{
		Run("load Stage", "frames 10");
		// The first shot appears after 10 frames, 10 units above the ship at y -512.
		AssertAt(0, -502, Assert.Single(Clones("Laser0")));

		Run("frames 8");
		// Eight frames at 30 units a frame take the first shot to -262, and a new shot has just
		// appeared at -502.
		Assert.Equal(new[] { -262f, -502f }, Clones("Laser0").Select(b => (float)Math.Round(b.transform.position.y)));
	}

	[Fact]
	public void Bullets_kill_an_enemy_that_drops_a_powerup_the_ship_collects()
	{
		Run("load Stage", "frames 1");
		var enemy = UnityEngine.Object.Instantiate(Find("EnemyRSS1")).GetComponent<EnemyBase>();
		enemy.Create(0, 200, 270, true);

		Run("frames 40");
		// The ship's own laser kills the enemy within 40 frames; the kill scores 1 point and
		// leaves a power-up.
		Assert.Empty(Clones("EnemyRSS1"));
		Assert.Equal("Score: 1", Text("TextScore"));
		Assert.Single(Clones("Powerup"));

		Run("frames 100");
		Assert.Empty(Clones("Powerup"));
		// The power-up is collected within the next 100 frames, raising the weapon level from 0 to
		// 1.
		Assert.Equal(1, Find<PlayerAct>("Player").playerWeaponLevel);
	}

	// ---- rules ----

	[Theory]
	[InlineData(0, 3, 120, "attacker_01", 150)]
	[InlineData(1, 2, 130, "supporter_01", 120)]
	[InlineData(2, 2, 150, "defender_01", 90)]
	public void Stage_start_gives_the_Attacker_a_free_life_and_adds_health_upgrades(int ship, int lives, int hp, string sprite, int regenEach)
	{
		Configs.CreateDefaultConfiguration();
		Configs.playerLife = 2;
		Configs.shipSelectedIndex = ship;
		Configs.shipConfig[ship].healthAddition = 20;
		Run("load Stage", "frames 1");

		Assert.Equal(lives, PlayerAct.playerLife);
		Assert.Equal(hp, PlayerAct.hitPoint);
		Assert.Equal(hp, PlayerAct.hitPointLimit);
		Assert.Equal(hp.ToString(), Text("TextLifeValue"));
		Assert.Equal(sprite, Find<SpriteRenderer>("Player").sprite.name);
		Assert.Equal(regenEach, PlayerAct.regenerationEach);
	}

	[Theory]
	[InlineData(false, 0, 0, 2f, 150, false)]
	[InlineData(true, 0, 7, 4f, 12, true)]
	[InlineData(true, 2, 2, 2f, 150, true)]
	public void Stage_start_puts_the_secret_weapon_in_an_empty_second_slot(bool secret, int weapon1, int slot1, float regenValue, int regenEach, bool slider)
	{
		Configs.CreateDefaultConfiguration();
		Configs.secretUnlocked = secret;
		Configs.shipConfig[0].weapon1 = weapon1;
		Configs.shipConfig[0].regenerationAddition = 1;
		Run("load Stage", "frames 1");

		Assert.Equal(new[] { 3, slot1 }, PlayerAct.weaponSlot);
		Assert.Equal(regenValue, PlayerAct.regenerationValue);
		Assert.Equal(regenEach, PlayerAct.regenerationEach);
		Assert.Equal(slider, Host.FindAll("SliderBase").Count == 1);
	}

	/// <summary>
	/// Checks that the angle lies on the arc going counter-clockwise from 'from' to 'to', allowing
	/// for the 360 wrap. For example, InArc(5, 359, 405) computes Repeat(-354, 360) = 6, which is
	/// within 46, so it is true.
	/// </summary>
	static bool InArc(float angle, float from, float to) => Mathf.Repeat(angle - from, 360) <= to - from + 0.01f;

	[Theory]
	[InlineData(State.FormationBase.TOP_SINGLE, 1)]
	[InlineData(State.FormationBase.TOP_FORMATION_3, 3)]
	[InlineData(State.FormationBase.TOP_FORMATION_5, 5)]
	[InlineData(State.FormationBase.LEFT_SINGLE, 1)]
	[InlineData(State.FormationBase.LEFT_FORMATION_3, 3)]
	[InlineData(State.FormationBase.LEFT_FORMATION_5, 5)]
	[InlineData(State.FormationBase.RIGHT_SINGLE, 1)]
	[InlineData(State.FormationBase.RIGHT_FORMATION_3, 3)]
	[InlineData(State.FormationBase.RIGHT_FORMATION_5, 5)]
	public void Formation_spawns_its_ships_outside_the_view_heading_in(State.FormationBase formation, int ships)
	{
		Run("load Stage", "frames 1");
		string name = formation.ToString();
		bool top = name.StartsWith("TOP"), single = name.EndsWith("SINGLE"), right = name.StartsWith("RIGHT");
		var seen = new HashSet<GameObject>();
		// Thirty spawns of each formation cover the random start positions; the seen set keeps
		// only the clones new to each spawn.
		for (int n = 0; n < 30; n++)
		{
			State.CreateEnemy("EnemyHTS1", formation, false);
			List<GameObject> group = Clones("EnemyHTS1").Where(seen.Add).ToList();
			Assert.Equal(ships, group.Count);
			Vector3[] at = group.Select(g => g.transform.position).ToArray();
			Frames(1);
			Vector3 step = group[0].transform.position - at[0];
			// The heading is measured from how far the lead ship moved in its first frame.
			float angle = Mathf.Repeat(Mathf.Atan2(step.y, step.x) * Mathf.Rad2Deg, 360);
			Vector3 lead = at[0];

			if (top)
			{
				Assert.Equal(1000, lead.y);
				// For a group, the lead's x is limited to 800 - 92.5 per ship: 522.5 for three
				// ships, 337.5 for five.
				Assert.InRange(Math.Abs(lead.x), 0, ships == 1 ? 420 : 800 - 185 * ships * 0.5f);
				for (int i = 1; i < ships; i++)
				{
					// Followers alternate sides and move further out in pairs: i = 1 to 4 gives dx
					// of -185, +185, -370, +370. Each sits higher by half of |dx|.
					float dx = 185 * ((i + 1) / 2) * (i % 2 == 1 ? -1 : 1);
					Assert.Equal(lead.x + dx, at[i].x, 2);
					Assert.Equal(1000 + Math.Abs(dx) / 2, at[i].y, 2);
				}
				float spread = ships == 5 ? 20 : 30;
				// A lead on the left heads down and to the right, within 30 degrees (20 for five
				// ships); a lead on the right heads down and to the left.
				Assert.True(lead.x < 0 ? InArc(angle, 270, 270 + spread) : InArc(angle, 270 - spread, 270), formation + " at x " + lead.x + " heads " + angle);
			}
			else
			{
				Assert.Equal(right ? 900 : -900, lead.x);
				Assert.InRange(lead.y, 0, 550);
				for (int i = 1; i < ships; i++)
				{
					// Side formations string their followers out behind the lead along its
					// heading, 185 apart.
					Assert.Equal(lead.x - Mathf.Cos(angle * Mathf.Deg2Rad) * 185 * i, at[i].x, 1);
					Assert.Equal(lead.y - Mathf.Sin(angle * Mathf.Deg2Rad) * 185 * i, at[i].y, 1);
				}
				// 180 - angle mirrors a right-side heading onto the left side, so one set of arcs
				// covers both.
				float asLeft = right ? Mathf.Repeat(180 - angle, 360) : angle;
				// The arc depends on the lead's height. Above 50 and up to 360 it covers -50 to
				// +16 degrees. Higher up it leans downward, starting from 315 for a single and 297
				// for a group. At 50 or lower it covers -1 to +45, so the ship climbs in.
				bool ok = lead.y > 50 && lead.y <= 360 ? InArc(asLeft, 310, 376)
					: lead.y > 360 ? InArc(asLeft, single ? 315 : 297, 365)
					: InArc(asLeft, 359, 405);
				Assert.True(ok, formation + " at y " + lead.y + " heads " + angle);
			}
		}
	}

	[Theory]
	[InlineData(0, "Score: 1000")]
	[InlineData(1, "Score: 2000")]
	public void LevelUp_raises_the_level_label_and_Win_pauses_with_a_bonus(int ship, string score)
	{
		Configs.shipSelectedIndex = ship;
		Run("load Stage", "frames 1");
		int objects = Host.Objects.Count;

		State.CreateEnemy("LevelUp", State.FormationBase.NONE, false);
		State.CreateEnemy("LevelUp", State.FormationBase.NONE, false);
		Assert.Equal("Level 2", Text("TextLevel"));
		// LevelUp entries add no objects to the scene.
		Assert.Equal(objects, Host.Objects.Count);

		State.CreateEnemy("Win", State.FormationBase.NONE, false);
		Assert.True(State.paused);
		Assert.Equal(5, State.nowCoin);
		// The Win bonus is 1000 for ship 0 and 2000 for ship 1; ship 1 also doubles the formation
		// kill score below.
		Assert.Equal(score, Text("TextScore"));
		AssertAt(0, 0, Assert.Single(Host.FindAll("MenuWin")));
	}

	[Fact]
	public void Spawning_waits_while_a_boss_is_in_the_arena()
	{
		Run("load Stage", "frames 1");
		State.CreateEnemy("Boss1", State.FormationBase.TOP_SINGLE, false);
		Assert.Equal(1000, Assert.Single(Clones("Boss1")).transform.position.y);
		Run("frames 200");
		// While the boss counts as present, no wave enemy appears in 200 frames, although one
		// normally appears by frame 76.
		Assert.Empty(Clones("EnemyRSS1"));
		Assert.False(State.paused);

		State.bossNumInArena = 0;
		Run("frames 75");
		// Once the count is cleared, the next wave enemy arrives within 75 frames.
		Assert.Single(Clones("EnemyRSS1"));
	}

	[Fact]
	public void Boss_kills_cycle_Terrain_and_Cloud_after_3_then_7_then_10()
	{
		Run("load Stage", "frames 1");
		// Turning off StageManager stops the waves, so only the boss deaths change the background.
		Find<StageManager>("StageManager").enabled = false;
		var cycles = new List<string>();
		for (int kill = 1; kill <= 23; kill++)
		{
			State.BossIsDead();
			Frames(1);
			// A full red channel on Terrain means no change is under way; below 1, a fade has
			// started, and 100 frames let it finish.
			if (Find<SpriteRenderer>("Terrain").color.r == 1)
				continue;
			Assert.True(Find<SpriteRenderer>("Cloud").color.r < 1);
			Frames(100);
			cycles.Add(kill + ":" + Find<SpriteRenderer>("Terrain").sprite.name + "/" + Find<SpriteRenderer>("Cloud").sprite.name);
		}
		// Changes happen after kills 3, 10, 20 and 23 (gaps of 3, 7, 10, then 3 again), and both
		// sprites cycle 1, 2, 0, 1.
		Assert.Equal(new[] { "3:Terrain_1/Cloud_1", "10:Terrain_2/Cloud_2", "20:Terrain_0/Cloud_0", "23:Terrain_1/Cloud_1" }, cycles);
	}

	[Theory]
	[InlineData(1, 1, "Blaster1 x2", 1)]
	[InlineData(1, 5, "Blaster2 x5", 3)]
	[InlineData(2, 0, "Diamond0 x4", 0)]
	[InlineData(2, 5, "Diamond2 x20", 3)]
	[InlineData(3, 5, "Laser2 x5", 3)]
	[InlineData(4, 5, "Canon1 x3", 3)]
	[InlineData(5, 5, "FixedCanon0 x6", 3)]
	[InlineData(6, 5, "FixedCanonLaser0 x8", 3)]
	[InlineData(7, 0, "FixedSecretCanon0 x3", 0)]
	[InlineData(7, 5, "FixedSecretCanon0 x6, FixedSecretCanon1 x7", 3)]
	public void Shoot_fires_the_slot_weapons_own_bullets_and_caps_its_level(int weapon, int level, string fired, int levelAfter)
	{
		Run("load Stage", "frames 1");
		var player = Find<PlayerAct>("Player");
		PlayerAct.weaponSlot[1] = weapon;
		PlayerAct.weaponSlotIndex = 1;
		player.playerWeaponLevel = level;
		// A countdown of 1 makes the ship fire on the very next frame.
		PlayerAct.playerShootCountdown = 1;
		Frames(1);

		Assert.Equal(fired, Fired());
		// A level above the cap of 3 drops to 3 after one shot, while level 0 stays 0.
		Assert.Equal(levelAfter, player.playerWeaponLevel);
	}

	[Fact]
	public void Bullets_fly_along_their_own_angles()
	{
		Run("load Stage", "frames 1");
		PlayerAct.weaponSlot[0] = PlayerAct.WEAPON_DIAMOND;
		PlayerAct.playerShootCountdown = 1;
		Frames(2);

		var spots = Clones("Diamond0").Select(b => b.transform.position - Find("Player").transform.position)
			.Select(d => (int)Math.Round(d.x) + "," + (int)Math.Round(d.y));
		// Two frames after firing, the four Diamond0 shots sit 30 units from the ship, one in each
		// of the four directions.
		Assert.Equal(new[] { "30,0", "0,30", "-30,0", "0,-30" }, spots);
	}

	[Theory]
	[InlineData(0, "Score: 15")]
	[InlineData(1, "Score: 30")]
	public void Killed_formation_scores_pays_coins_and_drops_one_powerup(int ship, string score)
	{
		Configs.shipSelectedIndex = ship;
		Run("load Stage", "frames 1");
		// The true argument makes the three ships one group, and the group leaves a single
		// power-up between them.
		State.CreateEnemy("EnemyUFO2", State.FormationBase.TOP_FORMATION_3, true);
		foreach (GameObject enemy in Clones("EnemyUFO2"))
			enemy.GetComponent<EnemyBase>().hitPoint = 0;
		Frames(1);

		Assert.Empty(Clones("EnemyUFO2"));
		Assert.Equal(3, Clones("Explosion").Count);
		Assert.Single(Clones("Powerup"));
		Assert.Equal(score, Text("TextScore"));
		// Each of the three kills pays one coin.
		Assert.Equal(3, State.nowCoin);
	}
}
