/*
 * Bobs its object forever with iTween: MoveUp tweens y to upPos over time seconds and calls
 * MoveDown on completion, which tweens to downPos over a fixed 2 seconds and calls MoveUp.
 * StopIdleAnimation stops the object's tweens.
 */
using UnityEngine;

public class SOA_IdleAnimation : MonoBehaviour {
	public float time,upPos,downPos;
	void Start () {
		StartIdleAnimation();
	}
	
	public void StartIdleAnimation()
	{
		MoveUp();
	}
	public void StopIdleAnimation()
	{
		iTween.Stop(gameObject);
	}
	void MoveUp()
	{
		iTween.MoveTo(gameObject,iTween.Hash("y",upPos,"time",time,
										"oncomplete","MoveDown",
										"oncompletetarget",gameObject,
										"easetype",iTween.EaseType.easeInOutSine));
	}
	void MoveDown()
	{
		iTween.MoveTo(gameObject,iTween.Hash("y",downPos,"time",2.0f,
										"oncomplete","MoveUp",
										"oncompletetarget",gameObject,
										"easetype",iTween.EaseType.easeInOutSine));	
	}
	
}
