// Olly, the Circus World ringmaster: plays his animations (hat spin, bow, blink, yes, no, wand) and goes back to idle after each;
// the set*Frame calls hold one pose until the next call. animationState tells the games whether he is idle.
using UnityEngine;

public class CWOlley : MonoBehaviour
{
	public CWOlleyStates animationState = CWOlleyStates.CWOlleyIdle;

	// Animation lengths in seconds.
	const float HAT_TIME = 1.2f;
	const float BOW_TIME = 1.0f;
	const float BLINK_TIME = 0.3f;
	const float YES_TIME = 1.0f;
	const float NO_TIME = 1.0f;
	const float WAND_TIME = 1.0f;

	public void playhatAnimation()
	{
		PlayAnimation(CWOlleyStates.CWOlleyHat, HAT_TIME);
	}

	public void playBowAnimation()
	{
		PlayAnimation(CWOlleyStates.CWOlleyBow, BOW_TIME);
	}

	public void playBlinkAnimation()
	{
		PlayAnimation(CWOlleyStates.CWOlleyBlink, BLINK_TIME);
	}

	public void playYesAnimation()
	{
		PlayAnimation(CWOlleyStates.CWOlleyTeeth, YES_TIME);
	}

	public void playNoAnimation()
	{
		PlayAnimation(CWOlleyStates.CWOlleyNo, NO_TIME);
	}

	public void playWandAnimation()
	{
		PlayAnimation(CWOlleyStates.CWOlleyWandMove, WAND_TIME);
	}

	public void setTeethFrame()
	{
		SetFrame(CWOlleyStates.CWOlleyTeeth);
	}

	// The idle pose with a smile: Olly counts as idle.
	public void setTeethIdleFrame()
	{
		SetFrame(CWOlleyStates.CWOlleyIdle);
	}

	public void setIdleFrame()
	{
		SetFrame(CWOlleyStates.CWOlleyIdle);
	}

	public void setLookUpFrame()
	{
		SetFrame(CWOlleyStates.CWOlleyLookUp);
	}

	void PlayAnimation(CWOlleyStates _state, float _time)
	{
		SetFrame(_state);
		Invoke("BackToIdle", _time);
	}

	void SetFrame(CWOlleyStates _state)
	{
		CancelInvoke("BackToIdle");
		animationState = _state;
	}

	void BackToIdle()
	{
		animationState = CWOlleyStates.CWOlleyIdle;
	}
}
