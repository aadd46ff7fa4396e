/*
 * Plays sound effects and a queue of voice-over clips through AudioSources added to the main
 * camera's object. PlayAudioList stops the voice-over source and hands it a new clip list. Update
 * then plays that list one clip at a time, dropping each front clip once it has finished.
 */
using UnityEngine;
using System.Collections.Generic;


public class JWSK_SoundsManager : MonoBehaviour 
{
	AudioSource jwskAmmoSfx;
	AudioSource jwskSlingStretchSfx;
	AudioSource jwskBackgoundSoundVOs;
	AudioSource jwskVoiceOvers;

	public List<AudioClip> currentClips;
	// Use this for initialization
	void Start () 
	{
		jwskAmmoSfx = AddAudio( null, false, false, 1.0f);
		jwskSlingStretchSfx = AddAudio( null, false, false , 1.0f);

	}
	
	// Update is called once per frame
	void Update () 
	{
		checkVoiceOverSource();
	}

	public void checkVoiceOverSource()
	{
		if(jwskVoiceOvers == null || currentClips == null)
		{
			return;
		}
		
		if(!jwskVoiceOvers.isPlaying && currentClips.Count > 0)
		{
			// A finished front clip is dropped before the next one plays: with [A,B] and no clip
			// set, A plays, then A is removed and B plays, then B is removed.
			if(jwskVoiceOvers.clip == currentClips[0])
			{
				currentClips.RemoveAt(0);
			}
			if(currentClips.Count > 0)
			{
				jwskVoiceOvers.clip = currentClips[0];
				jwskVoiceOvers.Play();
			}
		}
	}

	public static JWSK_SoundsManager getShareSoundManager()
	{
		// The manager has to sit on the main camera; otherwise this returns null.
		return Camera.main.GetComponent<JWSK_SoundsManager>();
	}

	public AudioSource AddAudio (AudioClip clip, bool loop, bool playAwake, float vol ) 
	{
		AudioSource newAudio = (AudioSource) gameObject.AddComponent(typeof (AudioSource));
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		return newAudio;
	}

	//Playing SFX
	public void playAmmoSoundEffect(string effect)
	{
		jwskAmmoSfx.clip = loadSound(effect);
		jwskAmmoSfx.Play();
	}



	AudioClip loadSound(string clipName)
	{
		return LoadLocalGame.getAssetAccordingToAvailableResource(string.Format("JWSK_SlingKing/Sounds/SoundEffects/{0}",clipName)) as AudioClip;
	}

	public static void PlayAudioList(List<AudioClip> clips)
	{
		JWSK_SoundsManager soundManager = Camera.main.GetComponent<JWSK_SoundsManager>();
		if(soundManager.jwskVoiceOvers == null)
		{
			soundManager.jwskVoiceOvers = soundManager.AddAudio(null, false, false, 1.0f);
		
		}

		if(clips != null && clips.Count > 0)
		{
			// Clearing the clip keeps the next Update from dropping the new list's first clip.
			soundManager.jwskVoiceOvers.clip = null;
			soundManager.jwskVoiceOvers.Stop();
			// The list is kept by reference, so clips added to it later join the queue.
			soundManager.currentClips = clips;
		}

	}
}
