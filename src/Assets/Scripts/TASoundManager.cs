/*
 * Plays audio from a component on the main camera, loading clips from the folder in
 * TAConstants._SOUNDS, with extra helpers for letters, lights and delayed voice-over lists. Update
 * drains a voice-over queue one clip at a time. A separate effects source plays one effect at a
 * time, while one-shot effects overlap freely. initializeAudioSources has to run before the first
 * Update, since the queue check reads voiceOverSource without a null test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TASoundManager : MonoBehaviour {

	/// <summary>
	/// Pending voice-over clips; the head is the one playing or about to play.
	/// </summary>
	public List<AudioClip > currentClips;

	AudioSource voiceOverSource;
	AudioSource soundEffects;
	static Dictionary<string, int> hl;

    public static TASoundManager getSoundManager() {
		return Camera.main.GetComponent<TASoundManager>();
    }

	void Start() {
		
    }
	
	/// <summary>
	/// Adds two new AudioSource components to this object on each call.
	/// </summary>
	public void initializeAudioSources() {
		currentClips = new List<AudioClip>();
		voiceOverSource = AddAudio(null, false, false, 1.0f);
		soundEffects = AddAudio(null, false, false, 1.0f);

	}

	void Update() {
		checkVoiceOverSource();
	}
	/// <summary>
	/// Drops the head once it has finished and starts the next clip; queue [A, B] plays A, then B,
	/// then empties.
	/// </summary>
	void checkVoiceOverSource() {
		if(voiceOverSource.isPlaying == false) {
			if(currentClips.Count >0) {
			if(voiceOverSource.clip == currentClips[0]) {
					currentClips.RemoveAt(0);
				}
				if(currentClips.Count > 0) {
					voiceOverSource.clip = currentClips[0];
					voiceOverSource.Play();
				}
				else {
				}
			}
		}
	}
	
	/// <summary>
	/// Replaces the queue and stops the current clip so the next Update starts the new head.
	/// </summary>
	void playAudioList(List<AudioClip > clips) {
		if(clips != null) {
			if(clips.Count > 0) {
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
    /// Uses the single effects source, so each call cuts off the previous effect.
    /// </summary>
    public void playSoundEffect(string effect){
        StopCoroutine("soundCoroutine");
        soundEffects.clip = null;
        soundEffects.Stop();
		soundEffects.clip = loadSound(effect);
		soundEffects.Play();
        
	}

    /// <summary>
    /// Plays on a temporary source at the camera, so one-shots can overlap each other and the
    /// effects source.
    /// </summary>
    public void playOneShotEffect(string effect) {
        AudioClip clip = loadSound(effect);
        AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
    }

	
    public void playSoundEffectWithDelay(string effect ,float delay){
        StopCoroutine("soundCoroutine");
        StartCoroutine(soundCoroutine(effect, delay));
	}

    IEnumerator soundCoroutine(string effect, float delay)
    {
        yield return new WaitForSeconds(delay);
        playSoundEffect(effect);
    }
	
	///Play voiceOvers with delay
	public void playInstructionVoiceOversWithDelay(string[] voicerovers, float delay) {		
		// Nothing cancels this coroutine, so overlapping calls each replace the queue when their
		// delay ends, and the last to fire wins.
		StartCoroutine(soundCoroutineVO(voicerovers, delay));
	}

    IEnumerator soundCoroutineVO(string[] voiceovers, float delay)
    {
        // Clips are loaded only after the wait, then the whole list replaces whatever was queued.
        yield return new WaitForSeconds(delay);
        currentClips = new List<AudioClip>();
        for (int i = 0; i < voiceovers.Length; i++) currentClips.Add(loadSound(voiceovers[i]));
        playAudioList(currentClips);
    }
	
    AudioClip loadSound(string clipName) {
        // The as cast yields null when the asset is not an AudioClip, rather than throwing.
        return LoadLocalGame.getAssetAccordingToAvailableResource(string.Format(TAConstants._SOUNDS + "{0}", clipName)) as AudioClip;
    }
	

	/// <summary>
	/// Picks one of two tap clips with even odds.
	/// </summary>
	public void effectNickNackTap() {
        int randomEffect = Random.Range(0, 2);
		if(randomEffect == 0) {
			playSoundEffect("Oobloo_tap_08");
		}
        else
        {
			playSoundEffect("Oobloo_tap_10");
		}
	}

	public void effectBowAdjust() {
		playSoundEffect("Oobloo_bow_final");
	}
	public void effectHatSpin() {
		playSoundEffectWithDelay("Oobloo_hat_spin_final", 0.36666666666666666666666666666667f);
	}
	public void effectWrongTrace() {
		playSoundEffect("Wrong_08");
	}

	public void effectBubbleTrain() {
		playSoundEffect("bubble-train_02");
	}

	public void effectShapeLoad() {
		playOneShotEffect("Tracing_SFX_alphabet_appear_01");
	}
	
	public void playAbraCaDabra() {
		playSoundEffect("Tracing_VO_word_abracadabra");
	}
	
	/// <summary>
	/// For A to Z, queues the matching word voice-over after the delay and, straight away, plays an
	/// effect clip named by the letter itself. Any other name skips the voice-over but still tries
	/// the effect.
	/// </summary>
	public void playAlphabetObjectName(string name, float delay) {
		switch(name) {
		case "A":
			 StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_acrobat" }, delay));
			break;
		case "B":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_bear" }, delay));
			break;
		case "C":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_clown" }, delay));
			break;
		case "D":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_dog" }, delay));
			break;
		case "E":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_elephant" }, delay));
			break;
		case "F":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_fish" }, delay));
			break;
		case "G":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_gift" }, delay));
			break;
		case "H":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_horse" }, delay));
			break;
		case "I":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_Icky" }, delay));
			break;
		case "J":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_juggler" }, delay));
			break;
		case "K":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_kitten" }, delay));
			break;
		case "L":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_lion(New)" }, delay));
			break;
		case "M":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_magic" }, delay));
			break;
		case "N":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_nut" }, delay));
			break;
		case "O":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_Olly" }, delay));
			break;
		case "P":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_popcorn" }, delay));
			break;
		case "Q":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_queen" }, delay));
			break;
		case "R":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_ringmaster" }, delay));
			break;
		case "S":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_seal" }, delay));
			break;
		case "T":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_tiger" }, delay));
			break;
		case "U":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_umbrella" }, delay));
			break;		
		case "V":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_vest" }, delay));
			break;
		case "W":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_whistle" }, delay));
			break;
		case "X":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_xmark" }, delay));
			break;
		case "Y":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_yak" }, delay));
			break;
		case "Z":
             StartCoroutine(soundCoroutineVO(new string[] { "Tracing_VO_sounding_zebra" }, delay));
			break;
		}
		playSoundEffect(name);
	}
	
	public void effectTracingComplete() {
        int randomEffect = Random.Range(0, 2);
		if(randomEffect == 0) {
			playOneShotEffect("PreTracing_SFX_level_complete_01");
		}
		else {
			playOneShotEffect("PreTracing_SFX_level_complete_05");
		}
	}

	/// <summary>
	/// isFirst wins if both flags are set; middle points pick b or c with even odds, since
	/// Range(1,3) returns 1 or 2.
	/// </summary>
	public void effectLights(bool isFirst, bool isLast) {
		if (isFirst) {
			playOneShotEffect ("Tracing_SFX_Joining_Points04_a");
		} else if (isLast) {
			playOneShotEffect ("Tracing_SFX_JoiningPoints_04_d");
		} else {
            int randomEffect = Random.Range(1,3);
			if(randomEffect == 1)
				playOneShotEffect ("Tracing_SFX_JoiningPoints_04_b");
			else if(randomEffect == 2)
				playOneShotEffect("Tracing_SFX_JoiningPoints04_c");
		}
	}
	
	public void playIdleSound(string shapeType) {
        // Clearing the clip keeps the queue check from treating a freshly queued clip as already
        // finished.
        voiceOverSource.clip = null;
		voiceOverSource.Stop();
		currentClips = new List<AudioClip>();
        // Half the time feedback 7 plays; otherwise feedback 1 plays, or feedback 2 for
        // StraightLine and 4 for other shapes, each a quarter of the time.
        int randomEffect = Random.Range(0, 2);
        if (randomEffect == 0)
            currentClips.Add(loadSound("Tracing_VO_tracing_feedback_7"));
        else
        {
            int randomEffect2 = UnityEngine.Random.Range(0, 2);
            if (randomEffect2 == 0)
            {
                currentClips.Add(loadSound("Tracing_VO_tracing_feedback_1"));
            }
            else if(shapeType.Equals("StraightLine"))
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

	public void playCurtainUpVO() {
		// The delay is three times the last frame's duration, about 0.05 s at 60 frames per
		// second.
		playSoundEffectWithDelay("Tracing_SFX_circus_curtain", 3.0f*Time.deltaTime);
	}

	public void playWrongSound() {
        voiceOverSource.clip = null;
		voiceOverSource.Stop();
		currentClips = new List<AudioClip>( );
		currentClips.Add(loadSound("nono"));
		// The voice-over and the wrong-trace effect play together on separate sources.
		playAudioList(currentClips);
		effectWrongTrace();
	}

}
