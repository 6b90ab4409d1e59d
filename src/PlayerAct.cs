/*
 * Drives the player ship. Each unpaused Update does its work in a fixed order. It regenerates hit
 * points and plays the blinking invincibility period after a spawn. It runs a death countdown that
 * ends in the continue or game-over menu. Otherwise it moves the ship toward the tracked touch,
 * then calls Shield and Shoot. Much state is static: hit points, touch flags, movement mode and
 * weapon slots are shared with other classes, which set flags such as onControl, controlIdOnTouch
 * and buttonShield that Update reads and clears. Trigger callbacks subtract damage and refresh the
 * health UI. Start must call LoadPlayerProfile before Update runs, since Update indexes
 * playerSprite.
 */
using UnityEngine;
using UnityEngine.UI;

using TouchScript;


public class PlayerAct : MonoBehaviour
{
	//Player Profile
	public const int PLAYER_ATTACKER = 0;
	public const int PLAYER_SUPPORTER = 1;
	public const int PLAYER_DEFENDER = 2;

	/// <summary>
	/// Selects the profile in LoadPlayerProfile and the shield behaviour in Shield. An id matching
	/// none of the PLAYER_ constants leaves the sprites and speed unchanged.
	/// </summary>
	public int playerID;
	/// <summary>
	/// Ranges 0 to 3 in Shoot, where any larger value takes the default branch and is clamped back
	/// to 3. A death lowers it by one, but never below 0.
	/// </summary>
	public int playerWeaponLevel;

	public int weaponID;

	/// <summary>
	/// These values are matched against weaponSlot entries in Shoot. WEAPON_NONE has no case there,
	/// so a slot holding it fires nothing, yet the shot countdown is still reset with the last
	/// playerShootDelay.
	/// </summary>
	public const int WEAPON_NONE = 0;
	public const int WEAPON_BLASTER = 1;
	public const int WEAPON_DIAMOND = 2;
	public const int WEAPON_LASER = 3;

	public const int WEAPON_CANON = 4;
	public const int WEAPON_LAUNCHER = 5;
	public const int WEAPON_BEAM = 6;

	public const int WEAPON_SECRET = 7;


	/// <summary>
	/// STRAIGHT places the destination above the touch point. RELATIVE adds playerFirstClickDelta,
	/// so the ship keeps its original offset from the finger.
	/// </summary>
	public const int MOVEMENT_STRAIGHT = 0;
	public const int MOVEMENT_RELATIVE = 1;


	//Player HP

	public static float hitPointMax = 150, hitPointLimit = 100, hitPoint = 100;
	/// <summary>
	/// Counted in Update calls, not seconds. With 150 and regenerationValue 1, hit points rise by 1
	/// every 150 frames until they reach hitPointLimit; values above hitPointLimit are never
	/// produced by regeneration.
	/// </summary>
	public static int regenerationEach = 30 * 5;
	/// <summary>
	/// Reset to 0 on death and when a menu appears, so regeneration restarts its full wait
	/// afterwards.
	/// </summary>
	private int regenerationTick;
	public static float regenerationValue = 1f;

	//Player Weapon

	public int playerShootDelay = 20;

	public static bool autoShoot = true;
	/// <summary>
	/// Frames left until the next volley. Awake sets it to 10, which delays the first shot.
	/// </summary>
	public static int playerShootCountdown = 0;
	/// <summary>
	/// Index into weaponSlot that chooses which weapon Shoot fires; it must stay within the array's
	/// two entries.
	/// </summary>
	public static int weaponSlotIndex = 0;
	public static int[] weaponSlot = { PlayerAct.WEAPON_BLASTER, PlayerAct.WEAPON_DIAMOND };



	//Player Controller

	//Player Speed
	public float playerSpeed = 15;

	//Player Shield
	public float playerShieldMax = 30 * 60;
	/// <summary>
	/// Recovered per frame while the shield is off and not full. Refilling from 0 to the 1800
	/// maximum therefore takes 1800 frames.
	/// </summary>
	public float playerShieldRegenerate = 1f;
	/// <summary>
	/// Drained per frame while the shield is active. A full 1800 points lasts 1800 / 6 = 300 frames
	/// before the shield drops.
	/// </summary>
	public float playerShieldConsume = 6f;
	/// <summary>
	/// The shield can only switch on when this value is at or above playerShieldMax.
	/// </summary>
	public float playerShieldPoint = (30 * 60);
	/// <summary>
	/// True from activation until the points run out; Shield copies this value into isInvincible.
	/// </summary>
	private bool playerShieldActive = false;
	/// <summary>
	/// Mirrors playerShieldActive once Shield has run. While true, the end of the post-spawn
	/// blinking does not re-enable the collider.
	/// </summary>
	public bool isInvincible = false;
	private Color normalColor = Color.white;
	/// <summary>
	/// Colour 80 percent of the way from white to yellow, applied for hitDispTick frames after each
	/// hit.
	/// </summary>
	private Color hittedColor = Color.Lerp(Color.white, Color.yellow, 0.8f);
	/// <summary>
	/// Set by the trigger callbacks and never cleared by Update. It is part of the death test, so
	/// hit points of 0 alone do not kill the player unless damage has been taken.
	/// </summary>
	private bool hitted = false;
	/// <summary>
	/// Frames the hit tint stays on. Each trigger resets it to 3, and Update restores normalColor
	/// when it runs out.
	/// </summary>
	private int hitDispTick;

	private float dmg;

	/// <summary>
	/// Set elsewhere when a touch begins on the movement area, along with the touch id below.
	/// Update clears it once that id no longer appears among the active touches.
	/// </summary>
	public static bool onControl = false;
	public static int controlIdOnTouch = -1;
	/// <summary>
	/// Recomputed every frame. It is true only if the touch with controlIdOnTouch is still down.
	/// </summary>
	public static bool controlActive = false;
	public static bool onButton = false;
	public static int buttonIdOnTouch = -1;
	public static bool buttonActive = false;
	/// <summary>
	/// A one-frame request to raise the shield. Shield reads it and then always clears it, so a
	/// request made while activation is not possible is dropped.
	/// </summary>
	public static bool buttonShield = false;
	public static Vector3 playerPointDestination = new Vector3(0f, 0f, 0f);
	public static Vector3 playerPointNewLocation = new Vector3(0f, 0f, 0f);
	public static Vector3 playerFirstClickLocation = new Vector3(0f, 0f, 0f);
	/// <summary>
	/// Offset between the ship and the first touch, added to the finger's world position in
	/// RELATIVE mode.
	/// </summary>
	public static Vector3 playerFirstClickDelta = new Vector3(0f, 0f, 0f);


	public static int playerMovementMode = MOVEMENT_RELATIVE;


	public static float playerDestinationDistance = 0f;
	/// <summary>
	/// playerSpeed divided by the distance to the destination. Update uses it as the Lerp fraction
	/// for one frame's step.
	/// </summary>
	public static float playerDestinationRatio = 0f;

	public static float playerMovementAngle = 0f;

	/// <summary>
	/// Used in STRAIGHT mode. The shift is 120 plus Screen.dpi times 0.618; at a dpi of 320 that
	/// gives 120 + 197.76 = 317.76 added to the destination's y.
	/// </summary>
	public static float playerDestinationYShiftGap = 120f;
	public static float playerDestinationYShiftExtraGapInch = 0.618f;

	/// <summary>
	/// Bounds that the destination is clamped into, set in Start to x in [-450, 450] and y in
	/// [-870, 870].
	/// </summary>
	public static Rect playerRegion;
	/// <summary>
	/// Holds three frames once a profile loads: index 0 is shown while moving left, 1 at rest, and
	/// 2 while moving right. The initial two-slot array is replaced by LoadPlayerProfile.
	/// </summary>
	public static Sprite[] playerSprite = new Sprite[2];
	/// <summary>
	/// Must stay 1 so that playerSpriteIdx - 1 and playerSpriteIdx + 1 stay inside the three-frame
	/// array.
	/// </summary>
	public static int playerSpriteIdx = 1;
	/// <summary>
	/// Base pixels-per-unit for the sprites. The supporter uses 3.3 × 1.2 = 3.96 and the defender
	/// 3.3 × 1.1 = 3.63, so those ships draw smaller per source pixel.
	/// </summary>
	public static float playerSpritePPU = 3.3f;

	/// <summary>
	/// Only read here. A value above 0 leads to the continue menu after death, and 0 or less leads
	/// to game over and adds 30 frames to the death delay.
	/// </summary>
	public static int playerLife = 1;

	/// <summary>
	/// The three UI objects below are looked up by name in Awake and rewritten by
	/// UpdatePlayerHealthBar; the scene must contain them.
	/// </summary>
	private GameObject healthBar;
	private GameObject powerupCollector;
	private GameObject textLifeValue;

	/// <summary>
	/// The component's own clip is played as the firing sound, while hits, shield activation and
	/// explosion use PlayOneShot.
	/// </summary>
	private AudioSource audio;

	public AudioClip hitSFX;
	public AudioClip stealthSFX;
	public AudioClip explodeSFX;

	private int audioTickdown = 8;

	/// <summary>
	/// Static loop counters shared by every instance. They are reused by the touch loop in Update
	/// and by the ring loop in Shoot.
	/// </summary>
	private static int i;
	private static int m;
	private GameObject tmpObj;
	private GameObject bulletObject;


	private Color tmpColor = Color.white;
	private Vector3 tmpVector3;

	/// <summary>
	/// Set when the death sequence starts. While true, Update only counts down and returns early.
	/// </summary>
	private bool playerIsDead;
	private int deadCountdown;
	/// <summary>
	/// Frames of post-spawn blinking. The value 120 gives 121 blinking frames (from 120 down to 0),
	/// after which the collider is enabled.
	/// </summary>
	private int invicibleCountdown = 120;

	private float angle, angleStep;

	/// <summary>
	/// Respawns after a continue. It moves the ship to (0, -512), refills the shield, and restores
	/// hit points to hitPointLimit so the death test in Update no longer matches even though hitted
	/// is still true. It restarts the 120-frame blinking, during which the collider stays off. It
	/// does not touch State.paused or playerLife.
	/// </summary>
	public void Continue()
	{
		invicibleCountdown = 120;
		transform.position = new Vector3(0, -512f, 0);
		playerShieldPoint = playerShieldMax;
		hitPoint = hitPointLimit;
		hitted = false;
		gameObject.GetComponent<SpriteRenderer>().color = normalColor;
		UpdatePlayerHealthBar();
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
	}

	/// <summary>
	/// Fills playerSprite and playerSpeed for the chosen ship: attacker speed 30, supporter 27,
	/// defender 25. It then shows the centre frame and refreshes the health UI.
	/// </summary>
	public void LoadPlayerProfile(int id)
	{
		switch (id)
		{
			case PlayerAct.PLAYER_ATTACKER:
				playerID = id;
				playerSprite = this.CreateSpriteArray_attacker(playerSpritePPU);
				playerSpeed = 30;
				break;
			case PlayerAct.PLAYER_SUPPORTER:
				playerID = id;
				playerSprite = this.CreateSpriteArray_supporter(playerSpritePPU * 1.2f);
				playerSpeed = 27;
				break;
			case PlayerAct.PLAYER_DEFENDER:
				playerID = id;
				playerSprite = this.CreateSpriteArray_defender(playerSpritePPU * 1.1f);
				playerSpeed = 25;
				break;
		}
		// Runs for every id, including unknown ones, so playerSprite must already hold at least
		// playerSpriteIdx + 1 entries.
		this.GetComponent<SpriteRenderer>().sprite = playerSprite[playerSpriteIdx];
		UpdatePlayerHealthBar();
	}

	/// <summary>
	/// Awake caches the UI lookups before Start's UpdatePlayerHealthBar needs them. It also
	/// registers this object as State.playerObject.
	/// </summary>
	void Awake()
	{
		textLifeValue = GameObject.Find("TextLifeValue");
		powerupCollector = transform.Find("PowerCollector").gameObject;
		healthBar = GameObject.Find("PlayerHP");

		State.playerObject = gameObject;

		playerShootCountdown = 10;

		audio = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Start sets the movement bounds and loads the profile. It also keeps the collider off so the
	/// ship cannot be hit until Update's blinking countdown reaches 0.
	/// </summary>
	void Start()
	{
		playerRegion.yMax = 870f;
		playerRegion.yMin = -870f;
		playerRegion.xMax = 450f;
		playerRegion.xMin = -450f;

		LoadPlayerProfile(playerID);

		// A fixed seed makes UnityEngine.Random produce the same sequence on each run, including
		// the explosion value rolled at death.
		UnityEngine.Random.seed = 0;

		State.playerObject = gameObject;

		this.GetComponent<CircleCollider2D>().enabled = false;

		invicibleCountdown = 120;

		UpdatePlayerHealthBar();
	}

	/// <summary>
	/// Each builder loads one texture from Resources and cuts three rectangles from it with a
	/// centred pivot. The loaded texture must exist, or tex is null and setting mipMapBias throws.
	/// The negative mipMapBias makes the renderer choose sharper mip levels.
	/// </summary>
	Sprite[] CreateSpriteArray_attacker(float ppu = 1f)
	{
		Texture2D tex = Resources.Load("attacker", typeof(Texture2D)) as Texture2D;
		tex.mipMapBias = -0.5f;

		Sprite[] sp = new Sprite[3];

		// Frame 0 is shown when the destination is more than playerSpeed to the left.
		sp[0] = Sprite.Create(tex, new Rect(545, 172, 525, 340), new Vector2(0.5f, 0.5f), ppu);
		sp[0].name = "attacker_00";
		// Frame 1 is the resting frame selected by playerSpriteIdx.
		sp[1] = Sprite.Create(tex, new Rect(0, 148, 535, 364), new Vector2(0.5f, 0.5f), ppu);
		sp[1].name = "attacker_01";
		// Frame 2 is shown when the destination is more than playerSpeed to the right.
		sp[2] = Sprite.Create(tex, new Rect(1080, 172, 525, 340), new Vector2(0.5f, 0.5f), ppu);
		sp[2].name = "attacker_02";

		return sp;
	}


	/// <summary>
	/// Same layout as the attacker builder: index 0 is left, 1 is rest and 2 is right. The cuts
	/// come from the supporter texture.
	/// </summary>
	Sprite[] CreateSpriteArray_supporter(float ppu = 1f)
	{
		Texture2D tex = Resources.Load("supporter", typeof(Texture2D)) as Texture2D;
		tex.mipMapBias = -0.5f;

		Sprite[] sp = new Sprite[3];

		sp[0] = Sprite.Create(tex, new Rect(0f, 164f, 772f, 412f), new Vector2(0.5f, 0.5f), ppu);
		sp[0].name = "supporter_00";
		sp[1] = Sprite.Create(tex, new Rect(0f, 586f, 828f, 438f), new Vector2(0.5f, 0.5f), ppu);
		sp[1].name = "supporter_01";
		sp[2] = Sprite.Create(tex, new Rect(838f, 612f, 772f, 412f), new Vector2(0.5f, 0.5f), ppu);
		sp[2].name = "supporter_02";

		return sp;
	}


	/// <summary>
	/// Same three-frame layout, cut from the defender texture.
	/// </summary>
	Sprite[] CreateSpriteArray_defender(float ppu = 1f)
	{
		Texture2D tex = Resources.Load("defender", typeof(Texture2D)) as Texture2D;
		tex.mipMapBias = -0.5f;

		Sprite[] sp = new Sprite[3];

		sp[0] = Sprite.Create(tex, new Rect(0f, 295f, 687f, 349f), new Vector2(0.5f, 0.5f), ppu);
		sp[0].name = "defender_00";
		sp[1] = Sprite.Create(tex, new Rect(0f, 654f, 716f, 370f), new Vector2(0.5f, 0.5f), ppu);
		sp[1].name = "defender_01";
		sp[2] = Sprite.Create(tex, new Rect(726f, 675f, 687f, 349f), new Vector2(0.5f, 0.5f), ppu);
		sp[2].name = "defender_02";

		return sp;
	}


	/// <summary>
	/// Everything here is counted in frames. The order matters: regeneration and blinking run
	/// first, then the death sequence (which returns early), then touch movement, button handling,
	/// hit tint, Shield and Shoot.
	/// </summary>
	void Update()
	{
		if (State.paused)
		{
			return;
		}

		//Regeneration

		regenerationTick++;
		// Example: with regenerationEach at 150, hit points at 99.5 and a limit of 100, the 150th
		// frame adds 1 to reach 100.5. That is clamped to 100 before the bar is redrawn.
		if (regenerationTick >= regenerationEach)
		{
			regenerationTick = 0;
			if (hitPoint < hitPointLimit)
			{
				hitPoint += regenerationValue;
				if (hitPoint > hitPointLimit)
				{
					hitPoint = hitPointLimit;
				}
				UpdatePlayerHealthBar();
			}
		}

		//Player's Invincibility

		if (invicibleCountdown >= 0)
		{
			// Death turns the power-up collector off. It is switched back on here during the next
			// blinking period.
			if (!powerupCollector.activeInHierarchy)
			{
				powerupCollector.SetActive(true);
			}

			// Even counts show the ship at half alpha and odd counts at full alpha, which produces
			// a flicker on every frame.
			if (invicibleCountdown % 2 == 0)
			{
				tmpColor = normalColor;
				tmpColor.a = tmpColor.a * 0.5f;
				gameObject.GetComponent<SpriteRenderer>().color = tmpColor;
			}
			else
			{
				gameObject.GetComponent<SpriteRenderer>().color = normalColor;
			}

			// On the last blinking frame the collider is re-enabled, unless the shield is holding
			// invincibility.
			if (invicibleCountdown == 0)
			{
				if (!isInvincible)
				{
					this.GetComponent<CircleCollider2D>().enabled = true;
				}
				gameObject.GetComponent<SpriteRenderer>().color = normalColor;
			}
			// Decrementing past 0 to -1 ends this block. Shield also writes -1 to cancel blinking
			// when the shield state changes.
			invicibleCountdown--;
		}

		//Player is Dead

		if (hitPoint <= 0 && hitted && !playerIsDead)
		{
			// This runs once per death because playerIsDead is set at once. It needs hitted so
			// that a hit point value of 0 from any other source does not start it.
			playerIsDead = true;
			powerupCollector.SetActive(false);

			if (playerWeaponLevel > 0)
			{
				playerWeaponLevel--;
			}

			regenerationTick = 0;

			if (playerLife > 0)
			{
				// Converts the explosion sound's length in seconds to frames at 30 per second,
				// then adds 60. A 2-second clip gives 60 + 60 = 120 frames.
				deadCountdown = (int)(explodeSFX.length * 30) + 60;
			}
			else
			{
				// The final death waits 30 frames longer: a 2-second clip gives 150 frames.
				deadCountdown = (int)(explodeSFX.length * 30) + (60 + 30);
			}

			// Hiding the ship and disabling its collider stops further hits and Stay damage during
			// the countdown.
			this.GetComponent<CircleCollider2D>().enabled = false;
			this.GetComponent<SpriteRenderer>().enabled = false;

			// The scene object named Explosion is cloned as a template. A random value in [1, 3]
			// is passed to Create along with the death position.
			tmpObj = Instantiate(GameObject.Find("Explosion"));
			tmpObj.GetComponent<Explosion>().Create(transform.position, UnityEngine.Random.Range(1f, 3f));

			if (Configs.optionUseSFX)
			{
				audio.PlayOneShot(explodeSFX);
			}
		}

		if (playerIsDead)
		{
			// When the countdown hits 0, either the continue menu or the game-over menu is shown
			// and the game is paused. The game-over path adds 3 coins if the score is at least 25
			// and stops the stage music.
			if (deadCountdown == 0)
			{
				if (playerLife > 0)
				{
					StageManager.continueMenu.transform.position = Vector3.zero;
					StageManager.continueMenu.SetActive(true);

					regenerationTick = 0;
				}
				else
				{
					if (State.nowScore >= 25)
					{
						State.AddCoin(3);
					}
					GameObject.Find("StageManager").GetComponent<StageManager>().StopMusic();
					StageManager.gameoverMenu.transform.position = Vector3.zero;
					StageManager.gameoverMenu.SetActive(true);

					regenerationTick = 0;
				}
				// hitted and hitPoint are left as they are. Continue must restore hitPoint before
				// play resumes, or the death test would start again.
				State.paused = true;
				playerIsDead = false;
			}
			// Keeps decrementing after 0, so the countdown ends at -1. Returning here skips
			// movement, Shield and Shoot for every dead frame.
			deadCountdown--;
			return;
		}

		// Cleared every frame and set again only if the tracked touch ids are still present below.
		// A lifted finger is then caught by the checks after the loop.
		controlActive = false;
		buttonActive = false;

		if (TouchManager.Instance != null)
		{
			// The touch loop uses the shared static counters i and m.
			m = TouchManager.Instance.ActiveTouches.Count - 1;
			for (i = 0; i <= m; i = i + 1)
			{
				// Only the touch whose id was recorded for the control area moves the ship.
				if (TouchManager.Instance.ActiveTouches[i].Id == controlIdOnTouch && onControl)
				{
					controlActive = true;

					switch (playerMovementMode)
					{
						case MOVEMENT_STRAIGHT:
							// The screen point is converted at the camera's depth distance, so it
							// lands on the world plane at z 0 when the camera sits on the negative
							// z axis.
							playerPointDestination = Camera.main.ScreenToWorldPoint(new Vector3(TouchManager.Instance.ActiveTouches[i].Position.x, TouchManager.Instance.ActiveTouches[i].Position.y, -Camera.main.transform.position.z));
							playerPointDestination.y += playerDestinationYShiftGap + Screen.dpi * playerDestinationYShiftExtraGapInch;
							break;
						case MOVEMENT_RELATIVE:
							// RELATIVE mode adds the stored first-touch offset, so the ship does
							// not jump under the finger.
							playerPointDestination =
									Camera.main.ScreenToWorldPoint(new Vector3(TouchManager.Instance.ActiveTouches[i].Position.x, TouchManager.Instance.ActiveTouches[i].Position.y, -Camera.main.transform.position.z))
									+ playerFirstClickDelta;
							break;
					}

					// Lean frames are chosen by how far the destination is horizontally. A gap
					// larger than one frame's step (playerSpeed) to the right or left selects
					// frame 2 or frame 0.
					if (playerPointDestination.x - transform.position.x > playerSpeed)
					{
						gameObject.GetComponent<SpriteRenderer>().sprite = playerSprite[playerSpriteIdx + 1];
					}
					else if (playerPointDestination.x - transform.position.x < -playerSpeed)
					{
						gameObject.GetComponent<SpriteRenderer>().sprite = playerSprite[playerSpriteIdx - 1];
					}
					else
					{
						gameObject.GetComponent<SpriteRenderer>().sprite = playerSprite[playerSpriteIdx];
					}

					// The destination, not the ship, is clamped. The ship therefore never steps
					// outside playerRegion.
					if (playerPointDestination.y < playerRegion.yMin)
					{
						playerPointDestination.y = playerRegion.yMin;
					}

					if (playerPointDestination.y > playerRegion.yMax)
					{
						playerPointDestination.y = playerRegion.yMax;
					}

					if (playerPointDestination.x < playerRegion.xMin)
					{
						playerPointDestination.x = playerRegion.xMin;
					}

					if (playerPointDestination.x > playerRegion.xMax)
					{
						playerPointDestination.x = playerRegion.xMax;
					}

					// Vector3.Lerp clamps its fraction to [0, 1], so the ship moves at most
					// playerSpeed units per frame and stops exactly on the destination when it is
					// closer than that. At speed 30 and a distance of 120, the ratio is 0.25 and
					// the ship moves 30 units. At a distance of 0 the float division gives
					// infinity, which is clamped to 1.
					playerDestinationDistance = Vector3.Distance(transform.position, playerPointDestination);

					playerDestinationRatio = (playerSpeed / playerDestinationDistance);

					playerPointNewLocation = Vector3.Lerp(transform.position, playerPointDestination, playerDestinationRatio);

					transform.position = playerPointNewLocation;
				}

				// A touch held on the button makes toucher2 follow the finger in world space.
				if (TouchManager.Instance.ActiveTouches[i].Id == buttonIdOnTouch && onButton)
				{
					buttonActive = true;
					CamTouch.toucher2.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(TouchManager.Instance.ActiveTouches[i].Position.x, TouchManager.Instance.ActiveTouches[i].Position.y, -Camera.main.transform.position.z));
				}

			}

		}

		// The control touch was lifted: the ship returns to its resting frame and toucher1's
		// collider is turned off.
		if (onControl && !controlActive)
		{
			onControl = false;
			this.GetComponent<SpriteRenderer>().sprite = playerSprite[playerSpriteIdx];

			if (CamTouch.toucher1.GetComponent<Collider2D>().enabled)
				CamTouch.toucher1.GetComponent<Collider2D>().enabled = false;
		}

		// The button touch was lifted, so toucher2's collider is turned off.
		if (onButton && !buttonActive)
		{
			onButton = false;

			if (CamTouch.toucher2.GetComponent<Collider2D>().enabled)
				CamTouch.toucher2.GetComponent<Collider2D>().enabled = false;
		}

		// The pause button is shown only when neither the control touch nor the button touch is
		// held. The scene needs an object named PauseButton.
		if (!onControl && !onButton)
		{
			GameObject.Find("PauseButton").GetComponent<ButtonPause>().Show();
		}
		else
		{
			GameObject.Find("PauseButton").GetComponent<ButtonPause>().Hide();
		}


		// Counts the hit tint down. After 3 frames without a new hit, the colour returns to
		// normal.
		if (hitDispTick > 0 && hitted)
		{
			hitDispTick--;
			if (hitDispTick <= 0)
			{
				gameObject.GetComponent<SpriteRenderer>().color = normalColor;
			}
		}

		// Shield runs before Shoot, so a shield change in this frame already affects the collider
		// before bullets spawn.
		Shield();
		Shoot();
	}





	/// <summary>
	/// Activating the shield needs four things in the same frame: the button held, a buttonShield
	/// request, full points and the shield not already on. While active, points drain by
	/// playerShieldConsume each frame; otherwise they refill by playerShieldRegenerate.
	/// </summary>
	void Shield()
	{
		if (onButton && buttonShield && playerShieldPoint >= playerShieldMax && !playerShieldActive)
		{
			playerShieldActive = true;
			if (Configs.optionUseSFX)
			{
				audio.PlayOneShot(stealthSFX);
			}
		}
		// Cleared unconditionally, so a request that could not be honoured is not kept for later
		// frames.
		buttonShield = false;

		if (playerShieldActive)
		{
			// The attacker and supporter spawn a shield visual at the ship each active frame. The
			// defender has no visual; its transparency is set below instead.
			switch (playerID)
			{
				case PlayerAct.PLAYER_ATTACKER:
				case PlayerAct.PLAYER_SUPPORTER:
					GameObject.Find("PlayerShield").GetComponent<PlayerShield>().CreateShield(transform.position, 1);
					break;
			}
			playerShieldPoint -= playerShieldConsume;
			// Example: starting at 1800 and losing 6 per frame, the points reach 0 after 300
			// frames and the shield switches off.
			if (playerShieldPoint <= 0)
			{
				playerShieldActive = false;
			}
		}
		else
		{
			if (playerShieldPoint < playerShieldMax)
			{
				playerShieldPoint += playerShieldRegenerate;
			}
		}

		// While the points are below the maximum, the shield button is hidden and a bar drawn 25
		// units above the ship shows the fill fraction. At 900 of 1800 that fraction is 0.5.
		if (playerShieldPoint < playerShieldMax)
		{
			GameObject.Find("ButtonShield").GetComponent<ButtonShield>().Hide();
			GameObject.Find("ShieldBar").GetComponent<ShieldBar>().Create
			(
				transform.position + Vector3.up * 25,
				1,
				playerShieldPoint / playerShieldMax
			);
		}
		else
		{
			GameObject.Find("ButtonShield").GetComponent<ButtonShield>().Show();
		}

		// Runs only on a change between the shield state and isInvincible. It cancels any blinking
		// by setting the countdown to -1, then toggles the collider and alpha.
		if (playerShieldActive != isInvincible)
		{
			invicibleCountdown = -1;
			isInvincible = playerShieldActive;
			if (playerShieldActive)
			{
				this.GetComponent<CircleCollider2D>().enabled = false;

				switch (playerID)
				{
					case PlayerAct.PLAYER_DEFENDER:
						tmpColor = gameObject.GetComponent<SpriteRenderer>().color;
						// Only the defender is drawn at 0.6 alpha while shielded.
						tmpColor.a = 0.6f;
						gameObject.GetComponent<SpriteRenderer>().color = tmpColor;
						break;
				}
			}
			else
			{
				// When the shield ends, the collider returns and alpha is reset to 1 for every
				// profile.
				this.GetComponent<CircleCollider2D>().enabled = true;

				tmpColor = gameObject.GetComponent<SpriteRenderer>().color;
				tmpColor.a = 1.0f;
				gameObject.GetComponent<SpriteRenderer>().color = tmpColor;
			}

		}
	}

	/// <summary>
	/// Fires automatically whenever the countdown reaches 0, whether or not a touch is held. Each
	/// weapon and level pair picks a bullet template by scene name, clones it, and sets
	/// playerShootDelay. The countdown is then reset to that delay. Example: Blaster at level 0
	/// sets 16, so it fires once every 16 frames.
	/// </summary>
	void Shoot()
	{
		playerShootCountdown--;
		if (playerShootCountdown <= 0)
		{
			switch (weaponSlot[weaponSlotIndex])
			{
				case WEAPON_BLASTER:

					// Blaster fires 1, 2, 3 or 5 shots as the level rises from 0 to 3, and its
					// delay shortens from 16 to 10 frames.
					switch (playerWeaponLevel)
					{
						case 0:
							playerShootDelay = 16;

							tmpObj = Instantiate(GameObject.Find("Blaster0"));
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 90);

							break;

						// Level 1 fires two parallel shots 40 units either side of the ship.
						case 1:
							playerShootDelay = 14;

							bulletObject = GameObject.Find("Blaster1");

							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x - 40, transform.position.y, 90);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x + 40, transform.position.y, 90);

							break;

						// Level 2 fires one shot 45 units ahead and two shots 85 units to each
						// side.
						case 2:
							playerShootDelay = 12;

							bulletObject = GameObject.Find("Blaster1");

							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y + 45, 90);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x - 85, transform.position.y, 90);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x + 85, transform.position.y, 90);

							break;

						// Reached for level 3 and above, which is clamped to 3. The outer pair is
						// given angles 95 and 85, splaying slightly away from the 90 used for the
						// inner three.
						default:
							if (playerWeaponLevel > 3)
							{
								playerWeaponLevel = 3;
							}

							playerShootDelay = 10;

							bulletObject = GameObject.Find("Blaster2");

							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y + 45, 90);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x - 60, transform.position.y - 20, 90);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x + 60, transform.position.y - 20, 90);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x - 100, transform.position.y - 35, 95);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x + 100, transform.position.y - 35, 85);

							break;
					}
					break;


				case WEAPON_DIAMOND:

					// Diamond fires full rings from the ship's centre: 4, 8, 12 and 20 bullets for
					// levels 0 to 3. That gives spacings of 90, 45, 30 and 18 degrees.
					switch (playerWeaponLevel)
					{
						case 0:
							playerShootDelay = 18;

							bulletObject = GameObject.Find("Diamond0");

							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 0);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 90);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 180);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 270);

							break;

						case 1:
							playerShootDelay = 16;

							bulletObject = GameObject.Find("Diamond1");

							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 0);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 45);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 90);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 135);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 180);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 225);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 270);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 315);

							break;

						case 2:
							playerShootDelay = 14;

							bulletObject = GameObject.Find("Diamond1");

							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 0);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 30);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 60);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 90);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 120);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 150);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 180);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 210);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 240);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 270);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 300);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, 330);

							break;

						default:
							playerShootDelay = 12;

							bulletObject = GameObject.Find("Diamond2");

							if (playerWeaponLevel > 3)
							{
								playerWeaponLevel = 3;
							}

							// 360 / 20 gives a step of 18, so the angles run 0, 18, 36, up to 342.
							m = 20;
							angle = 0;
							angleStep = 360F / m;
							for (i = 0; i < m; i++)
							{
								tmpObj = Instantiate(bulletObject);
								State.NewObjectName(ref tmpObj);
								tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y, angle);
								angle = angle + angleStep;
							}

							break;
					}
					break;


				case WEAPON_LASER:

					// Laser keeps the shortest delays, from 8 frames down to 5. Its side shots
					// widen from ±5 to ±15 around 90 as the level rises.
					switch (playerWeaponLevel)
					{
						case 0:
							playerShootDelay = 8;

							tmpObj = GameObject.Find("Laser0");

							tmpObj = Instantiate(tmpObj);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y + 10, 90);

							break;

						case 1:
							playerShootDelay = 7;

							bulletObject = GameObject.Find("Laser0");

							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y + 10, 90);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x - 55, transform.position.y + 10, 95);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x + 55, transform.position.y + 10, 85);

							break;

						case 2:
							playerShootDelay = 6;

							bulletObject = GameObject.Find("Laser1");

							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y + 10, 90);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x - 55, transform.position.y + 10, 105);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x + 55, transform.position.y + 10, 75);

							break;

						default:
							if (playerWeaponLevel > 3)
							{
								playerWeaponLevel = 3;
							}

							playerShootDelay = 5;

							bulletObject = GameObject.Find("Laser2");

							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x, transform.position.y + 10, 90);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x - 75, transform.position.y + 10, 90);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x + 75, transform.position.y + 10, 90);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x - 75, transform.position.y + 10, 105);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletBase>().Activate(transform.position.x + 75, transform.position.y + 10, 75);

							break;
					}
					break;


				case WEAPON_CANON:

					// Canon has only cases 0 and 1, so levels 2 and 3 both fall into the default
					// three-shot Canon1 volley with a 25-frame delay.
					switch (playerWeaponLevel)
					{
						case 0:
							playerShootDelay = 29;

							tmpObj = GameObject.Find("Canon0");

							tmpObj = Instantiate(tmpObj);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletCanon>().Activate(transform.position.x, transform.position.y, 90);

							break;

						case 1:
							playerShootDelay = 27;

							bulletObject = GameObject.Find("Canon0");

							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							// Level 1 fires two shots at 74 and 106, each 16 away from 90.
							tmpObj.GetComponent<BulletCanon>().Activate(transform.position.x, transform.position.y, 74);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletCanon>().Activate(transform.position.x, transform.position.y, 106);

							break;

						default:
							if (playerWeaponLevel > 3)
							{
								playerWeaponLevel = 3;
							}

							playerShootDelay = 25;

							bulletObject = GameObject.Find("Canon1");

							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletCanon>().Activate(transform.position.x, transform.position.y, 90);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletCanon>().Activate(transform.position.x, transform.position.y, 70);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletCanon>().Activate(transform.position.x, transform.position.y, 110);

							break;
					}
					break;


				case WEAPON_LAUNCHER:

					// Launcher uses BulletFixedCanon clones. Levels 2 and 3 share the default
					// branch, which fires six shots with a 15-frame delay.
					switch (playerWeaponLevel)
					{
						case 0:
							playerShootDelay = 25;

							bulletObject = GameObject.Find("FixedCanon0");

							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletFixedCanon>().Activate(transform.position.x, (transform.position.y) + 45, 90);

							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							// The side shots lean outward: the left one at 95 and the right one at
							// 85.
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 40), transform.position.y, 95);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 40), transform.position.y, 85);
							break;

						case 1:
							playerShootDelay = 20;

							bulletObject = GameObject.Find("FixedCanon0");

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate(transform.position.x, (transform.position.y) + 45, 90);

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 40), (transform.position.y) + 22, 94);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 40), (transform.position.y) + 22, 86);

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 80), transform.position.y, 98);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 80), transform.position.y, 82);
							break;

						default:
							if (playerWeaponLevel > 3)
							{
								playerWeaponLevel = 3;
							}

							playerShootDelay = 15;

							bulletObject = GameObject.Find("FixedCanon0");

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 17), (transform.position.y) + 45, 92);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 17), (transform.position.y) + 45, 88);

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 53), (transform.position.y) + 22, 96);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 53), (transform.position.y) + 22, 84);

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 85), transform.position.y, 99);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 85), transform.position.y, 81);
							break;
					}

					break;


				// Beam fires every shot at 90, so the spread comes only from x offsets. There are
				// 2, 4, 6 and 8 shots for levels 0 to 3.
				case WEAPON_BEAM:

					switch (playerWeaponLevel)
					{
						case 0:
							playerShootDelay = 11;

							bulletObject = GameObject.Find("FixedCanonLaser0");

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 20), transform.position.y, 90);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 20), transform.position.y, 90);
							break;

						case 1:
							playerShootDelay = 10;

							bulletObject = GameObject.Find("FixedCanonLaser0");

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 21), (transform.position.y) + 40, 90);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 21), (transform.position.y) + 40, 90);

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 80), transform.position.y, 90);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 80), transform.position.y, 90);
							break;

						case 2:
							playerShootDelay = 9;

							bulletObject = GameObject.Find("FixedCanonLaser0");

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 13.5f), (transform.position.y) + 43, 90);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 13.5f), (transform.position.y) + 43, 90);

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 46), (transform.position.y) + 21, 90);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 46), (transform.position.y) + 21, 90);

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 80), transform.position.y, 90);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 80), transform.position.y, 90);
							break;

						default:
							if (playerWeaponLevel > 3)
							{
								playerWeaponLevel = 3;
							}

							playerShootDelay = 8;

							bulletObject = GameObject.Find("FixedCanonLaser0");

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 12), (transform.position.y) + 45, 90);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 12), (transform.position.y) + 45, 90);

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 38), (transform.position.y) + 23, 90);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 38), (transform.position.y) + 23, 90);

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 64), (transform.position.y) + 10, 90);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 64), (transform.position.y) + 10, 90);

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x - 90), (transform.position.y) - 2, 90);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletFixedCanon>().Activate((transform.position.x + 90), (transform.position.y) - 2, 90);
							break;
					}

					break;


				case WEAPON_SECRET:

					// Secret fans its shots by fractions of a degree around 90. At level 3 it adds
					// seven BulletSecretCanonEx shots from a second template.
					switch (playerWeaponLevel)
					{
						case 0:
							playerShootDelay = 8;

							bulletObject = GameObject.Find("FixedSecretCanon0");

							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletSecretCanon>().Activate(transform.position.x, (transform.position.y) + 45, 90.0f);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x - 40), (transform.position.y), 90.0f);
							tmpObj = Instantiate(bulletObject);
							State.NewObjectName(ref tmpObj);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x + 40), (transform.position.y), 90.0f);

							break;

						case 1:
							playerShootDelay = 7;

							bulletObject = GameObject.Find("FixedSecretCanon0");

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate(transform.position.x, (transform.position.y) + 45, 90.0f);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x - 40), (transform.position.y) + 22, 90.25f);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x + 40), (transform.position.y) + 22, 89.75f);

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x - 80), (transform.position.y), 90.5f);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x + 80), (transform.position.y), 89.5f);

							break;

						case 2:
							playerShootDelay = 6;

							bulletObject = GameObject.Find("FixedSecretCanon0");

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x - 17), (transform.position.y) + 45, 90.0f);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x + 17), (transform.position.y) + 45, 90.0f);

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x - 53), (transform.position.y) + 22, 91.0f);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x + 53), (transform.position.y) + 22, 89.0f);

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x - 85), (transform.position.y), 92.0f);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x + 85), (transform.position.y), 88.0f);

							break;

						default:
							if (playerWeaponLevel > 3)
							{
								playerWeaponLevel = 3;
							}

							playerShootDelay = 5;

							bulletObject = GameObject.Find("FixedSecretCanon0");

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x - 17), (transform.position.y) + 45, 90.5f);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x + 17), (transform.position.y) + 45, 89.5f);

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x - 53), (transform.position.y) + 22, 92.0f);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x + 53), (transform.position.y) + 22, 88.0f);

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x - 85), (transform.position.y), 94.0f);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanon>().Activate((transform.position.x + 85), (transform.position.y), 86.0f);

							// The extra shots come in mirrored pairs (240 and -60, 250 and -70,
							// 260 and -80) stepping 20 units down. A last one at -90 is fired 50
							// units below the ship.
							bulletObject = GameObject.Find("FixedSecretCanon1");

							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanonEx>().Activate(transform.position.x, transform.position.y, 240.0f);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanonEx>().Activate(transform.position.x, transform.position.y, -60.0f);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanonEx>().Activate(transform.position.x, (transform.position.y) - 20, 250.0f);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanonEx>().Activate(transform.position.x, (transform.position.y) - 20, -70.0f);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanonEx>().Activate(transform.position.x, (transform.position.y) - 40, 260.0f);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanonEx>().Activate(transform.position.x, (transform.position.y) - 40, -80.0f);
							tmpObj = Instantiate(bulletObject);
							tmpObj.GetComponent<BulletSecretCanonEx>().Activate(transform.position.x, (transform.position.y) - 50, -90.0f);
							break;
					}
					break;
			}

			// Applies the delay chosen by whichever branch ran. If no case matched, the previous
			// delay is reused.
			playerShootCountdown = playerShootDelay;

			// The firing clip starts only when the source is idle, so rapid volleys do not restart
			// it.
			if (!audio.isPlaying)
			{
				if (Configs.optionUseSFX)
				{
					audio.Play();
				}
			}
		}
	}

	/// <summary>
	/// The first contact with an enemy or enemy bullet plays the hit sound, tints the ship and
	/// subtracts the DamageAttribute damage from the other object. That object must carry the
	/// component. Hit points are clamped at 0, not allowed to go negative.
	/// </summary>
	void OnTriggerEnter2D(Collider2D fromObject)
	{
		switch (fromObject.tag)
		{
			case "EnemyBullet":
			case "Enemy":
				{
					if (Configs.optionUseSFX)
					{
						audio.PlayOneShot(hitSFX);
					}
					hitted = true;
					hitDispTick = 3;
					gameObject.GetComponent<SpriteRenderer>().color = hittedColor;

					dmg = fromObject.gameObject.GetComponent<DamageAttribute>().damage;
					hitPoint -= dmg;
					if (hitPoint < 0)
					{
						hitPoint = 0;
					}
					UpdatePlayerHealthBar();
					break;
				}
		}
	}

	/// <summary>
	/// Continued overlap with an Enemy, not a bullet, keeps subtracting damage on every physics
	/// step while the game is unpaused. The hit sound is not played here.
	/// </summary>
	void OnTriggerStay2D(Collider2D fromObject)
	{
		if (State.paused)
		{
			return;
		}

		switch (fromObject.tag)
		{
			case "Enemy":
				{
					hitted = true;
					hitDispTick = 3;
					gameObject.GetComponent<SpriteRenderer>().color = hittedColor;

					dmg = fromObject.gameObject.GetComponent<DamageAttribute>().damage;
					hitPoint -= dmg;
					if (hitPoint < 0)
					{
						hitPoint = 0;
					}
					UpdatePlayerHealthBar();
					break;
				}
		}
	}

	/// <summary>
	/// The bar's x scale is hitPoint / hitPointMax, so 100 of 150 gives about 0.667 and leaves room
	/// for values above the 100 limit. The label rises with the same ratio: at 100 its y is 526 ×
	/// 0.667 + 50 ≈ 400.7, and at 0 it is 50.
	/// </summary>
	void UpdatePlayerHealthBar()
	{
		tmpVector3 = healthBar.transform.localScale;
		tmpVector3.x = hitPoint / hitPointMax;
		healthBar.transform.localScale = tmpVector3;

		tmpVector3 = textLifeValue.transform.position;
		tmpVector3.y = 526f * (hitPoint / hitPointMax) + 50f;
		textLifeValue.transform.position = tmpVector3;
		// Adding 0.5 before the integer cast rounds to the nearest value: 99.5 shows 100 and 99.4
		// shows 99.
		textLifeValue.GetComponent<Text>().text = ((int)(hitPoint + 0.5f)).ToString();
	}

}
