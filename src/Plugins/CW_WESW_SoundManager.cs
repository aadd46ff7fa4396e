/*
 * Plays voice-over sequences, sound effects, background music and a looping bubble sound, each on
 * its own AudioSource added to this GameObject. initializesources must run before the first
 * Update, since Update reads the voice-over and music sources. Methods that speak build a clip
 * list and hand it to playAudioList; Update then plays the queue one clip at a time whenever the
 * voice-over source is idle. A timer plays a random hint after 12 seconds with no voice-over
 * progress. The hint, correct and wrong sequences read the round from the dataManager of a
 * GameplayLayer on the same GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CW_WESW_SoundManager : MonoBehaviour {

	/// <summary>
	/// Voice-over queue; the clip at index 0 is the one playing or about to play.
	/// </summary>
	private List<AudioClip>  currentClips = new List<AudioClip>();
	private AudioSource voiceOverSource;
	private AudioSource soundEffects;
	private AudioSource bgMusicSource;
	private AudioSource bgBubbleEffect;

	/// <summary>
	/// Seconds since the last voice-over activity; reaching 12 triggers an idle hint.
	/// </summary>
	float	timeCounter;

	void Start () {
	
	}

	public  void initializesources()
	{
		// Each call adds four new AudioSource components, so this should run once per GameObject.
		voiceOverSource = AddAudio(null,false,false,1.0f);
		soundEffects	= AddAudio(null, false, false, 1.0f);
		bgMusicSource	= AddAudio(null, false, false, 1.0f);
		bgBubbleEffect	= AddAudio(null, false, false, 1.0f);

		// The background source does not loop; checkVoiceOverSource starts it again whenever it
		// stops.
		bgMusicSource.clip = loadSound("SFX/WESW_background_new");
	}
	
	// Update is called once per frame
	void Update () {
		updateTimeCounter ();
		checkVoiceOverSource ();
	}

	private	void	updateTimeCounter()
	{
		timeCounter += Time.deltaTime;
		
		if( timeCounter >= 12)
		{
			resetIdleCounter();
			
			playIdleInstructions();
		}
	}

	public void resetIdleCounter()
	{
		timeCounter = 0;
	}
	
	/// <summary>
	/// Callers clear the source's clip before queueing, so the first clip does not match the head
	/// and is played rather than removed. With the queue [A,B], A plays; when it ends A matches the
	/// head and is removed, then B plays; when B ends the queue empties and this block stops
	/// running.
	/// </summary>
	private void checkVoiceOverSource() {
		if (!voiceOverSource.isPlaying && currentClips.Count > 0) {
			if(voiceOverSource.clip == currentClips[0]) {
				currentClips.RemoveAt(0);
			}
			
			if(currentClips.Count > 0) {
				voiceOverSource.clip = currentClips[0];
				voiceOverSource.Play();
			}
			// Each clip change restarts the idle timer, so a hint comes 12 seconds after the last
			// clip started.
			resetIdleCounter();
		}
		
		if (!bgMusicSource.isPlaying) 
		{   
			bgMusicSource.Play();
		}

		
	}

	/// <summary>
	/// A null or empty list leaves the current queue in place. Otherwise the list itself becomes
	/// the queue and is used without copying.
	/// </summary>
	private void playAudioList(List<AudioClip>  clips) {
		
		if (clips != null && clips.Count > 0) {
			voiceOverSource.Stop();
			currentClips = clips;
		}
	}

	public AudioSource AddAudio (AudioClip clip, bool loop, bool playAwake, float vol) {
		AudioSource newAudio = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		return newAudio;
	}


	public void playSoundEffect (string effect) {
		soundEffects.clip =	loadSound (effect); 
		soundEffects.Play ();	
	}
	
	public void playSoundEffectWithDelay (string effect, float delay) {
		StartCoroutine(soundCoroutine (effect, delay));
	}
	
	
	IEnumerator soundCoroutine (string effect, float delay) {
		yield return new WaitForSeconds (delay);
		playSoundEffect (effect);
	}

	AudioClip loadSound (string clipName) {
		// Clip names are relative to "WhatElseStartWith/Sounds/".
		return (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(string.Format("WhatElseStartWith/Sounds/{0}",clipName));
	}

	public void startHintModeIntroSound(string objectName)
	{
		voiceOverSource.clip = null;
		voiceOverSource.Stop ();
		
		List<AudioClip>	 clips = new List<AudioClip> ();
		
		clips.Add(loadSound ("phonics_initial_help_1_a"));
		clips.Add(loadSound (string.Format("ObjectVoices/{0}Voice", objectName)));
		clips.Add(loadSound ("phonics_initial_help_1_b"));

		playAudioList (clips);
	}

	public void startIntroductionSound(string objectName,string soundName)
	{
		// The first character of the name, uppercased, picks the letter clip, so objectName must
		// not be empty.
		string letterToPlay = objectName.Substring(0,1);
		letterToPlay = letterToPlay.ToUpper();

		voiceOverSource.clip = null;
		voiceOverSource.Stop ();
		
		List<AudioClip>	 clips = new List<AudioClip> ();
		
		clips.Add(loadSound (string.Format("ObjectVoices/{0}Voice", objectName)));
		clips.Add(loadSound ("phonics_initial_info_7"));
		clips.Add(loadSound (string.Format("letter_{0}",letterToPlay)));
		clips.Add(loadSound ("phonics_initial_feedback_2"));
		clips.Add(loadSound (string.Format("sound_{0}",soundName)));

		playAudioList (clips);
	}

	public void PlayObjectNameSound(string objectName)
	{
		voiceOverSource.clip = null;
		voiceOverSource.Stop ();
		
		List<AudioClip>	 clips = new List<AudioClip> ();
		
		clips.Add(loadSound (string.Format("ObjectVoices/{0}Voice", objectName)));	
		
		playAudioList (clips);
	}

	void playIdleInstructions()
	{
		GameplayLayer	gameLayer = this.gameObject.GetComponent<GameplayLayer>();
		
		// With no correct objects there is nothing to hint about, so the call returns.
		if(gameLayer.dataManager.correctObjects.Count == 0)
		{
			return ;
		}
		
		voiceOverSource.clip = null;
		voiceOverSource.Stop ();
		
		List<AudioClip>	 clips = new List<AudioClip> ();
		
		int randomObjectIndex = 	UnityEngine.Random.Range( 0, gameLayer.dataManager.correctObjects.Count);
		string objectName = (string)gameLayer.dataManager.correctObjects[randomObjectIndex];

		// The letter clip comes from the chosen object's first character, while the sound clips
		// use the round's letterToPlay.
		string letterToPlay = objectName.Substring(0,1);
		letterToPlay = letterToPlay.ToUpper();

		// Values 0 to 9: 0–2 (30%) introduce the letter, 3–5 (30%) name an object, and 6–9 (40%)
		// play the find prompt.
		int randomNumber = UnityEngine.Random.Range(0,10);
		
		if( randomNumber < 3 ) //introduction sound
		{
			clips.Add(loadSound ("phonics_initial_info_8_A"));
			clips.Add(loadSound (string.Format("letter_{0}",letterToPlay)));
			clips.Add(loadSound ("phonics_initial_info_8_B"));
			clips.Add(loadSound (string.Format("sound_{0}",gameLayer.dataManager.letterToPlay)));
			clips.Add(loadSound ("phonics_initial_info_8_C"));				
		}
		else if(randomNumber >=3 && randomNumber < 6) //object identify sound
		{
			clips.Add(loadSound ("phonics_initial_help_1_a"));
			clips.Add(loadSound (string.Format ("ObjectVoices/{0}Voice",objectName)));
			clips.Add(loadSound ("phonics_initial_help_1_b"));
		}
		else //find feedback sound
		{
			clips.Add(loadSound ("phonics_initial_feedback_2"));
			clips.Add(loadSound (string.Format ("sound_{0}",gameLayer.dataManager.letterToPlay)));
		}
		
		playAudioList (clips);
	}

	public void playCorrectObjectSound(string ObjectName, bool isLastObject, bool isInHintMode)
	{
		GameplayLayer	gameLayer = this.gameObject.GetComponent<GameplayLayer>();
		
		voiceOverSource.clip = null;
		voiceOverSource.Stop ();
		
		List<AudioClip>	 clips = new List<AudioClip> ();
		
		int randomNumber = UnityEngine.Random.Range(0,10);
		
		// 30% of non-final picks outside hint mode repeat the letter sound; every other case gets
		// one of three praise clips, each with equal odds.
		if( randomNumber < 3 && !isLastObject && !isInHintMode) //object sound sound
		{
			clips.Add(loadSound ("phonics_initial_feedback_2"));
			clips.Add(loadSound (string.Format("sound_{0}",gameLayer.dataManager.letterToPlay)));
		}
		else
		{
			int r = UnityEngine.Random.Range(0,3);
			
			if( r < 1)
			{
				clips.Add(loadSound ("all_correct_1"));
			}
			else if( r < 2)
			{
				clips.Add(loadSound ("all_correct_3"));
			}
			else
			{
				clips.Add(loadSound ("all_correct_7"));
			}
		}
		
		// The final correct pick gets the finish feedback and a celebration after the praise.
		if(isLastObject)
		{
			//add more sounds for last object sound effect
			clips.Add(loadSound ("all_find_feedback_2"));
			clips.Add(loadSound ("celebration"));
		}
		
		playAudioList (clips);
		
	}
	public void playWrongSound(string wrongObjectName, string letterToPlay)
	{
		GameplayLayer	gameLayer = this.gameObject.GetComponent<GameplayLayer>();
		
		if(gameLayer.dataManager.correctObjects.Count == 0)
		{
			return ;
		}
		
		voiceOverSource.clip = null;
		voiceOverSource.Stop ();
		
		List<AudioClip>	 clips = new List<AudioClip> ();

		string objectName = (string)gameLayer.dataManager.correctObjects[0];	
		
		int randomNumber = UnityEngine.Random.Range(0,10);
		
		// 40% of wrong picks get a single generic clip; the rest name the wrong object and then
		// repeat the target letter's sound.
		if( randomNumber < 4)
		{
			clips.Add(loadSound ("alien_wrong_3"));
		}
		else
		{
			clips.Add(loadSound (string.Format ("ObjectVoices/{0}Voice", wrongObjectName)));
			clips.Add(loadSound ("phonics_initial_wrong_1"));
			clips.Add(loadSound (string.Format ("sound_{0}",letterToPlay)));
		}
		
		playAudioList (clips);
	}

	public void playWaterSplashSound()
	{
		if( UnityEngine.Random.Range(0,2) < 1 )
		{
			playSoundEffect("SFX/WESW_dump_01");
		}
		else
		{
			playSoundEffect("SFX/WESW_dump_02");
		}
	}

	public void playBallonPopupSound()
	{
		// The int overload gives 0, 1 or 2, which then become floats, so each pop clip has a
		// one-in-three chance.
		float num = UnityEngine.Random.Range(0,3);
		
		if( num < 1.0f)
		{
			playSoundEffect("SFX/WESW_pop_01");
		}
		else if( num < 2.0f)
		{
			playSoundEffect("SFX/WESW_pop_02");	
		}
		else
		{
			playSoundEffect("SFX/WESW_pop_03");	
		}
		
	}

	void PlaySelectedBubbleSound(string bubbleFile)
	{
		bgBubbleEffect.clip = loadSound(bubbleFile);
		bgBubbleEffect.Play ();
		// The bubble clip loops at volume 0.7 until stopBubbleSound is called.
		bgBubbleEffect.loop = true;
		bgBubbleEffect.volume = 0.7f;
	}

	public void	PlayBubbleSound()
	{
		// The upper bound is exclusive, so the values are 1 to 5 and every value has its own case.
		int bubbleFileNumber = UnityEngine.Random.Range(1,6);
		
		Debug.Log("Bubble Number Selected " + bubbleFileNumber);
		
		switch(bubbleFileNumber)
		{
		case 1:
			PlaySelectedBubbleSound("SFX/WESW_bubble_01");
			break;
			
		case 2:
			PlaySelectedBubbleSound("SFX/WESW_bubble_02");	
			break;
			
		case 3:
			PlaySelectedBubbleSound("SFX/WESW_tap_bubbles01");	
			break;
			
		case 4:
			PlaySelectedBubbleSound("SFX/WESW_tapbubbles_02");	
			break;
			
		case 5:
			PlaySelectedBubbleSound("SFX/WESW_tapbubbles_03");	
			break;
		default:
			break;
		}
	}

	public void		stopBubbleSound()
	{
		bgBubbleEffect.Stop();
	}

	
}
