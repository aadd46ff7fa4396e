/*
 * Places a tappable house on a random side of the scene, spawns a random Layer3 element facing it,
 * and plays an animation and a sound when the house is tapped. Start picks the side, creates the
 * element and loads the sprite sheet before it sets frames on the house and house_light children.
 * OnDisable releases the sprite frames, removes the tap handler and destroys the spawned element.
 * isAnimating ignores taps until playHouseSound resets it.
 */
using UnityEngine;

public class SHW_House : SampleBase {
	public GameObject house,house_light;
	public bool isAnimating=false;
	string sheetName="ShapeBuilding/Layer1/House/SHW_House";
	GameObject Layer3Element;
	// Use this for initialization
	void Start ()
	{
		// Values 0–49 put the house on the left and 50–99 put it on the right, so each side has an
		// even chance.
		int location=Random.Range(0,100);
		if(location<50)
		{
			this.transform.localPosition = new Vector3(-323,-26);
			this.transform.Rotate(new Vector3(0,0,20));
			// The element gets the side opposite the house: side 1 means right when the house is
			// on the left.
			CreateLayer3ElementWithSide(1);
		}
		else{
			this.transform.localPosition = new Vector3(323,-26);
			this.transform.Rotate(new Vector3(0,0,-20));
			CreateLayer3ElementWithSide(0);
		}
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(sheetName+"_data");
		house.SetSpriteFrameWithName("ShapeWorld_Tangram_house01a.png");
		house_light.SetSpriteFrameWithName("ShapeWorld_Tangram_house01b.png");
	}
	
	void Update ()
	{
		
	}
	
	void OnEnable(){
		FingerGestures.OnFingerTap+=OnTFingerTap;
	}
	
	void OnDisable(){
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile(sheetName+"_data");
		FingerGestures.OnFingerTap-=OnTFingerTap;
		Destroy(Layer3Element);
	}
	
	void OnTFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		if(isAnimating)
			return;
		GameObject aObject=PickObject(fingerPos);
		// The house is drawn by child objects, so a hit counts when the picked object's parent is
		// this transform.
		if(aObject!=null && aObject.transform.parent==this.transform)
		{
			isAnimating=true;
			this.animation.Play();
		}
	}
	
	/// <summary>
	/// Clearing isAnimating here lets taps through again once the sound starts.
	/// </summary>
	void playHouseSound(){
		isAnimating=false;
		this.audio.Play();
	}
	
	void CreateLayer3ElementWithSide(int side)
	{
		// Picks from 0 to 3; CandyLand appears in two cases, so it is chosen twice as often as
		// Rainbow or Earth.
		int selectRow=Random.Range(0,4);
		switch(selectRow)
		{
		case 0:
			Layer3Element=(GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ShapeBuilding/Layer3/CandyLand/CandylandPrefab"));
			break;
		case 1:
			Layer3Element=(GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ShapeBuilding/Layer3/Rainbow/RainbowPrefab"));
			break;
		case 2:
			Layer3Element=(GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ShapeBuilding/Layer3/CandyLand/CandylandPrefab"));
			break;
		default:
			Layer3Element=(GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ShapeBuilding/Layer3/Earth/EarthPrefab"));
			break;
		}
		// Only 0 and 1 position the element; any other side sends no message.
		switch(side)
		{
		case 0:
			Layer3Element.SendMessage("setLeftSide");
			break;
		case 1:
			Layer3Element.SendMessage("setRightSide");
			break;
		default:
			break;
		}
	}
	
	public void PlayLayer3EndAnimation()
	{
		Layer3Element.SendMessage("DisappearAnimation");
	}
}
