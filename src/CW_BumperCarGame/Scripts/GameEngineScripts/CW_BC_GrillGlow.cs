/*
 * Lights a grill for half a second and plays its melody note when a bumper car hits it. The
 * grill's index is one character taken from the object's name. That index is stored in the game
 * controller's grillGlowIndex list, and while it stays there, later hits on that grill are
 * ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CW_BC_GrillGlow : MonoBehaviour {

	public string myGrillName;
	public string myIndex;
	public GameObject glowGrill;
	private CW_BC_GameController gameCtrl;
	private static string lastGlowObjectName = string.Empty;
	
	// Use this for initialization
	void Start () {
		myGrillName = gameObject.name;
		// Takes the twelfth character of the object's name as the index. A name shorter than
		// twelve characters makes Substring throw, and two grills whose names share that character
		// share an index.
		myIndex = myGrillName.Substring(11,1);
		glowGrill.SetActive(false);
	}

	IEnumerator glowGrillForSec(float time)
	{
		glowGrill.SetActive(true);
		yield return new WaitForSeconds(time);
		glowGrill.SetActive(false);
	}

	private void glowGrillSFX()
	{
		string sfxFileName = "BumperCar_SFX_melo_0" + myIndex;
		AudioClip sfx = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath + sfxFileName);
		CW_SoundManager.playSFX(sfx);
	}

	private void addGrillGlowNameToList()
	{
		gameCtrl = Camera.main.GetComponent<CW_BC_GameController>();
		gameCtrl.grillGlowIndex.Add(myIndex);
	}
	
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "CW_BumperCar")
		{
			gameCtrl = Camera.main.GetComponent<CW_BC_GameController>();
			if(gameCtrl.grillGlowIndex.Count > 0)
			{
				if(gameCtrl.grillGlowIndex.Contains(myIndex))
				{
					return; //Already glow is there
				}
				else
				{
					glowGrillSFX();
					// Both branches do the same work: together they glow, play the sound and
					// record the index whenever it is not yet in the list.
					StartCoroutine("glowGrillForSec", 0.5f);
					addGrillGlowNameToList();
				}
			}
			else if(gameCtrl.grillGlowIndex.Count == 0)
			{
				glowGrillSFX();
				StartCoroutine("glowGrillForSec", 0.5f);
				addGrillGlowNameToList();
			}
		}
	}

	void OnCollisionExit(Collision col)
	{
		// Turns the glow off at once when any collider leaves, even while the half-second
		// coroutine is still running.
		glowGrill.SetActive(false);
	}
}
