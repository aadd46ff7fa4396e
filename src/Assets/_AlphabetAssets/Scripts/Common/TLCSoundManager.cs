/*
 * Plays game audio through two sources it adds to its own GameObject: a voice-over source fed from
 * a clip queue, and an effects source where each new effect cuts off the last. Callers fill
 * currentClips and pass it to playAudioList, and Update starts each queued clip once the previous
 * one has ended. initializeAudioSources must run before any playing method, since those methods
 * use the sources it creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TLCSoundManager : MonoBehaviour
{
	/// <summary>
	/// Voice-over queue. Its head is removed only after it has played to the end.
	/// </summary>
	public List<AudioClip> currentClips ;

	AudioSource voiceOverSource;
	AudioSource soundEffects;

	/// <summary>
	/// Needs this component on the camera tagged MainCamera, because GetComponent returns null when
	/// it is absent.
	/// </summary>
	public static TLCSoundManager getSoundManager()
	{
		
		return Camera.main.GetComponent<TLCSoundManager>();
	} 
	
	void Start () 
	{	

	}

	public void initializeAudioSources()
	{
		currentClips = new List<AudioClip>();
		
		voiceOverSource = AddAudio(null, false, false, 1.0f);
		soundEffects = AddAudio(null, false, false, 1.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		checkVoiceOverSource();
	}

	void checkVoiceOverSource()
	{
		// Acts only when the source is idle and clips are queued. Example: with queue [A, B] and
		// no clip set, A plays. When A ends, the clip equals the head, so A is dropped and B
		// plays. When B ends, the queue empties and nothing more plays.
		if (voiceOverSource != null && !voiceOverSource.isPlaying && currentClips.Count > 0)
		{
			if(voiceOverSource.clip == currentClips[0])
			{
				currentClips.RemoveAt(0);
			}

			if(currentClips.Count > 0)
			{
				voiceOverSource.clip = currentClips[0];
				voiceOverSource.Play ();  
			}
			else
			{}
		}
	}
	
	/// <summary>
	/// Stopping the source lets the next Update start the new list at once. A null or empty list
	/// leaves the queue as it was.
	/// </summary>
	void playAudioList(List<AudioClip> clips)
	{
		if (clips!= null && clips.Count > 0)
		{
			if (voiceOverSource != null){
				voiceOverSource.Stop ();
			}
			currentClips = clips;
		}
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
	
	public void playSoundEffect(string effect)
	{
		StopCoroutine("soundCoroutine");
		 
		soundEffects.clip = null;
		soundEffects.Stop();
		
		soundEffects.clip = loadSound(effect);
		soundEffects.Play();
        
    }
	
	
	
	
	/// <summary>
	/// PlayClipAtPoint uses a temporary source at the camera, so this sound can overlap both other
	/// sources.
	/// </summary>
	public void playOneShotEffect(string effect)
	{
		AudioClip clip = loadSound(effect);
		AudioSource.PlayClipAtPoint(clip,Camera.main.transform.position);
	}
	
	
	
	
	public void playSoundEffectWithDelay(string effect, float delay)
	{
		StopCoroutine("soundCoroutine");
		StartCoroutine(soundCoroutine(effect,delay));
	}
	

	IEnumerator soundCoroutine(string effect, float delay)
	{
		yield return new WaitForSeconds(delay);
		playSoundEffect(effect);
	}
	
	public void playInstructionVoiceOversWithDelay(string[] voicerovers, float delay)
	{
		StartCoroutine(soundCoroutineVO(voicerovers, delay));
	}
	
	IEnumerator soundCoroutineVO(string[] voiceovers, float delay)
	{
		yield return new WaitForSeconds(delay);
		currentClips = new List<AudioClip>();
		for(int i = 0 ; i < voiceovers.Length ; i++)
		{
			currentClips.Add(loadSound(voiceovers[i]));
		}
		playAudioList(currentClips);
	}
	
	/// <summary>
	/// The as cast yields null when the loaded asset is not an AudioClip.
	/// </summary>
	AudioClip loadSound(string clipName)
	{
		string path = string.Format(TLCConstants._SOUNDS + "{0}",clipName);
		return LoadLocalGame.getAssetAccordingToAvailableResource(path) as AudioClip;
		
		
	}
	
	// sound effects functions
	
	public void effectNickNackTap()
	{
		// Int Random.Range excludes its upper bound, so rand is 0 or 1.
		int rand = UnityEngine.Random.Range(0,2);
		if(rand == 0 )
		{
			playSoundEffect("Oobloo_tap_08");
		}
		else if(rand == 1)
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
		playSoundEffectWithDelay("Oobloo_hat_spin_final",(0.36666667f));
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
		playOneShotEffect("Tracing_SFX_alphabet_appear_01");
	}
	
	public void playAbraCaDabra()
	{
		playSoundEffect("Tracing_VO_word_abracadabra");
	}
	
	public void effectTracingComplete()
	{
		int rand = UnityEngine.Random.Range(0,2);
		if(rand == 0 )
		{
			playOneShotEffect("PreTracing_SFX_level_complete_01");
		}
		else if(rand == 1)
		{
			playOneShotEffect("PreTracing_SFX_level_complete_05");
		}
	}
	
	public void effectLights(bool isFirst, bool isLast)
	{
		if(isFirst)
		{
			playOneShotEffect("Tracing_SFX_Joining_Points04_a");
		}
		else if(isLast)
		{
			playOneShotEffect("Tracing_SFX_JoiningPoints_04_d");
		}
		else
		{
			int rand = UnityEngine.Random.Range(1,3);
			if(rand == 1)
			{

				playOneShotEffect("Tracing_SFX_JoiningPoints_04_b");			
			}
			else if(rand == 2)
			{
				playOneShotEffect("Tracing_SFX_JoiningPoints04_c");
			}
		}
	}
	
	
	/// <summary>
	/// Clearing the clip first makes the next Update treat the new head as unplayed, so the queue
	/// starts from its first clip.
	/// </summary>
	public void playIdleSound(string shapeType, bool isLowerCase, string alphabetName)
	{
		voiceOverSource.clip = null;
		voiceOverSource.Stop();
		currentClips = new List<AudioClip>();
		// rand is 0, 1 or 2. Case 1 needs a non-null alphabetName; for example, b loads letter_B.
		// In case 2, half the time feedback 1 plays; otherwise a StraightLine shape gets feedback
		// 2 and any other shape gets feedback 4.
		int rand = UnityEngine.Random.Range(0,3);
		if(rand == 0) 
		{
			currentClips.Add(loadSound("Tracing_VO_tracing_feedback_7"));
		}
		else if(rand == 1) 
		{
			if(isLowerCase)
			{
				currentClips.Add(loadSound("tracing_intro_2"));
				currentClips.Add(loadSound("letter_type_small"));
				currentClips.Add(loadSound("letter_"+alphabetName.ToUpper()));
			}
			else
			{
				currentClips.Add(loadSound("tracing_intro_2"));
				currentClips.Add(loadSound("letter_type_big"));
				currentClips.Add(loadSound("letter_"+alphabetName.ToUpper()));
			}
		}
		else
		{
			int rand1 = UnityEngine.Random.Range(0,2);
			if(rand1 == 0) 
			{
				currentClips.Add(loadSound("Tracing_VO_tracing_feedback_1"));
			}
			else if(shapeType != null && shapeType.Equals("StraightLine")) 
			{
				currentClips.Add(loadSound("Tracing_VO_tracing_feedback_2"));
			}
			else 
			{
				currentClips.Add(loadSound("Tracing_VO_tracing_feedback_4"));
			}
			
		}
		playAudioList(currentClips);
	}
	
	public void playCurtainUpVO()
	{
		// The delay is three times the last frame's duration, for example about 0.05 seconds at 60
		// frames per second.
		playSoundEffectWithDelay("Tracing_SFX_circus_curtain",3*Time.deltaTime);
	}
	
	public void playWrongSound()
	{
		voiceOverSource.clip = null;
		voiceOverSource.Stop();
		currentClips = new List<AudioClip>();
		currentClips.Add(loadSound("nono"));
		playAudioList(currentClips);
		effectWrongTrace();
	}
}
