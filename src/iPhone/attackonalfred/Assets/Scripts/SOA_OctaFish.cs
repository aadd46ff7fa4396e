using UnityEngine;

public class SOA_OctaFish : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Animator> ().speed = 0.75f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
		// The Animator is removed so it stops animating, and the fish slides 50 units left. When
		// the move ends it destroys itself.
		Destroy (GetComponent<Animator> ());
		audio.Play ();
		
		iTween.MoveBy(gameObject,iTween.Hash("x", -50f, "speed",5f,"oncomplete", "animationIsFinished", "oncompletetarget", gameObject));
	}
	public void animationIsFinished(){
			DestroyObject(gameObject);
		}
}
