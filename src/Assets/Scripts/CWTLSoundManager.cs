/*
 * Plays game audio from a component on the main camera through two sources added by
 * initializeAudioSources. The voice-over source is fed from a clip queue that Update drains one
 * clip at a time. On the effects source, each new effect cuts off the previous one, while one-shot
 * effects bypass both sources and can overlap. Clips load by name from the CWTracingLines/Sounds
 * folder.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CWTLSoundManager: MonoBehaviour 
{
	public List<AudioClip> currentClips;
	
	AudioSource voiceOverSource;
	AudioSource soundEffects;
	
	public static CWTLSoundManager getSoundManager() 
	{
		return Camera.main.GetComponent<CWTLSoundManager>();
    }
	
	void Start() {
	
    }
	
	public void initializeAudioSources() {
		currentClips = new List<AudioClip>();
		voiceOverSource = AddAudio(null, false, false, 1.0f);
		soundEffects = AddAudio(null, false, false, 1.0f);
	}
	
	void Update() 
	{
		checkVoiceOverSource();
	}
	/// <summary>
	/// When the voice-over source is idle, the head of the queue is dropped if it is the clip that
	/// just finished, then the next clip starts; with queue [A, B], A plays, then B, then the queue
	/// empties.
	/// </summary>
	void checkVoiceOverSource() 
	{
		if(voiceOverSource != null)
		{
			if(voiceOverSource.isPlaying == false) 
			{
				if(currentClips.Count > 0) 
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
					else 
					{
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Stops the current voice-over and swaps in the new queue; the next Update starts its first
	/// clip.
	/// </summary>
	void playAudioList(List<AudioClip> clips) 
	{
		if(clips != null) 
		{
			if(clips.Count > 0) 
			{
				voiceOverSource.Stop();
				currentClips = clips;
			}
		}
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
	
	/// <summary>
	/// Reuses the single effects source, so a new effect stops whatever effect was playing.
	/// </summary>
	public void playSoundEffect(string effect)
	{
		StopCoroutine("soundCoroutine");
		soundEffects.clip = null;
		soundEffects.Stop();
		soundEffects.clip = loadSound(effect);
		soundEffects.Play();
	}

	public void playOneShotEffect(string effect) 
	{
		AudioClip clip = loadSound(effect);
		// PlayClipAtPoint plays on a temporary source at the camera, so these effects overlap.
		AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
	}

	public void playSoundEffectWithDelay(string effect ,float delay)
	{
		StopCoroutine("soundCoroutine");
		StartCoroutine(soundCoroutine(effect, delay));
	}

	IEnumerator soundCoroutine(string effect, float delay)
	{
		yield return new WaitForSeconds(delay);
		playSoundEffect(effect);
	}
	
	AudioClip loadSound(string clipName) 
	{
		return (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(string.Format("CWTracingLines/Sounds/{0}", clipName));
	}
	
	
	public void effectNickNackTap() 
	{
        // The integer Random.Range excludes its upper bound, giving 0 or 1 with even odds.
        int randomEffect = Random.Range(0, 2);
		if(randomEffect == 0) 
		{
			playSoundEffect("Oobloo_tap_08");
		}
		else 
		{
			playSoundEffect("Oobloo_tap_10");
		}
	}

	public void effectBowAdjust() 
	{
		playSoundEffect("Oobloo_bow_final");
	}
	public void effectHatSpin() 
	{
		playSoundEffectWithDelay("Oobloo_hat_spin_final", 0.36666666666666666666666666666667f);
	}
	public void effectWrongTrace() 
	{
		playSoundEffect("Wrong_08");
	}

	public void effectBubbleTrain() 
	{
		playSoundEffect("bubble-train_02");
	}

	public void effectShapeLoad() 
	{
		playOneShotEffect("Alphabet_appear_01");
	}

	public void effectTracingComplete() 
	{
        int randomEffect = Random.Range(0, 2);
		if(randomEffect == 0) 
		{
			playOneShotEffect("PreTracing_SFX_level_complete_01");
		}
		else 
		{
			playOneShotEffect("PreTracing_SFX_level_complete_05");
		}
	}
	
	public void playIdleSound(string shapeType) 
	{
        // Clearing the clip first keeps the queue check from mistaking a newly queued clip for one
        // that already finished.
        voiceOverSource.clip = null;
		voiceOverSource.Stop();
		currentClips = new List<AudioClip>();
        // Half the time feedback 7 plays; otherwise feedback 1 or a shape-dependent clip plays,
        // each a quarter of the time.
        int randomEffect = UnityEngine.Random.Range(0, 2);
        if (randomEffect == 0)
            currentClips.Add(loadSound("tracing_feedback_7"));
        else
        {
            int randomEffect2 = UnityEngine.Random.Range(0, 2);
            if (randomEffect2 == 0)
            {
                currentClips.Add(loadSound("tracing_feedback_1"));
            }
            else if (shapeType.Equals("StraightLine"))
            {
                currentClips.Add(loadSound("tracing_feedback_2"));
            }
            else
            {
                currentClips.Add(loadSound("tracing_feedback_4"));
            }
        }
		playAudioList(currentClips);
	}

	public void playWrongSound() 
	{
        voiceOverSource.clip = null;
		voiceOverSource.Stop();
		currentClips = new List<AudioClip>( );
		currentClips.Add(loadSound("nono"));
		// The voice-over and the wrong-trace effect play together on separate sources.
		playAudioList(currentClips);
		effectWrongTrace();
	}
}
