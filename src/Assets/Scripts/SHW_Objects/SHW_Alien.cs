/*
 * Plays its audio on request and destroys its own game object when animationended is called.
 */
using UnityEngine;

public class SHW_Alien : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		
	}
	
	public void animationended(){
		Destroy(this.gameObject);
	}
	
	public void PlaySound()
	{
			audio.Play();
	}
}
