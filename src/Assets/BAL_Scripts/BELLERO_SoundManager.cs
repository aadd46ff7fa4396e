/*
 * Plays voice-over clips in sequence and one-off effects through AudioSources added on demand to
 * this object. Static helpers fetch this component from Camera.mainCamera. playAudioList replaces
 * the clip queue and Update advances it whenever a_Source is idle. The sfx_Source clip field
 * serves as a busy flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BELLERO_SoundManager : MonoBehaviour {

	public AudioSource a_Source, sfx_Source;
	
	public List <AudioClip> currentClips;
	
	void Update()
	{
		if(sfx_Source != null && !sfx_Source.isPlaying)
		{
			sfx_Source.clip = null;
		}
		
		checkVoiceOverSource();
	}
	
	void checkVoiceOverSource()
	{
		if(a_Source == null ||  currentClips == null)
		{
			return;
		}
		
		if(!a_Source.isPlaying && currentClips.Count > 0)
		{
			// A clip equal to the head means the head has finished, so it is dropped. For [A, B],
			// the first idle tick plays A, the next drops A and plays B, and the last drops B and
			// leaves the queue empty.
			if(a_Source.clip == currentClips[0])
			{
				currentClips.RemoveAt(0);
			}
			if(currentClips.Count > 0)
			{
				a_Source.clip = currentClips[0];
				a_Source.Play();
			}
		}
	}
	
	public static void playAudioList(List <AudioClip> clips)
	{
		BELLERO_SoundManager soundMng = Camera.mainCamera.GetComponent<BELLERO_SoundManager>();
		if(soundMng.a_Source == null)
		{
			soundMng.a_Source = soundMng.AddAudio(null,false,false,1);
		}
		
		if(clips != null && clips.Count > 0)
		{
			// Clearing the clip keeps a new list that starts with the last played clip from being
			// dropped as already finished. The given list is kept and emptied in place.
			soundMng.a_Source.clip = null;
			soundMng.a_Source.Stop();
			soundMng.currentClips = clips;
		}
	}
	
	public static void stopAudioList()
	{
		BELLERO_SoundManager soundMng = Camera.mainCamera.GetComponent<BELLERO_SoundManager>();
		if(soundMng.a_Source != null)
		{
			soundMng.a_Source.clip = null;
			soundMng.a_Source.Stop();
		}
		soundMng.currentClips = null;
	}
	
	public static void playSFX(AudioClip _clip)
	{
		BELLERO_SoundManager soundMng = Camera.mainCamera.GetComponent<BELLERO_SoundManager>();
		
		if(soundMng.sfx_Source == null)
		{
			soundMng.sfx_Source = soundMng.AddAudio(null,false,false,1);
		}
		
		soundMng.sfx_Source.PlayOneShot(_clip);
	}
	
	public static IEnumerator soundWithDelay(float delay, AudioClip _clip)
	{
		BELLERO_SoundManager soundMng = Camera.mainCamera.GetComponent<BELLERO_SoundManager>();
		
		if(soundMng.sfx_Source == null)
		{
			soundMng.sfx_Source = soundMng.AddAudio(null,false,false,1);
		}
		
		// Setting the clip before the wait marks the source busy, so playWithDelay ignores calls
		// until Update clears the clip after playback. playSFX uses PlayOneShot and leaves the
		// flag alone.
		soundMng.sfx_Source.clip = _clip;
		yield return new WaitForSeconds(delay);
		soundMng.sfx_Source.clip = _clip;
		soundMng.sfx_Source.Play();
	}
	
	public static void playWithDelay(AudioClip _clip)
	{
		BELLERO_SoundManager soundMng = Camera.mainCamera.GetComponent<BELLERO_SoundManager>();
		
		if(soundMng.sfx_Source != null && soundMng.sfx_Source.clip != null)
		{
			return;
		}
		soundMng.StartCoroutine(soundWithDelay(0.05f,_clip));
	}
	
	public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol)
	{
		AudioSource newAudio = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		return newAudio;
	}
}
