/*
 * Swaps two rainbows on tap: one slides down to a lowered spot while the other, after waiting for
 * that move, slides to this object's origin. _currentDownRaniBOW records which rainbow is lowered,
 * so each tap swaps the roles. isAnimating blocks taps until the second move's callback runs. The
 * sound changes from the down clip to the up clip when the first move ends.
 */
using UnityEngine;

public class SHW_Rainbow : SampleBase {

	public GameObject rainBow1;	
	public GameObject rainBow2;
	
	private bool isAnimating;
	
	private Vector3 rainbow1pos;
	private Vector3 rainbow2pos;
	public AudioClip rainbowDown;
	public AudioClip rainbowUp;
	public enum CurrentDownRainbow{
		RainBow1,
		RainBow2,
	}
	
	public CurrentDownRainbow _currentDownRaniBOW;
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
	}
	
	void FingerGestures_OnTFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount){
		if(isAnimating) return;
        GameObject obj = PickObject(fingerPos);
		if (obj != null && obj.transform.parent == transform)
		{
			// With rainbow 1 down, rainbow 2 goes down over 4 s and rainbow 1 rises from 4 s to 8
			// s, so the whole swap takes 8 s before animationfinished frees taps.
			if(_currentDownRaniBOW ==  CurrentDownRainbow.RainBow1)
			{
				audio.clip = rainbowDown;
				iTween.MoveTo(rainBow2, iTween.Hash("position", rainbow2pos,"time",4f, "easetype", "linear","oncompletetarget",gameObject, "oncomplete","animationdone"));
				iTween.MoveTo(rainBow1, iTween.Hash("position", transform.TransformPoint(Vector3.zero),"time",4f, "easetype", "linear","delay",4f,"oncompletetarget",gameObject, "oncomplete","animationfinished"));
				_currentDownRaniBOW =  CurrentDownRainbow.RainBow2;
			}
			else
			{
				audio.clip = rainbowDown;
				iTween.MoveTo(rainBow1, iTween.Hash("position", rainbow1pos,"time",4f, "easetype", "linear","oncompletetarget",gameObject, "oncomplete","animationdone"));
				iTween.MoveTo(rainBow2, iTween.Hash("position", transform.TransformPoint(Vector3.zero),"time",4f, "easetype", "linear","delay",4f,"oncompletetarget",gameObject, "oncomplete","animationfinished"));
				_currentDownRaniBOW =  CurrentDownRainbow.RainBow1;
			}
			
			isAnimating = true;
			audio.Play();
		}
		
	}
	private void animationfinished()
	{
		isAnimating = false;
	}
	public void animationdone()
	{
		Debug.Log("animation completed");
		audio.Stop();
		audio.clip = rainbowUp;
		audio.Play();
	}
	void Start () 
	{
		// Lowered targets keep each rainbow's local x and z but use y -300 and y -200, then are
		// turned into world points, since MoveTo here takes world positions.
		rainbow1pos = rainBow1.transform.localPosition;
		rainbow1pos.y = -300;
		
		rainbow2pos = rainBow2.transform.localPosition;
		rainbow2pos.y = -200;
		rainbow1pos = transform.TransformPoint (rainbow1pos);
		rainbow2pos = transform.TransformPoint (rainbow2pos);
		AppearAnimation();
	}
	
	public void setLeftSide()
	{
		Vector3 localpos = transform.localPosition;
		// Negates x only, for example 371 becomes -371; setRightSide leaves the prefab position as
		// it is.
		localpos.x = localpos.x*-1;
		transform.localPosition = localpos;
	}
	
	public void setRightSide()
	{
	}
	
	
	// Update is called once per frame
	void Update () {
	}
	
	void AppearAnimation()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("time",1.0,"scale",new Vector3(1,1,1)));
	}
	
	public void DisappearAnimation()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("time",0.2,"scale",new Vector3(0,0,0)));
	}
}
