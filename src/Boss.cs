/*
 * Drives a scripted boss enemy frame by frame. Start builds hard-coded tables of movement steps
 * and firing steps for the chosen bossType, and Update then plays both tables side by side. Each
 * table moves to its next entry on the frame its instance method reports the current step
 * finished. Movement and firing share scratch fields such as v3 and tmpAngle, and firing only
 * advances while the sprite is visible. Player bullets and shields lower hitPoint through the
 * trigger callbacks, with a per-type cap and a short flash that blocks further hits. Update does
 * nothing until Create sets everCalled; once hitPoint reaches zero, Update hands each frame to
 * DoExplode, which runs the death sequence, pays out rewards and destroys the object.
 */
using UnityEngine;

/// <summary>
/// One component serves every boss type: bossType picks which hard-coded move and shot tables
/// CreateMove writes, replacing whatever moveLogic and shotLogic held before.
/// </summary>
public class Boss : MonoBehaviour {

	public enum BossType {
		BOSS1,
		BOSS2,
		BOSS_XXX,
		BOSS_MINI,
		BOSS_MINI_2,
		BOSS_MINI_3,
	}
	public BossType bossType;

	public enum MoveMode {
		NONE,
		IDLE,
		GOTO,
		FOLLOW_PLAYER_X,
	}
	/// <summary>
	/// One movement step. For GOTO, speed is the distance moved per frame, and a positive
	/// activeTime caps the frame count. For IDLE, activeTime is the step length in frames and speed
	/// is the change in the bob factor per frame. For NONE, activeTime is a wait in frames. Only
	/// GOTO reads intoPosition.
	/// </summary>
	public struct MoveStruct {
		public MoveMode mode;
		public float activeTime;
		public float speed;
		public Vector3 intoPosition;
	}
	public MoveStruct[] moveLogic = new MoveStruct[0];
	
	/// <summary>
	/// Only Create sets this. Until then Update and OnTriggerStay2D return at once, so the boss
	/// neither moves, fires nor takes contact damage.
	/// </summary>
	private bool everCalled = false;
	public float hitPoint = 2000.0f;
	/// <summary>
	/// True from a registered hit until the flash timer in Update runs out; while true, both
	/// trigger callbacks ignore new hits. Once hitPoint is at or below zero, Update returns before
	/// reaching the timer, so the flag stays true and DoExplode keeps running every frame.
	/// </summary>
	private bool hitted = false;
	private int hitDispTick = 0;
	
	private Color normalColor = Color.white;
	/// <summary>
	/// Placeholder only; Start recomputes it from the sprite's own colour.
	/// </summary>
	private Color hittedColor = Color.Lerp(Color.white, Color.red, 0.24f);
	
	private MoveStruct nowMove;
	/// <summary>
	/// Frames left in the current movement step, counted down by MoveInstance. It is a float
	/// because GOTO derives it from distance divided by speed.
	/// </summary>
	private float tick;
	/// <summary>
	/// Per-frame step length used by GOTO, taken from the step with values at or below zero
	/// replaced by 1.
	/// </summary>
	private float speed;
	private float distance;
	/// <summary>
	/// Heading in degrees from +x toward the GOTO target, as returned by Atan2.
	/// </summary>
	private float angle;
	
	/// <summary>
	/// Anchor points for movement steps: all three share y = 300 and sit 300 units apart in x.
	/// </summary>
	private Vector3 CENTER = new Vector3(0.0f, 300, 0.0f);
	private Vector3 LEFT =   new Vector3(-300.0f, 300, 0.0f);
	private Vector3 RIGHT =  new Vector3(300.0f, 300, 0.0f);
	
	/// <summary>
	/// Starts at -1 so the first SetupNextMovement call lands on entry 0.
	/// </summary>
	private int currentMoveIndex = -1;
	
	/// <summary>
	/// Direction of the IDLE bob: true means the factor is falling toward -1.
	/// </summary>
	private bool isPongDown = true;
	public float idleDistance = 20.0f;
	private Vector3 idleFrom = new Vector3();
	/// <summary>
	/// Runs roughly between -1 and 1 and scales idleDistance to give the vertical offset from
	/// idleFrom.
	/// </summary>
	private float idlePingPongFactor;
	
	public enum ShotMode {
		NONE,
		BEAM1_STRAIGHT_L,
		BEAM1_STRAIGHT_R,
		BEAM1_STRAIGHT_LR,
		BEAM1_DIRECT_L,
		BEAM1_DIRECT_R,
		BEAM1_DIRECT_LR,
		BEAM2_DIRECT_C,
		BALL0_CENTER_DIRECT,
		BALL1_CENTER_DIRECT,
		BALL0_CENTER_STRAIGHT,
		BALL1_CENTER_STRAIGHT,
		BEAM1_SPIN_A,
		BEAM1_SPIN_B,
		BEAM0_SPIN_COMBO_A,
		BEAM0_SPIN_COMBO_B,
		BEAM0_SPIN_SHIT_A,
		BEAM0_SPIN_SHIT_B,
		BEAM0_SPIN_COMBO_X,
		BALL1_SPIN_SHIT,
		BEAM1_SPIN_A_X,
		BEAM1_SPIN_B_X,
		BALL0_CANON_C,
		BEAM1R_SPIN,
	}
	
	/// <summary>
	/// One firing step: wait firstDelay frames, then make shotRemaining firing passes, repeatDelay
	/// frames apart. shotRemaining starts at repeatNumber + 1.
	/// </summary>
	public struct ShotStruct {
		public ShotMode mode;
		public int firstDelay;
		public int repeatNumber;
		public int repeatDelay;
		public int shotRemaining;
	}
	
	public ShotStruct[] shotLogic = new ShotStruct[0];

	/// <summary>
	/// A struct copy of the table entry, so spending its shotRemaining never changes shotLogic
	/// itself.
	/// </summary>
	private ShotStruct nowShot = new ShotStruct();
	
	/// <summary>
	/// Frames until the next firing pass.
	/// </summary>
	private int shotTickdown = 0;
	
	/// <summary>
	/// The side guns sit 125 units left and right of the boss and 20 units below it; CShiftY puts
	/// the centre gun 20 units below.
	/// </summary>
	private Vector3 LRShiftX = new Vector3(125, 0.0f);
	private Vector3 LRShiftY = new Vector3(0.0f, -20.0f, 0.0f);
	private Vector3 CShiftY =   new Vector3(0.0f, -20.0f, 0.0f);
	
	private int currentShotIndex = -1;
	
	private SpriteRenderer spriteRenderer;
	/// <summary>
	/// tmpObj holds a bullet template found by name and cloned with Instantiate. tmpObjB holds a
	/// second template for the periodic extra shot. A scene object with each name must exist for
	/// the clone to be made.
	/// </summary>
	private GameObject tmpObj;
	private GameObject tmpInstance;
	private GameObject tmpObjB;
	/// <summary>
	/// Scratch vector written by MoveInstance, ShotInstance, DoExplode and Create. Aim calculations
	/// read whatever value it holds at that moment.
	/// </summary>
	private Vector3 v3 = new Vector3();
	/// <summary>
	/// Player position remembered by BEAM0_SPIN_COMBO_X for its next large aimed shot.
	/// </summary>
	private Vector3 v3Last = new Vector3();
	private float tmpAngle;
	private float aimAngle;
	/// <summary>
	/// 0 means a stateful mode still needs its setup pass, 1 means it is firing. It is reset to 0
	/// when a step ends.
	/// </summary>
	private int shotState = 0;
	/// <summary>
	/// Firing passes since the last extra shot in modes that add one every N passes.
	/// </summary>
	private int shotCount = 0;
	
	/// <summary>
	/// Death timing in frames: every displayExplodeEach frames comes a burst of
	/// displayExplodeNumberInc explosions, each burst two larger than the last. The final blast
	/// comes once destructTick passes destructMaxTick.
	/// </summary>
	private int destructTick = 0;
	private int destructMaxTick = 70;
	private int displayExplodeTick = 0;
	private int displayExplodeEach = 8;
	private int displayExplodeNumber = 5;
	private int displayExplodeNumberInc = 5;
	
	/// <summary>
	/// Position at the last damaging hit; the death shake is centred here.
	/// </summary>
	private Vector3 lastPosHitted = new Vector3();
	private int i = 0;
	/// <summary>
	/// Makes the death shake move equally in x and y, that is, along a diagonal.
	/// </summary>
	private Vector3 xyOne = new Vector3(1, 1);
	public int coin = 1;
	public bool dropPowerup = false;
	
	public long score = 15;

	private AudioSource audio;
	public AudioClip impact;
	/// <summary>
	/// Frames to wait after the final blast before rewards are paid and the object is destroyed.
	/// </summary>
	private int audioTickdown = 8;
	/// <summary>
	/// Set once the final blast has happened, so BossIsDead and the arena count change run only
	/// once.
	/// </summary>
	private bool isOnImpact = false;
	public AudioClip laserFX;
	public AudioClip alertFX;
	
	/// <summary>
	/// Caches components and tints the flash colour 24% from the sprite's own colour toward red. It
	/// then builds the tables and primes the first move and shot. CreateMove must run first because
	/// both Setup methods index the arrays it fills.
	/// </summary>
	void Start () {
		
		audio = GetComponent<AudioSource>();
		
		spriteRenderer = GetComponent<SpriteRenderer>();
		normalColor = spriteRenderer.color;
		hittedColor = Color.Lerp(spriteRenderer.color, Color.red, 0.24f);
		CreateMove();
		SetupNextMovement();
		SetupNextShot();
	}
	
	/// <summary>
	/// In every table, entry 0 is an opening step played once, because both Setup methods wrap back
	/// to index 1, not 0. For BOSS1 that means a single entry move to CENTER, then moves 1 to 11
	/// repeating.
	/// </summary>
	private void CreateMove() {
		
		switch(bossType) {
		
		case BossType.BOSS1: {
			
			moveLogic = new MoveStruct[12];
			// Flies at 5 units per frame from wherever Create placed the boss. For example, from
			// (0, 600) that takes 300 / 5 = 60 frames.
			SetMove(ref moveLogic[0], MoveMode.GOTO, 0.0f, 5.0f, CENTER);
			// Bobs for 120 frames, with the factor changing by 0.045 per frame.
			SetMove(ref moveLogic[1], MoveMode.IDLE, 120.0f, 45.0f/1000.0f, CENTER);
			SetMove(ref moveLogic[2], MoveMode.GOTO, 0.0f, 2.0f, RIGHT);
			SetMove(ref moveLogic[3], MoveMode.GOTO, 0.0f, 3.0f, CENTER);
			SetMove(ref moveLogic[4], MoveMode.IDLE, 120.0f, 45.0f/1000.0f, CENTER);
			SetMove(ref moveLogic[5], MoveMode.GOTO, 0.0f, 2.0f, LEFT);
			SetMove(ref moveLogic[6], MoveMode.GOTO, 0.0f, 3.0f, CENTER);
			SetMove(ref moveLogic[7], MoveMode.IDLE, 120.0f, 45.0f/1000.0f, CENTER);
			SetMove(ref moveLogic[8], MoveMode.GOTO, 0.0f, 3.0f, RIGHT);
			SetMove(ref moveLogic[9], MoveMode.GOTO, 0.0f, 5.0f, Vector3.zero);
			SetMove(ref moveLogic[10], MoveMode.GOTO, 0.0f, 5.0f, LEFT);
			SetMove(ref moveLogic[11], MoveMode.GOTO, 0.0f, 4.0f, CENTER);
			
			shotLogic = new ShotStruct[10];
			// Arguments are mode, firstDelay, repeatDelay, repeatNumber. Here the boss waits 12
			// frames, then fires 4 paired volleys (3 + 1) 3 frames apart.
			SetShot(ref shotLogic[0], ShotMode.BEAM1_STRAIGHT_LR, 12, 3, 3);
			// NONE entries are pauses: with repeatNumber 0 they end after one silent pass, here 25
			// frames.
			SetShot(ref shotLogic[1], ShotMode.NONE, 25, 0, 0);
			SetShot(ref shotLogic[2], ShotMode.BEAM1_STRAIGHT_LR, 20, 8, 3);
			SetShot(ref shotLogic[3], ShotMode.NONE, 20, 0, 0);
			SetShot(ref shotLogic[4], ShotMode.BALL0_CANON_C, 15, 0, 0);
			SetShot(ref shotLogic[5], ShotMode.BALL0_CANON_C, 15, 0, 0);
			SetShot(ref shotLogic[6], ShotMode.NONE, 20, 0, 0);
			SetShot(ref shotLogic[7], ShotMode.BEAM1_DIRECT_R, 5, 3, 4);
			SetShot(ref shotLogic[8], ShotMode.BEAM1_DIRECT_L, 25, 3, 4);
			SetShot(ref shotLogic[9], ShotMode.BEAM2_DIRECT_C, 20, 3, 2);
		}
		break;
			
		case BossType.BOSS2: {
			
			moveLogic = new MoveStruct[12];
			SetMove(ref moveLogic[0], MoveMode.GOTO, 0.0f, 5.0f, CENTER);
			SetMove(ref moveLogic[1], MoveMode.IDLE, 120.0f, 45.0f/1000.0f, CENTER);
			SetMove(ref moveLogic[2], MoveMode.GOTO, 0.0f, 2.0f, RIGHT);
			SetMove(ref moveLogic[3], MoveMode.GOTO, 0.0f, 3.0f, CENTER);
			SetMove(ref moveLogic[4], MoveMode.IDLE, 120.0f, 45.0f/1000.0f, CENTER);
			SetMove(ref moveLogic[5], MoveMode.GOTO, 0.0f, 2.0f, LEFT);
			SetMove(ref moveLogic[6], MoveMode.GOTO, 0.0f, 3.0f, CENTER);
			SetMove(ref moveLogic[7], MoveMode.IDLE, 120.0f, 45.0f/1000.0f, CENTER);
			SetMove(ref moveLogic[8], MoveMode.GOTO, 0.0f, 3.0f, RIGHT);
			SetMove(ref moveLogic[9], MoveMode.GOTO, 0.0f, 5.0f, Vector3.zero);
			SetMove(ref moveLogic[10], MoveMode.GOTO, 0.0f, 5.0f, LEFT);
			SetMove(ref moveLogic[11], MoveMode.GOTO, 0.0f, 4.0f, CENTER);
			
			
			shotLogic = new ShotStruct[12];
			SetShot(ref shotLogic[0], ShotMode.BEAM1_STRAIGHT_LR, 12, 3, 8);
			SetShot(ref shotLogic[1], ShotMode.NONE, 25, 0, 0);
			SetShot(ref shotLogic[2], ShotMode.BEAM1_STRAIGHT_LR, 20, 8, 8);
			SetShot(ref shotLogic[3], ShotMode.NONE, 20, 0, 0);
			SetShot(ref shotLogic[4], ShotMode.BALL0_CANON_C, 10, 8, 1);
			SetShot(ref shotLogic[5], ShotMode.BALL0_CANON_C, 16, 0, 0);
			SetShot(ref shotLogic[6], ShotMode.NONE, 20, 0, 0);
			// Gives 31 passes: the first only picks the template and starting angle, and each of
			// the other 30 fires one beam 16 degrees past the last.
			SetShot(ref shotLogic[7], ShotMode.BEAM1_SPIN_B, 5, 3, 30);
			SetShot(ref shotLogic[8], ShotMode.BEAM1_SPIN_A, 5, 3, 30);
			SetShot(ref shotLogic[9], ShotMode.BEAM1_DIRECT_L, 25, 3, 10);
			SetShot(ref shotLogic[10], ShotMode.BEAM2_DIRECT_C, 20, 3, 5);
			SetShot(ref shotLogic[11], ShotMode.BEAM1_DIRECT_R, 25, 3, 10);
		}
		break;
			
		case BossType.BOSS_XXX: {
			
			moveLogic = new MoveStruct[11];
			SetMove(ref moveLogic[0], MoveMode.GOTO, 0.0f, 5.0f, CENTER);
			SetMove(ref moveLogic[1], MoveMode.IDLE, 120.0f, 45.0f/1000.0f, CENTER);
			SetMove(ref moveLogic[2], MoveMode.GOTO, 0.0f, 2.0f, RIGHT);
			SetMove(ref moveLogic[3], MoveMode.GOTO, 0.0f, 3.0f, CENTER);
			SetMove(ref moveLogic[4], MoveMode.IDLE, 120.0f, 45.0f/1000.0f, CENTER);
			SetMove(ref moveLogic[5], MoveMode.GOTO, 0.0f, 2.0f, LEFT);
			SetMove(ref moveLogic[6], MoveMode.GOTO, 0.0f, 3.0f, CENTER);
			SetMove(ref moveLogic[7], MoveMode.IDLE, 120.0f, 45.0f/1000.0f, CENTER);
			SetMove(ref moveLogic[8], MoveMode.GOTO, 0.0f, 8, Vector3.zero);
			SetMove(ref moveLogic[9], MoveMode.IDLE, 120.0f, 45.0f/1000.0f, Vector3.zero);
			SetMove(ref moveLogic[10], MoveMode.GOTO, 0.0f, 2.0f, CENTER);
			
			
			shotLogic = new ShotStruct[8];
			SetShot(ref shotLogic[0], ShotMode.BEAM1_DIRECT_LR, 12, 3, 22);
			SetShot(ref shotLogic[1], ShotMode.NONE, 23, 0, 0);
			SetShot(ref shotLogic[2], ShotMode.BALL1_SPIN_SHIT, 20, 3 ,30);
			SetShot(ref shotLogic[3], ShotMode.NONE, 25, 0, 0);
			SetShot(ref shotLogic[4], ShotMode.BEAM1_SPIN_A_X, 20, 2, 50);
			// Fires its first pass after 1 frame, then one pass every frame: a setup pass plus 150
			// diamonds, each 14 degrees past the last.
			SetShot(ref shotLogic[5], ShotMode.BEAM1_SPIN_B_X, 1, 1, 150);
			SetShot(ref shotLogic[6], ShotMode.BEAM2_DIRECT_C, 15, 3, 9);
			// Gives 231 passes: one setup, then 230 passes that each fire two mirrored shots.
			// Every 20th firing pass adds an aimed beam, 11 in all.
			SetShot(ref shotLogic[7], ShotMode.BEAM0_SPIN_COMBO_X, 1, 2, 230);
			
		}
		break;
			
		case BossType.BOSS_MINI: {
				
			moveLogic = new MoveStruct[4];
			SetMove(ref moveLogic[0], MoveMode.GOTO, 0.0f, 5.0f, CENTER);
			SetMove(ref moveLogic[1], MoveMode.IDLE, 120.0f, 45.0f/1000.0f, CENTER);
			// The mini bosses dive to y = -300, then return to CENTER before cycling back to the
			// idle entry.
			SetMove(ref moveLogic[2], MoveMode.GOTO, 0.0f, 5.0f, new Vector3(0.0f, -300.0f, 0.0f));
			SetMove(ref moveLogic[3], MoveMode.GOTO, 0.0f, 3.0f, CENTER);
			
			shotLogic = new ShotStruct[7];
			SetShot(ref shotLogic[0], ShotMode.BEAM2_DIRECT_C, 12, 5, 10);
			SetShot(ref shotLogic[1], ShotMode.NONE, 15, 0, 0);
			// After setup, each of 123 passes fires three beams 120 degrees apart, with the whole
			// fan turning 16 degrees per pass.
			SetShot(ref shotLogic[2], ShotMode.BEAM0_SPIN_COMBO_A, 1, 1, 123);
			SetShot(ref shotLogic[3], ShotMode.NONE, 10, 0, 0);
			SetShot(ref shotLogic[4], ShotMode.BEAM0_SPIN_COMBO_B, 1, 1, 123);
			SetShot(ref shotLogic[5], ShotMode.BEAM2_DIRECT_C, 20, 6, 2);
			SetShot(ref shotLogic[6], ShotMode.NONE, 20, 0, 0);
		}
		break;
			
		case BossType.BOSS_MINI_2: {
				
			moveLogic = new MoveStruct[4];
			SetMove(ref moveLogic[0], MoveMode.GOTO, 0.0f, 5.0f, CENTER);
			SetMove(ref moveLogic[1], MoveMode.IDLE, 120.0f, 45.0f/1000.0f, CENTER);
			SetMove(ref moveLogic[2], MoveMode.GOTO, 0.0f, 5.0f, new Vector3(0.0f, -300.0f, 0.0f));
			SetMove(ref moveLogic[3], MoveMode.GOTO, 0.0f, 3.0f, CENTER);
			
			shotLogic = new ShotStruct[7];
			SetShot(ref shotLogic[0], ShotMode.BEAM2_DIRECT_C, 12, 5, 6);
			SetShot(ref shotLogic[1], ShotMode.NONE, 15, 0, 0);
			// Its 250 firing passes include an aimed beam on every 15th, 16 in all.
			SetShot(ref shotLogic[2], ShotMode.BEAM0_SPIN_SHIT_A, 1, 3, 250);
			SetShot(ref shotLogic[3], ShotMode.NONE, 10, 0, 0);
			SetShot(ref shotLogic[4], ShotMode.BEAM0_SPIN_SHIT_B, 1, 2, 123);
			SetShot(ref shotLogic[5], ShotMode.BEAM2_DIRECT_C, 20, 6, 5);
			SetShot(ref shotLogic[6], ShotMode.NONE, 20, 0, 0);
		}
		break;
			
		case BossType.BOSS_MINI_3: {
			
			moveLogic = new MoveStruct[5];
			SetMove(ref moveLogic[0], MoveMode.GOTO, 0.0f, 5.0f, CENTER);
			SetMove(ref moveLogic[1], MoveMode.GOTO, 0.0f, 5.0f, LEFT);
			SetMove(ref moveLogic[2], MoveMode.GOTO, 0.0f, 5.0f, RIGHT);
			SetMove(ref moveLogic[3], MoveMode.GOTO, 0.0f, 5.0f, Vector3.zero);
			// Ends the cycle idling at the origin for 90 frames, then wraps to entry 1 and flies
			// to LEFT.
			SetMove(ref moveLogic[4], MoveMode.IDLE, 90.0f, 45.0f/1000.0f, Vector3.zero);
			shotLogic = new ShotStruct[7];
			SetShot(ref shotLogic[0], ShotMode.BEAM2_DIRECT_C, 12, 5, 6);
			SetShot(ref shotLogic[1], ShotMode.NONE, 50, 0, 0);
			// Fires 250 beams after setup, each 23 degrees past the last.
			SetShot(ref shotLogic[2], ShotMode.BEAM1R_SPIN, 1, 1, 250);
			SetShot(ref shotLogic[3], ShotMode.NONE, 10, 0, 0);
			SetShot(ref shotLogic[4], ShotMode.BEAM0_SPIN_SHIT_B, 1, 2, 45);
			SetShot(ref shotLogic[5], ShotMode.BEAM2_DIRECT_C, 23, 6, 5);
			SetShot(ref shotLogic[6], ShotMode.NONE, 10, 0, 0);
		}
		break;

		}
	}
	
	/// <summary>
	/// Parameter order puts repeatDelay before repeatNumber, unlike the struct's fields; every call
	/// in CreateMove follows this parameter order.
	/// </summary>
	private void SetShot(ref ShotStruct shot, ShotMode mode, int firstDelay, int repeatDelay, int repeatNumber) {
		shot.mode = mode;
		shot.firstDelay = firstDelay;
		shot.repeatDelay = repeatDelay;
		shot.repeatNumber = repeatNumber;
		shot.shotRemaining = repeatNumber + 1;
	}
	
	/// <summary>
	/// Taking the element by ref writes straight into the array slot; a by-value struct parameter
	/// would change only a copy.
	/// </summary>
	private void SetMove(ref MoveStruct move, MoveMode mode, float activeTime, float speed, Vector3 toPosition) {
		move.mode = mode;
		move.activeTime = activeTime;
		move.speed = speed;
		move.intoPosition = toPosition;
	}
	
	/// <summary>
	/// The death check comes first and returns, so a dying boss neither moves nor fires. Otherwise
	/// the hit flash counts down, movement advances, and firing advances only while the sprite is
	/// rendered. Each Setup call runs on the same frame its instance method reports the step
	/// complete.
	/// </summary>
	void Update () {
		
		// While paused, every timer in this component freezes.
		if(State.paused)
			return;
		
		if(!everCalled)
			return;

		// The killing hit sets hitted together with hitPoint, so this branch is taken on the next
		// Update. The collider is disabled on every frame the branch runs.
		if(hitPoint <= 0.0f && hitted) {
			GetComponent<CircleCollider2D>().enabled = false;
			DoExplode();
			return;
		}
		
		// The flash lasts three Update calls (3, 2, 1, 0); the third restores the colour and lets
		// hits register again.
		if(hitDispTick > 0 && hitted) {
			hitDispTick --;
			if(hitDispTick <= 0) {
				hitted = false;
				GetComponent<SpriteRenderer>().color = normalColor;
			}
		}
		
		if(MoveInstance() == false) {
			SetupNextMovement();
		}
		
		// While no camera renders the sprite, shotTickdown does not count down, so firing pauses
		// rather than skipping.
		if(spriteRenderer.isVisible) {
			if(ShotInstance() == false) {
				SetupNextShot();
			}
		}
		
	}
	
	/// <summary>
	/// Wraps to 1, not 0. The second check returns, leaving nowShot unchanged, when the table has
	/// fewer than two entries.
	/// </summary>
	private void SetupNextShot() {
		
		currentShotIndex ++;
		if(currentShotIndex >= shotLogic.Length)
			currentShotIndex = 1;
		
		if(currentShotIndex >= shotLogic.Length)
			return;
		
		nowShot = shotLogic[currentShotIndex];
		
		// Recomputed from repeatNumber so the step always starts with a full count.
		nowShot.shotRemaining = nowShot.repeatNumber + 1;
		shotTickdown = nowShot.firstDelay;
	}
	
	/// <summary>
	/// Counts down one frame. When the counter reaches zero, it makes one firing pass for the
	/// current mode and spends one of shotRemaining. It then either re-arms with repeatDelay or
	/// returns false to end the step. For example, with firstDelay 12, repeatDelay 3 and
	/// repeatNumber 3, passes happen on frames 12, 15, 18 and 21, and false comes on frame 21.
	/// </summary>
	private bool ShotInstance() {
		
		shotTickdown -= 1;
		
		if(shotTickdown <= 0) {
			
			// Plays the AudioSource's assigned clip for any step other than a pause, but does not
			// restart it while it is already playing.
			if(!audio.isPlaying && nowShot.mode != ShotMode.NONE && Configs.optionUseSFX) {
				audio.Play();
			}
			
			switch(nowShot.mode) {
			case ShotMode.NONE:
				break;
				
			case ShotMode.BEAM1R_SPIN:
				// In stateful modes the pass with shotState 0 fires nothing; it only picks the
				// template and starting angle, and it still spends one of shotRemaining.
				switch(shotState) {
				case 0:
					tmpObj = GameObject.Find("EnemyBeam1Rb");
					// Atan2 gives the degrees from +x of the line from v3 to the player.
					tmpAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
					shotState = 1;
					break;
				case 1:
					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position + CShiftY;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);
					// Each pass turns the next beam 23 degrees in the negative (clockwise)
					// direction.
					tmpAngle -= 23;
					break;
				}
					
				break;
				
			case ShotMode.BALL0_CANON_C:
				tmpObj = GameObject.Find("EnemyBall0_Canon");
				tmpInstance = GameObject.Instantiate(tmpObj);
				v3 = transform.position + CShiftY;
				// Canon shots take a BulletCanon component rather than EnemyBulletBase and are
				// launched at 270 degrees, the -y direction in the Atan2 convention used by aimed
				// shots.
				tmpInstance.GetComponent<BulletCanon>().Activate(v3.x, v3.y, 270.0f);
				break;
				
			// Two parallel beams, one from each side gun.
			case ShotMode.BEAM1_STRAIGHT_LR:
				tmpObj = GameObject.Find("EnemyBeam1");
				tmpInstance = GameObject.Instantiate(tmpObj);
				v3 = transform.position + LRShiftX + LRShiftY;
				tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, 270.0f);
				
				tmpInstance = GameObject.Instantiate(tmpObj);
				v3 = transform.position - LRShiftX + LRShiftY;
				tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, 270.0f);
				break;
				
			// Each side gun aims at the player from its own muzzle, so the two beams converge.
			case ShotMode.BEAM1_DIRECT_LR:
				tmpObj = GameObject.Find("EnemyBeam1");
				tmpInstance = GameObject.Instantiate(tmpObj);
				v3 = transform.position + LRShiftX + LRShiftY;
				tmpAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
				tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);
				
				tmpInstance = GameObject.Instantiate(tmpObj);
				v3 = transform.position - LRShiftX + LRShiftY;
				tmpAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
				tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);
				break;
				
			case ShotMode.BEAM1_DIRECT_L:
				tmpObj = GameObject.Find("EnemyBeam1");
				tmpInstance = GameObject.Instantiate(tmpObj);
				v3 = transform.position - LRShiftX + LRShiftY;
				tmpAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
				tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);
				break;
			case ShotMode.BEAM1_DIRECT_R:
				tmpObj = GameObject.Find("EnemyBeam1");
				tmpInstance = GameObject.Instantiate(tmpObj);
				v3 = transform.position + LRShiftX + LRShiftY;
				tmpAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
				tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);
				break;
				
			case ShotMode.BEAM2_DIRECT_C:
				tmpObj = GameObject.Find("EnemyBeam2");
				tmpInstance = GameObject.Instantiate(tmpObj);
				v3 = transform.position + CShiftY;
				tmpAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
				tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);
				break;
				
			case ShotMode.BEAM1_STRAIGHT_L:
				tmpObj = GameObject.Find("EnemyBeam1");
				tmpInstance = GameObject.Instantiate(tmpObj);
				v3 = transform.position - LRShiftX + LRShiftY;
				tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, 270.0f);
				break;
			case ShotMode.BEAM1_STRAIGHT_R:
				tmpObj = GameObject.Find("EnemyBeam1");
				tmpInstance = GameObject.Instantiate(tmpObj);
				v3 = transform.position + LRShiftX + LRShiftY;
				tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, 270.0f);
				break;
				
			case ShotMode.BALL0_CENTER_STRAIGHT:
				tmpObj = GameObject.Find("EnemyBall0_CW");
				tmpInstance = GameObject.Instantiate(tmpObj);
				v3 = transform.position + CShiftY;
				tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, 270.0f);
				break;
			case ShotMode.BALL1_CENTER_STRAIGHT:
				tmpObj = GameObject.Find("EnemyBall0_CCW");
				tmpInstance = GameObject.Instantiate(tmpObj);
				v3 = transform.position + CShiftY;
				tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, 270.0f);
				break;
				
			case ShotMode.BEAM1_SPIN_A:
				switch(shotState) {
				case 0:
					tmpObj = GameObject.Find("EnemyBeam1");
					tmpAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
					// The sweep starts opposite the player's direction and turns by -16 degrees
					// per pass.
					tmpAngle -= 180;
					shotState = 1;
					break;
				case 1:
					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position + CShiftY;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);
					tmpAngle -= 16;
					break;
				}
				
				break;
				
			case ShotMode.BEAM1_SPIN_B:
				switch(shotState) {
				case 0:
					tmpObj = GameObject.Find("EnemyBeam1");
					tmpAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
					tmpAngle += 180;
					shotState = 1;
					break;
					
				case 1:
					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position + CShiftY;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);
					tmpAngle += 16;
					break;
				}
				
				break;
				
			case ShotMode.BEAM0_SPIN_COMBO_A:
			switch(shotState) {
				case 0:
					tmpObj = GameObject.Find("EnemyBeam0");
					// The fan starts at a fixed 0 degrees, whatever the player's position.
					tmpAngle = 0;
					shotState = 1;
					break;
				case 1:
					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position;
					// All three beams leave from the boss's own position with no muzzle offset,
					// spaced 120 degrees apart.
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);

					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle - 120);
					
					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle + 120);
					
					tmpAngle += 16;
					break;
				}
				
				break;
				
			case ShotMode.BEAM0_SPIN_COMBO_B:
			switch(shotState) {
				case 0:
					tmpObj = GameObject.Find("EnemyBeam0");
					tmpAngle = 0;
					shotState = 1;
					break;
				case 1:
					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);

					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle - 120);
					
					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle + 120);
					
					tmpAngle -= 16;
					break;
				}
				
				break;
				
			case ShotMode.BEAM0_SPIN_SHIT_A:
			switch(shotState) {
				case 0:
					tmpObjB = GameObject.Find("EnemyBeam1");
					tmpObj = GameObject.Find("EnemyBeam0");
					tmpAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
					shotState = 1;
					shotCount = 0;
					break;
				case 1:
					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);

					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle - 180);
					
					// Each pass fires two opposite beams and turns them by 1.618 degrees.
					tmpAngle += 1.618f;
					shotCount ++;
					
					// Every 15th firing pass also sends an EnemyBeam1 straight at the player's
					// current position.
					if(shotCount >= 15) {
						shotCount = 0;
						tmpInstance = GameObject.Instantiate(tmpObjB);
						v3 = transform.position;
						aimAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
						tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, aimAngle);
					}
					
					break;
				}
				
				break;
		case ShotMode.BEAM0_SPIN_SHIT_B:
			switch(shotState) {
				case 0:
					tmpObjB = GameObject.Find("EnemyBeam2");
					tmpObj = GameObject.Find("EnemyBeam0");
					tmpAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
					shotState = 1;
					shotCount = 0;
					break;
				case 1:
					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);

					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle - 180);
					
					// Turns by -3.2 degrees per pass; every 16th pass adds an aimed EnemyBeam2.
					tmpAngle -= 3.2f;
					shotCount ++;
					
					if(shotCount >= 16) {
						shotCount = 0;
						tmpInstance = GameObject.Instantiate(tmpObjB);
						v3 = transform.position;
						aimAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
						tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, aimAngle);
					}
					
					break;
				}
				
				break;
				
			case ShotMode.BEAM0_SPIN_COMBO_X:
			switch(shotState) {
				case 0:
					tmpObjB = GameObject.Find("EnemyBeam1R");
					tmpObj = GameObject.Find("EnemyBeam0s");
					tmpAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
					shotState = 1;
					shotCount = 0;
					v3Last = State.playerObject.transform.position;
					break;
				case 1:
					tmpInstance = GameObject.Instantiate(tmpObj);
					// The left gun uses tmpAngle and the right gun uses 180 - tmpAngle, which
					// mirrors the shot about the vertical axis. For example, 200 degrees on the
					// left becomes -20 on the right. The angle then drops 55 degrees per pass.
					v3 = transform.position - LRShiftX + LRShiftY;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);
					
					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position + LRShiftX + LRShiftY;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, 180 - tmpAngle);
					
					tmpAngle -= 55;
					shotCount ++;
					
					if(shotCount >= 20) {
						shotCount = 0;
						tmpInstance = GameObject.Instantiate(tmpObjB);
						v3 = transform.position + CShiftY;
						// Aims at v3Last, the player position stored at setup or at the previous
						// large shot, so this shot targets where the player was one interval
						// earlier. The stored position is then refreshed.
						aimAngle = (Mathf.Rad2Deg * Mathf.Atan2(v3Last.y - v3.y, v3Last.x - v3.x));
						tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, aimAngle);

						v3Last = State.playerObject.transform.position;
						
						if(Configs.optionUseSFX)
							audio.PlayOneShot(laserFX, 1.0f);
					}
					
					break;
				}
				
				break;
				
			case ShotMode.BALL1_SPIN_SHIT:
			switch(shotState) {
				case 0:
					tmpObjB = GameObject.Find("EnemyBall0_CanonR");
					tmpObj = GameObject.Find("EnemyBeam1X");
					
					tmpAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
					shotState = 1;
					shotCount = 0;
					break;
				case 1:
					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position + CShiftY;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);
					
					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position + CShiftY;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle - 180);
					
					// Turns by -35 degrees per pass. Every 10th pass adds two canon balls, 18
					// degrees either side of the player's direction.
					tmpAngle -= 35;
					shotCount ++;
					
					if(shotCount >= 10) {
						shotCount = 0;
						tmpInstance = GameObject.Instantiate(tmpObjB);
						v3 = transform.position;
						aimAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
						tmpInstance.GetComponent<BulletCanon>().Activate(v3.x, v3.y, aimAngle-18);
						tmpInstance = GameObject.Instantiate(tmpObjB);
	
						// The second canon ball starts from the same point as the first, since v3
						// is not rewritten between them.
						tmpInstance.GetComponent<BulletCanon>().Activate(v3.x, v3.y, aimAngle+18);
					}
					
					break;
				}
				
				break;
		
			case ShotMode.BEAM1_SPIN_A_X:
				switch(shotState) {
				case 0:
					tmpObj = GameObject.Find("EnemyDiamond1");
					tmpAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
					tmpAngle -= 180;
					shotState = 1;
					break;
				case 1:
					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position + CShiftY;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);
					tmpAngle -= 16;
					break;
				}
				
				break;
				
			case ShotMode.BEAM1_SPIN_B_X:
				switch(shotState) {
				case 0:
					tmpObj = GameObject.Find("EnemyDiamond1");
					tmpAngle = (Mathf.Rad2Deg * Mathf.Atan2(State.playerObject.transform.position.y - v3.y, State.playerObject.transform.position.x - v3.x));
					tmpAngle += 180;
					shotState = 1;
					break;
					
				case 1:
					tmpInstance = GameObject.Instantiate(tmpObj);
					v3 = transform.position + CShiftY;
					tmpInstance.GetComponent<EnemyBulletBase>().Activate(v3.x, v3.y, tmpAngle);
					// Each diamond turns 14 degrees past the last.
					tmpAngle += 14;
					break;
				}
				
				break;
			}
			
			// Resetting shotState when the step ends lets the next stateful step begin with its
			// setup pass.
			nowShot.shotRemaining -= 1;
			if(nowShot.shotRemaining <= 0) {
				shotState = 0;
				return false;
			}
			else {
				shotTickdown = nowShot.repeatDelay;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Uses the same wrap to index 1 as SetupNextShot. For GOTO, the frame count is distance /
	/// speed. For example, CENTER to RIGHT at speed 2 gives 300 / 2 = 150 frames at angle 0. From
	/// RIGHT to the origin at speed 5 gives about 424.26 / 5 = 84.85 frames at -135 degrees.
	/// </summary>
	private void SetupNextMovement() {
		
		currentMoveIndex ++;
		if(currentMoveIndex >= moveLogic.Length)
			currentMoveIndex = 1;

		if(currentMoveIndex >= moveLogic.Length)
			return;
		
		nowMove = moveLogic[currentMoveIndex];

		switch(nowMove.mode) {
			// Waits activeTime frames without moving.
			case MoveMode.NONE:
				tick = nowMove.activeTime;
				break;
			case MoveMode.GOTO:
				if(nowMove.activeTime <= 0) {
					distance = Vector3.Distance(transform.position, nowMove.intoPosition);
					speed = nowMove.speed;
					if(speed <= 0) speed = 1.0f;
					tick = distance / speed;
					angle = Mathf.Rad2Deg * Mathf.Atan2( nowMove.intoPosition.y - this.gameObject.transform.position.y, nowMove.intoPosition.x - this.gameObject.transform.position.x);
				}
				else {
					
					distance = Vector3.Distance(transform.position, nowMove.intoPosition);
					speed = nowMove.speed;
					if(speed <= 0) speed = 1.0f;
					tick = distance / speed;
					// A positive activeTime shortens the flight, so the boss stops short of
					// intoPosition.
					if(tick > nowMove.activeTime)
						tick = nowMove.activeTime;
					angle = Mathf.Rad2Deg * Mathf.Atan2( nowMove.intoPosition.y - this.gameObject.transform.position.y, nowMove.intoPosition.x - this.gameObject.transform.position.x);
				}
				break;
			case MoveMode.IDLE:
				// Bobs about the position the boss has when the step starts, beginning with the
				// factor falling.
				idlePingPongFactor = 0;
				idleFrom = transform.position;
				tick = nowMove.activeTime;
				isPongDown = true;
				speed = nowMove.speed;
				if(speed < 0)
					speed = 0.02f;
				break;
		}
	}
	
	/// <summary>
	/// Applies one frame of the current step, then spends one tick; it returns false when tick
	/// reaches zero or below. A fractional tick therefore runs for its value rounded up, for
	/// example 85 frames for 84.85.
	/// </summary>
	private bool MoveInstance() {
		switch(nowMove.mode) {
			case MoveMode.NONE:
				break;
			case MoveMode.GOTO:
				v3.x = transform.position.x;
				v3.y = transform.position.y;
				v3.x += Mathf.Cos(angle * Mathf.Deg2Rad) * speed;
				v3.y += Mathf.Sin(angle * Mathf.Deg2Rad) * speed;
				transform.position = v3;
				break;
			case MoveMode.IDLE:
				// With speed 0.045, the factor goes from 0 past -1 after 23 frames (reaching
				// -1.035), then climbs back; it is not clamped at the turning points. Since the
				// offset is down times factor times 20, a factor of -1 puts the boss 20 units
				// above idleFrom, and +1 puts it 20 units below.
				if(isPongDown) {
					idlePingPongFactor -= nowMove.speed;
					if(idlePingPongFactor <= -1.0f) {
						isPongDown = !isPongDown;
					}
				}
				else {
					idlePingPongFactor += nowMove.speed;
					if(idlePingPongFactor >= 1.0f) {
						isPongDown = !isPongDown;
					}
				}
				
				v3 = idleFrom + (Vector3.down * idlePingPongFactor * idleDistance);
				transform.position = v3;
				
				break;
		}
		
		tick -= 1;
		if(tick <= 0) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Runs every frame from death until the object is destroyed.
	/// </summary>
	private void DoExplode() {
		
		destructTick ++;
		// Reseeding from State.randomSeedNum plus the frame count makes each frame's shake and
		// explosion offsets depend only on those two values.
		Random.seed = State.randomSeedNum + destructTick;
		
		float shakeDistance = 10.0f;
		// Shakes up to 10 units in x and y together about lastPosHitted.
		transform.position = lastPosHitted + xyOne * Random.Range(-1.0f, 1.0f) * shakeDistance;
		
		displayExplodeTick ++;
		// Before the final blast, this gives bursts at ticks 8 to 64 of 5, 7, ..., 19 explosions,
		// 96 in all. Bursts keep coming, each two larger, until the object is destroyed.
		if(displayExplodeTick >= displayExplodeEach) {
			tmpObj = GameObject.Find("Explosion");
			displayExplodeTick = 0;
			// Explosions spread up to 150 units in x and 70 units in y around the shaken position.
			for(i = 1; i <= displayExplodeNumberInc; i++) {
				tmpInstance = GameObject.Instantiate(tmpObj);
				v3 = transform.position;
				v3.x += Random.Range(-1.0f, 1.0f) * 150.0f;
				v3.y += Random.Range(-1.0f, 1.0f) * 70.0f;
				tmpInstance.GetComponent<Explosion>().Create(v3, 0.5f);
			}
			displayExplodeNumberInc += 2;
			
			if(!audio.isPlaying && Configs.optionUseSFX) {
				audio.PlayOneShot(impact, 1.0f);
			}
		}
		
		// The first frame past destructMaxTick, tick 71, triggers the large blast and the death
		// bookkeeping once. Each later frame adds one random-sized explosion.
		if(destructTick > destructMaxTick) {
			if(!isOnImpact) {
				isOnImpact = true;
				GetComponent<CircleCollider2D>().enabled = false;
				tmpObj = GameObject.Instantiate(GameObject.Find("Explosion"));
				tmpObj.GetComponent<Explosion>().Create(transform.position, 3);
				State.BossIsDead();
				// Balances the increment made in Create.
				State.bossNumInArena--;
				// The wait is the clip length times 30, plus one frame; a 2-second clip gives 61.
				audioTickdown = (int)(impact.length * 30.0f) + 1;
				if(Configs.optionUseSFX) {
					audio.PlayOneShot(impact, 1.0f);
				}
			}
			else {
				audioTickdown --;

				tmpObj = GameObject.Instantiate(GameObject.Find("Explosion"));
				tmpObj.GetComponent<Explosion>().Create(transform.position, Random.Range(1.0f, 3.0f));
				
				// Rewards are paid only when both the countdown has run out and no sound is
				// playing. The method then returns, since the object is being destroyed.
				if(!audio.isPlaying && audioTickdown <= 0) {
					State.AddScore(score);
					State.AddCoin(coin);
					if(dropPowerup){
						GameObject obPowerup = GameObject.Instantiate(GameObject.Find("Powerup"));
						obPowerup.GetComponent<PowerupAct>().Create(transform.position.x, transform.position.y);
					}
					
					Destroy(gameObject);
					return;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Ignores hits while off-screen. Any exception while reading visibility, such as the renderer
	/// not yet cached by Start, also drops the hit. Unlike OnTriggerStay2D, this callback does not
	/// check paused or everCalled.
	/// </summary>
	void OnTriggerEnter2D(Collider2D fromObject) {
		
		try {
		if(!this.spriteRenderer.isVisible) {
			return;
		}}
		catch {
			return;
		}
	
		
		switch(fromObject.tag) {
			
			case "PlayerBullet":
// Caps a single bullet's damage by type: 9 for BOSS_XXX, 40 for BOSS2, 10 for the mini bosses, and
// no cap for BOSS1. For example, a 50-damage bullet takes 40 from BOSS2.
if(hitPoint > 0 && !hitted) {
					hitted = true;
					hitDispTick = 3;
					GetComponent<SpriteRenderer>().color = hittedColor;
					// Every object tagged as a player bullet needs a DamageAttribute here.
					float damage = fromObject.gameObject.GetComponent<DamageAttribute>().damage;
					
					if(bossType == BossType.BOSS_XXX) {
						if(damage > 9) damage = 9;
					}
					else if(bossType == BossType.BOSS2) {
						if(damage > 40) damage = 40;
					}
					else if(bossType == BossType.BOSS_MINI || bossType == BossType.BOSS_MINI_2 || bossType == BossType.BOSS_MINI_3) {
						if(damage > 10) damage = 10;
					}
					
					
					hitPoint -= damage;
					lastPosHitted = transform.position;
				}
				break;
		}
	}
	
	/// <summary>
	/// Runs on each physics step while something overlaps, so a lingering bullet or shield keeps
	/// dealing damage, at most once per flash. The caps here are lower: 5 for BOSS_XXX and BOSS2, 1
	/// for the mini bosses, none for BOSS1. Shields need a DamageAttribute as well.
	/// </summary>
	void OnTriggerStay2D(Collider2D fromObject) {
		
		if(State.paused)
			return;
		
		if(!everCalled)
			return;
			
		switch(fromObject.tag) {
			
			case "PlayerShield":
			case "PlayerBullet":
				if(hitPoint > 0 && !hitted) {
					hitted = true;
					hitDispTick = 3;
					GetComponent<SpriteRenderer>().color = hittedColor;
					float damage = fromObject.gameObject.GetComponent<DamageAttribute>().damage;
					
					if(bossType == BossType.BOSS_XXX) {
						if(damage > 5) damage = 5;
					}
					else if(bossType == BossType.BOSS2) {
						if(damage > 5) damage = 5;
					}
					else if(bossType == BossType.BOSS_MINI || bossType == BossType.BOSS_MINI_2 || bossType == BossType.BOSS_MINI_3) {
						if(damage > 1) damage = 1;
					}
					
					
					hitPoint -= damage;
					lastPosHitted = transform.position;
				}
				break;
	
		}
		
	}
	
	/// <summary>
	/// Places the boss at (x, y, 0), enables it and sets everCalled so Update starts running. It
	/// resets the burst size to displayExplodeNumber, 5, and adds the boss to bossNumInArena, which
	/// DoExplode later decrements.
	/// </summary>
	public void Create(float x, float y) {
		v3.x = x;
		v3.y = y;
		v3.z = 0;
		transform.position = v3;
		GetComponent<SpriteRenderer>().enabled = true;
		enabled = true;
		everCalled = true;
		displayExplodeNumberInc = displayExplodeNumber;
		State.bossNumInArena ++;

		if(Configs.optionUseSFX) {
			// Fetches the AudioSource itself before playing the alert rather than relying on the
			// reference cached in Start.
			audio = GetComponent<AudioSource>();
			if(alertFX != null)
				audio.PlayOneShot(alertFX, 1.0f);
		}

	}
	
}
