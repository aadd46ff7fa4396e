/*
 * Makes its object bob up and down around its starting height and relays a few callbacks. Update
 * moves it at 7 units per second and turns it around once it passes 7 above or below the height
 * saved in Start. goDown and goUp are an iTween-driven bob that call each other on completion.
 * test forwards to the SOQ_MainGameController found on the main camera.
 */
using UnityEngine;

public class SOQ_LiveSeaBus : MonoBehaviour
{
	
	private float busY;
	SOQ_MainGameController gameManager;
	private int speed = 2;
	private float movemnetLenght = 7f;    
	private bool isGoingDown = true;
	private float upDownMovementSpeed = 7f;
	// Use this for initialization
	void Start()
	{
		busY = transform.position.y;
		gameManager = Camera.main.GetComponent<SOQ_MainGameController>();
	}

	void Update()
	{

		// The turn happens only after the bound is crossed, so each peak overshoots by up to one
		// frame's step.
		if (transform.position.y > (busY + movemnetLenght))
		{
			isGoingDown = true;
		}
		else if (transform.position.y < (busY - movemnetLenght))
		{
			isGoingDown = false;
		}

		if (isGoingDown)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y - upDownMovementSpeed * Time.deltaTime, transform.position.z);
		}
		else
		{
			transform.position = new Vector3(transform.position.x, transform.position.y + upDownMovementSpeed * Time.deltaTime, transform.position.z);
		}

	}

	public void destroyMe()
	{
		Destroy(gameObject);
	}

	public void test()
	{
		gameManager.reFitBubbleForScrollingMode();
	}

	public void goDown()
	{
		// Each leg moves movemnetLenght from the current position over speed seconds and then
		// starts the opposite leg, so once started the chain repeats.
		iTween.MoveTo(gameObject, iTween.Hash("time", speed, "position", new Vector3(transform.position.x, transform.position.y - movemnetLenght, transform.position.z), "easetype", iTween.EaseType.linear, "oncompletetarget",gameObject, "oncomplete", "goUp"));
	}

	public void goUp()
	{
		iTween.MoveTo(gameObject, iTween.Hash("time", speed, "position", new Vector3(transform.position.x, transform.position.y + movemnetLenght, transform.position.z), "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "goDown"));
	}
}
