/*
 * Shows a scenery piece that scales up from zero on start and plays its own animation when tapped,
 * ignoring taps while isAnimating is set.
 */
using UnityEngine;

public class SHW_Earth : SampleBase {

	public bool isAnimating;
	void Awake()
	{
		gameObject.transform.localScale = new Vector3(0,0,0);		
	}
	// Use this for initialization
	void Start () 
	{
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
	}
	
	void FingerGestures_OnTFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount){
		if(isAnimating) return;
        GameObject obj = PickObject(fingerPos);
		// Only a hit on this object itself counts, not on objects parented to it.
		if (obj!=null && obj == gameObject)
		{
			isAnimating = true;
			animation.Play();
		}
	}
	
	/// <summary>
	/// This is the only place isAnimating is cleared, so taps stay blocked until it runs; it also
	/// plays the sound.
	/// </summary>
	void playEarthSound()
	{
		isAnimating = false;
		audio.Play();
	}
	
	public void setLeftSide()
	{
		transform.localPosition = new Vector3(-371,-58,591);
	}
	
	public void setRightSide()
	{
		transform.localPosition = new Vector3(371,-58,591);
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
