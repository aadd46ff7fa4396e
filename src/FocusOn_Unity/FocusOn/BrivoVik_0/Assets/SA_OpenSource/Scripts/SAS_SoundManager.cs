/*
 * Manages two AudioSources added to its own GameObject: one plays a queue of voice-over clips, the
 * other plays a single sound effect. InitializeAudioSources must run before Update, which polls
 * the voice-over source each frame while playVoiceOversFlag is set and moves through the queue
 * when the source falls silent. Clips are loaded by name under SAS_Constants._SOUNDS through
 * LoadLocalGame. Delayed and repeating playback uses coroutines and InvokeRepeating.
 * getSoundManager returns the instance attached to Camera.main.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SAS_SoundManager : MonoBehaviour {
	
	public static SAS_SoundManager getSoundManager()
	{
		return Camera.main.GetComponent<SAS_SoundManager>();
	}

	public List<AudioClip> currentClips;
	private bool playVoiceOversFlag;
	private AudioSource voiceOverSource;
	private AudioSource soundEffects;
	
	public void InitializeAudioSources()
	{
		currentClips = new List<AudioClip>();
		playVoiceOversFlag = true;
		
		voiceOverSource = AddAudio(null, false, false, 1.0f);
		soundEffects = AddAudio(null, false, false, 1.0f);
	}
	
	private void Update(){
		if (playVoiceOversFlag)
			CheckVoiceOverSource();
	}
	
	public void CheckVoiceOverSource()
	{
		// When the source is silent and the head of the queue is the clip just played, that clip
		// is dropped and the next one starts. Example: a new queue [a, b] finds the old clip on
		// the source, so a is not removed and plays first. When a ends it is removed and b plays.
		// When b ends the queue is empty and polling does nothing.
		if (!voiceOverSource.isPlaying && currentClips.Count > 0)
		{
			if (voiceOverSource.clip == currentClips[0])
				currentClips.RemoveAt(0);
			if(currentClips.Count>0)
			{
				voiceOverSource.clip = currentClips[0];
				voiceOverSource.Play();
			}
		}
	}
	
	private void PlayAudioList(List<AudioClip> clips)
	{
		if (clips != null)
		{
			if (clips.Count > 0)
			{
				// Stopping the source lets the next poll start the new list's first clip, but only
				// while playVoiceOversFlag is set. A null or empty list leaves the current queue
				// playing.
				voiceOverSource.Stop();
				currentClips = clips;
			}
		}
	}

	public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol) {
		AudioSource newAudio = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		return newAudio;
	}
	
	public void PlaySoundEffect(string effect)
	{
		StopCoroutine("soundCoroutine");
		soundEffects.Stop();
		soundEffects.clip = null;
		soundEffects.clip = LoadSound(effect);
		soundEffects.Play();
	}
	public void PauseSoundEffect()
	{
		soundEffects.Pause();
	}
	
	
	public void PauseVoiceOVers()
	{
		// Clearing the flag stops queue polling, so the paused clip is not replaced.
		// PlayVoiceOvers sets the flag again and resumes playback.
		playVoiceOversFlag = false;
		voiceOverSource.Pause();
	}
	
	public void StopSoundEffect()
	{
		if(soundEffects!=null){
		soundEffects.Stop();
		}
	}
	public void StopVoiceOVers()
	{
		playVoiceOversFlag = false;
		if(voiceOverSource!=null){
		voiceOverSource.Stop();
		}
	}

	public void PlaySoundEffects()
	{
		if(soundEffects!=null && soundEffects.clip!=null){
		soundEffects.Play();
		}
	}
	public void PlayVoiceOvers()
	{
		playVoiceOversFlag = true;
		if(voiceOverSource!=null){
		voiceOverSource.Play();
		}
	}

	// Play sound at camera position
	public void PlaySound(string effect)
	{
		AudioClip clip = LoadSound(effect);
		// PlayClipAtPoint plays through a temporary source at the camera, so StopAllSounds and
		// StopSoundEffect do not affect it.
		AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
	}
	
	public void PlaySoundEffectWithDelay(string effect, float delay)
	{
		StopCoroutine("soundCoroutine");
		StartCoroutine(SoundCoroutine(effect, delay));
	}
	
	IEnumerator SoundCoroutine(string effect, float delay)
	{
		yield return new WaitForSeconds(delay);
		PlaySoundEffect(effect);
	}

	private void PlayListOFVoiceOvers(string[] voiceOvers)
	{
		currentClips = new List<AudioClip>();
		for(int i = 0;i<voiceOvers.Length;i++)
			currentClips.Add(LoadSound(voiceOvers[i]));
		PlayAudioList(currentClips);
	}
	
	
	public void PlayInstructionVoiceOversWithDelay(string[] voicerovers, float delay)
	{
		StartCoroutine(SoundCoroutineVO(voicerovers, delay));
	}

	public void PlayOneShotVO(string _vo)
	{
		// Replaces the queue with one clip. The next poll starts it after the current voice-over
		// is stopped.
		currentClips = null;
		currentClips = new List<AudioClip>();
		currentClips.Add(LoadSound(_vo));
		PlayAudioList(currentClips);
	}
	
	IEnumerator SoundCoroutineVO(string[] voiceovers, float delay)
	{
		yield return new WaitForSeconds(delay);
		currentClips = new List<AudioClip>();
		for(int i = 0;i<voiceovers.Length;i++)
			currentClips.Add(LoadSound(voiceovers[i]));
		PlayAudioList(currentClips);
	}
	
	
	// method to play bubble sound
	public void PlayBubbleTrainEffect()
	{
		// Plays immediately, then every 3 s until StopBubbleTrainEffect cancels it.
		InvokeRepeating("PlayBubbleEffect", 0, 3.0f);
	}
	
	// playing bubble sound
	private void PlayBubbleEffect()
	{
		PlaySoundEffect("bubble-train_02");
	}
	
	public void StopBubbleTrainEffect()
	{
		CancelInvoke("PlayBubbleEffect");
	}
	
	public void PlayIdleVoiceOvers()
	{
		// The first idle prompt plays after 4 s, then one plays every 10 s until StopIdleVO.
		InvokeRepeating("PlayIdleVO", 4.0f, 10.0f);
	}
	
	private void PlayIdleVO()
	{
		// The integer overload of Random.Range excludes its upper bound, so nextVo is 0 to 5.
		int nextVo = Random.Range(0, 6);
		string vo = "";
		switch(nextVo)
		{
		case 1:
			vo = "abc_song_help_1";
			break;
		case 2:
			vo = "abc_song_help_2";
			break;
		case 3:
			vo = "abc_song_help_3";
			break;
		case 4:
			vo = "abc_song_todo_1";
			break;
		case 5:
			vo = "abc_song_todo_2";
			break;
		}
		PlayOneShotVO(vo);
	}
	
	public void StopIdleVO()
	{
		CancelInvoke("PlayIdleVO");
	}
	
	private AudioClip LoadSound(string clipName) 
	{
		// The path is SAS_Constants._SOUNDS followed by the clip name. The as-cast yields null if
		// the loaded asset is not an AudioClip.
		return LoadLocalGame.getAssetAccordingToAvailableResource(string.Format(SAS_Constants._SOUNDS + "{0}", clipName) ) as AudioClip;
	}
	
	public void StopAllSounds()
	{
		soundEffects.clip = null;
		soundEffects.Stop();
		voiceOverSource.Stop();
	}
	
	// Play one shot sound effect. Like the button click or the wand touch
	public void playOneShotEffect(string effect)
	{
		AudioClip clip = LoadSound(effect);
		AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
	}
}
