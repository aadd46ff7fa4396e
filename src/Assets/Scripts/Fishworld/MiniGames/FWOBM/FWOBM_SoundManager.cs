/*
 * Voice-over clips play in list order, polled every frame by Update through checkVoiceOverSource,
 * while sound effects use a second AudioSource so they never cut the voice-over. playAudioList
 * stops the current clip and hands over the caller's own list, not a copy, so finished clips are
 * removed from that list as playback goes on.
 */
using UnityEngine;
using System.Collections.Generic;

// On the Main Camera: plays the whale game's voice-over lists one clip after another, and its sound effects
// (FW_ObjectBasedMath/Sounds/NAME).
public class FWOBM_SoundManager : MonoBehaviour
{
	private AudioSource voiceOverSource;
	private AudioSource soundEffects;

	public List<AudioClip> currentClips;

	public static FWOBM_SoundManager getFWOBMSoundManager()
	{
		return Camera.main.GetComponent<FWOBM_SoundManager>();
	}

	void Awake()
	{
		currentClips = new List<AudioClip>();

		voiceOverSource = AddAudio(null, false, false, 1.0f);
		soundEffects = AddAudio(null, false, false, 1.0f);
	}

	void Update()
	{
		checkVoiceOverSource();
	}

	void checkVoiceOverSource()
	{
		// Example with list [A, B]: the clip is null, so A plays; when A ends it is the head and
		// is removed, then B plays; when B ends the list is empty and playback stops.
		if(!voiceOverSource.isPlaying && currentClips.Count > 0)
		{
			if(voiceOverSource.clip == currentClips[0])
			{
				currentClips.RemoveAt(0);
			}
			if(currentClips.Count > 0)
			{
				voiceOverSource.clip = currentClips[0];
				voiceOverSource.Play();
			}
		}
	}

	public static void playAudioList(List<AudioClip> clips)
	{
		FWOBM_SoundManager soundManager = getFWOBMSoundManager();
		// Clearing the clip keeps the next check from treating the new list's first clip as
		// finished, so that clip plays instead of being dropped.
		soundManager.voiceOverSource.clip = null;
		soundManager.voiceOverSource.Stop();
		soundManager.currentClips = clips;
	}

	public void playSoundEffect(string effect)
	{
		soundEffects.clip = LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Sounds/" + effect) as AudioClip;
		soundEffects.Play();
	}

	public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol)
	{
		AudioSource newAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		return newAudio;
	}
}
