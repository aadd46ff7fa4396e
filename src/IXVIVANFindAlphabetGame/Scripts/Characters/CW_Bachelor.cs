/*
 * Bachelor character: sets its fields and builds itself through the base initializeCharacter, then
 * picks one of two cute sounds at random. It animates the Alphabet child with chains of iTween
 * scale and move steps, timed in frames of the base fps.
 */
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class CW_Bachelor : CW_Character
{
	/// <summary>
	/// These fields must be set before initializeCharacter, which reads them to build the sprites
	/// and size the letter.
	/// </summary>
	public override void createCharacterWithAlphabet(string alp)
	{
		legPositionX = 10;
		alphabet = alp;
		characterName = "Bachelor";
		idleFrameEyeLidNumber = "blank";
		alphabetScaleFactor = 5.0f;
		initializeCharacter();
	}
	
	public override string getCharacterSound()
	{
		// Range(0, 100) on ints returns 0 to 99, so each sound has a 50 in 100 chance.
		if(UnityEngine.Random.Range(0, 100) < 50)
		{
			return "ABCMenu_minion_cute_a";
		}
		else
		{
			return "ABCMenu_minion_cute_e";
		}
	}

	public override void idleAnimation()
	{
		idle();
		
		GameObject alphabet_ = transform.FindChild("Alphabet").gameObject;
		Vector3 pos = alphabet_.transform.position;
		float scale = alphabetScaleFactor;
		// The local fps shadows the field and holds seconds per frame: 1/30, so seven frames take
		// about 0.233 seconds.
		float fps = 1.0f / this.fps;
		float delay = 0.0f;
		
		// Heights are multiples of alphabetScaleFactor; with the factor of 5 set above, 1.13
		// becomes 5.65.
		iTween.ScaleTo(alphabet_, iTween.Hash("scale", new Vector3(0.8f * scale, 1.0f * scale, 1), "time", fps*7.0f));
		// Move targets are absolute offsets from the starting position: +4, then -8, then +4.
		iTween.MoveTo(alphabet_, iTween.Hash("position", new Vector3(pos.x + 4, pos.y, pos.z), "time", fps*7.0f));
		delay += fps*7.0f;
		iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(0.8f * scale, 0.9f * scale, 1), "time", fps*4.0f));
		delay += fps*4.0f;
		iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(0.8f * scale, 1.0f * scale, 1), "time", fps*4.0f));
		delay += fps*4.0f;
		// This move, and the final scale and move, carry no delay, so they are scheduled at time
		// zero rather than after the chained steps. The chained delays add up to 31 frames, about
		// 1.03 seconds at 30 fps.
		iTween.MoveTo(alphabet_, iTween.Hash("position", new Vector3(pos.x - 8, pos.y, pos.z), "time", fps*5.0f));
		delay += fps*5.0f;
		iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(0.8f * scale, 0.9f * scale, 1), "time", fps*4.0f));
		delay += fps*4.0f;
		iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(0.8f * scale, 1.13f * scale, 1), "time", fps*4.0f));
		delay += fps*4.0f;
		iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(0.8f * scale, 1.0f * scale, 1), "time", fps*3.0f));
		delay += fps*3.0f;
		iTween.ScaleTo(alphabet_, iTween.Hash("scale", new Vector3(1.0f * scale, 1.0f * scale, 1), "time", fps*3.0f));
		iTween.MoveTo(alphabet_, iTween.Hash("position", new Vector3(pos.x + 4, pos.y, pos.z), "time", fps*7.0f));
	}

    public override void alphabetYesAnim()
    {
        GameObject alphabet_ = transform.FindChild("Alphabet").gameObject;
        float scale = alphabetScaleFactor;
        float fps = 1.0f / this.fps;
        float delay = 0.0f;
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(1 * scale, 0.8f * scale, 1), "time", fps * 5.0f));
        // The squash lasts five frames, plus a two-frame hold before the restore.
        delay += fps * 5.0f + fps * 2.0f;
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(1 * scale, 1 * scale, 1), "time", fps * 3.0f));
        delay += fps * 3.0f;
        // Each flip tweens the x scale to 0 over one frame, sets it to -1 or 1 with a zero-time
        // step, then tweens it to 1 over one frame. Six flips alternate the sign of that step.
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(0.0f * scale, 1.0f * scale, 1), "time", fps * 1.0f));
        delay += fps * 1.0f;
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(-1 * scale, 1.0f * scale, 1), "time", 0));
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(1 * scale, 1 * scale, 1), "time", fps * 1.0f));
        delay += fps * 1.0f;
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(0.0f * scale, 1.0f * scale, 1), "time", fps * 1.0f));
        delay += fps * 1.0f;
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(1 * scale, 1.0f * scale, 1), "time", 0));
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(1 * scale, 1 * scale, 1), "time", fps * 1.0f));
        delay += fps * 1.0f;
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(0.0f * scale, 1.0f * scale, 1), "time", fps * 1.0f));
        delay += fps * 1.0f;
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(-1 * scale, 1.0f * scale, 1), "time", 0));
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(1 * scale, 1 * scale, 1), "time", fps * 1.0f));
        delay += fps * 1.0f;
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(0.0f * scale, 1.0f * scale, 1), "time", fps * 1.0f));
        delay += fps * 1.0f;
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(1 * scale, 1.0f * scale, 1), "time", 0));
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(1 * scale, 1 * scale, 1), "time", fps * 1.0f));
        delay += fps * 1.0f;
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(0.0f * scale, 1.0f * scale, 1), "time", fps * 1.0f));
        delay += fps * 1.0f;
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(-1 * scale, 1.0f * scale, 1), "time", 0));
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(1 * scale, 1 * scale, 1), "time", fps * 1.0f));
        delay += fps * 1.0f;
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(0.0f * scale, 1.0f * scale, 1), "time", fps * 1.0f));
        delay += fps * 1.0f;
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(1 * scale, 1.0f * scale, 1), "time", 0));
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(1 * scale, 1 * scale, 1), "time", fps * 1.0f));
        delay += fps * 1.0f; 
        // The closing squash and restore start at frame 22 and end at frame 31, about 1.03 seconds
        // at 30 fps.
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(1 * scale, 0.8f * scale, 1), "time", fps * 4.0f));
        delay += fps * 4.0f;
        iTween.ScaleTo(alphabet_, iTween.Hash("delay", delay, "scale", new Vector3(1 * scale, 1 * scale, 1), "time", fps * 5.0f));
    }
}
