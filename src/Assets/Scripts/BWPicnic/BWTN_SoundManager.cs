/*
 * Plays queued voice-overs and sound effects through two AudioSource components that it adds to
 * its own GameObject. initializeAudioSources must run before any play method, because
 * voiceOverSource and soundEffects stay null until then. Voice-overs are loaded by name after a
 * delay into currentClips, and Update advances through that list one clip at a time whenever the
 * voice source falls idle. Effects either replace the clip on the single effects source,
 * optionally after a delay coroutine, or play as independent one-shots at the main camera
 * position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BWTN_SoundManager : MonoBehaviour {
	public List<AudioClip> currentClips = new List<AudioClip>();
	#region - Variables -
	AudioSource voiceOverSource;
	AudioSource soundEffects;
	#endregion
	
	#region - Unity Callbacks -
	
	
	/// <summary>
	/// Looks the manager up on the camera tagged MainCamera, so callers only find it when the
	/// component sits on that camera.
	/// </summary>
	public static BWTN_SoundManager getSoundManager()
	{
		return Camera.main.GetComponent<BWTN_SoundManager>();
	}
	
	/// <summary>
	/// Clears the queue, adds two silent, non-looping, full-volume sources, then queues two named
	/// clips to start after 0.3 seconds.
	/// </summary>
	public void initializeAudioSources()
	{
		currentClips = new List<AudioClip>();
		
		voiceOverSource = AddAudio(null,false,false,1.0f);
		soundEffects = AddAudio(null,false,false,1.0f);
		playInstructionVoiceOversWithDelay(new string[]{"BW_loading_complete","playIntroSFX"},0.3f);
	}
	
	
	
	/**
	 * Checks to see if there are any new dialogues to be played on update
	 */
	void Update () 
	{
		checkVoiceOverSource();
	}

	/// <summary>
	/// The null check keeps Update harmless before initialization. When the source is idle and
	/// still holds the head clip, that clip has finished and is dropped before the next one starts.
	/// Example: queue [A, B] with A done removes A and plays B; once B ends the list empties. A
	/// fresh queue whose head isn't loaded yet plays its head without removing anything.
	/// </summary>
	void checkVoiceOverSource()
	{
		if(voiceOverSource != null && voiceOverSource.isPlaying == false && currentClips.Count > 0)
		{
			//Proceed next when voice has finished playing.
			if(voiceOverSource.clip == currentClips[0])
				currentClips.RemoveAt(0);
			
			if(currentClips.Count > 0)
			{
				voiceOverSource.clip = currentClips[0];
				voiceOverSource.Play();
			}
		}
	}
	
	/// <summary>
	/// Stopping the voice makes the next Update see an idle source and start the new list's first
	/// clip; a null or empty list leaves the current queue as it was.
	/// </summary>
	private void playAudioList(List<AudioClip> clips)
	{
		if(clips != null && clips.Count > 0)
		{
			voiceOverSource.Stop();
			currentClips = clips;
		}
	}
	#endregion
	
	#region - Methods -
	
	/// <summary>
	/// Each call adds another AudioSource component to this GameObject.
	/// </summary>
	public AudioSource AddAudio (AudioClip clip, bool loop, bool playAwake, float vol) 
	{
		AudioSource newAudio = (AudioSource) gameObject.AddComponent (typeof(AudioSource));
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		return newAudio;
	}
	
	#region - Play Sounds -
	/// <summary>
	/// The shared effects source is stopped and reloaded, so an effect already playing on it is cut
	/// off.
	/// </summary>
	public void playSoundEffect(string effect)
	{
		StopCoroutine("soundCoroutine");
		soundEffects.clip = null;
		soundEffects.Stop();
		
		soundEffects.clip =  loadSound(effect);
		
		soundEffects.Play();
	}
	
	/// <summary>
	/// Unity plays this through a temporary source at the camera position, so it overlaps other
	/// effects and isn't stopped by playSoundEffect.
	/// </summary>
	public void playOneShotEffect(string effect)
	{
		AudioClip clip = loadSound(effect);
		AudioSource.PlayClipAtPoint(clip,Camera.main.transform.position);
	}
	
	public void playSoundEffectWithDelay(string effect,float delay)
	{
		StopCoroutine("soundCoroutine");
		StartCoroutine(soundCoroutine(effect,delay));
	}
	
	/// <summary>
	/// Waits the given number of seconds, then plays through the shared effects source.
	/// </summary>
	IEnumerator soundCoroutine(string effect,float delay)
	{
		yield return new WaitForSeconds(delay);
		
		playSoundEffect(effect);
	}
	
	public void playInstructionVoiceOversWithDelay(string[] voicerovers,float delay)
	{
		StartCoroutine(soundCoroutineVO(voicerovers,delay));
	}
	
	/// <summary>
	/// After the delay, loads each name in order into a fresh list and hands it to playAudioList,
	/// which replaces any voice queue in progress.
	/// </summary>
	IEnumerator soundCoroutineVO(string[] voiceovers,float delay)
	{
		yield return new WaitForSeconds(delay);
		
		currentClips = new List<AudioClip>();
		
		for(int index = 0; index < voiceovers.Length; index++)
			currentClips.Add(loadSound(voiceovers[index]));
		
		playAudioList(currentClips);
	}

	private AudioClip loadSound(string clipName)
	{
		// The name is appended to BWTN_Constants._SOUNDS; the result is null when the loaded asset
		// isn't an AudioClip.
		return LoadLocalGame.getAssetAccordingToAvailableResource(string.Format(BWTN_Constants._SOUNDS + "{0}",clipName)) as AudioClip;
	}
	#endregion
	
	#region - Sound Effect Definitions -

	#region - Alphabet Game -
	public void playNumberVO()
	{}
	#endregion
	
	public void effectWrongTrace()
	{
		playSoundEffect("Bee_negative_new_01cut");
	}
	
	public void effectBubbleTrain()
	{
		playSoundEffectWithDelay("bubble-train_02",1.1f);
	}
	
	public void effectNumberLoad()
	{
		playOneShotEffect("Tracing_SFX_alphabet_appear_01");
	}
	
	public void playIntroSFX()
	{
		playOneShotEffect("Tracing_SFX_alphabet_appear_01");
	}
	
	public void effectTracingComplete()
	{
		playOneShotEffect("Bee_positive_new_01cut");
	}
	
	public void VONumberToTrace(string numberToTrace)
	{
		// The given string is used directly as the clip name and plays one second later.
		playSoundEffectWithDelay(numberToTrace,1.0f);
	}
	#endregion
	#endregion
}
