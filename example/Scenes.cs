/*
 * The six scenes of shared/SCENES.md, built in code. Engine components (sprites, texts, colliders,
 * sounds, cameras) go on at once; the game's scripts go on only once every object of the scene
 * exists, in creation order, so each Awake finds what a scene file would have given it. Templates
 * that the scripts clone are parked outside the view, each at its own spot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each named scene in code when Host asks for it. Each scene method calls Obj and Child
/// with a list of part actions. C adds engine components at once but queues game scripts on the
/// late list. Build runs that queue after the scene method returns, in the order it was filled.
/// Shared counters make Menu stack hidden menus above the view by slot and Park lay out templates
/// ten to a row.
/// </summary>
public static class Scenes
{
	public static void RegisterAll()
	{
		Host.RegisterScene("MainMenu", () => Build(MainMenu));
		Host.RegisterScene("Customize", () => Build(Customize));
		// One builder serves two scenes, and its flag picks the ship-upgrade or the weaponry
		// layout and manager.
		Host.RegisterScene("ShipUpgrade", () => Build(() => Shop(false)));
		Host.RegisterScene("WeaponSelect", () => Build(() => Shop(true)));
		Host.RegisterScene("Stage", () => Build(Stage));
		Host.RegisterScene("InputExample", () => Build(InputExampleScene));
	}

	static void MainMenu()
	{
		MainCamera();
		// The order of these calls is the order the deferred scripts are added, so Curtain's
		// script goes on first and SeamlessVertical's last.
		Obj("Curtain", 0, 0, C<Curtain>());
		Obj("BGMPlayer", 0, 0, Au(90), C<BGMPlayer>());
		Obj("ButtonQuit", 0, -600, Button(), C<MenuQuitButton>());
		Obj("Logo", 0, 500, Box(800, 300), Au(1), C<MenuSecret>());
		Obj("Background", 0, 0, Sr(1080, 1920), C<SeamlessVertical>());
	}

	static void Customize()
	{
		MainCamera();
		foreach (int i in Enumerable.Range(0, 3))
		{
			// x = -330 + 330 * i puts the three columns at -330, 0 and 330. Slot 0 starts
			// highlighted at full alpha, and the others are dimmed.
			Obj("ship_" + i, -330 + 330 * i, 450, Sr(250, 200, i == 0 ? Color.white : new Color(1, 1, 1, 0.5f)));
			Obj("small_box_" + i, -330 + 330 * i, 280, Sr(300, 70, i == 0 ? new Color(1, 0.8f, 0, 1) : new Color(1, 1, 1, 0.3f)));
			Obj("TextShip_" + i, -330 + 330 * i, 280, Txt("", i == 0 ? new Color(0.95f, 0.95f, 0.95f, 1) : new Color(0.5f, 0.5f, 0.5f, 1)));
			// The button covers the ship sprite at the same point, so a click on the ship reaches
			// its script.
			Obj("ButtonSwitchShip" + i, -330 + 330 * i, 450, Button(), C<CustomizeChangeShip>());
		}
		Obj("TextWeaponName0", -250, 100, Txt(""));
		Obj("TextWeaponName1", 250, 100, Txt(""));
		// The setter runs right after AddComponent returns, which happens during Build's late
		// pass.
		Obj("ButtonWeapon0", -250, 100, Button(), C<CustomizeSelectWeapon>(s => s.weaponIndexSelection = 0));
		Obj("ButtonWeapon1", 250, 100, Button(), C<CustomizeSelectWeapon>(s => s.weaponIndexSelection = 1));
		Obj("TextHealthValue", 0, -50, Txt(""));
		Obj("TextRegenValue", 0, -150, Txt(""));
		Obj("TextShipInfo", 0, -300, Txt(""));
		// The chained assignment sets both flags to true.
		Obj("ButtonBack", -400, -850, Button(), C<CustomizeButtonBack>(b => b.saveConfiguration = b.saveInventory = true));
		Obj("Curtain", 0, 0, C<Curtain>());
		Obj("TextPoint", -300, 880, Txt("Point: 0"), C<TextAutoPoint>());
		Obj("TextCoin", 300, 880, Txt("Coin: 0"), C<TextAutoCoin>());
		// The manager comes last, so its script is added after every other script in this scene.
		Obj("Manager", 0, 0, C<CostumizeManager>());
	}

	/// <summary>ShipUpgrade, or with weaponry on, WeaponSelect (the weaponry shop).</summary>
	static void Shop(bool weaponry)
	{
		MainCamera();
		GameObject canvas = Obj("Canvas", 0, 0);
		// Child positions are local, so the row's texts sit at offsets around (0, 400).
		GameObject row = Child(canvas, "ItemUIObject", 0, 400);
		Child(row, "TextItemName", -250, 50, Txt(""));
		Child(row, "TextItemDescription", -250, 0, Txt(""));
		Child(row, "TextItemPoint", 250, 50, Txt(""));
		Child(row, "TextItemCoin", 250, 0, Txt(""));
		Child(row, "TextItemSold", 350, -50, Txt("SOLD"));
		Child(row, "ButtonBuy", 350, -50, Box(200, 80));
		foreach (int i in Enumerable.Range(0, 3))
			Obj("ButtonShip" + i, -330 + 330 * i, 750, C<Image>(), Button(),
				weaponry ? C<WeaponrySelectShip>(s => s.shipIndex = i) : C<UpgradeSelectShip>(s => s.shipIndex = i));
		// Menu returns the Panel child, and the buttons go on that child; slot 0 is at y 3000 and
		// slot 1 at y 4200.
		GameObject panel = Menu("MenuConfirmation", 0);
		Child(panel, "ButtonYes", -150, -100, Button(), C<ButtonConfirmation>(b => b.value = true));
		Child(panel, "ButtonNo", 150, -100, Button(), C<ButtonConfirmation>(b => b.value = false));
		panel = Menu("MenuNotEnoughCredit", 1);
		Child(panel, "ButtonOK", 0, -100, Button(), C<ButtonConfirmation>(b => b.value = false));
		Obj("TextPoint", -300, 880, Txt("Point: 0"), C<TextAutoPoint>());
		Obj("TextCoin", 300, 880, Txt("Coin: 0"), C<TextAutoCoin>());
		Obj("ButtonBack", -400, -850, Button(), C<CustomizeButtonBack>(b => b.saveConfiguration = b.saveInventory = true));
		Obj("Curtain", 0, 0, C<Curtain>());
		if (weaponry) Obj("ShipWeaponryManager", 0, 0, Au(0.5f), C<WeaponryShopManager>());
		else Obj("ShipUpgradeManager", 0, 0, Au(0.5f), C<ShipUpgradeManager>());
	}

	static void Stage()
	{
		// The camera is built by hand here instead of with MainCamera because it carries two more
		// scripts. It sits at z -10, and Z keeps its x and y.
		Obj("Main Camera", 0, 0, Z(-10), Tag("MainCamera"), C<Camera>(), C<ScriptCamDungeon>(), C<CamTouch>());
		Obj("StageManager", 0, 0, Au(120), C<StageManager>());
		GameObject player = Obj("Player", 0, -512, Sr(100, 100), Au(0.2f), Circle(40), C<PlayerAct>(p =>
		{
			p.hitSFX = Clip("hit", 0.2f);
			p.stealthSFX = Clip("stealth", 1);
			p.explodeSFX = Clip("explode", 1.5f);
		}));
		// As a child at local (0, 0), the collector moves with the player.
		Child(player, "PowerCollector", 0, 0, Tag("PowerupCollector"), Au(0.3f), Circle(150), C<PowerupCollector>());
		Obj("PlayerHP", -500, 300, Sr(30, 526));
		Obj("TextLifeValue", -460, 576, Txt(""));
		Obj("TextScore", 0, 900, Txt(""));
		Obj("TextLevel", 380, 900, Txt(""));
		// The shield and its bar start well below the view.
		Obj("PlayerShield", 0, -3000, Tag("PlayerShield"), Sr(300, 300), Poly(), Au(0.3f), Damage(5), C<PlayerShield>());
		Obj("ShieldBar", 0, -3200, Sr(1000, 12), C<ShieldBar>());
		Obj("ButtonShield", 430, -820, Sr(140, 140), Circle(70), Box(140, 140), C<ButtonShield>());
		Obj("PauseButton", 470, 890, Sr(100, 100), Box(100, 100), C<ButtonPause>());
		Obj("SliderBase", -430, -820, Sr(200, 60));
		Obj("ButtonCycleWeapon", -470, 500, Sr(120, 120), Box(120, 120), C<ButtonHover>(), C<ButtonCycleWeapon>());
		Obj("ButtonRaiseWeaponLv", -470, 350, Sr(120, 120), Box(120, 120), C<ButtonHover>(), C<ButtonRaiseWeaponLv>());
		Obj("ButtonDecreaseWeaponLv", -470, 200, Sr(120, 120), Box(120, 120), C<ButtonHover>(), C<ButtonDecreaseWeaponLv>());
		// The touchers wait far outside the view with their colliders off; CamTouch moves them to
		// a touch and turns the collider on.
		Obj("Toucher1", -4000, -4000, Tag("GameController"), Circle(20, false));
		Obj("Toucher2", -4000, -4000, Tag("GameController"), Circle(20, false));
		Obj("Curtain", 0, 0, C<Curtain>());
		foreach (string layer in new[] { "Terrain", "Cloud" })
			Obj(layer, 0, 0, Sr(1080, 1920), C<SeamlessVerticalMulti>(s => s.bgList = new[] { 0, 1, 2 }.Select(i => Blank(1080, 1920, layer + "_" + i)).ToArray()));

		GameObject p = Menu("MenuPause", 0);
		Child(p, "ButtonResumeGame", 0, 150, Button(), C<ButtonResumeGame>());
		Child(p, "ButtonRetryGame", 0, 0, Button(), C<ButtonRetryGame>(b => b.askConfirmation = true));
		Child(p, "ButtonExitGame", 0, -150, Button(), C<ButtonExitGame>());
		p = Menu("MenuContinue", 1);
		Child(p, "ButtonContinueGame", 0, 150, Button(), C<ButtonContinueGame>());
		Child(p, "TextLifeCount", 0, 0, Txt(""), C<ShowLifeCount>());
		Child(p, "ButtonExitGame", 0, -150, Button(), C<ButtonExitGame>());
		p = Menu("MenuGameover", 2);
		Child(p, "TextCaption", 0, 300, Txt(""), C<GameoverScoreCaption>());
		Child(p, "TextScoreValue", 0, 200, Txt(""), C<ShowScore>());
		Child(p, "TextCoinValue", 0, 100, Txt(""), C<ShowCoin>());
		Child(p, "ButtonRetryGame", 0, -50, Button(), C<ButtonRetryGame>(b => b.askConfirmation = false));
		Child(p, "ButtonExitGame", 0, -200, Button(), C<ButtonExitGame>());
		p = Menu("MenuWin", 3);
		Child(p, "TextHighscore", 0, 300, Txt(""), C<WinHighscoreShow>());
		Child(p, "TextScoreValue", 0, 200, Txt(""), C<ShowScore>());
		Child(p, "TextCoinValue", 0, 100, Txt(""), C<ShowCoin>());
		Child(p, "ButtonExit", 0, -50, Button(), C<ButtonExit>());
		Child(p, "ButtonRetryGame", 0, -200, Button(), C<ButtonRetryGame>(b => b.askConfirmation = false));
		// Slots 0 to 4 put the five stage menus at y 3000, 4200, 5400, 6600 and 7800.
		p = Menu("MenuConfirmation", 4);
		Child(p, "ButtonYes", -150, -100, Button(), C<ButtonConfirmation>(b => b.value = true));
		Child(p, "ButtonNo", 150, -100, Button(), C<ButtonConfirmation>(b => b.value = false));

		// The touch-trigger panel: hidden at start, shown only by a call to Show.
		p = Obj("TouchPanel", 0, 0, C<MenuManager>());
		Child(p, "MenuPlane", 0, 0, Sr(900, 1000));
		Child(p, "PauseSprite", 0, 300, Sr(600, 150));
		Child(p, "GameoverSprite", 0, 300, Sr(600, 150));
		Child(p, "ButtonResume", 0, 100, Sr(400, 120), Box(400, 120), C<ButtonResume>());
		Child(p, "ButtonRestart", 0, -50, Sr(400, 120), Box(400, 120), C<ButtonRestart>());
		Child(p, "ButtonContinue", 0, -200, Sr(400, 120), Box(400, 120), C<ButtonPlayContinue>());
		Child(p, "TextResume", 0, 100, Txt("RESUME"));
		Child(p, "TextRestart", 0, -50, Txt("RESTART"));
		Child(p, "TextContinue", 0, -200, Txt("CONTINUE"));

		// Templates, cloned by name.
		foreach (var (name, damage) in new[] { ("Blaster0", 15f), ("Blaster1", 20f), ("Blaster2", 25f), ("Diamond0", 12f), ("Diamond1", 16f), ("Diamond2", 20f), ("Laser0", 10f), ("Laser1", 14f), ("Laser2", 18f) })
			Bullet(name, "PlayerBullet", damage, C<BulletBase>());
		Bullet("Canon0", "PlayerBullet", 38, C<BulletCanon>(b => b.speed = 20));
		Bullet("Canon1", "PlayerBullet", 50, C<BulletCanon>(b => b.speed = 20));
		Bullet("FixedCanon0", "PlayerBullet", 12, C<BulletFixedCanon>(b => b.speed = 25));
		Bullet("FixedCanonLaser0", "PlayerBullet", 8, C<BulletFixedCanon>(b => b.speed = 40));
		Bullet("FixedSecretCanon0", "PlayerBullet", 30, C<BulletSecretCanon>());
		Bullet("FixedSecretCanon1", "PlayerBullet", 30, C<BulletSecretCanonEx>(b => b.speed = 20));
		// All ten enemy-bullet templates share damage 10 and speed 12.
		foreach (string name in new[] { "EnemyBeam0", "EnemyBeam0s", "EnemyBeam1", "EnemyBeam1R", "EnemyBeam1Rb", "EnemyBeam1X", "EnemyBeam2", "EnemyBall0_CW", "EnemyBall0_CCW", "EnemyDiamond1" })
			Bullet(name, "EnemyBullet", 10, C<EnemyBulletBase>(b => b.speed = 12));
		foreach (string name in new[] { "EnemyBall0_Canon", "EnemyBall0_CanonR" })
			Bullet(name, "EnemyBullet", 15, C<BulletCanon>(b => b.speed = 9));
		foreach (var (name, hp, score, coin) in new[] { ("EnemyRSS1", 20f, 1L, 0), ("EnemyRSS2", 30f, 2L, 0), ("EnemyRSS3", 40f, 3L, 0), ("EnemyUFO1", 60f, 4L, 0),
				("EnemyUFO2", 80f, 5L, 1), ("EnemyUFO3", 100f, 6L, 1), ("EnemyLTS1", 150f, 8L, 1), ("EnemyMTS1", 200f, 10L, 1), ("EnemyMTS2", 250f, 12L, 1), ("EnemyHTS1", 400f, 20L, 2) })
			Park(name, "Enemy", Sr(120, 120), Circle(55), Au(0.3f), Damage(20), C<EnemyBase>(e => { e.hitPoint = hp; e.score = score; e.coin = coin; }));
		foreach (var (name, type) in new[] { ("Boss1", Boss.BossType.BOSS1), ("Boss2", Boss.BossType.BOSS2), ("BossNganu", Boss.BossType.BOSS_XXX),
				("BossMini", Boss.BossType.BOSS_MINI), ("BossMini2", Boss.BossType.BOSS_MINI_2), ("BossMini3", Boss.BossType.BOSS_MINI_3) })
			Park(name, "Enemy", Sr(400, 250), Circle(120), Au(0.5f), Damage(30), C<Boss>(b =>
			{
				b.bossType = type;
				b.dropPowerup = true;
				// The clip names follow the template, for example "Boss1_impact".
				b.impact = Clip(name + "_impact", 1);
				b.laserFX = Clip(name + "_laser", 0.5f);
				b.alertFX = Clip(name + "_alert", 2);
			}));
		// The Explosion template has no tag and gets seven blank frames, explosion_0 to
		// explosion_6.
		Park("Explosion", null, Sr(128, 128), C<Explosion>(x => x.sprite = Enumerable.Range(0, 7).Select(i => Blank(128, 128, "explosion_" + i)).ToArray()));
		Park("Powerup", "Powerup", Sr(64, 64), Circle(32), Au(0.5f), C<PowerupAct>(x => x.fallSpeed = 4), C<ShowPlaySound>());
	}

	static void InputExampleScene()
	{
		MainCamera();
		GameObject ball = Obj("Ball", 0, 0, Sr(64, 64), C<InputExample_Ball>(b => b.Speed = 30));
		// The late queue runs as: add InputExample_Ball, then MakePrefab(ball), then add
		// InputExample. So the ball already has its script when MakePrefab runs, and InputExample
		// is added after it.
		late.Add(() => Host.MakePrefab(ball));
		Obj("InputExample", 0, 0, C<InputExample>(x => x.Prefab = ball));
	}

	// ---- helpers: one line an object ----

	static List<Action> late;
	/// <summary>
	/// This counter is reset by every Build, so each scene's first template lands at (3000, 3000).
	/// </summary>
	static int parked;

	static void Build(Action scene)
	{
		late = new List<Action>();
		parked = 0;
		scene();
		foreach (Action add in late) add();
		late = null;
	}

	static GameObject Obj(string name, float x, float y, params Action<GameObject>[] parts) => Child(null, name, x, y, parts);

	static GameObject Child(GameObject parent, string name, float x, float y, params Action<GameObject>[] parts)
	{
		var go = new GameObject(name);
		// The parent is set before localPosition, so x and y are relative to the parent, or are
		// world coordinates for root objects.
		if (parent != null) go.transform.SetParent(parent.transform);
		go.transform.localPosition = new Vector3(x, y, 0);
		// Parts run in the order given, so a tag set early is in place for later parts.
		foreach (Action<GameObject> part in parts) part(go);
		return go;
	}

	/// <summary>An engine component at once; a game script once the whole scene exists.</summary>
	static Action<GameObject> C<T>(Action<T> set = null) where T : Component => go =>
	{
		void Add() { T c = go.AddComponent<T>(); set?.Invoke(c); }
		// Engine components come from the assembly that defines GameObject, and anything from
		// another assembly is deferred to Build's late pass.
		if (typeof(T).Assembly == typeof(GameObject).Assembly) Add(); else late.Add(Add);
	};

	static Action<GameObject> Tag(string tag) => go => go.tag = tag;
	static Action<GameObject> Z(float z) => go => go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, z);
	static Action<GameObject> Sr(int w, int h, Color? color = null) => C<SpriteRenderer>(r => { r.sprite = Blank(w, h); r.color = color ?? Color.white; });
	static Action<GameObject> Txt(string text, Color? color = null) => C<Text>(t => { t.text = text; t.color = color ?? Color.white; });
	/// <summary>
	/// The AudioSource goes on at once, with a clip named after the object: Au(90) on BGMPlayer
	/// gives 90 * 44100 = 3969000 samples.
	/// </summary>
	static Action<GameObject> Au(float seconds) => go => go.AddComponent<AudioSource>().clip = Clip(go.name, seconds);
	static Action<GameObject> Box(float w, float h) => C<BoxCollider2D>(b => b.size = new Vector2(w, h));
	static Action<GameObject> Circle(float r, bool on = true) => C<CircleCollider2D>(c => { c.radius = r; c.enabled = on; });
	static Action<GameObject> Poly() => C<PolygonCollider2D>();
	static Action<GameObject> Damage(float d) => C<DamageAttribute>(a => a.damage = d);
	/// <summary>
	/// Every button gets a 300 by 100 box collider and a 0.3 second sound.
	/// </summary>
	static Action<GameObject> Button() => go => { Box(300, 100)(go); Au(0.3f)(go); };

	static void MainCamera() => Obj("Main Camera", 0, 0, Tag("MainCamera"), C<Camera>());

	/// <summary>A menu parked above the view (slot k), with the panel child that holds its buttons.</summary>
	static GameObject Menu(string name, int k) => Child(Obj(name, 0, 3000 + 1200 * k), "Panel", 0, 0, Sr(800, 900, new Color(0, 0, 0, 0.7f)));

	/// <summary>A template parked right of the view, each at its own spot.</summary>
	static GameObject Park(string name, string tag, params Action<GameObject>[] parts)
	{
		// Index 44 lands at x 3000 + 600 * 4 = 5400 and y 3000 + 600 * 4 = 5400; the ten columns
		// run from 3000 to 8400.
		GameObject go = Obj(name, 3000 + 600 * (parked % 10), 3000 + 600 * (parked / 10), parts);
		if (tag != null) go.tag = tag;
		parked++;
		return go;
	}

	/// <summary>
	/// The bullet's box collider matches its 24 by 60 sprite.
	/// </summary>
	static void Bullet(string name, string tag, float damage, Action<GameObject> script) => Park(name, tag, Sr(24, 60), Box(24, 60), Damage(damage), script);

	static Sprite Blank(int w, int h, string name = null)
	{
		// The pivot is centred, and at 1 pixel per unit the sprite spans w by h world units.
		Sprite s = Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f), 1f);
		s.name = name ?? "blank" + w + "x" + h;
		return s;
	}

	/// <summary>
	/// The clip is mono at 44100 Hz, with seconds * 44100 samples truncated: 0.2 gives 8820.
	/// </summary>
	static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
}
