/*
 * Plays a repeating ripple. After a random start delay, the object grows from its starting x scale
 * toward maximumScale times that scale while its material alpha fades. It then snaps back to full
 * size and full alpha, pauses 0.25 s, and goes again. startRippleAnimation and stopRippleAnimation
 * start and stop the loop by coroutine name.
 */
using UnityEngine;
using System.Collections;

public class RippleScript : MonoBehaviour 
{
	public float maximumScale;
	private Color colorStart;
	private float actualScale;
	public bool shouldAutoGenerateRipples = true;
	
	// Use this for initialization
	void Start () 
	{
		// Only the x scale is sampled; it is used as the base for both x and y.
		actualScale = this.gameObject.transform.localScale.x;
		colorStart = this.renderer.material.color;
		if(shouldAutoGenerateRipples)
		{
			startRippleAnimation();
		}
	}
		
	
	// PRivate 
	IEnumerator scalingAnimation()
	{
		// The random delay of up to 2 s keeps several ripples from pulsing in step.
		float number = UnityEngine.Random.Range(0.0f, 2.0f);
		yield return new WaitForSeconds(number);
		float animationDuration = 4f;
		float fadingTime = 0.0f;
		while(true)
		{
			// Growth per second is actualScale*maximumScale/4. With actualScale 1 and maximumScale
			// 3, that is 0.75 per second, so reaching 3 takes about 2.7 s.
			this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x+ ((actualScale*maximumScale*Time.deltaTime)/animationDuration), this.gameObject.transform.localScale.y+((actualScale*maximumScale*Time.deltaTime)/animationDuration), 1f);
			
			fadingTime+= Time.deltaTime;
			
			// Alpha falls by 1 per second of growth, so it reaches zero after one second, well
			// before a slow ripple reaches full size.
			this.renderer.material.color= new Color(colorStart.r, colorStart.g, colorStart.b, 1.0f-fadingTime);
			if(this.gameObject.transform.localScale.x >=(maximumScale*actualScale))
			{
				fadingTime = 0.0f;
				this.gameObject.transform.localScale = new Vector3(actualScale, actualScale, 1f);
				this.renderer.material.color = new Color(colorStart.r, colorStart.g, colorStart.b, 1.0f);
				yield return new WaitForSeconds(0.25f);
			}
			yield return null;
		}
	}
	
	
	//Public 
	public void startRippleAnimation()
	{
		this.renderer.material.color = new Color(colorStart.r, colorStart.g, colorStart.b, 1.0f);
		
		StartCoroutine("scalingAnimation");
	}
	
	public void stopRippleAnimation()
	{
		this.renderer.material.color = new Color(colorStart.r, colorStart.g, colorStart.b, 0.0f);
		// StopCoroutine by name only stops coroutines started with the same string, which is why
		// startRippleAnimation starts it by name.
		StopCoroutine("scalingAnimation");
	}
}
