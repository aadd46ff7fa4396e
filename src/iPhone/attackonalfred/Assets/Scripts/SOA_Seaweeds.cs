/*
 * Sways seaweed at start, but only when no CCSkewTo component is present. Steps at 0, 0.2, 0.3 and
 * 0.4 seconds alternate a skew of ∓xValue with a local x shift of ∓xValue, each lasting time
 * seconds.
 */
using UnityEngine;
public class SOA_Seaweeds : MonoBehaviour {
	public float xValue=0.05f;
	public float time=0.1f;
	
	// Use this for initialization
	void Start () {
		
		CCSkewTo skewTo=gameObject.GetComponent<CCSkewTo>();
		if(skewTo==null)
		{
			skewToRightAndMove();
			Invoke("skewToLeftAndMove",0.2f);
			Invoke("skewToRightAndMove",0.3f);
			Invoke("skewToLeftAndMove",0.4f);
		}
		
	}
	
	void skewToRightAndMove()
	{
		Cocos2DExtensions.AnimateSkewTo(gameObject, -xValue, 0f, time, null);
		// The target is measured from the local position at call time, so each step moves relative
		// to wherever the previous one left the seaweed.
		iTween.MoveTo (gameObject, iTween.Hash("position", new Vector3(gameObject.transform.localPosition.x-xValue,gameObject.transform.localPosition.y,gameObject.transform.localPosition.z),"islocal", true,"time",time)); 
		
	}
	
	void skewToLeftAndMove()
	{
		Cocos2DExtensions.AnimateSkewTo(gameObject, xValue, 0f, time, null);
		iTween.MoveTo (gameObject, iTween.Hash("position", new Vector3(gameObject.transform.localPosition.x+xValue,gameObject.transform.localPosition.y,gameObject.transform.localPosition.z),"islocal", true,"time",time)); 
		
	}		
}
