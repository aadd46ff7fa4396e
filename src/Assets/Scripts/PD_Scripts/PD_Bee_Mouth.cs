/*
 * Mouth part whose frames depend on the bee type: the type number is baked into the first frame
 * name and substituted into every frame name the parser returns, so one set of plist entries
 * serves all bee types. PD_Bee calls these parameterless methods instead of the base versions that
 * take a part name.
 */
using UnityEngine;
using System;
using System.Collections;

public class PD_Bee_Mouth : PD_Body_Part
{

	private PD_Bee.PD_BeeType parentBeeType;

	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public static PD_Bee_Mouth CreateMouthWithType (PD_Bee.PD_BeeType type)
	{
		PD_Bee_Mouth mouth = new GameObject ("mouth").AddComponent<PD_Bee_Mouth> ();
		mouth.parentBeeType = type;
		// For PD_BeeTypeB, whose value is 2, the first frame is "PD_Idle1_B2_1.png"; the default
		// type gives 0.
		mouth.sprite_bodyPart = RU_AnimateableSprite.CreateSpriteWithFrameName ("sprite_mouth",
		                                                                        "PD_Idle1_B" + (int)mouth.parentBeeType + "_1.png",
		                                                                        "PollenDistribution/Sprites/PD_SS_Bee_Idle",
		                                                                        true,
		                                                                        false);
		mouth.sprite_bodyPart.transform.parent = mouth.transform;
		mouth.sprite_bodyPart.transform.localPosition = new Vector3 (0, 0, 0);
		return mouth;
	}

	/// <summary>
	/// Replaces every "-" in each frame name with the type number, so for type B each "-" becomes
	/// "2". It edits the returned objects in place, which affects no other caller because the
	/// parser builds new ones on each call.
	/// </summary>
	ArrayList GetFramesForAnimation (string animationKey)
	{
		ArrayList animationFrames = PD_AnimDataParser.SharedInstance.GetFramesInfoForAnimation (animationKey);
		foreach (RU_FrameInfo frameInfo in animationFrames) {
			frameInfo.frameName = frameInfo.frameName.Replace ("-", ((int)parentBeeType).ToString ());
		}
		return animationFrames;
	}

	public void RunIdle1Animation ()
	{
		// Each clip uses a fixed key ending in "Mouth" and runs through the type substitution
		// before playing.
		ArrayList animationFrames = GetFramesForAnimation ("Anim_Idle1_Mouth");
		sprite_bodyPart.RunAnimationForFrames (animationFrames, null, null, false, "PollenDistribution/Sprites/", false);
	}

	public void RunYesAnimation ()
	{
		ArrayList animationFrames = GetFramesForAnimation ("Anim_Yes_Mouth");
		sprite_bodyPart.RunAnimationForFrames (animationFrames, null, null, false, "PollenDistribution/Sprites/", false);
	}

	public void RunNoAnimation ()
	{
		ArrayList animationFrames = GetFramesForAnimation ("Anim_No_Mouth");
		sprite_bodyPart.RunAnimationForFrames (animationFrames, null, null, false, "PollenDistribution/Sprites/", false);
	}

	public void RunTouch1Animation ()
	{
		ArrayList animationFrames = GetFramesForAnimation ("Anim_Touch1_Mouth");
		sprite_bodyPart.RunAnimationForFrames (animationFrames, null, null, false, "PollenDistribution/Sprites/", false);
	}
}
