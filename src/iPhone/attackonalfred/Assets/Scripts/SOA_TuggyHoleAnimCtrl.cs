/*
 * Hides its object by disabling both its Animator and its SpriteRenderer when stopMyAnimator runs.
 */
using UnityEngine;

public class SOA_TuggyHoleAnimCtrl : MonoBehaviour
{
	private void stopMyAnimator() {
		gameObject.GetComponent<Animator>().enabled = false;
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
	}
}
