/*
 * Bobs the object along waveCurve. The y offset is the curve at elapsed*speedFactor times yRange,
 * and x is the start plus the curve at half that rate times xPositionOffset; z stays as it is.
 * Objects tagged "Respawn" start three seconds late.
 */
using UnityEngine;
using System.Collections;

public class WaterWaveScript : MonoBehaviour 
{
	public AnimationCurve waveCurve;
	public float speedFactor;
	public float yRange;
	public float xPositionOffset;
	Vector3 origionalPosition;
	// Use this for initialization
	void Start () 
	{
		origionalPosition = this.gameObject.transform.position;
		StartCoroutine("travel");
	}
	
	IEnumerator travel()
	{
		if(this.gameObject.tag == "Respawn")
			yield return new WaitForSeconds(3.0f);
		
		float elapsedTime = 0.0f;
		
		while(true)
		{
			elapsedTime+= Time.deltaTime;
			float ypos = waveCurve.Evaluate(elapsedTime*speedFactor)*yRange;
			// Sampling at half the rate makes the sideways sway take twice as long as the vertical
			// bob.
			float xpos = origionalPosition.x + waveCurve.Evaluate(elapsedTime*speedFactor/2)*xPositionOffset;
			
			this.gameObject.transform.position = new Vector3(xpos, origionalPosition.y +ypos , this.gameObject.transform.position.z);
			yield return null;
		}
	}
}
