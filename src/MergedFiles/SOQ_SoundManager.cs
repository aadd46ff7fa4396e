/*
 * Plays game audio through two AudioSources added to this object, one for a voice-over queue and
 * one for single sound effects. initializeAudioSources must run before the other calls. While
 * playVoiceOversFlag is set, Update advances the queue in currentClips: it drops the clip that
 * just finished and starts the next. Clips are loaded by name from SOQ_Utils.SOUND_PATH.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SOQ_SoundManager : MonoBehaviour {

	
	public List<AudioClip> currentClips;
	
	AudioSource  voiceOverSource;
	AudioSource  soundEffects;
	int celebSound;

	bool playVoiceOversFlag;
	
	/// <summary>
	/// Looks up the instance on the main camera, so this component has to sit there.
	/// </summary>
	public static SOQ_SoundManager getSoundManager() {
		return Camera.main.GetComponent<SOQ_SoundManager> ();
	}
	
	// Use this for initialization
	void Start () {
		celebSound=0;
		
		
	}
	
	
	public void initializeAudioSources(){

		currentClips = new List<AudioClip>();

		// Turns on the queue playback that Update drives. The flag is false until this method or
		// playVoiceOvers runs.
		playVoiceOversFlag = true;

		voiceOverSource = AddAudio(null, false, false, 1.0f);
		soundEffects = AddAudio(null, false, false, 1.0f);	
	}
	
	void Update () {			
		if(playVoiceOversFlag)
		{
			checkVoiceOverSource();
		}
	}
	
	public void checkVoiceOverSource()
	{
		// Acts only when the voice source is idle and clips are queued. If the head clip is the
		// current one, it has just finished and is dropped; e.g. queue [a, b] with a done becomes
		// [b], and b starts.
		if (!voiceOverSource.isPlaying && currentClips.Count>0) {
			
			if(voiceOverSource.clip==currentClips[0] )
			{
				currentClips.RemoveAt(0);
			}
			if(currentClips.Count>0)
			{
				voiceOverSource.clip=currentClips[0];
				voiceOverSource.Play();
			}
			
		}
	}
	
	
	void playAudioList(List<AudioClip> clips)
	{
		if(clips!=null && clips.Count>0)
		{
			// Stopping and clearing the clip makes the next Update start the new list at its first
			// clip instead of dropping it.
			voiceOverSource.Stop();
			voiceOverSource.clip=null;
			currentClips=clips;
		}
		
	}
	
	/// <summary>
	/// Each call adds a new AudioSource component to this GameObject.
	/// </summary>
	public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol) {
		AudioSource newAudio = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		
		return newAudio;
	}

	public void playSoundEffect(string effect){
		StopCoroutine("soundCoroutine");
		soundEffects.Stop ();
		soundEffects.clip = null;
		// Replaces whatever effect is playing with the named clip.
		soundEffects.clip = loadSound (effect);
		soundEffects.Play ();
	}

	public void pauseSoundEffect(){
		soundEffects.Pause ();
	}

	public void pauseVoiceOVers(){
		// Clearing the flag stops Update from advancing the queue while paused; playVoiceOvers
		// sets it again and resumes playback.
		playVoiceOversFlag=false;
		voiceOverSource.Pause ();
	}

	public void stopSoundEffect(){
		if(soundEffects!=null){
			soundEffects.Stop ();
		}
	}

	public void stopVoiceOVers(){
		playVoiceOversFlag=false;
		if(voiceOverSource!=null){
			voiceOverSource.Stop ();
		}
	}

	public void playSoundEffects(){
		if(soundEffects!=null && soundEffects.clip!=null){
			soundEffects.Play ();
		}
	}

	public void playVoiceOvers(){
		playVoiceOversFlag = true;
		if(voiceOverSource!=null){
			voiceOverSource.Play ();
		}
	}

	public void PlaySound(string effect){
		AudioClip clip = loadSound (effect);
		// Plays through a temporary source at the camera position, apart from the two managed
		// sources.
		AudioSource.PlayClipAtPoint (clip, Camera.main.transform.position);

	}

	public void playSoundEffectWithDelay(string effect, float delay){
		StopCoroutine("soundCoroutine");
		StartCoroutine (soundCoroutine (effect, delay));
	}
	
	
	
	
	IEnumerator soundCoroutine(string effect, float delay) {
		
		// After waiting delay seconds, goes through playSoundEffect, so it also interrupts any
		// effect then playing.
		yield return new WaitForSeconds (delay);
		
		playSoundEffect (effect);
		
		
	}


	void playListOFVoiceOvers(string[] voiceOvers){
		currentClips = new List<AudioClip> ();

		for(int i = 0; i < voiceOvers.Length; i++){
			currentClips.Add(loadSound(voiceOvers[i]));
		}

		playAudioList (currentClips);
	}

	public void playInstructionVoiceOversWithDelay(string[] voicerovers, float delay){
			StartCoroutine (soundCoroutineVO (voicerovers,delay));
	}

	public void playOneShotVO(string _vo){
		currentClips = new List<AudioClip> ();
		currentClips.Add (loadSound (_vo));
		playAudioList (currentClips);
	}
	
	
	
	IEnumerator soundCoroutineVO(string[] voiceovers, float delay) {
		
		yield return new WaitForSeconds (delay);
		
		// The clips are loaded only after the delay, then given to playAudioList, which replaces
		// the queue.
		currentClips = new List<AudioClip> ();
		for(int i = 0; i < voiceovers.Length; i++){
			currentClips.Add(loadSound(voiceovers[i]));
		}

		playAudioList(currentClips);
		
		
	}
	
	private AudioClip loadSound(string clipName){
		// The path is SOUND_PATH followed by the clip name, e.g. "SenseOfQuantity/Sounds/" +
		// "tap".
		return (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(string.Format(SOQ_Utils.SOUND_PATH+"{0}", clipName));
	}

	public void stopAllSounds(){

		// Clears the effect clip so playSoundEffects has nothing to replay.
		soundEffects.clip = null;
		soundEffects.Stop ();
		voiceOverSource.Stop ();

	}
}
