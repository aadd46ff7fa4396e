/*
 * Gives its object a wandering float: it bobs vertically around the height saved in Start while
 * drifting left or right. Each time it passes the top or bottom bound, addRandomFactor picks a new
 * amplitude, speed and horizontal direction, so the path changes at every turn.
 */
using UnityEngine;
public class SOQ_BubbleMovement : MonoBehaviour
{

    private float busY;
    SOQ_MainGameController gameManager;
    private int speed = 1;
    private float movemnetLenght;
    private float movemnetLenghtX;
    private bool isGoingDown = true;
    private float upDownMovementSpeed = 0.07f;
    private short randomFactorX;

    // Use this for initialization
    void Start()
    {
        busY = transform.position.y;
				addRandomFactor();

    }

    void Update()
    {
				if (transform.position.y > (busY + movemnetLenght))
        {
            isGoingDown = true;
						addRandomFactor();
        }
        else if (transform.position.y < (busY - movemnetLenght))
        {
            isGoingDown = false;
						addRandomFactor();
        }

        if (isGoingDown)
        {
						// Horizontal drift uses the same speed as the vertical motion. For
						// example, speed 2.5 with factor -1 moves the object 2.5 left and 2.5 down
						// per second.
						transform.position = new Vector3(transform.position.x+(upDownMovementSpeed * randomFactorX) * Time.deltaTime, transform.position.y - upDownMovementSpeed * Time.deltaTime, transform.position.z);
        }
        else
        {
						transform.position = new Vector3(transform.position.x+(upDownMovementSpeed * randomFactorX) * Time.deltaTime, transform.position.y + upDownMovementSpeed * Time.deltaTime, transform.position.z);
        }

    }

	/// <summary>
	/// Integer Range excludes its maximum, so the amplitude is 5 to 14, the speed 2.0 to 2.9 in
	/// steps of 0.1, and the direction -1 or 1. Called from Start, this overwrites the 0.07 initial
	/// speed before the first Update.
	/// </summary>
	private void addRandomFactor()
	{
		movemnetLenght = Random.Range (5, 15);
		upDownMovementSpeed = Random.Range (20,30)*0.1f;
		if (Random.Range (0, 2) == 0) {
			randomFactorX = -1;
		} else {
			randomFactorX = 1;
		}
	}


}
