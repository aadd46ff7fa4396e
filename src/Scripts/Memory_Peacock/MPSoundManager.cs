/*
 * The component is found through the main camera. In Awake it adds two audio sources: one for
 * queued voice-overs and one for sound effects. The voice-over methods replace the queue and stop
 * the voice source, and then Update plays the queued clips in order. Effects start at once on
 * their own source, so they can overlap the voice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MPSoundManager : MonoBehaviour {
    private AudioSource voiceOverSource;
    private AudioSource soundEffects;

    public List<AudioClip> currentClips;

    public static MPSoundManager getSoundManager()
    {
        // GetComponent returns null if the main camera has no MPSoundManager.
        return Camera.main.GetComponent<MPSoundManager>();
    }

    void Awake () {
        currentClips = new List<AudioClip>();

        voiceOverSource = this.AddAudio(null, false, false, 1.0f);
        soundEffects = this.AddAudio(null, false, false, 1.0f);
    }
    
    void Update () {
        checkVoiceOverSource();
    }

    void checkVoiceOverSource()
    {
        // Example: with the queue [A, B] and an empty source, A does not match the source's clip,
        // so A starts. When A ends it matches and is removed, and B plays. When B ends it is
        // removed too, and the queue is empty.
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

    void playAudioList(List<AudioClip> clips)
    {
        // The clip is cleared so that a new list starting with the clip that just played is not
        // mistaken for finished and skipped.
        voiceOverSource.clip = null;
        voiceOverSource.Stop();
        // The list is kept by reference, which is why each caller builds a fresh list.
        currentClips = clips;
    }

    public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol)
    {
        // Each call adds another AudioSource component to this object.
        AudioSource newAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        newAudio.clip = clip;
        newAudio.loop = loop;
        newAudio.playOnAwake = playAwake;
        newAudio.volume = vol;
        return newAudio;
    }

    AudioClip loadSound(string clipName)
    {
        return (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(string.Format("JWMemoryPeacock/Sounds/{0}", clipName));
    }

    public void playSoundEffect(string effect)
    {
        // A new effect replaces any effect still playing on this source.
        soundEffects.clip = loadSound(effect);
        soundEffects.Play();
    }

    public void playSoundEffectWithDelay(string effect, float delay)
    {
        StartCoroutine(soundCoroutine(effect, delay));
    }

    IEnumerator soundCoroutine(string effect, float delay)
    {
        yield return new WaitForSeconds(delay);
        playSoundEffect(effect);
    }

    // "find the pairs" (preview 1: the peacocks also hop around).
    public void playInstructionSound(int preview)
    {
        List<AudioClip> clips = new List<AudioClip>();
        // Preview 1 picks the "pairs_all_todo_2" instruction; any other value picks
        // "pairs_all_todo_2_same".
        clips.Add(loadSound(preview == 1 ? "pairs_all_todo_2" : "pairs_all_todo_2_same"));
        clips.Add(loadSound("word_letters"));
        playAudioList(clips);
    }

    // The letter of the peacock just opened.
    public void playFindLetterSound(string letter, int preview)
    {
        List<AudioClip> clips = new List<AudioClip>();
        // The letter is lowercased, so "A" loads "letter_a".
        clips.Add(loadSound(string.Format("letter_{0}", letter.ToLower())));
        playAudioList(clips);
    }

    public void playRightSound()
    {
        List<AudioClip> clips = new List<AudioClip>();
        // The integer Random.Range excludes 7, so one of all_correct_1 to all_correct_6 plays.
        clips.Add(loadSound(string.Format("all_correct_{0}", UnityEngine.Random.Range(1, 7))));
        playAudioList(clips);
    }

    public void playWrongSound()
    {
        List<AudioClip> clips = new List<AudioClip>();
        clips.Add(loadSound("all_wrong_2"));
        playAudioList(clips);
    }
}
