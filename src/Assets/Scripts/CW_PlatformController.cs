using UnityEngine;

/********
 * 	Script is attached to each platform on the screen..
 *	Prime responsibility of this script is to position the platform's bulb as per the number of sections.
 * 
 * ******/

public class CW_PlatformController : MonoBehaviour {
	
	private int[] bulbYPositions;										//	Decides the bulb positions as per change in orientations..

	
	CW_GameController gameCtrl;											//	Cache for CW_GameController Script
	
	private GameObject bulb													//	Each platform has a GameObject attached to it which shows green highlighter on it.. Once the gameObject is dropped on a specific rail, a green marker shows up on the corresponding  platform.. 
	;
	public bool isOccupied;													//	Decide whether the platform is blocked or not..
	public string myName;													//	Name of this PLatform..
	
	//	All these following variables are responsible to position the WARNING or green highlighter which LightsUp on the platforms..
	private float xBulbPos;		
	private float xBulbScale = 131.5f;
	private float xShift;
	private float yShift;
	private Vector3 saveBulbLocPos;
	private Vector3 saveBulbLocScale;


	
	 /// <summary>
	 /// Only 2 or 4 sections have layouts; any other count leaves bulbYPositions null and position,
	 /// shifts at zero.
	 /// </summary>
	 void Start () {
		gameCtrl = Camera.main.camera.GetComponent<CW_GameController>();
		if(gameCtrl.sectionsCount == 2){
			bulbYPositions = new int[]{200, 70, -70, -215};
			// Platforms right of the parent origin keep the bulb on the right; left ones negate
			// position, scale and shift, and the negative X scale mirrors the bulb.
			if(transform.localPosition.x > 0){
				xBulbPos = 0.9f;
				xBulbScale = 131.5f;
				xShift = 140.85f;
				yShift = 16;
			} 
			else{
				Debug.Log("left side bulbs");
				xBulbPos = -0.9f;
				xBulbScale = -131.5f;
				xShift = -140.85f;
				yShift = 16;
			}	
		} 
		else if(gameCtrl.sectionsCount == 4){
			bulbYPositions = new int[]{180, 50, -155, -270};
			if(transform.localPosition.x > 0){
				xBulbPos = 0.6f;
				xBulbScale = 131.5f;
				xShift = 94;
				yShift = 16;
			} 
			else{
				xBulbPos = -0.6f;
				xBulbScale = -131.5f;
				xShift = -94;
				yShift = 16;
			}
		}
		// Must be set before addMyBulb, which builds the bulb name from it.
		myName = gameObject.name;
		setStatusOfPlatform(false);
		addMyBulb();
	}
	
	/// <summary>
	/// Every bulb method does nothing without a conveyor belt, because the bulb is then never
	/// created.
	/// </summary>
	public void setBulbParentToNull(){
		if(gameCtrl.cartHasConveyorBelt){
		// Saved so setBulbParentToThisPlatform can restore them; restoring without a prior detach
		// applies zero vectors.
		saveBulbLocPos = bulb.transform.localPosition;
		saveBulbLocScale = bulb.transform.localScale;
		Vector3 origPos = bulb.transform.position;
		bulb.transform.parent = null;
		bulb.transform.position = new Vector3(origPos.x + xShift, origPos.y + yShift,origPos.z);
		bulb.transform.localScale = new Vector3(xBulbScale, 137f, 1);
		}
	}
	public void setBulbParentToThisPlatform(){
		if(gameCtrl.cartHasConveyorBelt){
		bulb.transform.parent = transform;
		bulb.transform.localPosition = saveBulbLocPos;
		bulb.transform.localScale = saveBulbLocScale;
		}
	}
	
	public void addMyBulb(){
		// Fetched again because addMyBulb is public and may run before Start.
		gameCtrl = Camera.main.camera.GetComponent<CW_GameController>();
		if(gameCtrl.cartHasConveyorBelt){
		bulb = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Bulb")
									  , Vector3.zero, Quaternion.identity) as GameObject;
		bulb.transform.localScale = new Vector3(xBulbScale, 137f, 1);
		bulb.transform.parent = transform;
		bulb.transform.localPosition = new Vector3(xBulbPos, 0.28f, 0);
		bulb.name = "Bulb_" + myName;
		}
	}
	
	//	Check is there any object on this PLatform 
	public void setStatusOfPlatform(bool status){
		isOccupied = status;
	}

	//	Twinkle the Bulb once correct matching has been found
	public void glowBulb(){
		if(gameCtrl.cartHasConveyorBelt){
		bulb.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.bulbTexturePath) + "Sorting-Bulb-Onn_iPad-hd") 
										 		 						 					as Texture2D;
		
		}
	}
	
}
