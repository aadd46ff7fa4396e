/*
 * Shows a scenery piece that grows from zero to full scale on start, and plays a short apple frame
 * animation with a sound when an object parented to it is tapped. isAnimating blocks further taps
 * until animationCompleted clears it and puts back the resting apple frame.
 */
using UnityEngine;

public class SHW_Candyland : SampleBase {

	public GameObject candyLandMainObject;
	public GameObject candyLandApple;
	private bool isAnimating;
	private string sheetName = "ShapeBuilding/Layer3/CandyLand/SHW_CandyLand";
	void Awake()
	{
		gameObject.transform.localScale = new Vector3(0,0,0);
	}
	
	// Use this for initialization
	void Start () {
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(sheetName + "_data");
		candyLandMainObject.SetSpriteFrameWithName("ShapeWorld_Tangram_candyland01.png", true);
		
		candyLandApple.SetSpriteFrameWithName("ShapeWorld_Tangram_candyland01a.png", true);
		AppearAnimation();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable()
	{
		FingerGestures.OnFingerTap += FingerGestures_OnTFingerTap;	
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnTFingerTap;
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile(sheetName + "_data");
	}
	
	void FingerGestures_OnTFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount){
		if(isAnimating) return;
        GameObject obj = PickObject(fingerPos);
		// Only a picked object whose parent is this object counts; a hit on this object itself is
		// ignored.
		if (obj!=null && obj.transform.parent == gameObject.transform)
		{
			isAnimating = true;
			// Each name is listed twice, so each image is held for two steps of the sequence.
			var c = new System.Collections.Generic.List<string>();
			c.Add ("ShapeWorld_Tangram_candyland01b.png");
			c.Add ("ShapeWorld_Tangram_candyland01b.png");
			c.Add ("ShapeWorld_Tangram_candyland01c.png");
			c.Add ("ShapeWorld_Tangram_candyland01c.png");

			candyLandApple.AnimateWithFrames(c,30f,false,1,null);
			// The oncomplete message of this tween calls animationCompleted on this object;
			// without it isAnimating would stay true and taps would stay blocked.
			iTween.MoveTo(gameObject,iTween.Hash("delay",0.1f,"oncomplete","animationCompleted"));
			audio.Play();
		}
	}
	
	public void animationCompleted()
	{
		isAnimating = false;
		candyLandApple.SetSpriteFrameWithName("ShapeWorld_Tangram_candyland01a.png", true);
	}
	
	public void setLeftSide()
	{
		// The pose is set absolutely, x -371 with a 35 degree tilt about z, and setRightSide
		// mirrors it, so repeat calls do not add up.
		transform.localPosition = new Vector3(-371,-58,591);
		transform.rotation = Quaternion.Euler(new Vector3(0,0,35));
	}
	
	public void setRightSide()
	{
		transform.localPosition = new Vector3(371,-58,591);
		transform.rotation = Quaternion.Euler(new Vector3(0,0,-35));
	}
	
	private void AppearAnimation()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("time",1.0,"scale",new Vector3(1,1,1)));
	}
	
	public void DisappearAnimation()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("time",0.2,"scale",new Vector3(0,0,0)));
	}
}
