/*
 * The peacock's state field decides which moves it will make. Flying blocks the vine shake. Idle
 * or Close allows a hop every 4 to 8 seconds, while Open (letter shown or a yes nod) suppresses
 * the hop. Moves chain through iTween oncomplete messages sent to this object: a flight ends in
 * landedOnWire, a shake in backOnWire, and a hop in idleAnimationEnd and then backOnWire.
 * setLetter must run before showLetter or hideLetter, because it picks letterObj and records the
 * scale to grow it back to.
 */
using UnityEngine;
using System.Collections;

// The peacock on the wire: it holds a letter (the GameObject is named after it), flies onto its place on the wire,
// opens its tail to show the letter and folds it to hide it, nods yes, shakes no, hops now and then while idle.
public class MPMoore : MonoBehaviour {
	
	public MPPeacockState state = MPPeacockState.unknown;
	public bool shouldAnimateLetter = true;				// false: the letter shows/hides at once (the first look at all letters)
	
	Vector3 wirePosition;
	GameObject letterObj;								// the letter this peacock shows (child CapitalLetter or SmallLetter)
	Vector3 letterScale;
	
	/// <summary>
	/// This is a local position, and every move uses "islocal", so it is relative to the parent.
	/// </summary>
	public Vector3 positionOnWire
	{
		get { return wirePosition; }
		set { wirePosition = value; }
	}
	
	public void setLetter(string letter, MPPeacockLetterType type, int preview)
	{
		gameObject.name = letter;
		Transform capital = transform.FindChild("CapitalLetter");
		Transform small = transform.FindChild("SmallLetter");
		capital.GetComponent<TextMesh>().text = letter.ToUpper();
		small.GetComponent<TextMesh>().text = letter.ToLower();
		
		bool isCapital = (type == MPPeacockLetterType.MPPeacockLetterTypeCapital);
		capital.gameObject.SetActive(isCapital);
		small.gameObject.SetActive(!isCapital);
		letterObj = isCapital ? capital.gameObject : small.gameObject;
		// The authored scale is stored before the letter shrinks to zero, so showLetter can
		// restore it.
		letterScale = letterObj.transform.localScale;
		letterObj.transform.localScale = Vector3.zero;
		state = MPPeacockState.MPPeacockStateClose;
	}
	
	public void showLetter()
	{
		state = MPPeacockState.MPPeacockStateOpen;
		if(shouldAnimateLetter)
			iTween.ScaleTo(letterObj, iTween.Hash("scale", letterScale, "time", 0.3f, "easetype", iTween.EaseType.easeOutSine));
		else
			letterObj.transform.localScale = letterScale;
	}
	
	public void hideLetter()
	{
		state = MPPeacockState.MPPeacockStateClose;
		if(shouldAnimateLetter)
			iTween.ScaleTo(letterObj, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeInSine));
		else
			letterObj.transform.localScale = Vector3.zero;
		scheduleIdleAnimation();
	}
	
	public void flyOnWire()
	{
		state = MPPeacockState.MPPeacockStateFlying;
		iTween.MoveTo(gameObject, iTween.Hash("position", wirePosition, "islocal", true, "time", 1.5f,
			"easetype", iTween.EaseType.easeOutSine, "oncomplete", "landedOnWire"));
	}
	
	public void flyToPos(Vector3 position)
	{
		// Cancelling here stops the hop timer during the flight; landedOnWire starts it again.
		CancelInvoke("playIdleAnimation");
		wirePosition = position;
		flyOnWire();
	}
	
	void landedOnWire()
	{
		// The state only becomes Idle if nothing changed it during the flight; for example, a
		// letter shown mid-flight leaves the state Open.
		if(state == MPPeacockState.MPPeacockStateFlying)
			state = MPPeacockState.MPPeacockStateIdle;
		scheduleIdleAnimation();
	}
	
	public void vibrateWithVine()
	{
		// A shake is skipped during a flight so that it does not compete with the flight tween.
		if(state == MPPeacockState.MPPeacockStateFlying)
			return;
		iTween.MoveTo(gameObject, iTween.Hash("position", wirePosition + new Vector3(0f, 10f, 0f), "islocal", true, "time", 0.15f,
			"easetype", iTween.EaseType.easeOutSine, "oncomplete", "backOnWire"));
	}
	
	void backOnWire()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", wirePosition, "islocal", true, "time", 0.15f, "easetype", iTween.EaseType.easeInSine));
	}
	
	public void yesAnimation()
	{
		state = MPPeacockState.MPPeacockStateOpen;
		// The scale is taken from the current scale, so a second call grows the peacock to 1.44
		// times its size.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", transform.localScale * 1.2f, "time", 0.3f, "easetype", iTween.EaseType.easeOutSine));
	}
	
	public void noAnimation()
	{
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 10f), "time", 0.15f, "oncomplete", "noAnimationEnd"));
	}
	
	void noAnimationEnd()
	{
		iTween.RotateTo(gameObject, iTween.Hash("rotation", Vector3.zero, "time", 0.15f));
	}
	
	public void scheduleIdleAnimation()
	{
		CancelInvoke("playIdleAnimation");
		// The pending call is cancelled first, so only one hop is ever scheduled at a time.
		Invoke("playIdleAnimation", UnityEngine.Random.Range(4f, 8f));
	}
	
	void playIdleAnimation()
	{
		// In other states no hop is made, but the timer is still renewed, so the check repeats for
		// as long as the peacock exists.
		if(state == MPPeacockState.MPPeacockStateIdle || state == MPPeacockState.MPPeacockStateClose)
		{
			state = MPPeacockState.MPPeacockStateBouncy;
			iTween.MoveTo(gameObject, iTween.Hash("position", wirePosition + new Vector3(0f, 15f, 0f), "islocal", true, "time", 0.2f,
				"easetype", iTween.EaseType.easeOutSine, "oncomplete", "idleAnimationEnd"));
		}
		scheduleIdleAnimation();
	}
	
	void idleAnimationEnd()
	{
		// The state is set to Idle even if it was Close before the hop.
		state = MPPeacockState.MPPeacockStateIdle;
		backOnWire();
	}
}
