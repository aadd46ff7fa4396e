/*
 * Plays audio through two AudioSources. A voice-over source works through a queue one clip at a
 * time, advanced from Update; an effects source plays one-shot clips. Each source is added to this
 * object on first use if not assigned. Named methods pick clips by fixed position in
 * allAvailableSoundsList, so the list's order decides what each name plays, and an index past its
 * end throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class IckyBathtime_SoundManager : MonoBehaviour {
	
	
	public AudioSource a_Source;
	public AudioSource sfx_Source;
	
	public List<AudioClip> currentClips = new List<AudioClip>();
	public List<AudioClip> allAvailableSoundsList = new List<AudioClip>();
	
	void Update (){
		checkVoiceOverSource();
	}
	//To check the voiceover audioSource
	void checkVoiceOverSource(){
		
		if(a_Source == null)	{
			return;
		}
		
		// With the source idle, the head is dropped if it is the clip just played, then the next
		// starts. Queue [A, B] after A ends plays B; after B ends the queue empties and playback
		// stops.
		if(!a_Source.isPlaying && currentClips.Count > 0){
			
			if(a_Source.clip == currentClips[0]){
				currentClips.RemoveAt(0);
			}
			
			if(currentClips.Count > 0){
				a_Source.clip = currentClips[0];
				a_Source.Play();				
			}
		}
	}
	
	
	//put the clips into the currentClips List
	public void playAudioList(List<AudioClip> clips){
		
		if(a_Source == null)	{
			a_Source = AddAudio(null, false, false, 1f);
		}
		
		if(clips != null && clips.Count > 0){
			// Clearing the clip means the next Update finds a head that doesn't match and plays it
			// first. The list is copied, and a null or empty list leaves the current queue as it
			// is.
			a_Source.clip = null;
			a_Source.Stop();
			currentClips = new List<AudioClip>(clips);
		}
	}
	
	
	
	//a one-shot play, useful for instant feedback clips (clicks, chimes, etc)
	public void playSFX(AudioClip _clip){
		
		if(sfx_Source == null)	{
			sfx_Source = AddAudio(null, false, false, 1f);
		}
		
		// PlayOneShot lets clips overlap on one source; every named method uses it, bypassing the
		// queue.
		sfx_Source.PlayOneShot(_clip);
	}
	
	//a helper method, useful if you ever wanna add/modify AudioSources from script
	public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol) {
		AudioSource newAudio = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
		newAudio.clip = clip; 
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol; 
		return newAudio as AudioSource;
	}
	
	public void playSteamTapSound()
	{
		playSFX(allAvailableSoundsList[39]);
	}
	
	public void playTeethChatterSound()
	{
		playSFX(allAvailableSoundsList[9]);
	}
	
	public void playShowerSFX()
	{
		playSFX(allAvailableSoundsList[11]);
	}
	
	public void playShowerButtonTapSFX()
	{
		playSFX(allAvailableSoundsList[38]);
	}
	
	
	public void playHotWaterButtonPressVO()
	{
		playSFX(allAvailableSoundsList[8]);
	}
	
	public void coldWaterButtonPressedSFX()
	{
		playSFX(allAvailableSoundsList[42]);
	}
	
	public void playScrubbingSFX()
	{
		playSFX(allAvailableSoundsList[43]);
	}
	
	public void playShampooingSFX()
	{
		playSFX(allAvailableSoundsList[44]);
	}
	
	public void playTeddybearTapSFX()
	{
		playSFX(allAvailableSoundsList[41]);
	}
	
	//Sounds for Animation
	
	public void playVoiceOverForAnimation(string animType)
	{		
		// Exact, case-sensitive keys in separate ifs; an unknown key plays nothing, and keys with
		// several clips start them all at once, overlapping rather than in sequence.
		if(animType == "Intro")
		{
			playSFX(allAvailableSoundsList[16]);
			playSFX(allAvailableSoundsList[17]);
		}
		
		if(animType == "Gurgle")
		{
			playSFX(allAvailableSoundsList[18]);
			playSFX(allAvailableSoundsList[19]);
		}
			
		if(animType == "Spliting")
		{
			playSFX(allAvailableSoundsList[20]);
			playSFX(allAvailableSoundsList[21]);
			playSFX(allAvailableSoundsList[22]);
		}
		
		if(animType == "Curtains")
		{
			playSFX(allAvailableSoundsList[12]);
		}
		
		if(animType == "Cold Water")
		{
			playSFX(allAvailableSoundsList[37]);
		}
		
		if(animType == "Hot Water")
		{
			playSFX(allAvailableSoundsList[14]);
		}
		
		if(animType == "Steam")
		{
			playSFX(allAvailableSoundsList[25]);
		}
		
		if(animType == "Teddy")
		{
			playSFX(allAvailableSoundsList[26]);
		}
		
		if(animType == "Towel Not now")
		{
			playSFX(allAvailableSoundsList[32]); 
		}
		
		if(animType == "CleanUp")
		{
			playSFX(allAvailableSoundsList[27]);
		}
		
		if(animType == "Shampoo")
		{
			playSFX(allAvailableSoundsList[30]);
		}
		
		if(animType == "Turn On Water")
		{
			playSFX(allAvailableSoundsList[33]);
		}
		
		if(animType == "After Chain Pulled")
		{
			playSFX(allAvailableSoundsList[3]);   
		}
		
		if(animType == "Ooo Ooo")
		{
			playSFX(allAvailableSoundsList[0]);
		}
		
		if(animType == "Icky Falls")
		{
			playSFX(allAvailableSoundsList[1]);	
		}
		
		if(animType == "open curtains")
		{
			playSFX(allAvailableSoundsList[5]);
		}
		
		if(animType == "Icky Dance")
		{
			playSFX(allAvailableSoundsList[2]);
		}
		
		if(animType == "Icky Dried")
		{
			playSFX(allAvailableSoundsList[7]);
		}
		
		if(animType == "3rd Shampoo")
		{
			playSFX(allAvailableSoundsList[6]);
		}
	
	}
}
