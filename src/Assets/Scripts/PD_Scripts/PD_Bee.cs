/*
 * Assembles a bee from six separately animated body parts and drives them together. A yes, no or
 * touch reaction stops everything, plays the matching clip on each part and, after three seconds,
 * hands back to an idle loop built from Invoke calls. isAnimating keeps that loop from starting a
 * second idle clip while one is playing. A hint object above the bee shows the pollen count from
 * PD_DataManager and flashes a cross on a wrong answer.
 */
using UnityEngine;
using System;

public class PD_Bee : MonoBehaviour
{
	public enum PD_BeeType
	{
		PD_BeeTypeDefault,
		PD_BeeTypeA,
		PD_BeeTypeB,
		PD_BeeTypeC,
		PD_BeeTypeD,
		PD_BeeTypeE
	}

	/// <summary>
	/// Set when an idle clip starts and cleared only by ScheduleIdleAnimation.
	/// </summary>
	private bool isAnimating;
	public PD_Bee_Eyes eyes;
	public PD_Bee_Body body;
	public PD_Bee_Face face;
	public PD_Bee_Hands hands;
	public PD_Bee_Mouth mouth;
	public PD_Bee_Wings wings;

	/// <summary>
	/// Read only in CreateHintAndScheduleIdleAnimation, so it must be set before that call.
	/// </summary>
	public bool shouldScaleDownHint = false;

	public PD_Bee.PD_BeeType currentBeeType;
	public PD_Hint hint;

	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Each part is parented to the root and given its own local z so the parts stack in a fixed
	/// order; the wings keep the z their factory gave them.
	/// </summary>
	public static PD_Bee CreateBeeWithType (string name, PD_Bee.PD_BeeType type)
	{
		PD_Bee bee = new GameObject (name).AddComponent<PD_Bee> ();
		bee.currentBeeType = type;

		bee.body = PD_Bee_Body.CreateBody ();
		bee.body.transform.parent = bee.transform;
		bee.body.gameObject.UpdateLocalZ (-2);

		bee.wings = PD_Bee_Wings.CreateWings ();
		bee.wings.transform.parent = bee.transform;

		bee.hands = PD_Bee_Hands.CreateHands ();
		bee.hands.transform.parent = bee.transform;
		bee.hands.gameObject.UpdateLocalZ (-5);

		bee.face = PD_Bee_Face.CreateFace ();
		bee.face.transform.parent = bee.transform;
		bee.face.gameObject.UpdateLocalZ (-8);

		bee.mouth = PD_Bee_Mouth.CreateMouthWithType (type);
		bee.mouth.transform.parent = bee.transform;
		bee.mouth.gameObject.UpdateLocalZ (-10);

		bee.eyes = PD_Bee_Eyes.CreateEyes ();
		bee.eyes.transform.parent = bee.transform;
		bee.eyes.gameObject.UpdateLocalZ (-10);

		// Touch area of 126 by 120 units, shifted 10 units below the root.
		BoxCollider boxCollider = bee.gameObject.AddComponent<BoxCollider> ();
		boxCollider.center = new Vector3(0, -10, 0);
		boxCollider.size = new Vector3 (126, 120, 1);

		return bee;
	}

	/// <summary>
	/// Returns early while a clip is running; otherwise it plays idle on every part and hands back
	/// to ScheduleIdleAnimation after 3 seconds.
	/// </summary>
	void RunIdle1Animation ()
	{
		if (isAnimating) {
			return;
		}
		isAnimating = true;
		PD_SoundManager.SharedInstance.PlaySoundWithName ("PollenDistribution/Sounds/PD_smallbee_01");
		body.RunIdle1Animation ("Body");
		eyes.RunIdle1Animation ("Eyes");
		face.RunIdle1Animation ("Face");
		hands.RunIdle1Animation ("Hands");
		wings.RunIdle1Animation ("Wings");
		mouth.RunIdle1Animation ();
		Invoke ("ScheduleIdleAnimation", 3);
	}

	public void RunIdleAnimation ()
	{
		RunIdle1Animation ();
	}

	public void ScheduleIdleAnimation ()
	{
		isAnimating = false;
		// Integer overload of Range, so the delay is 2 or 3 seconds, never a fraction.
		float delay = UnityEngine.Random.Range (2, 4);
		Invoke ("RunIdleAnimation", delay);
	}

	public void StopAllAnimations ()
	{
		// Also cancels pending idle invokes, so a queued idle clip cannot cut into a reaction;
		// isAnimating stays as it is until the next ScheduleIdleAnimation.
		CancelInvoke ();
		body.StopAllAnimations ();
		eyes.StopAllAnimations ();
		face.StopAllAnimations ();
		hands.StopAllAnimations ();
		mouth.StopAllAnimations ();
		wings.StopAllAnimations ();
	}

	public void RunYesAnimation ()
	{
		StopAllAnimations ();
		body.RunYesAnimation ("Body");
		eyes.RunYesAnimation ("Eyes");
		face.RunYesAnimation ("Face");
		hands.RunYesAnimation ("Hands");
		wings.RunYesAnimation ("Wings");
		mouth.RunYesAnimation ();
		Invoke ("ScheduleIdleAnimation", 3);
	}

	public void RunNoAnimation ()
	{
		StopAllAnimations ();
		body.RunNoAnimation ("Body");
		eyes.RunNoAnimation ("Eyes");
		face.RunNoAnimation ("Face");
		hands.RunNoAnimation ("Hands");
		wings.RunYesAnimation ("Wings");
		mouth.RunNoAnimation ();
		if (hint != null) {
			hint.ShowCross (true);
			// Cancelling first keeps an earlier queued HideCross from hiding this new cross before
			// its 1.15 seconds are up.
			hint.CancelInvoke ();
			hint.Invoke ("HideCross", 1.15f);
		}
		Invoke ("ScheduleIdleAnimation", 3);

	}

	public void RunTouch1Animation ()
	{
		PD_SoundManager.SharedInstance.PlayBeeTapSound ();
		StopAllAnimations ();
		body.RunTouch1Animation ("Body");
		eyes.RunTouch1Animation ("Eyes");
		face.RunTouch1Animation ("Face");
		hands.RunTouch1Animation ("Hands");
		wings.RunTouch1Animation ("Wings");
		mouth.RunTouch1Animation ();
		Invoke ("ScheduleIdleAnimation", 3);

	}

	private void DestroyBee ()
	{
		Destroy (gameObject);
	}

	public void HideAndDestroy ()
	{
		StopAllAnimations ();
		if (hint != null) {
			hint.RemoveFromParent ();
		}
		// Slides the bee 100 units down over 0.3 seconds, then DestroyBee removes the GameObject.
		iTween.MoveBy (gameObject, iTween.Hash ("y", -100, "time", 0.3f, "easetype", iTween.EaseType.linear, "oncomplete", "DestroyBee", "oncompletetarget", gameObject));

	}

	public void CreateHintAndScheduleIdleAnimation ()
	{
		hint = PD_Hint.CreateHintForNumber (PD_DataManager.SharedInstance.numberOfPollensPerBee);
		hint.transform.parent = transform;
		hint.transform.localPosition = new Vector3 (-10, 128, 0);
		if (shouldScaleDownHint) {
			hint.gameObject.transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
		}
		ScheduleIdleAnimation ();
	}

	public void StartBlinkAnimation ()
	{
		// Fades out over 0.3 seconds while the second tween waits 0.3 seconds and fades back in;
		// its completion calls this method again, so the blink repeats until StopBlinkAnimation.
		iTween.FadeTo (gameObject, iTween.Hash ("alpha", 0.0f, "time", 0.3f));
		iTween.FadeTo (gameObject, iTween.Hash ("delay", 0.3f, "alpha", 1.0f, "time", 0.3f, "oncomplete", "StartBlinkAnimation"));
	}

	public void StopBlinkAnimation ()
	{
		// Stopping every tween on the object breaks the blink loop, then alpha is brought back to
		// fully opaque.
		iTween.Stop (gameObject);
		iTween.FadeTo (gameObject, iTween.Hash ("alpha", 1.0f, "time", 0.1f));
	}
}
