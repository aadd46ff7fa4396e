/*
 * Places a tappable snow tree on a random side of the scene and spawns a random Layer3 element
 * facing it. A tap on one of its children swaps the Snow sprite, fades it with iTween over one
 * second and plays the sound. AnimationEnded, which iTween calls on this object when the fade
 * completes, restores the frame and clears isAnimating, so taps are ignored while the fade runs.
 * OnDisable removes the tap handler, destroys the spawned element and releases the sprite frames.
 */
using UnityEngine;

public class SHW_SnowTree : SampleBase {
	bool isAnimating=false;
	public GameObject SnowTree,Snow;
	GameObject Layer3Element;
	
	void OnEnable(){
		FingerGestures.OnFingerTap+=OnTFingerTap;
	}
	
	void OnDisable(){
		FingerGestures.OnFingerTap-=OnTFingerTap;
		Destroy(Layer3Element);
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile("ShapeBuilding/Layer1/SnowTree/SHW_SnowTree_data");
	}
	
	void Start ()
	{
		// Values 0–49 put the tree on the left and 50–99 on the right.
		int location=Random.Range(0,100);
		if(location<50)
		{
			this.transform.localPosition = new Vector3(-323,-26);
			this.transform.Rotate(new Vector3(0,0,20));
			// A tree on the left asks the element for its right side; a tree on the right asks for
			// its left side.
			CreateLayer3ElementWithSide(1);
		}
		else{
			this.transform.localPosition = new Vector3(323,-26);
			this.transform.Rotate(new Vector3(0,0,-20));
			CreateLayer3ElementWithSide(0);
		}
		string sheetName="ShapeBuilding/Layer1/SnowTree/SHW_SnowTree";
		// The frames must be cached before the two children can take frames by name.
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(sheetName+"_data");
		SnowTree.SetSpriteFrameWithName("ShapeWorld_Tangram_snowtree01a.png");
		Snow.SetSpriteFrameWithName("ShapeWorld_Tangram_tree01b.png");
		((BoxCollider)SnowTree.collider).size=new Vector2(193,295);
		((BoxCollider)Snow.collider).size=new Vector2(193,295);
	}
		
	void OnTFingerTap(int fingerIndex, Vector2 fingerPos, int count)
	{
		if(isAnimating)
			return;
		GameObject aObject=PickObject(fingerPos);
		// The picked object must be a direct child of this tree, such as SnowTree or Snow.
		if(aObject!=null && aObject.transform.parent==this.transform)
		{
			isAnimating=true;
			Snow.SetSpriteFrameWithName("ShapeWorld_Tangram_tree01c.png");
			// oncompletetarget sends the completion callback to this object, which has
			// AnimationEnded.
			iTween.FadeTo(Snow, iTween.Hash("time",1.0,"oncomplete","AnimationEnded","oncompletetarget",this.gameObject));
			this.audio.Play();
		}
	}
	
	public void AnimationEnded(){
		// Restores the resting frame that Start set.
		Snow.SetSpriteFrameWithName("ShapeWorld_Tangram_tree01b.png");
		isAnimating=false;
	}
	
	void Update ()
	{
		
	}
	
	void CreateLayer3ElementWithSide(int side)
	{
		// 0 to 3: cases 0 and 2 both choose CandyLand, giving it a 1 in 2 chance, with 1 in 4 each
		// for Rainbow and Earth.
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
		// Layer3Element exists only after Start has run.
		Layer3Element.SendMessage("DisappearAnimation");
	}
}
