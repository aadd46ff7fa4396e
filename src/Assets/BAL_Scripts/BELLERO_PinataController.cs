/*
 * Animates the pinata and spawns its break effects. Awake takes the parent as a pivot and starts
 * an endless swing, with each RotateTo calling the other on completion; scale_Up and scale_Down
 * form a similar wobble loop on this object. stopPinataSwing and stopWobbleAnimation end those
 * loops and restore the resting angle and scale. The particle methods spawn prefabs near the
 * pinata's bottom edge and pick textures by the controller's pinataTextureName or at random.
 */
using UnityEngine;

public class BELLERO_PinataController : MonoBehaviour {
	
	private GameObject pivot;
	private GameObject giftParticle;
	private string [] giftTextureName;
	
	void Awake()
	{
		giftTextureName = new string[]{"Gift_ball","Gift_car","Gift_doll","Gift_ducky"};
		pivot = transform.parent.gameObject;
		swing_Pinata_1();
	}
	
	void swing_Pinata_1()
	{
		// Rotates the pivot to +2 degrees about z over 2 s; swing_Pinata_2 then heads to -2,
		// giving a 4-degree sway.
		iTween.RotateTo(pivot, iTween.Hash("rotation",new Vector3(0f,0f,2),"time",2f, "onComplete", "swing_Pinata_2", "oncompletetarget", gameObject, "oncompleteparams", pivot, "easetype", iTween.EaseType.linear ));
	}
	void swing_Pinata_2()
	{
		iTween.RotateTo(pivot, iTween.Hash("rotation",new Vector3(0f,0f,-2),"time",2f, "onComplete", "swing_Pinata_1", "oncompletetarget", gameObject, "oncompleteparams", pivot, "easetype", iTween.EaseType.linear ));
	}
	//===========================================
	public void stopPinataSwing()
	{
		// The angle is reset to level before the pivot's tweens are stopped.
		pivot.transform.localEulerAngles = new Vector3(0f,0f,0f);
		iTween.Stop(pivot);
	}

	//===========================================
	public void stopWobbleAnimation()
	{
		// Restores the scale that scale_Down aims for. Stopping all tweens on this object ends the
		// scale loop.
		transform.localScale = new Vector3(162f,750f,1f);
		iTween.Stop(gameObject);
	}
	
	//=========================================
	void destroyParticlesEmitted(Object particles)
	{
		Destroy((GameObject)particles);
	}
	
	public void createParticles()
	{
		GameObject Ptype1 = null;
		GameObject Ptype2 = null;

		Ptype1 = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._prefabsPath + "ParticleObj")) as GameObject;
		Ptype2 = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._prefabsPath + "ParticleObj")) as GameObject;
		string P_BottomTXT;
		string P_UpperTXT;
		BELLERO_GameController gameCtrl = Camera.main.camera.GetComponent<BELLERO_GameController>();
		// When pinataTextureName is Pinata_01_1, the Pinata_02 broken halves are used; otherwise
		// the Pinata_01 ones are. generateHitParticles follows the same rule.
		if(gameCtrl.pinataTextureName == "Pinata_01_1")
		{
			P_BottomTXT = "Pinata_02B_Broken";
			P_UpperTXT = "Pinata_02A_Broken";
		}
		else
		{
			P_BottomTXT = "Pinata_01B_Broken";
			P_UpperTXT = "Pinata_01A_Broken";
		}
		
		Ptype1.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._pinataPath + P_BottomTXT) as Texture;
		Ptype2.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._pinataPath + P_UpperTXT) as Texture;
		
		// Both halves start 100 units above the pinata's bottom edge, which is its centre y minus
		// half its y scale. For example, y 400 with scale 750 gives 125.
		Ptype1.transform.localPosition = new Vector3(transform.position.x, transform.position.y - (transform.localScale.y/2) + 100, transform.position.z);
		Ptype1.transform.localScale = new Vector3(160f, 246, 1f);
		
		Ptype2.transform.localPosition = new Vector3(transform.position.x, transform.position.y - (transform.localScale.y/2) + 100, transform.position.z);
		Ptype2.transform.localScale = new Vector3(160f, 246, 1f);

		// Over 0.25 s the halves move 30 units apart sideways and 30 down while fading out.
		// destroyParticlesEmitted then destroys each half, which it receives through
		// oncompleteparams.
		iTween.MoveTo(Ptype1, iTween.Hash("position", new Vector3(Ptype1.transform.position.x-30f, Ptype1.transform.position.y-30f, Ptype1.transform.position.z),"time", 0.25f, "onComplete", "destroyParticlesEmitted", "oncompletetarget", gameObject, "oncompleteparams", Ptype1, "easetype", iTween.EaseType.linear ));
		iTween.MoveTo(Ptype2, iTween.Hash("position", new Vector3(Ptype2.transform.position.x+30f, Ptype2.transform.position.y-30f, Ptype2.transform.position.z),"time", 0.25f, "onComplete", "destroyParticlesEmitted", "oncompletetarget", gameObject, "oncompleteparams", Ptype2, "easetype", iTween.EaseType.linear ));
		
		
		iTween.FadeTo(Ptype1, 0f, 0.25f);
		iTween.FadeTo(Ptype2, 0f, 0.25f);
	}
	
	//=========================================
	//giftParticle
	public void generateParticleEffect()
	{
		// Hides the pinata and spawns the gift effect 50 units above its bottom edge at z 300.
		gameObject.renderer.enabled = false;
		giftParticle = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._prefabsPath + "CarPE"), new Vector3(transform.position.x,transform.position.y - (transform.localScale.y/2) + 50,300), Quaternion.identity) as GameObject;
		// Random.Range with int bounds excludes the upper bound, so any of the four gift textures
		// can be picked.
		giftParticle.particleSystem.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._giftPath + giftTextureName[Random.Range(0,giftTextureName.Length)]) as Texture;
		BELLERO_GameController gameCtrl = Camera.main.camera.GetComponent<BELLERO_GameController>();
		giftParticle.transform.localEulerAngles = new Vector3(0f,-90f,0f);
	}
	
	public void destroyGiftParticles()
	{
		// giftParticle holds whichever effect was spawned last, gift or hit, so only that one is
		// destroyed.
		Destroy(giftParticle);
	}
	//===========================================
	
	//--hitParticle
	public void generateHitParticles()
	{
		// Spawns the hit effect at z 200 into the same giftParticle field that
		// generateParticleEffect uses.
		giftParticle = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._prefabsPath + "HitParticles"), new Vector3(transform.position.x,transform.position.y - (transform.localScale.y/2) + 50,200), Quaternion.identity) as GameObject;
		
		string brokenPinataTexture;
		BELLERO_GameController gameCtrl = Camera.main.camera.GetComponent<BELLERO_GameController>();
		if(gameCtrl.pinataTextureName == "Pinata_01_1")
		{
			brokenPinataTexture = "Pinata_02_Broken";
		}
		else
		{
			brokenPinataTexture = "Pinata_01_Broken";
		}
		
		
		
		giftParticle.particleSystem.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._pinataPath + brokenPinataTexture) as Texture;
		giftParticle.transform.localEulerAngles = new Vector3(0f,0f,0f);
		
	}
	
	//===========================================
	
	public void scale_Up()
	{
		
		// Grows to 182 by 760 over 0.5 s; scale_Down then shrinks it back to 162 by 750. The loop
		// repeats until stopWobbleAnimation.
		iTween.ScaleTo(gameObject, iTween.Hash("scale",new Vector3(182f,760f,1f),"time",0.5f, "onComplete", "scale_Down", "oncompletetarget", gameObject, "oncompleteparams", gameObject, "easetype", iTween.EaseType.linear ));
	}
	void scale_Down()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("scale",new Vector3(162f,750f,1f),"time",0.5f, "onComplete", "scale_Up", "oncompletetarget", gameObject, "oncompleteparams", gameObject, "easetype", iTween.EaseType.linear ));
	}
	//===========================================
}
