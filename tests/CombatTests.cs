/*
 * On the Stage scene: bosses, damage with death, continue and game over, the shield,
 * pause and resume, leaving or retrying a stage; then the rules they rest on.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Runs the Stage scene frame by frame and checks what combat does to the ship, bosses, menus,
/// score and saved totals. Every test first calls StartStage or sets statics on State, PlayerAct
/// and Configs, then steps frames and clicks through GameTest's Run, Frames and Find. The helpers
/// here only build on those: Fire clones a bullet template and launches it, HitPlayer and
/// KillPlayer place an enemy beam on the ship, and SpawnBoss goes through the game's own enemy
/// factory. The asserts depend on exact frame counts, so adding or removing a Frames call moves
/// every later check.
/// </summary>
public class CombatTests : GameTest
{
	/// <summary>
	/// Looked up again on each use, so it always refers to the ship in the scene that is loaded at
	/// that moment.
	/// </summary>
	static PlayerAct Player => Find<PlayerAct>("Player");

	/// <summary>
	/// k is 1-based and picks the k-th object with that name, as in Find.
	/// </summary>
	static string Text(string name, int k = 1) => Find<Text>(name, k).text;

	/// <summary>
	/// True while the StageManager's AudioSource plays; the game-over test expects it on before
	/// death and off once the game-over menu shows.
	/// </summary>
	static bool Music => Find<AudioSource>("StageManager").isPlaying;

	/// <summary>The stage started and past the ship's first 120 frames of invincibility.</summary>
	static void StartStage(int frames = 125)
	{
		Load("Stage");
		// Tests that need no hit on the ship pass 1 or 20 frames instead of 125.
		Frames(frames);
	}

	/// <summary>Clones a bullet template as the game does and fires it from a point.</summary>
	static void Fire(string template, Vector3 at, float angle = 270)
	{
		// The template found by name is cloned, so it stays in the scene for later calls.
		GameObject.Instantiate(Find(template)).GetComponent<BulletBase>().Activate(at.x, at.y, angle);
	}

	/// <summary>An enemy beam (10 damage) right on the ship, and one frame for it to hit.</summary>
	static void HitPlayer()
	{
		// The beam starts exactly on the ship, so the very next frame counts as a hit: 100 hit
		// points drop to 90.
		Fire("EnemyBeam1", Player.transform.position);
		Frames(1);
	}

	/// <summary>The ship down to 5 hit points and hit: it explodes, and the menu comes after.</summary>
	static void KillPlayer()
	{
		// Five points is below the beam's 10, so this one hit takes the ship past zero.
		PlayerAct.hitPoint = 5;
		HitPlayer();
	}

	static Boss SpawnBoss(string name)
	{
		State.CreateEnemy(name, State.FormationBase.TOP_SINGLE, false);
		// Instantiated objects are named after their template with "(Clone)" added, and that is
		// the name looked up here.
		return Find<Boss>(name + "(Clone)");
	}

	// ---- one test each ----

	[Fact]
	public void Boss_flies_in_shoots_and_explodes_into_score_and_a_coin()
	{
		// One frame is enough here because the boss, not the ship, is the one being hit.
		StartStage(1);
		Boss boss = SpawnBoss("Boss1");
		Assert.Equal(1, State.bossNumInArena);
		Frames(50);
		// Bosses appear at y 1000, so a y between 300 and 999 after 50 frames shows it has moved
		// down into view.
		Assert.InRange(boss.transform.position.y, 300, 999);
		Assert.NotEmpty(Host.FindAll("EnemyBeam1(Clone)"));
		// Bosses start at 2000 hit points, so any lower value means the ship's automatic laser has
		// already hit it.
		Assert.True(boss.hitPoint < 2000);
		// With 1 point left, the next laser kills it; the 150 frames that follow cover the
		// explosion and the payout.
		boss.hitPoint = 1;
		long score = State.nowScore;
		Frames(150);
		Assert.Empty(Host.FindAll("Boss1(Clone)"));
		Assert.Equal(0, State.bossNumInArena);
		Assert.Equal(score + 15, State.nowScore);
		Assert.Equal(1, State.nowCoin);
		Assert.Equal("Score: " + State.nowScore, Text("TextScore"));
	}

	[Fact]
	public void Hits_cost_hit_points_regeneration_refills_and_death_offers_a_continue()
	{
		StartStage();
		HitPlayer();
		Assert.Equal(90, PlayerAct.hitPoint);
		Assert.Equal("90", Text("TextLifeValue"));
		// The bar is measured against 150, not the limit of 100: 90 / 150 = 0.6.
		Assert.Equal(90f / 150, Find("PlayerHP").transform.localScale.x, 3);
		Frames(30);
		// One regeneration step of 1 HP falls inside these 30 frames.
		Assert.Equal("91", Text("TextLifeValue"));

		KillPlayer();
		Assert.False(Find<SpriteRenderer>("Player").enabled);
		Assert.NotEmpty(Host.FindAll("Explosion(Clone)"));
		// 110 frames cover the explosion before the continue menu is moved to the origin.
		Frames(110);
		Assert.True(State.paused);
		Assert.Equal(Vector3.zero, Find("MenuContinue").transform.position);
		// The Attacker begins the stage with one life, and that life is what the continue spends.
		Assert.Equal("1", Text("TextLifeCount"));
		Assert.Empty(Host.FindAll("MenuGameover"));
		Assert.True(Music);

		Run("click ButtonContinueGame");
		// Continuing costs that one life (1 to 0) and restores the full 100 hit points.
		Assert.Equal(0, PlayerAct.playerLife);
		Assert.Equal(100, PlayerAct.hitPoint);
		Assert.False(State.paused);
		Assert.Empty(Host.FindAll("MenuContinue"));
		Assert.True(Find<SpriteRenderer>("Player").enabled);
	}

	[Fact]
	public void Touching_the_shield_button_shields_the_ship()
	{
		StartStage();
		// The touch at screen point (970, 140) lands on the shield button.
		Run("touch 1 970 140", "frames 1");
		Assert.True(Player.isInvincible);
		Assert.True(Find<SpriteRenderer>("PlayerShield").enabled);
		Assert.Equal(Player.transform.position, Find("PlayerShield").transform.position);
		Assert.False(Find<SpriteRenderer>("ButtonShield").enabled);
		Assert.True(Find<SpriteRenderer>("ShieldBar").enabled);
		// The full bar is 0.1 wide; one frame drains 6 of 1800 shield points, which leaves 1794 /
		// 1800. The same 6 per frame gives the 300 frames checked in the shield run-out test.
		Assert.Equal(0.1f * 1794 / 1800, Find("ShieldBar").transform.localScale.x, 4);
		HitPlayer();
		// The shield absorbs the beam's 10 damage.
		Assert.Equal(100, PlayerAct.hitPoint);
	}

	[Fact]
	public void Pause_stops_the_game_and_resume_goes_on()
	{
		// By frame 20 the ship has fired at least one Laser0, which this test then watches.
		StartStage(20);
		Run("click PauseButton");
		Assert.True(State.paused);
		Assert.Equal(Vector3.zero, Find("MenuPause").transform.position);
		Transform shot = Find("Laser0(Clone)").transform;
		Vector3 at = shot.position;
		Frames(10);
		// While paused, the shot stays exactly where it was for all 10 frames.
		Assert.Equal(at, shot.position);

		Run("click ButtonResumeGame", "frames 1");
		Assert.False(State.paused);
		Assert.Empty(Host.FindAll("MenuPause"));
		// One resumed frame moves the shot 30 units upward, the same speed StageTests measures.
		Assert.Equal(at.y + 30, shot.position.y, 3);
	}

	[Fact]
	public void Exit_from_pause_asks_then_credits_the_round_and_returns_to_the_menu()
	{
		StartStage(20);
		State.nowScore = 40;
		State.nowCoin = 2;
		Run("click PauseButton", "click ButtonExitGame");
		Assert.Empty(Host.FindAll("MenuPause"));
		Assert.Equal(Vector3.zero, Find("MenuConfirmation").transform.position);
		// The scene change happens some frames after Yes is clicked, so 15 frames are stepped
		// before the log is read.
		string printed = Run("click ButtonYes", "frames 15");
		Assert.Contains("loaded MainMenu", printed);
		Assert.Equal(40, Configs.point);
		Assert.Equal(2, Configs.coin);
		// The old high score was 0, so the round's 40 replaces it.
		Assert.Equal(40, Configs.highScore);
		// The totals are written to inventory.dat in the fresh per-test folder.
		Assert.True(File.Exists(Path.Combine(dataPath, "inventory.dat")));
	}

	// ---- the ship: regeneration, death, continue and game over ----

	[Fact]
	public void Regeneration_stops_at_the_hit_point_limit()
	{
		StartStage(1);
		PlayerAct.hitPoint = 99.5f;
		Frames(150);
		// Half a point below the limit, any regeneration step would pass 100, but the value stays
		// at exactly 100.
		Assert.Equal(100, PlayerAct.hitPoint);
		Assert.Equal("100", Text("TextLifeValue"));
	}

	[Fact]
	public void After_a_continue_the_ship_is_safe_for_120_frames_then_hit_again()
	{
		StartStage();
		KillPlayer();
		Frames(110);
		Run("click ButtonContinueGame");
		// The continued ship is placed back at the start point (0, -512).
		Assert.Equal(new Vector3(0, -512, 0), Player.transform.position);
		HitPlayer();
		// Inside the 120 protected frames the beam does no damage; after them the same beam costs
		// 10 again.
		Assert.Equal(100, PlayerAct.hitPoint);
		Frames(120);
		HitPlayer();
		Assert.Equal(90, PlayerAct.hitPoint);
	}

	/// <summary>
	/// Case one beats an old high score of 0 and gets the new-high caption. Case two stays under
	/// 30. Case three only ties 25, so a tie still shows SCORE. Only the score of 25 turns zero
	/// collected coins into "3 Coins collected".
	/// </summary>
	[Theory]
	[InlineData(24, 0, 0, "no coin collected...", "NEW HIGHSCORE!")]
	[InlineData(24, 1, 30, "1 Coin collected", "SCORE")]
	[InlineData(25, 0, 25, "3 Coins collected", "SCORE")]
	public void Game_over_stops_the_music_and_shows_the_round_with_3_coins_from_a_score_of_25(long score, long coins, long high, string coinText, string caption)
	{
		StartStage();
		// With no lives left, death leads to game over instead of a continue.
		PlayerAct.playerLife = 0;
		Configs.highScore = high;
		KillPlayer();
		// Score and coins are set after the fatal hit but before the menu appears, so the menu
		// reads them at that later moment.
		State.nowScore = score;
		State.nowCoin = coins;
		Assert.True(Music);
		// 140 frames, more than the 110 the continue menu needs, for the game-over menu to show.
		Frames(140);
		Assert.True(State.paused);
		Assert.Equal(Vector3.zero, Find("MenuGameover").transform.position);
		Assert.Empty(Host.FindAll("MenuContinue"));
		Assert.False(Music);
		Assert.Equal(score.ToString(), Text("TextScoreValue"));
		Assert.Equal(coinText, Text("TextCoinValue"));
		Assert.Equal(caption, Text("TextCaption"));
	}

	// ---- bosses ----

	[Theory]
	[InlineData("Boss1", 50, 50)]
	[InlineData("Boss2", 40, 5)]
	[InlineData("BossNganu", 9, 5)]
	[InlineData("BossMini", 10, 1)]
	[InlineData("BossMini2", 10, 1)]
	[InlineData("BossMini3", 10, 1)]
	public void A_boss_takes_at_most_its_cap_from_a_hit_and_less_while_the_bullet_stays(string name, float hit, float staying)
	{
		StartStage(1);
		// With the ship's weapon emptied, the shell below is the only thing that damages the boss.
		PlayerAct.weaponSlot[0] = PlayerAct.WEAPON_NONE;
		Boss boss = SpawnBoss(name);
		Frames(1);
		// A 50-damage shell, never fired, lying on the boss: it hits, then stays in contact.
		GameObject.Instantiate(Find("Canon1")).transform.position = boss.transform.position;
		Frames(1);
		// The first contact frame costs the boss's cap: for Boss2, 2000 - 40 = 1960.
		Assert.Equal(2000 - hit, boss.hitPoint);
		Frames(3);
		// Three more frames in contact cost only the staying amount in total: Boss2 goes on to
		// 1955.
		Assert.Equal(2000 - hit - staying, boss.hitPoint);
	}

	[Fact]
	public void A_killed_boss_explodes_leaves_the_arena_then_pays_score_coin_and_power_up()
	{
		StartStage(1);
		PlayerAct.weaponSlot[0] = PlayerAct.WEAPON_NONE;
		Boss boss = SpawnBoss("BossMini");
		Frames(30);
		boss.hitPoint = 1;
		// The boss has 1 hit point, so this shell, fired upward from the boss's own position,
		// kills it.
		Fire("Canon1", boss.transform.position, 90);
		Frames(70);
		Assert.False(boss.GetComponent<CircleCollider2D>().enabled);
		Assert.NotEmpty(Host.FindAll("Explosion(Clone)"));
		// Seventy frames after the kill the collider is off and the explosion is running, but the
		// boss still counts as in the arena.
		Assert.Equal(1, State.bossNumInArena);
		Frames(1);
		Assert.Equal(0, State.bossNumInArena);
		Assert.Equal(1, State.bossDieCount);
		// Both counters change on the next frame, yet score is still 0 at that point.
		Assert.Equal(0, State.nowScore);
		Frames(35);
		Assert.Empty(Host.FindAll("BossMini(Clone)"));
		// The 15 points, the coin and the power-up arrive only after the boss object is gone.
		Assert.Equal(15, State.nowScore);
		Assert.Equal(1, State.nowCoin);
		Assert.Single(Host.FindAll("Powerup(Clone)"));
	}

	// ---- the shield ----

	[Theory]
	[InlineData(1, true, 1f)]
	[InlineData(2, false, 0.6f)]
	public void Shield_shows_around_the_supporter_and_makes_the_defender_see_through(int ship, bool shown, float alpha)
	{
		// Ship index 1 keeps the shield sprite at full alpha; index 2 hides the shield sprite and
		// draws the ship at 0.6 alpha.
		Configs.shipSelectedIndex = ship;
		StartStage();
		Run("touch 1 970 140", "frames 1");
		Assert.True(Player.isInvincible);
		Assert.Equal(shown, Find<SpriteRenderer>("PlayerShield").enabled);
		Assert.Equal(alpha, Find<SpriteRenderer>("Player").color.a, 3);
	}

	[Fact]
	public void Shield_runs_out_after_300_frames_and_its_button_returns_once_recharged()
	{
		StartStage();
		// Holding for 1 frame and then 298 more keeps the shield on through frame 299; the next
		// frame is the 300th and ends it.
		Run("touch 1 970 140", "frames 1", "release 1", "frames 298");
		Assert.True(Player.isInvincible);
		Frames(1);
		Assert.False(Player.isInvincible);
		// The ship's collider comes back at the moment invincibility ends.
		Assert.True(Find<CircleCollider2D>("Player").enabled);
		Frames(2);
		Assert.False(Find<SpriteRenderer>("PlayerShield").enabled);
		Assert.False(Find<SpriteRenderer>("ButtonShield").enabled);
		// The button stays hidden until the shield recharges; one point short of the maximum plus
		// one frame is enough to bring it back.
		Player.playerShieldPoint = Player.playerShieldMax - 1;
		Frames(1);
		Assert.True(Find<SpriteRenderer>("ButtonShield").enabled);
	}

	// ---- texts and leaving or retrying ----

	[Theory]
	[InlineData(1000, "HI 1000")]
	[InlineData(999, "NEW HIGHSCORE!")]
	public void Win_shows_a_new_high_score_only_when_beaten(long high, string shown)
	{
		StartStage(1);
		Configs.highScore = high;
		// For ship 0, Win adds a 1000 bonus to a score of 0, so it ties the high score of 1000 and
		// beats 999; a tie shows the old high score.
		State.CreateEnemy("Win", State.FormationBase.NONE, false);
		Assert.Equal(shown, Text("TextHighscore"));
	}

	[Theory]
	[InlineData("ButtonExitGame", "ButtonNo", null)]
	[InlineData("ButtonRetryGame", "ButtonNo", null)]
	[InlineData("ButtonRetryGame", "ButtonYes", "Stage")]
	public void Exit_and_retry_from_pause_ask_first_and_act_only_on_a_yes(string button, string answer, string scene)
	{
		StartStage(20);
		State.nowScore = 40;
		Run("click PauseButton", "click " + button);
		Assert.Empty(Host.FindAll("MenuPause"));
		Assert.Equal(Vector3.zero, Find("MenuConfirmation").transform.position);
		string printed = Run("click " + answer, "frames 15");
		Assert.Empty(Host.FindAll("MenuConfirmation"));
		// A No closes the confirmation, brings back the pause menu, loads nothing and credits
		// nothing.
		if (scene == null)
		{
			Assert.DoesNotContain("loaded", printed);
			Assert.Equal(Vector3.zero, Find("MenuPause").transform.position);
			Assert.Equal(0, Configs.point);
		}
		else
		{
			Assert.Contains("loaded " + scene, printed);
			// A Yes on retry reloads Stage and still credits the round's 40 points.
			Assert.Equal(40, Configs.point);
		}
	}

	[Theory]
	[InlineData("ButtonExit", "MainMenu")]
	[InlineData("ButtonRetryGame", "Stage")]
	public void Win_screen_leaves_or_retries_without_asking_and_credits_the_round_once(string button, string scene)
	{
		StartStage(1);
		State.CreateEnemy("Win", State.FormationBase.NONE, false);
		// Each button is clicked twice, a frame apart, to show the round is credited only once.
		Run("frames 1", "click " + button, "frames 1", "click " + button);
		Assert.Empty(Host.FindAll("MenuConfirmation"));
		Assert.Contains("loaded " + scene, Run("frames 15"));
		// These are ship 0's Win bonus of 1000 and 5 coins; the high score was 0, so it becomes
		// 1000.
		Assert.Equal(1000, Configs.point);
		Assert.Equal(5, Configs.coin);
		Assert.Equal(1000, Configs.highScore);
	}
}
