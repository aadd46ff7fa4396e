/*
 * Spins the star with a rotation clip, then bounces it without end, because moveDown and moveUp
 * call each other through iTween completion callbacks; stopBouncingStar breaks that loop by
 * stopping iTween on the object, and fadeOutStar spins the star again while fading it out.
 */
using UnityEngine;

/********
* 
* 	Script is attached to the Star GameObject located in GameElementsLayer or WinningLayer
*	
*	Script also stops and starts Bouncing Star..
*	Star rotates, then starts bouncing..
* 
********/

public class CW_StarController : MonoBehaviour {

	
	private AnimationClip rotationClip;						//	Star Rotation Animation..
	
	public void initialSetupForStar(){
		rotationClip = LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.animationsPath) + "wheelRotation") as AnimationClip;
		rotateStar();
	}
	
	
	private void moveUp(Object obj){
		GameObject me = (GameObject)obj;
		Vector3 moveTo = me.transform.position;
		moveTo.y += 10;
		// Rises 10 units in 0.7 s, then moveDown runs on this object and the two keep calling each
		// other.
		iTween.MoveTo(me, iTween.Hash("position",moveTo,"time",0.7f  ,"onComplete","moveDown","oncompletetarget",gameObject,"oncompleteparams",me,"easetype",iTween.EaseType.linear));
	}
	private void moveDown(Object obj){
		GameObject me = (GameObject)obj;
		Vector3 moveTo = me.transform.position;
		moveTo.y -= 10;
		// Drops back 10 units in 1.5 s with a bounce ease, so each cycle ends where it began.
		iTween.MoveTo(me, iTween.Hash("position",moveTo,"time",1.5f  ,"onComplete","moveUp","oncompletetarget",gameObject,"oncompleteparams",me,"easetype",iTween.EaseType.easeOutBounce));
	}
	
	public void startBouncingStar(){
		
		moveDown(gameObject);

	}
	public void stopBouncingStar(){
		iTween.Stop(gameObject);
	}
	
	public void fadeOutStar(){
		rotateStar();
		iTween.FadeTo(gameObject, 0f, 0.5f);
	}
	
	public void rotateStar(){
		rotationClip = LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.animationsPath) + "wheelRotation") as AnimationClip;
		animation.clip = rotationClip;

		animation[rotationClip.name].speed = 6;
		animation.Play("wheelRotation");
		// At speed 6 one pass of the clip takes length/6, so the bounce starts after length/3; a
		// 1.2 s clip plays in 0.2 s and the bounce begins at 0.4 s.
		Invoke("startBouncingStar", rotationClip.length / 3); 
	}
	
	void Update () {
	
	}
}
