using UnityEngine;

public class SHW_WireFrame : MonoBehaviour {

	public GameObject wireFrameShadow;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void playBounceSound(){
		audio.Play();
	}
	
	public void showShadow(){
		wireFrameShadow.SetActive(true);
	}
	
	/// <summary>
	/// wireFrameShadow must carry an Animation component.
	/// </summary>
	public void playShadowAnimation(){
		wireFrameShadow.animation.Play();
	}
}
