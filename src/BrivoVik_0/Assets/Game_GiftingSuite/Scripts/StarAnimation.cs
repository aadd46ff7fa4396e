using UnityEngine;

/*
 * This class has the logic to animate a star in bezier curve.   
 */ 
public class StarAnimation : MonoBehaviour 
{
	
	/// <summary>
	/// Star is destroyed and StarDust shown once the flight ends; this GameObject itself is removed
	/// one second later.
	/// </summary>
	public GameObject Star;
	public GameObject StarDust;
	
	Vector3 startPos;
	Vector3 endPos;
	Vector3 cp;
	
	//this is start value to animate spline animation
	float currentDuration;
	/// <summary>
	/// Flight time in seconds, since currentDuration grows by Time.deltaTime.
	/// </summary>
	float duration = 1.0f;

	// Use this for initialization
	void Start () 
	{	
		AnimateStar();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void FixedUpdate()
	{
		// This flag is set to true once the animation has started.
		if(!startAnimation)
			return;
		
		//if current animation duration is less than total animation duration
		if(currentDuration <= duration)
		{
			//calculate next animation point on spline
			transform.position = CalculateBezierPoint(currentDuration/duration, startPos, endPos, cp);
			
			//to increase star animation speed using delta time.
			currentDuration += Time.deltaTime;
			
			// Spins 60 degrees per second of elapsed flight.
			this.transform.rotation = Quaternion.Euler(0, 0, currentDuration*60);
			
		}
		else if(currentDuration > duration)
		{
			// Runs once, because startAnimation is cleared below and FixedUpdate then returns
			// early.
			AGGameState.incrementStarCount();
			Destroy(this.Star);
			this.StarDust.SetActive(true);
			this.transform.rotation = Quaternion.Euler(0, 0, 0);
			startAnimation = false;
			Invoke("DestroyAll", 1.0f);
		}
	}
	
	//function to calculate next animation point on Bezier Splines
	//by giving three parameters start position, end position, and control point
	//it return calculated point
	Vector3 CalculateBezierPoint(float t,Vector3 startPosition, Vector3 endPosition, Vector3 controlPoint)
	{
		float u = 1 - t;
		// t2 holds (1-t) squared. Quadratic Bezier: at t = 0.5 the point is 0.25 start + 0.5
		// control + 0.25 end.
		float t2 = u * u;
		
		//vector3 variable for holding animation point
		Vector3 p = t2 * startPosition;
		p += 2 * u * t * controlPoint;
		p += t * t * endPosition;

		//returning calculated animation point
		return p;
	}

	/// <summary>
	/// Flag that is used to set the star animation.
	/// </summary>
	private bool startAnimation;
	
	public void AnimateStar()
	{
		// Calls made while a flight is running are ignored.
		if(startAnimation)
			return;
		
		GameObject gObject = GameObject.Find("StarCount");
		if(gObject == null)
		{
			Debug.LogWarning("star count not found Destroying StarAnimation make sure Star count is initialized");
			// The star is still counted even when it cannot fly.
			AGGameState.incrementStarCount();
			DestroyAll();
			return ;
		}
		

		startPos = this.transform.position;	
		this.transform.position = this.transform.position + new Vector3(0, 0, gObject.transform.position.z + 1); 
		
		// The target is one full height (2 × extents.y) above the StarCount centre.
		endPos = gObject.transform.position + new Vector3(0, gObject.renderer.bounds.extents.y*2, 0);

		// Midpoint of start and end x; start 0 and end 100 give 50.
		float xCp = startPos.x - ((startPos.x - endPos.x)/2);
		float yCp = Mathf.Abs(endPos.y);
		
		cp 				=  new Vector3(xCp, yCp, 0);
		
		startAnimation 	= true;

	}


	private void DestroyAll()
	{
		Destroy(gameObject);
	}
}
