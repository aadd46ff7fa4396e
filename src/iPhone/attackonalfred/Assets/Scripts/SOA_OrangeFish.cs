/*
 * Idles a fish group by easing it to x = -20 and destroying it on arrival. A tap stops that move,
 * plays its sound, fades the three parts to 0.3 alpha and sends them apart.
 */
using UnityEngine;

public class SOA_OrangeFish : MonoBehaviour {
	
	public GameObject frontOFish;
	public GameObject rightOFish;
	public GameObject leftOFish;
	
	// Use this for initialization
	void Start () {
		StartIdleAnimation();
	}
	
	void StartIdleAnimation()
	{
		iTween.MoveTo(gameObject, iTween.Hash ("x", -20f, "speed", 2.5f,"oncomplete","animationIsFinishedOverall",
                                               "oncompletetarget",gameObject,"easetype",iTween.EaseType.easeInOutSine));
		
	}
	
	void StopIdleAnimation()
	{
		iTween.Stop(gameObject);
	}
	
	void OnMouseDown()
	{
		
		StopIdleAnimation ();
		audio.Play ();
		iTween.FadeTo(rightOFish,iTween.Hash("alpha", 0.3f, "speed", 2f)); 
		// oncompleteparams passes the part itself, so animationIsFinished destroys only that side
		// part. The offsets are local: one side goes up and the other goes down.
		iTween.MoveBy(rightOFish,iTween.Hash("islocal",true,"x", 1.5f, "y", 2f, "speed", 2f,"oncomplete","animationIsFinished",
		                                     "oncompletetarget",gameObject,"oncompleteparams",rightOFish)); 
		
		iTween.FadeTo(leftOFish,iTween.Hash("alpha", 0.3f, "speed", 2f)); 
		iTween.MoveBy(leftOFish,iTween.Hash("islocal",true,"x", 1.5f, "y", -2f, "speed", 2f,"oncomplete","animationIsFinished",
		                                    "oncompletetarget",gameObject,"oncompleteparams",leftOFish)); 
		
		// When the front part finishes its move, the whole object is destroyed through
		// animationIsFinishedOverall.
		iTween.MoveBy(frontOFish,iTween.Hash("x", -30f, "speed", 4f,"oncomplete","animationIsFinishedOverall",
		                                     "oncompletetarget",gameObject)); 
		iTween.FadeTo(frontOFish,iTween.Hash("alpha", 0.3f, "speed", 4f)); 
		
		
	}
	
	void animationIsFinished(UnityEngine.Object obj)
	{
		DestroyObject((GameObject)obj);
	}
    
    void animationIsFinishedOverall()
    {
        DestroyObject(gameObject);
    }
}
