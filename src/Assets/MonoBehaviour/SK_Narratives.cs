/*
 * Plays the sleeping intro before the first Sling King question: breath frames alternate exhale
 * and cloud textures while the bed switches between inhale and exhale, then four clouds pop in
 * with staggered sounds. Start does nothing once SK_Monster has set the first-launch key to 1. The
 * breath chain runs showbreath1, hidebreath, showbreath2 and back through Invoke. Each step
 * increments the shared breathCount and stops once it reaches 5, and Update watches that count to
 * trigger the clouds once. After the last cloud, the static SK_GameController.scrollNarrativeLayer
 * is set true.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Narratives : MonoBehaviour 
{
	public GameObject breath;
	public GameObject cloud;
	public GameObject exhale;
	public GameObject ollySleeping;
	public GameObject cloudSmall;
	public GameObject cloudMedium;
	public GameObject cloudLarge;
	public GameObject cloudXLarge;
	
	private Vector3 smallCloudPosition;
	private Vector3 mediumCloudPosition;
	private Vector3 largeCloudPositoin;
	private Vector3 xLargeCloudPosition;
	
	private bool clearingBreathFirstTime;
	private int breathCount;
	// Use this for initialization
	void Start () 
	{
		if(PlayerPrefs.GetInt("IS_SKLAUNCHED_FIRSTTIME") == 1)
			return;
		
		if(breath != null)
			breath.SetActive(false);
		
		if(cloudSmall != null)
			cloudSmall.SetActive(false);
		if(cloudMedium != null)
			cloudMedium.SetActive(false);
		if(cloudLarge != null)
			cloudLarge.SetActive(false);
		if(cloudXLarge != null)
			cloudXLarge.SetActive(false);
		
		
		//Sound sfx way
		playSFX(SK_Constants._VO + "sleepy bells");
		playVO();
		
		// Cloud positions are captured before any cloud moves; this needs all four cloud
		// references assigned, unlike the null-checked calls above.
		saveCloudsPosition();
		Invoke("showbreath1", 0.4f);
		clearingBreathFirstTime = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Runs once, guarded by clearingBreathFirstTime. When the first pass reaches 3, the count
		// resets to 0 and both the clouds and another showbreath1 are queued one second later.
		// Steps already scheduled keep running and add to the same counter.
		if(breathCount >= 3 && clearingBreathFirstTime == true)
		{
			breathCount = 0;
			clearingBreathFirstTime = false;
			Invoke("showClouds", 1.0f);
			Invoke("showbreath1", 1.0f);
		}
	}
	
	private void showClouds()
	{
		
		animateSmallCloud();
		Invoke("animateMediumCloud", 0.3f);
		Invoke("animateLargeCloud", 0.5f);
		Invoke("animateXLargeCloud", 0.7f);
	}
	
	private void showbreath1()
	{
		breathCount ++;
		if(breathCount >= 5)
			return;
		breath.SetActive(true);
		
		exhale.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource((SK_Constants.AMMO_SPRITES + "EXH1")) as Texture2D;
		cloud.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource((SK_Constants.AMMO_SPRITES + "cloud1")) as Texture2D;
		
		// The bed texture changes only while the count is below 3, so it animates only early in
		// each pass.
		if(breathCount < 3)
			ollySleeping.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource((SK_Constants.AMMO_SPRITES + "bedINH")) as Texture2D;
		Invoke("hidebreath", 0.3f);
	}
	
	private void hidebreath()
	{
		// The count rises before both checks, so this step's own increment can end the chain.
		breathCount ++;
		if(breathCount < 3)
			ollySleeping.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SK_Constants.AMMO_SPRITES + "bedEXH") as Texture2D;
		if(breathCount >= 5)
			return;
		if(breath != null)
			breath.SetActive(false);
		Invoke("showbreath2", 0.3f);
	}
	
	private void showbreath2()
	{
		breathCount ++;
		if(breathCount >= 5)
			return;
		breath.SetActive(true);
		
		exhale.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource((SK_Constants.AMMO_SPRITES + "EXH2")) as Texture2D;
		cloud.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource((SK_Constants.AMMO_SPRITES + "cloud2")) as Texture2D;
		Invoke("showbreath1", 0.2f);
	}
	
	private void animateSmallCloud()
	{
		if(cloudSmall != null)
		{
			cloudSmall.SetActive(true);
			
			playSFX(SK_Constants._NEWSOUNDS + "baloonpop1");
			
			// ScaleFrom grows the cloud from a scale of (30, 20, -4) to its current scale over
			// half a second, and the completion callback is sent to this object.
			iTween.ScaleFrom(cloudSmall, iTween.Hash("scale", new Vector3(30.0f, 20.0f, -4.0f), "time", 0.5f, "oncomplete", "animateSmallCloudPos1", "oncompletetarget", gameObject));
		}
	}
	
	private void animateSmallCloudPos1()
	{
	}
	
	
	
	/// <summary>
	/// Nudges the small cloud 30 units left; animateSmallCloudToActualPosition then returns it to
	/// the position saved in Start.
	/// </summary>
	private void animateSmallCloudPos2()
	{
		Vector3 pos = cloudSmall.transform.position;
		pos.x -= 30;
		
		iTween.MoveTo(cloudSmall, iTween.Hash("position", pos, "time", 0.2f, "oncomplete", "animateSmallCloudToActualPosition", "oncompletetarget", gameObject));
	}
	
	private void animateSmallCloudToActualPosition()
	{
		iTween.MoveTo(cloudSmall, iTween.Hash("position", smallCloudPosition, "time", 0.2f, "oncomplete", "animateSmallCloudPos1", "oncompletetarget", gameObject));
	}
	
	
	private void animateMediumCloud()
	{
		if(cloudMedium != null)
		{
			cloudMedium.SetActive(true);
			
			playSFX(SK_Constants._NEWSOUNDS + "baloonpop2");
		}
	}
	
	private void animateLargeCloud()
	{
		if(cloudLarge != null)
		{
			cloudLarge.SetActive(true);
			
			playSFX(SK_Constants._NEWSOUNDS + "baloonpop3");
		}
	}
	
	private void animateXLargeCloud()
	{
		if(cloudXLarge != null)
		{
			cloudXLarge.SetActive(true);
			
			playSFX(SK_Constants._NEWSOUNDS + "baloonpop4");
		}
		// Set 0.7 s after showClouds begins, whether or not cloudXLarge is assigned.
		SK_GameController.scrollNarrativeLayer = true;
	}
	
	private void saveCloudsPosition ()
	{
		smallCloudPosition = cloudSmall.transform.position;
		mediumCloudPosition = cloudMedium.transform.position;
		largeCloudPositoin = cloudLarge.transform.position;
		xLargeCloudPosition = cloudXLarge.transform.position;
	}
	
	private void playSFX(string sfx)
	{
		AudioClip sfxAudio = null;
		sfxAudio = LoadLocalGame.getAssetAccordingToAvailableResource(sfx) as AudioClip;


		BELLERO_SoundManager.playSFX(sfxAudio);
	}
	
	private void playVO()
	{
		AudioClip vo1 = null;
		AudioClip vo2 = null;
		
		// Both clips go to playAudioList as one list, intro first, then the to-do clip.
		vo1 = LoadLocalGame.getAssetAccordingToAvailableResource(SK_Constants._VO + "projectile_dream_intro_1") as AudioClip;
		vo2 = LoadLocalGame.getAssetAccordingToAvailableResource(SK_Constants._VO + "projectile_dream_todo_2") as AudioClip;
		List<AudioClip> audioClipList = new List<AudioClip> () { vo1, vo2 };
		
		
		BELLERO_SoundManager.playAudioList(audioClipList);
	}}
