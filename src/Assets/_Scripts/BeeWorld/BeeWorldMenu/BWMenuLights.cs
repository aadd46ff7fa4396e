/*
 * Makes the object pulse without end: fadeOut and fadeIn name each other as iTween onComplete
 * callbacks. The alpha moves linearly between 0.3 and 1.0, and each leg gets a fresh random length
 * of 1 to 2 seconds.
 */
using UnityEngine;

public class BWMenuLights : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		blinkingAnimation();	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void blinkingAnimation()
	{
		fadeOut();
	}
	
	void fadeOut()
	{
		iTween.FadeTo(this.gameObject, iTween.Hash("time", UnityEngine.Random.Range(1.0f, 2.0f), "alpha", 0.3, "onComplete", "fadeIn", "easetype", iTween.EaseType.linear));
	}
	
	void fadeIn()
	{
		iTween.FadeTo(this.gameObject, iTween.Hash("time",  UnityEngine.Random.Range(1.0f, 2.0f), "alpha", 1.0, "onComplete", "fadeOut", "easetype", iTween.EaseType.linear));
	}
}
