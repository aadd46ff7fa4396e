/*
 * Plays game audio from JWMatchingQuantities/Sounds through two AudioSources added in Start: one
 * for single sound effects and one for a queue of voice-over clips. Each play method stops the
 * voice-over, builds a fresh queue from the mode, the preview value and sometimes a random pick,
 * and hands it over. Update then plays the queue clip by clip. Other scripts find the instance
 * through getSoundManager, which needs this component on the main camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MQSoundManager : MonoBehaviour {
    private AudioSource voiceOverSource;
    private AudioSource soundEffects;

    /// <summary>
    /// Voice-over queue; its head is the clip playing or about to play.
    /// </summary>
    public List<AudioClip> currentClips;

    public static MQSoundManager getSoundManager()
    {
        return Camera.main.GetComponent<MQSoundManager>();
    }

    // Use this for initialization
    void Start () {
        // Replaces any inspector-assigned list so the queue starts empty.
        currentClips = new List<AudioClip>();

        voiceOverSource = this.AddAudio(null, false, false, 1.0f);
        soundEffects = this.AddAudio(null, false, false, 1.0f);
    }
    
    // Update is called once per frame
    void Update () {
        checkVoiceOverSource();
    }

    /// <summary>
    /// Runs every frame. Once the voice-over is silent, a head equal to the source's clip counts as
    /// finished and is dropped, then the new head plays. E.g. for [A, B], A plays; when A ends it
    /// is removed and B plays; when B ends the queue empties and polling idles.
    /// </summary>
    void checkVoiceOverSource()
    {
        if (!voiceOverSource.isPlaying && currentClips.Count > 0)
        {
            if (voiceOverSource.clip == currentClips[0])
            {
                currentClips.RemoveAt(0);
            }
            if (currentClips.Count > 0)
            {
                voiceOverSource.clip = currentClips[0];
                voiceOverSource.Play();
            }
        }
    }

    /// <summary>
    /// Ignores null or empty lists; callers pass currentClips itself, so the assignment keeps the
    /// same list.
    /// </summary>
    void playAudioList(List<AudioClip> clips)
    {
        if (clips != null && clips.Count > 0)
        {
            voiceOverSource.Stop();
            currentClips = clips;
        }
    }

    /// <summary>
    /// Each call adds another AudioSource to this GameObject and returns it configured.
    /// </summary>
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
    /// Swapping the clip cuts off any effect still playing.
    /// </summary>
    public void playSoundEffect(string effect)
    {
        soundEffects.clip = loadSound(effect);
        soundEffects.Play();
    }

    public void playSoundEffectWithDelay(string effect, float delay)
    {
        StartCoroutine(soundCoroutine(effect, delay));
    }

    /// <summary>
    /// WaitForSeconds counts scaled game time before the effect plays.
    /// </summary>
    IEnumerator soundCoroutine(string effect, float delay)
    {
        // suspend execution for the given delay
        yield return new WaitForSeconds(delay);
        playSoundEffect(effect);
    }

    AudioClip loadSound(string clipName)
    {
        return (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(string.Format("JWMatchingQuantities/Sounds/{0}", clipName));
    }

    public void playInstructionSound(int preview, int allpersistantmode)
    {
        // Clearing the clip stops the first queued clip from being taken as already played when it
        // equals the last clip.
        voiceOverSource.clip = null;
        voiceOverSource.Stop();
        currentClips = new List<AudioClip>();
        // Mode 0 and other modes use different clip names. A preview other than 0, 1 or 2 leaves
        // the queue empty, so nothing plays.
        if(allpersistantmode == 0){
        if (preview == 0)
        {
            currentClips.Add(loadSound("pairs_all_todo_2_same"));
            currentClips.Add((loadSound("word_number")));
        }


        if (preview == 1)
        {
            currentClips.Add((loadSound("pairs_all_todo_2_same")));
            currentClips.Add((loadSound("word_fish")));
        }
        if (preview == 2)
        {
            currentClips.Add((loadSound("pairs_quant_todo_2")));
        }
        playAudioList(currentClips);
      }else
        {
            if (preview == 0)
            {
                currentClips.Add(loadSound("pairs_all_todo_2"));
                currentClips.Add((loadSound("word_numbers")));
            }


            if (preview == 1)
            {
                currentClips.Add((loadSound("all_quant_equiv_todo_1")));
                currentClips.Add((loadSound("word_fish")));
            }
            if (preview == 2)
            {
                currentClips.Add((loadSound("pairs_quant_todo_2")));
            }
            playAudioList(currentClips);
        }
    }

    /// <summary>
    /// Preview 0 names the wrong number through number_{_name}; otherwise num 1 or 2 picks one
    /// clip, and any other num leaves silence.
    /// </summary>
    public void playWrongSound(int preview, int num, string _name)
    {
        voiceOverSource.clip = null;
        voiceOverSource.Stop();
        currentClips = new List<AudioClip>();
        int rand = UnityEngine.Random.Range(1, 4);
        if (preview == 0)
        {
            currentClips.Add(loadSound("all_number_wrong_1"));
            currentClips.Add((loadSound(string.Format("number_{0}", _name))));
        }
        else
        {
            if (num == 1) { currentClips.Add((loadSound("all_quant_lesss_1"))); }
            if (num == 2) { currentClips.Add((loadSound("all_quant_more_2"))); }
            
        }
        playAudioList(currentClips);
    }

    public void playRightSound()
    {
        voiceOverSource.clip = null;
        voiceOverSource.Stop();
        currentClips = new List<AudioClip>();
        // The int overload excludes the max, giving all_correct_1 through all_correct_6.
        int rand = UnityEngine.Random.Range(1, 7);
        currentClips.Add(loadSound(string.Format("all_correct_{0}",rand)));
        playAudioList(currentClips);
    }


     public void celebrationSound()
     {
        voiceOverSource.clip = null;
        voiceOverSource.Stop();
        currentClips = new List<AudioClip>();
        currentClips.Add(loadSound("celebration"));
        playAudioList(currentClips);
     }

    /// <summary>
    /// Every branch queues number_{_name}, followed by word_fish when preview is not 0. With
    /// modeNum 0, a draw of 0-4 below 2 (two chances in five) puts a lead-in clip first. The
    /// lead-in's name differs between persistent mode 0 and other modes.
    /// </summary>
    public void playFindLetterSound(string _name, int preview, int modeNum, int allpersistantmode)
    {
        voiceOverSource.clip = null;
        voiceOverSource.Stop();
        currentClips = new List<AudioClip>();
        if(allpersistantmode == 0){
        if (preview == 0)
        {
            if (modeNum == 0)
            {
                int randomChoice = UnityEngine.Random.Range(0, 5);
                if (randomChoice < 2)
                {
                    currentClips.Add(loadSound("pairs_quant_num_feedback_1_match"));
                    currentClips.Add((loadSound(string.Format("number_{0}", _name))));
                }else{
                    currentClips.Add((loadSound(string.Format("number_{0}", _name))));
                }
            }
            else {
                currentClips.Add((loadSound(string.Format("number_{0}", _name))));
            }
        }
        else
        {
            if (modeNum == 0)
            {
                int randomChoice = UnityEngine.Random.Range(0, 5);
                if (randomChoice < 2)
                {
                    currentClips.Add(loadSound("pairs_quant_equiv_feeback_2_match"));
                    currentClips.Add((loadSound(string.Format("number_{0}", _name))));
                    currentClips.Add(loadSound(string.Format("word_fish")));
                }else{
                     currentClips.Add((loadSound(string.Format("number_{0}", _name))));
                    currentClips.Add(loadSound(string.Format("word_fish")));
                }
            }
            else {
                
                currentClips.Add((loadSound(string.Format("number_{0}", _name))));
                currentClips.Add(loadSound(string.Format("word_fish")));
            }
            
        }

        playAudioList(currentClips); }else
        {
            if (preview == 0)
            {
                if (modeNum == 0)
                {
                    int randomChoice = UnityEngine.Random.Range(0, 5);
                    if (randomChoice < 2)
                    {
                        currentClips.Add(loadSound("pairs_quant_num_feedback_1"));
                        currentClips.Add((loadSound(string.Format("number_{0}", _name))));
                    }
                    else
                    {
                        currentClips.Add((loadSound(string.Format("number_{0}", _name))));
                    }
                }
                else
                {
                    currentClips.Add((loadSound(string.Format("number_{0}", _name))));
                }
            }
            else
            {
                
                if (modeNum == 0)
                {
                    int randomChoice = UnityEngine.Random.Range(0, 5);
                    if (randomChoice < 2)
                    {
                        currentClips.Add(loadSound("pairs_quant_equiv_feeback_2"));
                        currentClips.Add((loadSound(string.Format("number_{0}", _name))));
                        currentClips.Add(loadSound(string.Format("word_fish")));
                    }
                    else
                    {
                        currentClips.Add((loadSound(string.Format("number_{0}", _name))));
                        currentClips.Add(loadSound(string.Format("word_fish")));
                    }
                }
                else
                {
                    
                    currentClips.Add((loadSound(string.Format("number_{0}", _name))));
                    currentClips.Add(loadSound(string.Format("word_fish")));
                }
            }

            playAudioList(currentClips);
        }
    }

}
