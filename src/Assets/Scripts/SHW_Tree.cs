/*
 * Places a scenery piece on a random side, adds a random background piece on the opposite side,
 * and cross-fades two tree images when an object parented to it is tapped. Start chooses the side
 * and loads the sheet. The tap handler fades tree1 out and tree2 in, then back after 1.4 s, and
 * AnimationEnded, reached about 2.4 s after the tap, clears isAnimating. The background piece is
 * owned here: OnDisable destroys it and PlayLayer3EndAnimation tells it to disappear.
 */
using UnityEngine;

public class SHW_Tree : SampleBase {
	private bool isAnimating;
	public GameObject tree1;
	public GameObject tree2;
	public GameObject grass;
	
	private GameObject Layer3Element;
	
	void OnEnable()
	{
		FingerGestures.OnFingerTap += FingerGestures_OnTFingerTap;	
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnTFingerTap;
		// Destroying the background piece here ties its lifetime to this object, so destroying
		// this object removes both.
		Object.Destroy(Layer3Element);
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile("ShapeBuilding/Layer1/Tree/SHW_Layer1_Tree_data");
	}
	// Use this for initialization
	void Start () {
		int rand = Random.Range(0,100);
		// Side 1 sends setRightSide, so with this piece on the left (x -323, tilted 20 degrees)
		// the background piece goes right, and the reverse for side 0.
		if(rand<50)
		{
			transform.localPosition = new Vector3(-323,-26);
			transform.Rotate(new Vector3(0,0,20));
			CreateLayer3ElementWithSide(1);
		}
		else
		{
			transform.localPosition = new Vector3(323,-26);
			transform.Rotate(new Vector3(0,0,-20));
			CreateLayer3ElementWithSide(0);
		}
		string sheetName = "ShapeBuilding/Layer1/Tree/SHW_Layer1_Tree";
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(sheetName + "_data");
		tree1.SetSpriteFrameWithName("ShapeWorld_Tangram_tree02b.png", true);
		tree2.SetSpriteFrameWithName("ShapeWorld_Tangram_tree02c.png", true);
		grass.SetSpriteFrameWithName("ShapeWorld_Tangram_tree02aGrass.png", true);
		
		tree1.GetComponent<BoxCollider>().size = new Vector2(193,295);
		tree2.GetComponent<BoxCollider>().size = new Vector2(193,295);
		grass.GetComponent<BoxCollider>().size = new Vector2(193,295);
	}
	
	void FingerGestures_OnTFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount){
		if(isAnimating) return;
		
        GameObject obj = PickObject(fingerPos);
		if (obj != null && obj.transform.parent == transform)
		{
			isAnimating = true;
			iTween.FadeTo(tree1, iTween.Hash("alpha",0,"time",1.0));
			iTween.FadeTo(tree2, iTween.Hash("alpha",1,"time",1.0));
			iTween.FadeTo(tree1, iTween.Hash("alpha",1,"time",1.0,"delay",1.4,"oncomplete","AnimationEnded","oncompletetarget",this.gameObject));
			iTween.FadeTo(tree2, iTween.Hash("alpha",0,"time",1.0,"delay",1.4));
			audio.Play();
		}
		
	}
	
	public void AnimationEnded()
	{
		Debug.Log("AnimationEnded");
		isAnimating = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void  CreateLayer3ElementWithSide (int side) {
		int rand = Random.Range (0, 4);
		// Range(0, 4) yields 0 to 3; cases 0 and 2 both load the candy land prefab, so it comes up
		// half the time, the rainbow and the earth a quarter each.
		switch (rand) {
		case 0:
			Layer3Element = (GameObject)Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource ("ShapeBuilding/Layer3/CandyLand/CandylandPrefab"));
			break;

		case 1:
			Layer3Element = (GameObject)Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource ("ShapeBuilding/Layer3/Rainbow/RainbowPrefab"));
			break;

		case 2:
			Layer3Element = (GameObject)Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource ("ShapeBuilding/Layer3/CandyLand/CandylandPrefab"));
			break;

		default:
			Layer3Element = (GameObject)Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource ("ShapeBuilding/Layer3/Earth/EarthPrefab"));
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
		// Any other side value sends nothing, leaving the piece where its prefab puts it.
		default:
			break;
		}
	}
	
	public void PlayLayer3EndAnimation()
	{
		Layer3Element.SendMessage("DisappearAnimation");
	}
}
