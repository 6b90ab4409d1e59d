/*
 * Letterboxes the camera so the play area (800x1200 by default) fits the screen. Every 60
 * LateUpdate frames it checks the screen size. Only when the size changed does it recompute the
 * field of view and a centred viewport rectangle, which it applies through Scissor.SetScissorRect.
 * needRescale records whether the area's aspect is wider than the screen's.
 */
using UnityEngine;

public class ScriptCamDungeon : MonoBehaviour
{
	
	//flag
	public bool needRescale = false;
	
	//calculation
	public bool useExtraSpace = true; //extraHeight or extraWidth
	
	public float dungeonAreaWidth = 800f;

	public float dungeonAreaHeight = 1200f;

	public float portaitDevWidth = 800f;

	public float portaitDevHeight = 1200f;

	public float minSupportRatio = 9f/16f; //9:16

	private float dungeonWidthRatio;

	private float dungeonHeightRatio;

	private float dungeonMinimalRatio;

	private float dungeonRatio;

	private float portaitCamRectX;
	
	private float portaitCamRectW;
	
	private float portaitCamRectY;
	
	private float portaitCamRectH;

	private Rect portaitCamRect = new Rect (0f, 0f, 1f, 1f);

	//values
	private int screenHeight;
	
	private int screenWidth;

	private float screenRatio;

	private float screenRatioMinimum;

	private string sres;

	private int lazyUpdateTick;

	private const int LAZY_UPDATE_COUNT=60;

	// Use this for initialization
	void Start ()
	{
	
	}

	void LateUpdate ()
	{
		// lazyUpdateTick starts at 0, so the first LateUpdate runs the check at once.
		lazyUpdateTick--;

		if (lazyUpdateTick>0) {
			return;
		}

		lazyUpdateTick = LAZY_UPDATE_COUNT;
		
		if (screenHeight != Screen.height || screenWidth != Screen.width) {
			screenHeight = Screen.height;
			screenWidth = Screen.width;
			screenRatio = (float)screenWidth / (float)screenHeight;
			
			//Calculation
			
			//Portait
			
			dungeonWidthRatio = (screenWidth / dungeonAreaWidth);
			
			dungeonHeightRatio = (screenHeight / dungeonAreaHeight);
			
			dungeonMinimalRatio = dungeonWidthRatio;
			
			dungeonRatio = dungeonAreaWidth / dungeonAreaHeight;
			
			// Keeps the smaller of the two screen-to-area scale factors, the one at which the
			// whole area fits; e.g. 1600x1200 gives min(2, 1) = 1.
			if (dungeonHeightRatio < dungeonMinimalRatio) {
				dungeonMinimalRatio = dungeonHeightRatio;
			}
			
			
			
			//Actual camera size modification
			
			Camera cam = gameObject.GetComponent<Camera> ();
			
			//general settings
			cam.aspect = screenRatio;
			
			
			
			//camera activity setting
			
			//if our area ratio is wider than device, we need to rescale
			needRescale = dungeonRatio > screenRatio;
			
			if (needRescale) {
				
				cam=gameObject.GetComponent<Camera>();


				// Derived from the camera's distance, with z negated so the camera is expected at
				// negative z, and from the area width times the aspect.
				float wantedFOV=2*Mathf.Rad2Deg*Mathf.Atan((0.5f*transform.position.z*-1)/(dungeonAreaWidth*cam.aspect));
				
				GetComponent<Camera>().fieldOfView = wantedFOV;
				
				
				
				// Both sides scale by dungeonMinimalRatio, as below; e.g. 1080x1920 gives width 1 and
				// height 0.84375 at y 0.078125.
				portaitCamRectH = (dungeonAreaHeight / (screenHeight)) * dungeonMinimalRatio;
				
				portaitCamRectW = (dungeonAreaWidth / (screenWidth)) * dungeonMinimalRatio; 
				
				portaitCamRectX = (1f - portaitCamRectW) / 2f;
				
				portaitCamRectY = (1f - portaitCamRectH) / 2f;
				
				portaitCamRect=new Rect(portaitCamRectX,portaitCamRectY,portaitCamRectW,portaitCamRectH);
				
				Scissor.SetScissorRect(gameObject.GetComponent<Camera>(),portaitCamRect);
				
				
			} else {
				
				float wantedFOV=2*Mathf.Rad2Deg*Mathf.Atan2((0.5f*dungeonAreaHeight),dungeonAreaWidth);
				
				GetComponent<Camera>().fieldOfView = wantedFOV;
				
				
				// Both sides scale by dungeonMinimalRatio so the area keeps its shape; e.g.
				// 1600x1200 gives width 0.5 at x 0.25 and height 1 at y 0.
				portaitCamRectW = (dungeonAreaWidth / (screenWidth)) * dungeonMinimalRatio;
				
				portaitCamRectX = (1f - portaitCamRectW) / 2f;
				
				portaitCamRectH = (dungeonAreaHeight / (screenHeight)) * dungeonMinimalRatio;
				
				portaitCamRectY = (1f - portaitCamRectH) / 2f;
				
				portaitCamRect=new Rect(portaitCamRectX,portaitCamRectY,portaitCamRectW,portaitCamRectH);
				
				Scissor.SetScissorRect(gameObject.GetComponent<Camera>(),portaitCamRect);

			}
			

		}//End of screen size, ratio calculation
		
	}
}
