/*
 * Spins a sparkle at anglePerSecond and pulses its scale forever. It grows at maxScale/1.5 per
 * second until it passes a random maxScale between 0.6 and 1.3. It then shrinks at minScale/1.5
 * per second until it reaches tempMinScale, and jumps to a random spot. At each peak, Range(1, 8)
 * gives 1 to 7, and the even results 2, 4 and 6 (3 chances in 7) make the next dip go all the way
 * to 0.
 */
using UnityEngine;
using System.Collections;

public class SparkleScript : MonoBehaviour 
{
	public float anglePerSecond = 15.0f;
	float maxScale;
	float minScale = 0.3f;
	Color colorStart;
	/// <summary>
	/// Starts false, so the first phase shrinks from maxScale rather than growing.
	/// </summary>
	bool scalingUp;
	
	// Use this for initialization
	void Start () 
	{
		resetPosition();
		maxScale  = UnityEngine.Random.Range(0.6f, 1.3f);
		this.gameObject.transform.localScale = new Vector3(maxScale, maxScale, 1);
		StartCoroutine("scalingAnimation");
	}
	
	void Update()
	{
		this.gameObject.transform.Rotate(0, 0, anglePerSecond*Time.deltaTime);
	}
	
	IEnumerator scalingAnimation()
	{
		float animationDuration = 1.5f;
		float tempMinScale = minScale;
		while(true)
		{
			if(scalingUp)
			{
				this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x+ ((maxScale)*Time.deltaTime)/animationDuration, this.gameObject.transform.localScale.y+((maxScale)*Time.deltaTime)/animationDuration, 1f);
				if(this.gameObject.transform.localScale.x >maxScale)
				{
					scalingUp = false;
					int randNum = UnityEngine.Random.Range(1, 8);
					if(randNum%2 == 0)
					{
						tempMinScale = 0.0f;
					}
				}
			}
			else 
			{
				this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x- ((minScale)*Time.deltaTime)/animationDuration, this.gameObject.transform.localScale.y- ((minScale)*Time.deltaTime)/animationDuration, 1f);
				if(this.gameObject.transform.localScale.x <=tempMinScale)
				{
					scalingUp = true;
					// After a dip to zero, the normal minimum of 0.3 comes back for the next
					// cycle.
					if(tempMinScale== 0.0f)
					{
						tempMinScale = minScale;
					}
					resetPosition();
				}
			}
			yield return null;
		}
	}
	
	void resetPosition()
	{
		float z = this.gameObject.transform.position.z;
		float randXpos = UnityEngine.Random.Range(-15f, 15f);
		// x falls within -15 to 15 and y within the range given by -0.2 and -9; z is kept so the
		// draw order does not change.
		float randYPos = UnityEngine.Random.Range(-0.2f, -9f);
		this.gameObject.transform.position = new Vector3(randXpos, randYPos, z);
	}
}
