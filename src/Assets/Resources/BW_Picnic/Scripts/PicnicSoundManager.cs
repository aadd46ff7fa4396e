/*
 * Plays a queue of voice-over clips one after another and plays single sound effects on this
 * GameObject. Start adds two AudioSources, one for voice-over and one for effects. Update polls
 * the voice-over source each frame, and when it is idle it drops the clip that just ended and
 * starts the next one in currentClips. When the queue empties and a finish callback is set, the
 * queue is cleared and the callback runs. Clips are loaded by name from the BW_Picnic/Sounds path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//=====================================================================================
// Class: PicnicSoundManager
// Description: Manages sound effects and voice-over in picnic games
//=====================================================================================
public class PicnicSoundManager : MonoBehaviour
{
    public delegate void soundDelegate();

    public	List<AudioClip>					currentClips;

    public soundDelegate					soundManagerFinishSelector;

	private	AudioSource						voiceOverSource;
    private AudioSource						soundEffects;
    private Coroutine						delayedSoundCoroutine;
    
    public static PicnicSoundManager getSoundManager()
	{
		// Expects this component on the main camera's GameObject; GetComponent returns null
		// otherwise.
		return Camera.main.GetComponent<PicnicSoundManager>();
	}
	
	void Start()
	{
		initializeAudioSources();
	}

	//initialize audio source
	public void initializeAudioSources()
	{
		currentClips			=	new List<AudioClip>();
		
		voiceOverSource			=	AddAudio(null, false, false, 1);
        soundEffects			=	AddAudio(null, false, false, 1);
	}
	
	void Update()
	{
		checkVoiceOverSource();
	}
	
	public void stopAllPhraseSounds()
	{
		currentClips.Clear();
		voiceOverSource.clip = null;
		voiceOverSource.Stop();
	}
	
	void checkVoiceOverSource()
	{
		if(voiceOverSource != null)
		{
			if(voiceOverSource.isPlaying == false)
			{
				if(currentClips.Count > 0)
				{
					
					// The head is removed only if it was the playing clip. After playAudioList
					// sets the clip to null, the first clip is kept so it plays next. With the
					// queue [A,B]: A starts; when A ends it is removed and B starts; when B ends
					// it is removed and the queue is empty.
					if(voiceOverSource.clip == currentClips[0])
						currentClips.RemoveAt(0);
					
					
					if(currentClips.Count > 0)
					{
						voiceOverSource.clip = currentClips[0];
						voiceOverSource.Play();
					}
					else
					{
						if(soundManagerFinishSelector != null)
						{
							// The queue is already empty here, so the callback fires only once per
							// queue.
							stopAllPhraseSounds();
							soundManagerFinishSelector();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Null or empty lists are ignored, so the current queue keeps playing. Otherwise the caller's
	/// list becomes the queue, and Update starts its first clip on the next frame.
	/// </summary>
	void playAudioList(List<AudioClip> clips)
	{
		if(clips != null && clips.Count > 0)
		{
			voiceOverSource.Stop();
			voiceOverSource.clip = null;
			currentClips = clips;
		}
	}
	
	//helper function to create an audio component
	public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol)
	{
	    AudioSource newAudio			=	(AudioSource) gameObject.AddComponent(typeof (AudioSource));
	    newAudio.clip					=	clip;
	    newAudio.loop					=	loop;
	    newAudio.playOnAwake			=	playAwake;
	    newAudio.volume					=	vol; 

	    return newAudio;
	}

    public void playSoundEffect(string effect)
    {
        // Because effects share one source, a pending delayed effect is cancelled first.
        stopDelayedSound();

        soundEffects.clip				=	null;
        soundEffects.Stop();
		
		soundEffects.clip				=	loadSound(effect);
        soundEffects.Play();
    }

    public void playOneShotEffect(string effect)
    {
        AudioClip clip = loadSound(effect);
        AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
    }

    public void playSoundEffectWithDelay(string effect, float delay)
    {	 
		stopDelayedSound();
		// The handle is kept so a later effect call can stop this one before it plays.
		delayedSoundCoroutine = StartCoroutine(soundCoroutine(effect, delay));
    }

    void stopDelayedSound()
    {
        if(delayedSoundCoroutine != null)
        {
            StopCoroutine(delayedSoundCoroutine);
            delayedSoundCoroutine = null;
        }
    }
    
    IEnumerator soundCoroutine(string effect, float delay)
    {
		yield return new WaitForSeconds(delay);
        playSoundEffect(effect);
    }

    AudioClip loadSound(string clipName)
    {
        return LoadLocalGame.getAssetAccordingToAvailableResource("BW_Picnic/Sounds/" + clipName) as AudioClip;
    }
    
    public void playVoiceOverWithList(List<string> audios)
	{
		List<AudioClip> newList	=	new List<AudioClip>();
		
		foreach(string audio in audios)
		{
			newList.Add(loadSound(audio));
		}		
		
		playAudioList(newList);
	}
}
