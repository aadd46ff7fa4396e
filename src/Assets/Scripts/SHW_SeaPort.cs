/*
 * Shows a sea port piece that scales up on start and, when an object parented to it is tapped,
 * flashes a tower light and a whale spray with fades and a sound. Start loads the sprite sheet,
 * hides the light and gives all three objects the same collider. The tap handler shows both
 * overlays and queues fades on them, and the last fade's callback, AnimationEnded, restores full
 * alpha, hides both again and clears isAnimating.
 */
using UnityEngine;

public class SHW_SeaPort : SampleBase {

	public GameObject SeaPort;
	public GameObject TowerLight;
	public GameObject FishSPray;
	private bool isAnimating;
	void Awake()
	{
		gameObject.transform.localScale = new Vector3(0,0,0);
	}
	void OnEnable()
	{
		FingerGestures.OnFingerTap += FingerGestures_OnTFingerTap;	
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnTFingerTap;
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile("ShapeBuilding/Layer3/SeaPort/SHW_SeaPort_data");
	}
	// Use this for initialization
	void Start () {
		string sheetName = "ShapeBuilding/Layer3/SeaPort/SHW_SeaPort";
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(sheetName + "_data");
		SeaPort.SetSpriteFrameWithName("ShapeWorld_Tangram_Sea.png", true);
		TowerLight.SetSpriteFrameWithName("ShapeWorld_Tangram_Sea_light.png", true);
		FishSPray.SetSpriteFrameWithName("ShapeWorld_Tangram_WhaleSpray.png", true);
		TowerLight.SetActive(false);
		// Vector2 converts to a Vector3 with z 0, so each collider is 258 by 155 with no depth,
		// centered 18 units below the object's origin.
		SeaPort.GetComponent<BoxCollider>().size = new Vector2(258,155);
		TowerLight.GetComponent<BoxCollider>().size = new Vector2(258,155);
		FishSPray.GetComponent<BoxCollider>().size = new Vector2(258,155);
		
		SeaPort.GetComponent<BoxCollider>().center = new Vector2(0,-18);
		TowerLight.GetComponent<BoxCollider>().center = new Vector2(0,-18);
		FishSPray.GetComponent<BoxCollider>().center = new Vector2(0,-18);
		AppearAnimation();
	}
	
	
	void FingerGestures_OnTFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount){
		if(isAnimating) return;
        GameObject obj = PickObject(fingerPos);
		if (obj!=null && obj.transform.parent == transform)
		{
			isAnimating = true;
			TowerLight.SetActive(true);
			FishSPray.SetActive(true);
			float deltaTime = 0.1f;
			float animTime = 0.5f;
			// Fades begin 0.1 s, 0.2 s and 0.5 s after the tap, each lasting 0.5 s: out, back in
			// with an elastic ease, and out again.
			iTween.FadeTo(TowerLight, iTween.Hash("alpha",0,"time",animTime,"delay",deltaTime));
			
			iTween.FadeTo(TowerLight, iTween.Hash("alpha",1,"time",animTime,"easetype", "easeInOutElastic","delay",deltaTime*2.0f));
			
			iTween.FadeTo(TowerLight, iTween.Hash("alpha",0,"time",animTime,"delay",deltaTime*5.0f));
			
			
			iTween.FadeTo(FishSPray, iTween.Hash("alpha",0,"time",animTime,"delay",deltaTime));
			
			iTween.FadeTo(FishSPray, iTween.Hash("alpha",1,"time",animTime,"easetype", "easeInOutElastic","delay",deltaTime*2.0f));
			
			iTween.FadeTo(FishSPray, iTween.Hash("alpha",0,"time",animTime,"delay",deltaTime*5.0f,"oncomplete","AnimationEnded","oncompletetarget",gameObject));
			audio.Play();
		}
	}
	
	public void AnimationEnded()
	{
		// Alpha is reset to 1 because the last fades leave both at 0, so the overlays are opaque
		// when next shown.
		Color OriginalColorFishSpray = TowerLight.renderer.material.color;
		Color OriginalColorTowerLight = FishSPray.renderer.material.color;
		OriginalColorFishSpray.a = 1;
		OriginalColorTowerLight.a = 1;
		TowerLight.renderer.material.color = OriginalColorFishSpray;
		FishSPray.renderer.material.color = OriginalColorTowerLight;
		
		TowerLight.SetActive(false);
		FishSPray.SetActive(false);
		isAnimating = false;
	}
	
	public void setLeftSide()
	{
		transform.localPosition = new Vector3(-371,-58,591);
		// Rotate is relative: -335 degrees about z equals +25, and calling this twice tilts by 50.
		transform.Rotate(new Vector3(0,0,-335));
	}
	
	public void setRightSide()
	{
		transform.localPosition = new Vector3(371,-58,591);
		transform.Rotate(new Vector3(0,0,335));
	}
	
	
	// Update is called once per frame
	void Update () {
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
