/*
 * Shows the end-of-level result: InitialResultScreen plays a reveal sound, starts the voice-over
 * coroutine, swaps the character and background sprites for the star count, shows the retry button
 * on low scores and pulses each earned star. Every star pulse ends in starScaleDown, which asks
 * the main layer to calculate and save the result. The voice-over coroutine finally schedules
 * loadNewLevel, which moves on only if RetryButtonStatus(true) has not been called, so retry and
 * the automatic advance do not both load a level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JWSK_ResultScreen : MonoBehaviour {

    JWSK_MainLayer parentLayer;
    
    bool retryButtonPressed;

    public GameObject retryButton;

	// Use this for initialization
	void Start () {
        parentLayer = Camera.main.GetComponent<JWSK_MainLayer>();
	}

	// Update is called once per frame
	void Update () {
	
	    
	}

    // Method to initialize the Result Screen
    public void InitialResultScreen(int numberOfStars, Sprite spIcky)
    {
        JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("peacock_wingopen_reveal");

        // Runs alongside the sprite and star setup below rather than before it, because the
        // voice-over is a coroutine.
        playResultVoiceOver(numberOfStars);
        // Get the child transforms
        Transform[] resultScreenChildrens = gameObject.GetComponentsInChildren<Transform>();

        // Update the characater icky
        foreach (Transform child in resultScreenChildrens)
        {
            if (child.name == "Icky")
            {
                Debug.Log("Icky");
                child.GetComponent<SpriteRenderer>().sprite = spIcky;
            }

            if (child.name == "BackGround")
            {
                Debug.Log("Background");
                // Background choice: 2 or fewer stars gives the try-again screen, 3 well done, 4
                // good job, and any other count, such as 5, great job.
                if (numberOfStars <= 2)
                {
                    child.GetComponent<SpriteRenderer>().sprite = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>("JWSK_SlingKing/Textures/End_screen_tryagain");
                }
                else if(numberOfStars == 3)
                {
                    child.GetComponent<SpriteRenderer>().sprite = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>("JWSK_SlingKing/Textures/End_screen_welldone");

                }
                else if (numberOfStars == 4)
                {
                    child.GetComponent<SpriteRenderer>().sprite = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>("JWSK_SlingKing/Textures/End_screen_goodjob");

                }
                else
                {
                    child.GetComponent<SpriteRenderer>().sprite = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>("JWSK_SlingKing/Textures/End_screen_greatjob");

                }
                
                
                
            }
        }

        // Check if the stars are too less then have to try again and enable the try again button
        if (numberOfStars <= 2)
        {
            // The button is only switched on here; for higher counts its active state is left as
            // it is.
            retryButton.SetActive(true);
        }

        // Update the star rendering
        for (int j = numberOfStars; j > 0; j--)
        {
            // Counts down from numberOfStars, enabling the child named like 3_Star; zero or a
            // negative count enables no star.
            string starName = j.ToString() + "_Star";
            foreach (Transform child in resultScreenChildrens)
            {
                if (child.name == starName)
                {
                    Debug.Log("Star Found");
                    child.GetComponent<SpriteRenderer>().enabled = true;
                    float delay = 0;
                    // Each star starts 0.2 s after the previous one, so 3 stars pulse at 0, 0.2
                    // and 0.4 s; any name past 4_Star waits 0.8 s.
                    if (starName == "1_Star")
                    {
                        delay = 0;
                    }
                    else if (starName == "2_Star")
                    {
                        delay = 0.2f;
                    }
                    else if (starName == "3_Star")
                    {
                        delay = 0.4f;
                    }
                    else if (starName == "4_Star")
                    {
                        delay = 0.6f;
                    }
                    else
                    {
                        delay = 0.8f;
                    }
                    starScaleUp(delay, child);
                }
            }
        }
    }

    void starScaleUp(float delay, Transform star)
    {
        GameObject goStar = star.gameObject;
        // Grows the star to 1.1 over 0.8 s after its delay, then calls starScaleDown on this
        // object with the star as argument.
        iTween.ScaleTo(goStar, iTween.Hash("delay", delay, "time", 0.8f, "scale", new Vector3(1.1f,1.1f,1), "easeType", iTween.EaseType.easeInOutQuad, "oncomplete","starScaleDown" ,"oncompletetarget",gameObject,"oncompleteparams", goStar));
    }

    void starScaleDown(GameObject star)
    {
        // Runs once per animated star, so CalculateResultAndSave below is called that many times,
        // e.g. three times for 3 stars.
        iTween.ScaleTo(star, iTween.Hash("time", 0.8f, "scale", new Vector3(1f, 1f, 1), "easeType", iTween.EaseType.easeInOutQuad));
        // Calculate the result and save here
        parentLayer.CalculateResultAndSave();
    }

    // Method to play the appropreiate voice over
    void playResultVoiceOver(int numberOfStars)
    {
        StartCoroutine(playResultVoiceOvers(numberOfStars));
    }

    IEnumerator playResultVoiceOvers(int numberOfStars)
    {
        // time calibrated to match the above method, so that audio starts processing at the same time
        // i.e scaling of the stars
       
        yield return new WaitForSeconds(1f);

        List<AudioClip> listOfClips = new List<AudioClip>();

        // Loaded in every case but only queued for 3 or more stars.
        AudioClip yeah = LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Sounds/VoiceOvers/alien_win_1-1") as AudioClip;
        if (numberOfStars <= 2)
        {
            AudioClip tryAgain = LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Sounds/VoiceOvers/all_wrong_2") as AudioClip;
            AudioClip yCanDoIt = LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Sounds/VoiceOvers/all_correct_7") as AudioClip;
            listOfClips.Add(tryAgain);
            listOfClips.Add(yCanDoIt);
        }
        else if (numberOfStars == 3)
        {
            AudioClip wellDone = LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Sounds/VoiceOvers/all_correct_3") as AudioClip;
            listOfClips.Add(wellDone);
            listOfClips.Add(yeah);
        }
        else if (numberOfStars == 4)
        {
            AudioClip goodJob = LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Sounds/VoiceOvers/all_correct_6") as AudioClip;
            listOfClips.Add(goodJob);
            listOfClips.Add(yeah);
        }
        else
        {
            AudioClip greatJob = LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Sounds/VoiceOvers/all_correct_1") as AudioClip;
            listOfClips.Add(greatJob);
            listOfClips.Add(yeah);
        }

        // The clips are handed over in list order; the level load follows 5 s later, about 6 s
        // after InitialResultScreen started the coroutine.
        JWSK_SoundsManager.PlayAudioList(listOfClips);
        Invoke("loadNewLevel", 5.0f);
    }

    public void RetryButtonStatus(bool retryButtonStatus)
    {
        // Set by the retry button before it loads a level itself; loadNewLevel reads it.
        retryButtonPressed = retryButtonStatus;
    }

    void loadNewLevel()
    {
        Debug.Log("loadNewLevel Method Called");
        if(!retryButtonPressed)
            parentLayer.InvokeLoadNewLevel();
    }
}
