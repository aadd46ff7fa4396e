/*
 * Places the pole and shows its first success texture on wake. Each bumper car hit plays a hit
 * sound and restarts a coroutine that steps the pole through its four success textures, toggling
 * the LightGlow child every half second.
 */
using UnityEngine;
using System.Collections;

public class CW_BC_Pole : MonoBehaviour {

	string[] poleTextures = {
		"BumperCar_PoleSuccess0-hd",
		"BumperCar_PoleSuccess1-hd",
		"BumperCar_PoleSuccess2-hd",
		"BumperCar_PoleSuccess3-hd"
	};
	
	string[] lightGlowStates = {
		"true",
		"false",
		"true",
		"false"
	};
	bool boolVal;

	void Awake () {
		transform.localPosition = new Vector3(0.125f, 0.0f, -1.5f);
		renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.poleTexturesPath + poleTextures[0]) as Texture2D;
	}

	void poleHitSFX()
	{
		string sfxFileName = "BumperCar_SFX_PoleHit";
		AudioClip sfx = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath + sfxFileName);
		CW_SoundManager.playSFX(sfx);
	}

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "CW_BumperCar")
		{
			poleHitSFX();
			// Stopping first keeps only one cycle running, so repeated hits restart it from
			// texture 0 instead of stacking.
			StopCoroutine("animateTextBaseTextures");
			StartCoroutine("animateTextBaseTextures");
		}
	}

	void OnCollisionExit()
    {
        
    }
	void glowPoleLight(int i)
	{
		if(lightGlowStates[i] == "true") {
			boolVal = true;
		} else {
			boolVal = false;
		}
		transform.FindChild("LightGlow").gameObject.SetActive(boolVal);
	}
	
	IEnumerator animateTextBaseTextures()
	{
		for (int i = 0; i < poleTextures.Length; )
		{
			renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.poleTexturesPath + poleTextures[i]) as Texture2D;
			// i wraps back to 0 after 3, so the loop runs until stopped. The glow state is read at
			// the already-advanced index: texture 0 shows with state 1 (glow off) and texture 1
			// with state 2 (glow on).
			i = (i + 1) % poleTextures.Length;
            if (lightGlowStates[i] == "true") {
                boolVal = true;
            } else {
                boolVal = false;
            }
            transform.FindChild("LightGlow").gameObject.SetActive(boolVal);
			yield return new WaitForSeconds(0.5f);
		}
	}
}
