/*
 * Runs the intro sequence on its prefab. InitializeIntroAnimation plays a bell clip, then uses
 * Invoke timers to reveal three cloud sprites at 3, 4 and 5 seconds, each with a pop sound. It
 * plays a fourth pop at 6 seconds, tweens the object from 4 seconds, and destroys it at 12
 * seconds. Invoke finds these methods by their name strings, so renaming a method needs its string
 * changed too.
 */
using UnityEngine;
using System.Collections.Generic;

public class JWSK_IntroAnimation : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
       
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void InitializeIntroAnimation()
    {
        List<AudioClip> audioList = new List<AudioClip>();
        AudioClip audioclip1 = LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Sounds/SoundEffects/sleepy bells") as AudioClip;
        audioList.Add(audioclip1);
        JWSK_SoundsManager.PlayAudioList(audioList);
        Invoke("appearFirstCloud", 3.0f);
        Invoke("appearSecondCLoud", 4.0f);
        Invoke("appearThirdCloud", 5.0f);
        Invoke("appearFourthCloud", 6.0f);
        // Starts with the second cloud and runs for 3 seconds, so the move ends at 7 seconds,
        // before the 12-second destroy.
        Invoke("moveGameObject", 4.0f);
		Destroy (this.gameObject, 12.0f);
    }

    void appearFirstCloud()
    {   
        JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("baloonpop1");
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();
        foreach(Transform child in children)
        {
           // The name match is exact and case-sensitive. The loop stops at the first match, and a
           // missing child leaves nothing shown.
           if(child.gameObject.name ==  "1_BlueCloud")
           {
               child.gameObject.GetComponent<SpriteRenderer>().enabled = true;
               break;
           }
        }
    }

    void appearSecondCLoud()
    {
        JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("baloonpop2");
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.gameObject.name ==  "2_BlueCLoud")
            {
                child.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                break;
            }
        }
    }

    void appearThirdCloud()
    {
        JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("baloonpop3");
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.gameObject.name ==  "3_BlueCloud")
            {
                child.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                break;
            }
        }
    }

    void appearFourthCloud()
    {
        JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("baloonpop4");
    }

    void moveGameObject()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, -13, -15), "time", 3f, "easeType", iTween.EaseType.easeInOutQuad));
    }
}
