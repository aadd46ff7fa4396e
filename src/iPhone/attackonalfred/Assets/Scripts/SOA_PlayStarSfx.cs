/*
 * Plays starSfx once at the main camera's position whenever playStarAnimSfx is called.
 */
using UnityEngine;

public class SOA_PlayStarSfx : MonoBehaviour {
	
	
	public AudioClip starSfx;
	
	public void playStarAnimSfx()
	{
		AudioSource.PlayClipAtPoint( starSfx,Camera.main.transform.position);
	}
}
