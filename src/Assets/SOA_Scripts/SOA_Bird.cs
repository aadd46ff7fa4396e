using UnityEngine;

public class SOA_Bird : MonoBehaviour {

	public AudioClip[] onTapBird;

	// Use this for initialization
	void Start () {
		GetComponent<Animator>().speed = 0.75f;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnMouseDown() {

		// The integer range is 0 to 2, so onTapBird needs at least three clips and only the first
		// three are played.
		int takeOne = Random.Range(0, 3);

		audio.clip = onTapBird[takeOne];

		audio.Play ();

	}

	void animationIsFinished(){

		DestroyObject(this.gameObject);
	}
}
