/*
 * Builds and plays spoken voice-prompt sequences for the pollen-sharing math game. It picks the
 * clips from the current skill name, the level, and the bee and pollen counts read from
 * PD_DataManager.SharedInstance. Each clip path is loaded through
 * LoadLocalGame.getAssetAccordingToAvailableResource. Single clips go to
 * BELLERO_SoundManager.playSFX, and ordered lists go to BELLERO_SoundManager.playAudioList, so the
 * order of a list is the speaking order. Spoken numbers are separate PD_number_ files, named by
 * the integer, and are spliced between phrase clips. A static instance set in Awake serves other
 * scripts, and a repeating Invoke timer replays the wrong-attempt prompt while the player is idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PD_SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance that woke last, so with several instances the last one wins. It
    /// is null before any Awake and after DestroySharedInstance.
    /// </summary>
    private static PD_SoundManager _singleton = null;

    /// <summary>
    /// Supplies currentSkillName to PlayWrongAttempSound and currentHand to StartTutorial. It is
    /// assigned in the inspector or through SetMainLayer, and both of those calls throw
    /// NullReferenceException while it is null.
    /// </summary>
    public PD_GameLayer mainLayer;

    /// <summary>
    /// Guards ScheduelIdleSound so that repeated calls do not restart the idle countdown. Only
    /// UnScheduleIdleSound clears it.
    /// </summary>
    private bool isIdleSoundScheduled = false;

    public static PD_SoundManager SharedInstance
    {
        get{
            return _singleton;
        }
    }

    /// <summary>
    /// Awake runs before Start, so other components can read SharedInstance from their own Start.
    /// </summary>
    void Awake()
    {
        _singleton = this;
    }
    
    void Start()
    {
    }

    /// <summary>
    /// Clears only the static reference. This component keeps running, and SharedInstance returns
    /// null afterwards.
    /// </summary>
    public void DestroySharedInstance()
    {
        _singleton = null;
    }

    public void SetMainLayer(PD_GameLayer layer)
    {
        mainLayer = layer;
    }

    /// <summary>
    /// A null name is ignored. Any other name is loaded and handed to playSFX as a single clip
    /// rather than through the list player.
    /// </summary>
    public void PlaySoundWithName(string soundName)
    {
        if (soundName != null)
        {
            // An explicit cast: an asset of another type throws InvalidCastException, while a null
            // lookup result passes through as a null clip.
            AudioClip clip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(soundName);
            BELLERO_SoundManager.playSFX( clip );
        }
    }

    /// <summary>
    /// Null or empty lists are dropped here. This is how branches that add no clips stay silent,
    /// such as PlayIdle2Sound with one bee.
    /// </summary>
    public void PlaySoundList(List<AudioClip> list)
    {
        if (list != null && list.Count >0)
        {
            BELLERO_SoundManager.playAudioList(list);
        }
    }

    /// <summary>
    /// Coroutine behind the delayed spoken number after a correct answer. StopAllSounds cancels it
    /// through StopAllCoroutines if it has not fired yet.
    /// </summary>
    private IEnumerator PlaySoundWithDelay(string effect, float delay)
    {
        yield return new WaitForSeconds(delay);
        PlaySoundWithName(effect);
    }

    /// <summary>
    /// StopAllCoroutines drops any pending PlaySoundWithDelay. CancelInvoke with no argument stops
    /// every Invoke and InvokeRepeating on this component, including the repeating
    /// PlayWrongAttempSound prompt.
    /// </summary>
    public void StopAllSounds()
    {
        BELLERO_SoundManager.stopAudioList();
        StopAllCoroutines();
        CancelInvoke();
    }

    /// <summary>
    /// Speaks the per-bee pollen count and then the word; for example, numberOfPollensPerBee 4
    /// gives PD_number_4 followed by word_pollen.
    /// </summary>
    public void PlayWordPollenSound()
    {
        List<AudioClip> list = new List<AudioClip>();

        int pollens = PD_DataManager.SharedInstance.numberOfPollensPerBee;
        
        list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+pollens.ToString()));
        list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/word_pollen"));
        PlaySoundList (list);
    }

    /// <summary>
    /// Returns null for a null name, otherwise the loaded asset cast to AudioClip. Callers add
    /// whatever comes back to their lists without a null check.
    /// </summary>
    private AudioClip GetAudioClipForSoundName(string soundName)
    {
        if (soundName != null)
        {
            AudioClip clip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(soundName);
            return clip;
        }
        return null;
    }

    /// <summary>
    /// Wraps an equation phrase between two spoken numbers: the GetRequiredPollenCount value before
    /// it and numberOfBees after it. With a required count of 12 and 3 bees the result is
    /// PD_number_12, the given phrase, PD_number_3. Both values are read at call time, and callers
    /// AddRange the three clips into longer sequences.
    /// </summary>
    private List<AudioClip> GetAudioListForEquationSound(string equationFileName)
    {
        List<AudioClip> list = new List<AudioClip>();
        
        int pollens = PD_DataManager.SharedInstance.GetRequiredPollenCount();
        int bees = PD_DataManager.SharedInstance.numberOfBees;

        list.Add(GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+pollens.ToString()));
        list.Add (GetAudioClipForSoundName(equationFileName));

        list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+bees.ToString()));

        return list;
    }

    private List<AudioClip> GetIdle1AudioList()
    {
        List<AudioClip> list = new List<AudioClip>();
    
        int pollens = PD_DataManager.SharedInstance.numberOfPollensPerBee;

        list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/pollen_math_todo_1"));
        list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+pollens.ToString()));
        return list;
    }

    private List<AudioClip> GetIdleAudioListForTransition()
    {
        List<AudioClip> list = new List<AudioClip>();
        
        int pollens = PD_DataManager.SharedInstance.numberOfPollensPerBee;
        int bees = PD_DataManager.SharedInstance.numberOfBees;
    
        // Random.Range with int arguments excludes the upper bound, so this draws 1, 2 or 3 and
        // every value hits a branch. Variants 1 and 3 differ only in the middle phrase, and
        // variant 2 puts both numbers before the phrase.
        int randomSound = Random.Range(1, 4);
        if (randomSound == 1)
        {
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+pollens.ToString()));
            list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/multiply_basic_info_1"));
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+bees.ToString()));
        }else if (randomSound == 2)
        {
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+pollens.ToString()));
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+bees.ToString()));
            list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_1"));
        }else if (randomSound == 3)
        {
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+pollens.ToString()));
            list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/multiply_basic_info_2"));
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+bees.ToString()));
        }

        return list;
    }

    private List<AudioClip> GetIdleAudioListForMultiplication()
    {
        List<AudioClip> list = new List<AudioClip>();
        
        int pollens = PD_DataManager.SharedInstance.numberOfPollensPerBee;
        int bees = PD_DataManager.SharedInstance.numberOfBees;
        
        // Random.Range(1, 5) yields 1 to 4. Value 1 is a single stand-alone phrase, and 2 to 4 are
        // the same three number-and-phrase shapes as the transition list.
        int randomSound = Random.Range(1, 5);
        if (randomSound == 1)
        {
            list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/pollen_math_idle_2_A"));
        }else if (randomSound == 2)
        {
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+pollens.ToString()));
            list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/multiply_basic_info_1"));
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+bees.ToString()));
        }else if (randomSound == 3)
        {
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+pollens.ToString()));
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+bees.ToString()));
            list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_1"));
        }else if (randomSound == 4)
        {
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+pollens.ToString()));
            list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/multiply_basic_info_2"));
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+bees.ToString()));
        }        
        
        return list;
    }

    private void PlayIdleSoundForDivision()
    {
        int bees = PD_DataManager.SharedInstance.numberOfBees;

        List<AudioClip> list = new List<AudioClip>();
        // This first draw, 1 to 4, is used only by the single-bee branch; the multi-bee branch
        // overwrites it.
        int randomSound =  Random.Range(1, 5);

        if (bees > 1)
        {
            randomSound =  Random.Range(1, 6);
            if (randomSound == 1)
            {
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_3a"));
                list.AddRange(GetAudioListForEquationSound("PollenDistribution/Sounds/divide_basic_todo_3b"));
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_3c"));
            }else if (randomSound == 2)
            {
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_8a"));
                list.AddRange(GetAudioListForEquationSound("PollenDistribution/Sounds/divide_basic_todo_3b"));
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_3c"));
            }else if (randomSound == 3)
            {
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_5a"));
                list.AddRange(GetAudioListForEquationSound("PollenDistribution/Sounds/divide_basic_todo_3b"));
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_3c"));
            }else if (randomSound == 4)
            {
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/flowers_divide_todo_5a"));
                list.AddRange(GetAudioListForEquationSound("PollenDistribution/Sounds/divide_basic_todo_3b"));
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_11c"));
            }else if (randomSound == 5)
            {
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/flowers_divide_hint_1A"));
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_5a"));
                list.AddRange(GetAudioListForEquationSound("PollenDistribution/Sounds/divide_basic_todo_3b"));
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_3c"));
            }
        }else
        {
            if (randomSound == 1)
            {
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_5a"));
                list.AddRange(GetAudioListForEquationSound("PollenDistribution/Sounds/divide_basic_todo_3b"));
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_4c"));
            }else if (randomSound == 2)
            {
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/flowers_divide_todo_5a"));
                list.AddRange(GetAudioListForEquationSound("PollenDistribution/Sounds/divide_basic_todo_3b"));
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_4c"));
            }else if (randomSound == 3)
            {
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_3a"));
                list.AddRange(GetAudioListForEquationSound("PollenDistribution/Sounds/divide_basic_todo_3b"));
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_4c"));
            }
            else if (randomSound == 4)
            {
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_8a"));
                list.AddRange(GetAudioListForEquationSound("PollenDistribution/Sounds/divide_basic_todo_3b"));
                list.Add(GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_4c"));
            }
        }

        PlaySoundList (list);
    }

    /// <summary>
    /// Chooses the opening prompt for a skill from three currentLevel buckets: 1 to 2, 3 to 5, and
    /// everything else (0, negative or above 5). Some cases also depend on the bee count or on a
    /// coin flip. A skill matching none of the five names plays nothing, and a null skill throws
    /// NullReferenceException at the first Equals.
    /// </summary>
    public void PlayIntroSoundForSkill(string skill)
    {
        int level = PD_DataManager.SharedInstance.currentLevel;
        string introFileName = null;
        // Random.Range(1, 3) returns 1 or 2, a coin flip used by the multiples and division
        // branches.
        int randomIdle = Random.Range(1, 3);
        bool shouldPlayIdle = false;
        int bees = PD_DataManager.SharedInstance.numberOfBees;
        int pollens = PD_DataManager.SharedInstance.GetRequiredPollenCount();

        Debug.Log ("--"+level);

        List<AudioClip> list = new List<AudioClip>();
        // For multiples, levels 3 to 5 flip between the plain intro and the intro plus idle
        // sequence. Levels 1 to 2 choose by bee count, and any other level always gets the intro
        // plus idle sequence.
        if (skill.Equals("multiples"))
        {
            if (level >= 3 && level <= 5)
            {
                if (randomIdle == 1)
                {
                    introFileName = "PollenDistribution/Sounds/pollen_math_intro_1";
                }else
                {
                    introFileName ="PollenDistribution/Sounds/flowers_divide_todo_1A";
                    shouldPlayIdle = true;
                }
            }else if (level >= 1  && level <= 2)
            {
                if (bees > 1)
                {
                    introFileName ="PollenDistribution/Sounds/flowers_divide_todo_1A";
                    shouldPlayIdle = true;
                }else
                {
                    introFileName = "PollenDistribution/Sounds/pollen_math_intro_1";
                }
            }else
            {
                introFileName = "PollenDistribution/Sounds/flowers_divide_todo_1A";
                shouldPlayIdle = true;
            }
            if (shouldPlayIdle)
            {
                list = GetIdle1AudioList();
                AudioClip clip = GetAudioClipForSoundName (introFileName);
                list.Insert(0, clip);
                PlaySoundList(list);
            }else
            {
                PlaySoundWithName (introFileName);
            }
        }else if (skill.Equals("factors"))
        {
            Debug.Log("Playing intro sound for Factors");
            // Unlike multiples, factors levels outside 1 to 5 play the word-pollen sequence.
            // introFileName then stays null, so the null check below skips the single-clip call.
            if (level >= 3 && level <= 5)
            {
                introFileName = "PollenDistribution/Sounds/flowers_divide_todo_1A";
                shouldPlayIdle = true;
            }else if (level >= 1  && level <= 2)
            {
                if (bees == 1)
                {
                    introFileName = "PollenDistribution/Sounds/pollen_math_intro_1";
                }else
                {
                    introFileName = "PollenDistribution/Sounds/flowers_divide_todo_1A";
                    shouldPlayIdle = true;
                }
            }else
            {
                PlayWordPollenSound();
            }
            if (shouldPlayIdle)
            {
                list = GetIdle1AudioList();
                AudioClip clip = GetAudioClipForSoundName (introFileName);
                list.Insert(0, clip);
                PlaySoundList(list);
            }else
            {
                if (introFileName != null)
                {
                    PlaySoundWithName (introFileName);
                }
            }
        }else if (skill.Equals("division"))
        {
            Debug.Log("Playing intro sound for Division");
            // For division, levels 1 to 2 and 3 to 5 take the same paths. With several bees, the
            // coin flip picks either the intro plus equation or a longer four-part sequence, and a
            // single bee hears only the plain intro. Any other level always gets the intro plus
            // equation.
            if (level >= 1  && level <= 2)
            {
                if (bees > 1)
                {
                    if (randomIdle == 1)
                    {
                        list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/flowers_divide_todo_1A"));
                        list.AddRange(GetAudioListForEquationSound ("PollenDistribution/Sounds/divide_basic_info_5"));
                    }else
                    {
                        list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/flowers_divide_todo_1A"));
                        list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/flowers_divide_todo_5a"));
                        list.AddRange(GetAudioListForEquationSound ("PollenDistribution/Sounds/divide_basic_todo_3b"));
                        list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_11c"));
                    }
                }else
                {
                    list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/pollen_math_intro_1"));
                }
            }else if (level >= 3 && level <= 5)
            {
                if (bees > 1)
                {
                    if (randomIdle == 1)
                    {
                        list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/flowers_divide_todo_1A"));
                        list.AddRange(GetAudioListForEquationSound ("PollenDistribution/Sounds/divide_basic_info_5"));
                    }else
                    {
                        list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/flowers_divide_todo_1A"));
                        list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/flowers_divide_todo_5a"));
                        list.AddRange(GetAudioListForEquationSound ("PollenDistribution/Sounds/divide_basic_todo_3b"));
                        list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/divide_basic_todo_11c"));
                    }
                }else
                {
                    list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/pollen_math_intro_1"));
                }
            }else
            {
                list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/flowers_divide_todo_1A"));
                list.AddRange(GetAudioListForEquationSound ("PollenDistribution/Sounds/divide_basic_info_5"));
            }
            PlaySoundList (list);
        }else if (skill.Equals("transition"))
        {
            Debug.Log("Playing intro sound for Transition");
            // What follows the transition intro: levels 1 to 2 add the idle list only with several
            // bees, levels 3 to 5 always add it, and other levels add a random transition list
            // instead.
            if (level >= 1  && level <= 2)
            {
                if (bees > 1)
                {
                    list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/flowers_divide_todo_1A"));
                    list.AddRange(GetIdle1AudioList());
                }else
                {
                    list.Add (GetAudioClipForSoundName ("PollenDistribution/Sounds/pollen_math_intro_1"));
                }
            }else if (level >= 3 && level <= 5)
            {
                list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/flowers_divide_todo_1A"));
                list.AddRange(GetIdle1AudioList());
            }else
            {
                list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/flowers_divide_todo_1A"));
                list.AddRange(GetIdleAudioListForTransition());
            }

            PlaySoundList (list);
        }else if (skill.Equals("multiplication"))
        {
            // The multiplication intro is the same random prompt used for its wrong-attempt and
            // idle sound.
            PlayIdleSoundForMultiplication();
        }
    }

    private void StartTutorial()
    {
        mainLayer.currentHand.MoveToFinalPosition();
    }

    /// <summary>
    /// Entry point used by the multiples wrong-attempt prompt.
    /// </summary>
    public void PlayIdle1Sound()
    {
        List<AudioClip> list = GetIdle1AudioList();

        PlaySoundList(list);
    }

    private void PlayTotalPollenSound()
    {
    }

    /// <summary>
    /// Plays the reward for a correct answer. Multiples, multiplication and transition play yay_03
    /// through the list player and speak the required pollen count 0.7 seconds later through the
    /// coroutine. Factors and division speak a result sentence whose form depends on whether
    /// numberOfExtraPollens is above zero.
    /// </summary>
    public void PlayQuesCorrectSoundForSkill(string skill)
    {        
        List<AudioClip> list = new List<AudioClip>();
        int extraPollens = PD_DataManager.SharedInstance.numberOfExtraPollens;
        int pollensPerBee = PD_DataManager.SharedInstance.numberOfPollensPerBee;
        int randomSound = 1;

        if (skill.Equals("multiples") || skill.Equals("multiplication")||skill.Equals("transition"))
        {
            int correctAnswer = PD_DataManager.SharedInstance.GetRequiredPollenCount();

            
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/yay_03"));    
            PlaySoundList(list);            
            StartCoroutine(PlaySoundWithDelay("PollenDistribution/Sounds/PD_number_"+correctAnswer.ToString(), 0.7f));
        }else if (skill.Equals("factors"))
        {
            // With leftover pollens, 1 to 3 picks either the per-bee count or one of two remainder
            // sentences with the extra count in the middle. With none, 1 to 4 picks one of four
            // equation phrases placed between the required count and the bee count.
            if (extraPollens > 0)
            {
                randomSound = Random.Range(1, 4);
                if (randomSound == 1)
                {
                    list.Add(GetAudioClipForSoundName("PollenDistribution/Sounds/all_find_1"));
                    list.Add(GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+pollensPerBee.ToString()));
                }else if (randomSound == 2)
                {
                    list.Add(GetAudioClipForSoundName("PollenDistribution/Sounds/divide_remainder_info_3a"));
                    list.Add(GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+extraPollens.ToString()));
                    list.Add(GetAudioClipForSoundName("PollenDistribution/Sounds/divide_remainder_info_3b"));
                }else if (randomSound == 3)
                {
                    list.Add(GetAudioClipForSoundName("PollenDistribution/Sounds/divide_remainder_info_4a"));
                    list.Add(GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+extraPollens.ToString()));
                    list.Add(GetAudioClipForSoundName("PollenDistribution/Sounds/divide_remainder_info_4b"));
                }
            }else
            {
                randomSound = Random.Range(1, 5);
                if (randomSound == 1)
                {
                    list.AddRange(GetAudioListForEquationSound("PollenDistribution/Sounds/divide_basic_info_1"));
                }else if (randomSound == 2)
                {
                    list.AddRange(GetAudioListForEquationSound("PollenDistribution/Sounds/divide_basic_info_3"));
                }else if (randomSound == 3)
                {
                    list.AddRange(GetAudioListForEquationSound("PollenDistribution/Sounds/divide_basic_info_4"));
                }else if (randomSound == 4)
                {
                    list.AddRange(GetAudioListForEquationSound("PollenDistribution/Sounds/divide_basic_info_2"));
                }
            }
            // The sentence goes to the list player, and yay_03 goes to playSFX right after it,
            // with no delay between the two calls.
            PlaySoundList(list);            
                        
            PlaySoundWithName("PollenDistribution/Sounds/yay_03");
        }else if (skill.Equals("division"))
        {
            // In the remainder case, Random.Range(1, 3) chooses between two sentences. Otherwise,
            // a required count of 12, 3 bees and 4 per bee gives PD_number_12, info_5,
            // PD_number_3, word_is, PD_number_4.
            if (extraPollens > 0)
            {
                randomSound = Random.Range(1, 3);
                if (randomSound == 1)
                {
                    list.Add(GetAudioClipForSoundName("PollenDistribution/Sounds/divide_remainder_info_3a"));
                    list.Add(GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+extraPollens.ToString()));
                    list.Add(GetAudioClipForSoundName("PollenDistribution/Sounds/divide_remainder_info_3b"));
                }else if (randomSound == 2)
                {
                    list.Add(GetAudioClipForSoundName("PollenDistribution/Sounds/divide_remainder_info_4a"));
                    list.Add(GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+extraPollens.ToString()));
                    list.Add(GetAudioClipForSoundName("PollenDistribution/Sounds/divide_remainder_info_4b"));
                }
            }else
            {
                randomSound = 1;
                if (randomSound == 1)
                {
                    list.AddRange(GetAudioListForEquationSound("PollenDistribution/Sounds/divide_basic_info_5"));
                    list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/word_is"));
                    list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+pollensPerBee.ToString()));
                }else if (randomSound == 2)
                {
                }
            }
            PlaySoundList (list);
        }
    }

    /// <summary>
    /// Speaks the number only when ShouldCountTotal returns true; otherwise the call does nothing.
    /// </summary>
    public void PlayCountTotalOrPart(int number)
    {
        if (PD_DataManager.SharedInstance.ShouldCountTotal())
        {
            PlaySoundWithName("PollenDistribution/Sounds/PD_number_"+number.ToString());    
        }else
        {
        }
    }

    public void PlayIdle3Sound()
    {
        List<AudioClip> list = new List<AudioClip>();
        
        list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/pollen_math_todo_3_A"));
        
        PlaySoundList(list);
    }

    public void PlayIdle2Sound()
    {
        int bees = PD_DataManager.SharedInstance.numberOfBees;
        
        List<AudioClip> list = new List<AudioClip>();
        
        if (bees == 1)
        {
            PlayIdle3Sound();
        }else
        {
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/pollen_math_todo_2a"));
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/PD_number_"+bees.ToString()));
            list.Add (GetAudioClipForSoundName("PollenDistribution/Sounds/pollen_math_todo_2b"));
        }
        
        PlaySoundList(list);
    }

    private void PlayIdleSoundForTransition()
    {
        List<AudioClip> list = GetIdleAudioListForTransition();
        
        PlaySoundList(list);
    }

    private void PlayIdleSoundForMultiplication()
    {
        List<AudioClip> list = GetIdleAudioListForMultiplication();
        
        PlaySoundList(list);
    }

    /// <summary>
    /// Called directly and also, by name through InvokeRepeating in ScheduelIdleSound, as the
    /// repeating idle prompt, so renaming it silently breaks the timer. It dispatches on
    /// mainLayer.currentSkillName, so mainLayer must be set first.
    /// </summary>
    public void PlayWrongAttempSound()
    {
        // Random.Range(0, 2) gives 0 or 1. Only factors uses it, as an even split between the hint
        // clip and PlayIdle2Sound for levels 1 to 5.
        int randomSound = Random.Range(0, 2);

        string skill = mainLayer.currentSkillName;
        if (skill.Equals("multiples"))
        {
            PlayIdle1Sound();
        }else if (skill.Equals("factors"))
        {
            int level = PD_DataManager.SharedInstance.currentLevel;
            if (level >= 1 && level <= 5)
            {
                if (randomSound == 1)
                {
                    PlaySoundWithName("PollenDistribution/Sounds/flowers_divide_hint_1A");
                }else
                {
                    PlayIdle2Sound();
                }
            }else
            {
                PlayIdle2Sound();
            }
        }else if (skill.Equals("division"))
        {
            PlayIdleSoundForDivision();
        }else if (skill.Equals("transition"))
        {
            PlayIdleSoundForTransition();
        }else if (skill.Equals("multiplication"))
        {
            PlayIdleSoundForMultiplication();
        }
    }
    
    /// <summary>
    /// The first prompt fires 6 seconds after scheduling, then every 7 seconds until it is
    /// cancelled. While the flag is set, further calls leave the running timer alone, so repeated
    /// scheduling does not push the prompt back.
    /// </summary>
    public void ScheduelIdleSound()
    {
        if (isIdleSoundScheduled == false)
        {
            isIdleSoundScheduled = true;

            // Cancelling first keeps at most one repeating PlayWrongAttempSound invoke alive.
            CancelInvoke("PlayWrongAttempSound");
            InvokeRepeating("PlayWrongAttempSound", 6.0f, 7.0f);
        }
    }

    /// <summary>
    /// Clearing the flag lets the next ScheduelIdleSound start a fresh 6-second countdown.
    /// </summary>
    public void UnScheduleIdleSound()
    {
        CancelInvoke("PlayWrongAttempSound");
        isIdleSoundScheduled = false;
    }

    /// <summary>
    /// Random.Range(0, 2) returns 0 or 1, giving each tap voice an even chance. The paths contain a
    /// space and must match the asset names exactly.
    /// </summary>
    public void PlayBeeTapSound()
    {
        int random = Random.Range(0, 2);
        if (random == 0)
        {
            PlaySoundWithName ("PollenDistribution/Sounds/PD_voice_eye rub");
        }else
        {
            PlaySoundWithName ("PollenDistribution/Sounds/PD_voice_eyeclose");
        }
    }
}
