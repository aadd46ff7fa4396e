using UnityEngine;
using System.Collections.Generic;

/***************
* 
* 	Script is attached to Main Camera GameObject
* 	Script is responsible to put specific sound on specific AudioSource..
* 	Prepare a list of voice overs which is to be played one by one and plays them..
* 
*  ***********/

public class CW_SoundManager : MonoBehaviour {
	
	public AudioSource a_Source, sfx_Source;			// Cache for AudioSource which is attached to the Main Camera 
	
	public List<AudioClip> currentClips;
	
	void Update(){
		checkVoiceOverSource();
	}
	/// <summary>
	/// Plays the queue one clip at a time: once the source stops on the head clip, the head is
	/// dropped and the next one starts.
	/// </summary>
	void checkVoiceOverSource(){
		if(a_Source == null || currentClips == null) return;
		if(!a_Source.isPlaying && currentClips.Count > 0){
			// playAudioList clears the clip, so the first clip of a new list is not dropped before
			// it plays.
			if(a_Source.clip == currentClips[0]){
				currentClips.RemoveAt(0);
			}
			if(currentClips.Count > 0){
				a_Source.clip = currentClips[0];
				a_Source.Play();
			}
		}
	}
	
	public static void playAudioList(List<AudioClip> clips){
		
		CW_SoundManager soundManager = Camera.mainCamera.GetComponent<CW_SoundManager>();

		if(soundManager.a_Source == null){			//	If Source Is Null then add it..
			soundManager.a_Source = soundManager.AddAudio(null, false, false, 1f);
		}

		// A null or empty list leaves the current queue playing.
		if(clips != null && clips.Count > 0){
			soundManager.a_Source.clip = null; 
			soundManager.a_Source.Stop();
			// Stored by reference, so the caller's list is emptied as clips finish.
			soundManager.currentClips = clips;
		}
		
	}
	public static void stopAudioList(){
		CW_SoundManager soundManager = Camera.mainCamera.GetComponent<CW_SoundManager>();
		// Expects playAudioList to have created a_Source already.
		soundManager.a_Source.clip = null; 
		soundManager.a_Source.Stop();
		soundManager.currentClips = null;
	}
	
	public static void playSFX(AudioClip _clip){
		CW_SoundManager soundManager = Camera.mainCamera.GetComponent<CW_SoundManager>();

		
		if(soundManager.sfx_Source == null){
			soundManager.sfx_Source = soundManager.AddAudio(null, false, false, 1f);
		}

		// Effects overlap on their own source and never interrupt the voice over queue.
		soundManager.sfx_Source.PlayOneShot(_clip);
	}
	
	
	public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol) {
      	AudioSource newAudio = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
	    newAudio.clip = clip; 
		newAudio.loop = loop; 
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		return newAudio;
	}
	
}
