/*
 * Drives a looping hint gesture. MoveToFinalPosition fades the hand in and tweens it to a point
 * supplied by mainLayer, the tween's completion calls FadeOut, and FadeOut's completion calls
 * ResetPosition, which hides the hand and, while shouldRepeat is set, schedules the next cycle
 * five seconds later. The stop methods end the loop by clearing shouldRepeat and cancelling
 * pending invokes.
 */
using UnityEngine;

public class PD_Hand : RU_Sprite {
	private Vector3 finalPosition = Vector3.zero;
	private float animTime = 0.3f;
	/// <summary>
	/// Set while a cycle runs so repeated MoveToFinalPosition calls do not start overlapping
	/// tweens; ResetPosition clears it.
	/// </summary>
	private bool isAnimating = false;
	private bool shouldRepeat = false;
	
	public PD_GameLayer mainLayer;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Builds the hand hidden at its start point; no cycle is scheduled yet because shouldRepeat
	/// starts false.
	/// </summary>
	public static PD_Hand CreateHand(string gameObjectName) {
		GameObject go = null;
		go = Cocos2DExtensions.CreateSpriteWithFrameName(go, gameObjectName, "pd_hand.png", "PollenDistribution/Sprites/PD_SS_Assets", true);
		Cocos2DExtensions.SetShader(go, "Transparent/Unlit");
		go.renderer.material.color = new Color(1f, 1f, 1f, 1f);
		PD_Hand object_Hand = go.AddComponent<PD_Hand>();
		object_Hand.ResetPosition();
		return object_Hand;
	}

	public void ResetPosition() {
		Cocos2DExtensions.SetOpacity(this.gameObject, 0);
		transform.position = new Vector3(0, 100f, -400f);
		isAnimating = false;

		if (shouldRepeat) {
			Invoke("MoveToFinalPosition", 5);
		}
	}
	
	public void FadeIn() {
		iTween.FadeTo(this.gameObject, 1, animTime);
	}
	
	public void FadeOut() {
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0f, "time", animTime, "easetype", iTween.EaseType.linear, "oncomplete", "ResetPosition", "oncompletetarget", this.gameObject));
	}
	
	public void StopAllAnimations() {
		iTween.Stop(this.gameObject);
		this.CancelInvoke();
		shouldRepeat = false;
	}
	
	/// <summary>
	/// Unlike StopAllAnimations, a running tween still finishes and reaches ResetPosition, which
	/// then does not reschedule.
	/// </summary>
	public void StopHandAnimation() {
		this.CancelInvoke();
		shouldRepeat = false;
	}

	public void MoveToFinalPosition() {
		Vector3 finalPosition = mainLayer.GetFinalPositionForHand();
		if (!isAnimating) {
			isAnimating = true;
			shouldRepeat = true;
			// The target keeps mainLayer's x and y but always uses the hand's own depth of -400.
			finalPosition.z = -400f;
			this.finalPosition = finalPosition;
			FadeIn();
			iTween.MoveTo(this.gameObject, iTween.Hash("position", this.finalPosition, "time", 1.5f, "oncomplete", "FadeOut", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear));

		}
	}
	
}
