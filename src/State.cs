/*
 * Holds the game's shared static state and the calls that change it: pause, level, score, coins,
 * boss and background counters, and the touch reset. CreateEnemy writes spawn points and a travel
 * angle for a formation into a shared static array. It then clones a scene object by name once per
 * point and hands each copy to its Boss or EnemyBase. BossIsDead counts kills and cycles the
 * Terrain and Cloud backgrounds, and TransferPoint moves the round's totals into Configs.
 */
using UnityEngine;
using UnityEngine.UI;

public class State : MonoBehaviour
{
	
	public static GameObject playerObject;

	public static bool paused=false;

	//current random seed number
	public static int randomSeedNum = 0;

	
	//regarding level cycling
	public static int nowLevel = 0;

	//variable for inspector menu
	
	public static int enemyToGenerateIdx = -1;
	public static string enemyToGenerate = "BossMini";
	
	
	
	/// <summary>
	/// formationString holds these names at the same indices, leaving out END.
	/// </summary>
	public enum FormationBase 
	{
		NONE, //0
		TOP_SINGLE, //1
		LEFT_SINGLE, //2
		RIGHT_SINGLE, //3
		TOP_FORMATION_3, //4
		TOP_FORMATION_5, //5
		LEFT_FORMATION_3, //6
		LEFT_FORMATION_5, //7
		RIGHT_FORMATION_3, //8
		RIGHT_FORMATION_5, //9
		END //10
	}
	
	public static int formationIdx = 1;
	
	public static string[] formationString = {"NONE",
											"TOP_SINGLE",
											"LEFT_SINGLE",
											"RIGHT_SINGLE",
											"TOP_FORMATION_3",
											"TOP_FORMATION_5",
											"LEFT_FORMATION_3",
											"LEFT_FORMATION_5",
											"RIGHT_FORMATION_3",
											"RIGHT_FORMATION_5"};
	
	
	
	
	
	//regarding background change algorithm
	//easily determine what background should be displayed
	public static int bossDieCount = 0;
	/// <summary>
	/// Each step counts from zero, so with {3,7,10} backgrounds change after 3, then 7 more, then
	/// 10 more, then 3 again.
	/// </summary>
	public static int[] bgCycleBossDeadCount = new int[3]{3,7,10}; //must have same size to sprite
	public static int bgCycleIndex=0;
	
	
	//formation based dynamic generating
	private static Vector3[] v3 = new Vector3[10];
	private static float angle = 0;
	
	
	private static float gap = 0;

	private static float centerX;
	private static float centerY;
	private static float diffX;
	private static int i;
	private static int m;
	private static GameObject tmpObj;
	private static GameObject findObj;

	//Boss related vars
	public static int bossNumInArena = 0;

	//Score control
	public static long nowScore = 0;

	//Coin control
	public static long nowCoin = 0;

	//Pause state control
	public static bool havePopup = false;

	//Score text
	public static Text scoreText;

	//Popup grabbers
	public static GameObject popupConfirmationCaller;
	public static GameObject popupCreditInfo;
	public static bool confirmationResult;
	
	/// <summary>
	/// Calling twice adds the round again, since nowScore and nowCoin aren't cleared here.
	/// </summary>
	public static void TransferPoint(){
		if (nowScore > Configs.highScore) {
			Configs.highScore=nowScore;
		}
		Configs.point+=nowScore;
		Configs.coin+=nowCoin;
		Configs.SaveAfterBuyItem();
	}
	

	
	
	
	//method that prevent null exist of name
	public static void NewObjectName(ref GameObject obj)
	{
		//deprecated, now we do nothing at all
	}

	/// <summary>
	/// Also moves Toucher1 and Toucher2 far off-screen; both must be active in the scene for Find
	/// to return them.
	/// </summary>
	public static void ResetToucher ()
	{
		PlayerAct.controlIdOnTouch = -1;
		PlayerAct.onControl=false;
		PlayerAct.buttonIdOnTouch = -1;
		PlayerAct.onButton = false;
		PlayerAct.controlActive = false;
		
		GameObject.Find ("Toucher1").transform.position = new Vector3 (-4000, -4000, 0);
		GameObject.Find ("Toucher2").transform.position = new Vector3 (-4000, -4000, 0);
		
	}



	public static void CreateEnemy (string enemyName, FormationBase formation, bool dropPowerup)
	{	
		
		
		//increase random seed
		randomSeedNum++;
		
		switch (formation) {
			
			
			
		// "LevelUp" raises the level and its label. "Win" pauses, grants 5 coins and 1000 score,
		// and shows the win menu. Nothing spawns either way.
		case FormationBase.NONE:
				switch(enemyName) {

				case "LevelUp":
						nowLevel++;
						GameObject.Find("TextLevel").GetComponent<Text>().text="Level "+nowLevel.ToString();
						break;
				case "Win": //-> add bonus
						paused=true;
						AddCoin(5);
						AddScore(1000);
						StageManager.winMenu.transform.position=Vector3.zero;
						StageManager.winMenu.SetActive(true);
						break;
				}
			return;
			
			
		// One enemy at a random x just above the top edge. Angles are counted counter-clockwise
		// from +x, as in the offsets below, so a left spawn heads down-right (270°–300°) and a
		// right spawn heads down-left.
		case FormationBase.TOP_SINGLE:
			m = 0;
			gap = 0;

			v3 [0].x = UnityEngine.Random.Range (-420f, 420f);
			v3 [0].y = 1000;
			
			if (v3 [0].x < 0) {
				angle = UnityEngine.Random.Range (270f, 300f);
			} else {
				angle = UnityEngine.Random.Range (240f, 270f);
			} 
			break;
			
		case FormationBase.LEFT_SINGLE:
			m = 0;
			gap = 0;

			// Enters from the left. Mathf.Repeat wraps values above 360 (376 becomes 16), so the
			// middle heights get 310°–16°, high spawns lean downward and low spawns lean upward.
			v3 [0].x = -900;
			v3 [0].y = UnityEngine.Random.Range (0f, 550f);
			
			if (v3 [0].y > 50 & v3 [0].y <= 360) {
				angle = Mathf.Repeat(UnityEngine.Random.Range (310f, 376f),360);
			} else if (v3 [0].y > 360) {
				angle = Mathf.Repeat(UnityEngine.Random.Range (315f, 365f),360);
			} else {
				angle = Mathf.Repeat(UnityEngine.Random.Range (359f, 405f),360);
			} 
			break;
			
		case FormationBase.RIGHT_SINGLE:
			m = 0;
			gap = 0;

			// 180 minus the angle mirrors it across the vertical; e.g. 330° becomes -150°, which
			// is down and to the left.
			v3 [0].x = 900;
			v3 [0].y = UnityEngine.Random.Range (0f, 550f);
			
			if (v3 [0].y > 50 & v3 [0].y <= 360) {
				angle = 180-Mathf.Repeat(UnityEngine.Random.Range (310f, 376f),360);
			} else if (v3 [0].y > 360) {
				angle = 180-Mathf.Repeat(UnityEngine.Random.Range (315f, 365f),360);
			} else {
				angle = 180-Mathf.Repeat(UnityEngine.Random.Range (359f, 405f),360);
			} 
			break;
			
		case FormationBase.TOP_FORMATION_3:
			m = 2;
			gap = 185;
			// A V with the leader low and the wingmen gap/2 higher; diffX = 800 - 185*3*0.5 =
			// 522.5 bounds the leader's x.
			diffX = 800 - gap * (m + 1) * 0.5f;
			
			v3 [0].x = UnityEngine.Random.Range (-diffX, diffX);
			v3 [0].y = 1000;
			
			v3 [1].x = v3 [0].x - gap;
			v3 [1].y = 1000 + gap / 2;
			
			v3 [2].x = v3 [0].x + gap;
			v3 [2].y = 1000 + gap / 2;
			
			if (v3 [0].x < 0) {
				angle = UnityEngine.Random.Range (270f, 300f);
			} else {
				angle = UnityEngine.Random.Range (240f, 270f);
			} 
			break;
			
		case FormationBase.TOP_FORMATION_5:
			m = 4;
			gap = 185;
			// Two more ships sit at twice the gap and one gap higher; diffX = 800 - 185*5*0.5 =
			// 337.5.
			diffX = 800 - gap * (m + 1) * 0.5f;
			
			v3 [0].x = UnityEngine.Random.Range (-diffX, diffX);
			v3 [0].y = 1000;
			
			v3 [1].x = v3 [0].x - gap;
			v3 [1].y = 1000 + gap / 2;
			
			v3 [2].x = v3 [0].x + gap;
			v3 [2].y = 1000 + gap / 2;

			v3[3].x=v3[0].x-2*gap;
			v3[3].y=1000+gap;

			v3[4].x=v3[0].x+2*gap;
			v3[4].y=1000+gap;
			
			if (v3 [0].x < 0) {
				angle = UnityEngine.Random.Range (270f, 290f);
			} else {
				angle = UnityEngine.Random.Range (250f, 270f);
			} 
			break;
			
			
			
		case FormationBase.LEFT_FORMATION_3:
		case FormationBase.LEFT_FORMATION_5:

			switch(formation){
			case FormationBase.LEFT_FORMATION_3:
				m=2;
				break;
			case FormationBase.LEFT_FORMATION_5:
				m=4;
				break;
			}
			
			gap = 185;
			
			v3[0].x = -900;
			v3[0].y = UnityEngine.Random.Range (0f, 550f);
			
			if (v3 [0].y > 50 & v3 [0].y <= 360) {
				angle = Mathf.Repeat(UnityEngine.Random.Range (310f, 376f),360);
			} else if (v3 [0].y > 360) {
				angle = Mathf.Repeat(UnityEngine.Random.Range (297f, 365f),360);
			} else {
				angle = Mathf.Repeat(UnityEngine.Random.Range (359f, 405f),360);
			} 

			centerX=v3[0].x;
			centerY=v3[0].y;

			// Followers trail behind the leader along its heading, each one gap further back; at
			// angle 0 they sit at x -1085 and -1270.
			for (i = 1; i <= m; i++) {

				v3[i].x=centerX-Mathf.Cos(angle*Mathf.Deg2Rad)*gap*i;
				v3[i].y=centerY-Mathf.Sin(angle*Mathf.Deg2Rad)*gap*i;

			}

			break;
			
			
		case FormationBase.RIGHT_FORMATION_3:
		case FormationBase.RIGHT_FORMATION_5:

			switch(formation){
			case FormationBase.RIGHT_FORMATION_3:
				m=2;
				break;
			case FormationBase.RIGHT_FORMATION_5:
				m=4;
				break;
			}
			
			gap = 185;
			
			v3[0].x = 900;
			v3[0].y = UnityEngine.Random.Range (0f, 550f);
			
			if (v3 [0].y > 50 & v3 [0].y <= 360) {
				angle = 180-Mathf.Repeat(UnityEngine.Random.Range (310f, 376f),360);
			} else if (v3 [0].y > 360) {
				angle = 180-Mathf.Repeat(UnityEngine.Random.Range (297f, 365f),360);
			} else {
				angle = 180-Mathf.Repeat(UnityEngine.Random.Range (359f, 405f),360);
			} 

			centerX=v3[0].x;
			centerY=v3[0].y;

			// With angle 180 the cosine is -1, so followers trail to the right, at x 1085 and
			// 1270.
			for (i = 1; i <= m; i++) {
				
				v3[i].x=centerX-Mathf.Cos(angle*Mathf.Deg2Rad)*gap*i;
				v3[i].y=centerY-Mathf.Sin(angle*Mathf.Deg2Rad)*gap*i;
				
			}

			break;
			
		} //end of switch-case formation
		
		
		
		
		//visual creation
		for (i = 0; i <= m; i++) {


			//find pool bullet
			findObj = GameObject.Find (enemyName);
			tmpObj = UnityEngine.Object.Instantiate (findObj);
			NewObjectName (ref tmpObj);
			
			switch(enemyName) {
			case "Boss1":
			case "Boss2":
			case "Boss3":
			case "BossNganu":
			case "BossMini":
			case "BossMini2":
			case "BossMini3":
				tmpObj.GetComponent<Boss>().Create(v3[i].x,v3[i].y);
				break;
			case "LevelUp":
				nowLevel++;
				GameObject.Find("TextLevel").GetComponent<Text>().text="Level "+nowLevel.ToString();
				break;
			default:
				// Only the first ordinary enemy gets dropPowerup, so a formation drops at most one
				// power-up, and bosses leave the flag set.
				tmpObj.GetComponent<EnemyBase> ().Create (v3 [i].x, v3 [i].y, angle, dropPowerup);
				dropPowerup = false;
				break;
			}
			
			
			
		}


	} //End of CreateEnemy


	//Method for background cyling
	public static void BossIsDead(){

		// On reaching the step's count, the counter resets, the step index wraps, and both layers
		// start a fade.
		bossDieCount++;
		if (bossDieCount >= bgCycleBossDeadCount [bgCycleIndex]) {
			bossDieCount=0;

			bgCycleIndex++;
			if (bgCycleIndex >= bgCycleBossDeadCount.Length) {
				bgCycleIndex=0;
			}
			GameObject.Find("Terrain").GetComponent<SeamlessVerticalMulti>().CycleBackground();
			GameObject.Find("Cloud").GetComponent<SeamlessVerticalMulti>().CycleBackground();
		}

	}

	//Score control
	public static void AddScore(long value){
		nowScore+=value;
		// The Supporter gets each value twice; AddScore(1000) adds 2000, and scoreText must be set
		// before the first call.
		if(Configs.shipSelectedIndex==PlayerAct.PLAYER_SUPPORTER){
			nowScore+=value;
		}
		scoreText.text="Score: "+nowScore.ToString();
	}

	//Coin control
	public static void AddCoin(int value){
		nowCoin+=value;
	}
	
	
	
}
