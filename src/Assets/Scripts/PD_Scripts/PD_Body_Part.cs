/*
 * Base for bee parts: holds one animateable sprite and plays named clips on it. Each clip key
 * joins a clip prefix with the part name, and the frames come from the shared animation parser.
 */
using UnityEngine;
using System.Collections;

public class PD_Body_Part : RU_Sprite
{
	/// <summary>
	/// Set by each subclass factory; every Run and Stop method uses it without checking.
	/// </summary>
	public RU_AnimateableSprite sprite_bodyPart;

	public PD_Body_Part ()
	{
	}

	
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	
	/// <summary>
	/// Creates a part with no sprite, so sprite_bodyPart must be assigned before any animation or
	/// stop call.
	/// </summary>
	public static PD_Body_Part CreateBodyPart ()
	{
		PD_Body_Part bodyPart = new GameObject ("BodyPart").AddComponent<PD_Body_Part> ();
		return bodyPart;
	}

	public void RunIdle1Animation (string bodyPartName)
	{
		// For bodyPartName "Eyes" the key is "Anim_Idle1_Eyes"; an unknown key yields null frames
		// from the parser.
		ArrayList animationFrames = PD_AnimDataParser.SharedInstance.GetFramesInfoForAnimation ("Anim_Idle1_" + bodyPartName);
		sprite_bodyPart.RunAnimationForFrames (animationFrames, null, null, false, "PollenDistribution/Sprites/", false);
	}

	public void RunIdle2Animation ()
	{
	}

	public void RunYesAnimation (string bodyPartName)
	{
		ArrayList animationFrames = PD_AnimDataParser.SharedInstance.GetFramesInfoForAnimation ("Anim_Yes_" + bodyPartName);
		sprite_bodyPart.RunAnimationForFrames (animationFrames, null, null, false, "PollenDistribution/Sprites/", false);
	}

	public void RunNoAnimation (string bodyPartName)
	{
		ArrayList animationFrames = PD_AnimDataParser.SharedInstance.GetFramesInfoForAnimation ("Anim_No_" + bodyPartName);
		sprite_bodyPart.RunAnimationForFrames (animationFrames, null, null, false, "PollenDistribution/Sprites/", false);
	}

	public void RunTouch1Animation (string bodyPartName)
	{
		ArrayList animationFrames = PD_AnimDataParser.SharedInstance.GetFramesInfoForAnimation ("Anim_Touch1_" + bodyPartName);
		sprite_bodyPart.RunAnimationForFrames (animationFrames, null, null, false, "PollenDistribution/Sprites/", false);
	}

	public void StopAllAnimations ()
	{
		sprite_bodyPart.StopAnimations ();
	}

}
