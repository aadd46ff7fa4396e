/*
 * Plays the tyre-hit sound whenever a collider tagged CW_BumperCar starts touching this object.
 */
using UnityEngine;

public class CW_BC_Tyre : MonoBehaviour {

	void tyreHitSFX()
	{
		AudioClip sfx = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath + "BumperCar_SFX_tire_hit_new");
		CW_SoundManager.playSFX(sfx);
	}

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "CW_BumperCar")
		{
			tyreHitSFX();
		}
	}
}
