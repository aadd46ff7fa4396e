/*
 * Listens for 2D trigger entries and checks whether the entering object is named Plate.
 */
using UnityEngine;

public class FishCollision : MonoBehaviour
{

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.name == "Plate")
		{
		}
	}
}
