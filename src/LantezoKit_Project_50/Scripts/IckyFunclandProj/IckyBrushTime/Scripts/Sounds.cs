/*
 * Plays a queue of voice-over clips one after another on a_Source, which is polled every frame.
 * Sound effects play as one-shots on a second source. Either source is added as a component when
 * first needed.
 */
using UnityEngine;
using System.Collections.Generic;

public class IckyBrushTime_Sounds : MonoBehaviour 
{	
	public AudioSource a_Source;
	public AudioSource sfx_Source;

	/// <summary>
	/// Voice-over queue; its head is the clip playing or about to play.
	/// </summary>
	public List<AudioClip> currentClips;
	public List<AudioClip> allAvailableSoundsList;


	void Update()
	{
		checkVoiceOverSource();
	}

	/// <summary>
	/// When a_Source is idle, a head matching the finished clip is dropped and the next head
	/// starts. For [A, B], A ends, A is removed and B plays; after B, the queue is empty.
	/// </summary>
	void checkVoiceOverSource()
	{
		if(a_Source == null)
		{	return;
		}

		if(!a_Source.isPlaying)
		{
			if(currentClips.Count > 0)
			{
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
	}
	
	/// <summary>
	/// Clearing the clip ensures the next check plays clips[0] instead of removing it. The caller's
	/// list is stored, so it is shortened as clips finish; a null or empty list changes nothing.
	/// </summary>
	public void playAudioList(List<AudioClip> clips)
	{
		if (a_Source == null)
		{	a_Source = AddAudio(null, false, false, 1.0f);
		}
		
		if(clips != null)
		{
			if(clips.Count >0)
			{
				a_Source.clip = null;
				a_Source.Stop();
				currentClips = clips;	
				
			}
		}
	}

	public void playSFX(AudioClip _clip)
	{
		if (sfx_Source == null)
			sfx_Source = AddAudio(null, false, false, 1.0f);

		sfx_Source.PlayOneShot(_clip);
	}
	
	/// <summary>
	/// Each call adds another AudioSource component.
	/// </summary>
	public AudioSource AddAudio (AudioClip clip, bool loop, bool playAwake, float vol)
	{
		AudioSource newAudio = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		return newAudio;
	}
	
	/// <summary>
	/// Indexes the inspector list; it needs at least three clips (0 hand, 1 apply paste, 2
	/// squeeze).
	/// </summary>
	public void playHandMovementSound()
	{
		playSFX(allAvailableSoundsList[0]);
	} 

	public void playPasteSqueezeSound()
	{
		playSFX(allAvailableSoundsList[2]);
	}


    public void playApplyPasteSound()
    {
        playSFX(allAvailableSoundsList[1]);
    }


    public void stopSfx()
    {
        if (sfx_Source != null) sfx_Source.Stop();
    }


    public bool isSoundPlaying()
    {
        if (sfx_Source != null && sfx_Source.isPlaying)
        {
            Debug.Log(sfx_Source.isPlaying);
            return true;
        }
        return false;
    }
}
