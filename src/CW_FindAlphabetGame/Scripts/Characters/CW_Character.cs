/*
 * Base for Find Alphabet characters. A subclass fills in the name, letter and sizes, then
 * initializeCharacter builds body, eye and eyelid sprites and fetches the character's frame lists
 * from the main scene script. Each animation turns a comma-separated frame list into frame names
 * of the form name_part_state_frame.png. When a finger lifts over the character, a raycast checks
 * the hit. A right answer plays the yes animations and a sound; a wrong one plays the no animation
 * and a fall that destroys the object.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CW_Character : MonoBehaviour
{

    /// <summary>
    /// Reassigned from the main camera in initializeCharacter, which the tap handler relies on.
    /// </summary>
    public CW_FA_MainSceneScript mainSceneScript;
    public string spriteSheetsPath = "CW_FindAlphabetGame/Sprites/Characters/";
    public int legPositionX;
	public string alphabet;
    public int fps = 30;
	private bool isAnimating;

	public int currentFrame;
	public string characterName;

	GameObject body;
	GameObject eyes;
	GameObject eyeLid;

	/// <summary>
	/// Maps keys such as characterName + "_Body_Idle_" to comma-separated frame suffixes. It is
	/// filled in initializeCharacter, so every animation method needs that call first.
	/// </summary>
	Hashtable animations;

	public string idleFrameEyeLidNumber;
	public float alphabetScaleFactor;

	/// <summary>
	/// Empty hooks for subclasses. CW_Bachelor sets characterName, alphabet, idleFrameEyeLidNumber
	/// and alphabetScaleFactor here before calling initializeCharacter.
	/// </summary>
	public virtual void createCharacterWithAlphabet(string alp)
	{

	}

	public virtual void idleAnimation()
	{

	}

	public virtual void alphabetYesAnim()
	{

	}

    public virtual string getCharacterSound()
    {
        return null;
    }

    // picks the gameobject under the screen position or null
    public GameObject PickObject(Vector2 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay( screenPos );
        RaycastHit hit;
        // Only the first collider hit within 10000 units counts; objects without colliders are
        // never picked.
        if (Physics.Raycast(ray, out hit, 10000))
        {
            return hit.collider.gameObject;
        }
        else
        {
            return null;
        }
    }

    // projects the screen coordinates to world space,
    // onto the plane where z is zero.
    public static Vector3 GetWorldPos(Vector2 screenPos)
    {
        var ray = Camera.main.ScreenPointToRay(screenPos);
        // Solves origin.z + t * direction.z = 0 for t: an origin z of -10 with a direction z of
        // 0.5 gives t = 20. A ray parallel to the plane gives no finite point.
        var z = -ray.origin.z / ray.direction.z;
        return ray.GetPoint(z);
    }
	
    public void deactivateSelf()
    {
        Destroy(gameObject);
    }

    #region Unity Functions

    /// <summary>
    /// Set once the character starts falling; taps are ignored from then on.
    /// </summary>
    private bool fallen = false;
    void OnEnable()
    {
        // Subscribing on enable and removing on disable stops a disabled or destroyed character
        // from receiving finger events.
        FingerGestures.OnFingerUp += FingureGestures_OnFingerUp;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerUp -= FingureGestures_OnFingerUp;
    }

    void FingureGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
		// Finger indices above 1 are ignored.
		if(fingerIndex > 1) return;
        if (PickObject(fingerPos) == gameObject)
		{
            // Once a right answer has been found, or this character has fallen, taps do nothing. A
            // wrong tap only makes this character fall.
            if (mainSceneScript.rightAnswerFoundAlready)
            {
                return;
            }
			if(fallen)
            {
                return;
            }
            if (mainSceneScript.isRightAnswer(alphabet))
            {
                transform.FindChild("Alphabet").GetComponent<TextMesh>().color = new Color(255.0f, 255.0f, 255.0f, 1.0f);
                yesAnimation();
				alphabetYesAnim();
                // yesAnimation already sends an empty sound name; the subclass sound follows, and
                // the base getCharacterSound returns null.
                mainSceneScript.playCharacterSoundEffect(getCharacterSound());
            }
            else
            {  
                characterFallAction();
            }
        }
    }

	
    public void characterYesSound(string soundName)
    {
        mainSceneScript.playCharacterSoundEffect(soundName);
    }
	
    #endregion

	
	
	public void initializeCharacter()
	{

		// The eyelid frame suffix comes from idleFrameEyeLidNumber, for example "blank".
		string bodyFrame = characterName + "_Body_Blink.png";
		string eyeFrame = characterName + "_Eye_Blink_1.png";
		string eyeLidFrame = characterName + "_EyeLid_Idle_" + idleFrameEyeLidNumber + ".png";


		GameObject textMesh = transform.FindChild("Alphabet").gameObject;
		// Shows both cases, so alphabet "b" shows "Bb".
		textMesh.GetComponent<TextMesh>().text = alphabet.ToUpper() + "" + alphabet.ToLower();
		textMesh.transform.localScale = new Vector3(alphabetScaleFactor, alphabetScaleFactor, 1.0f);

        mainSceneScript = Camera.main.GetComponent<CW_FA_MainSceneScript>();
		animations = (Hashtable)mainSceneScript.animationPlist[characterName];

		// Each field holds the object the call returns, loaded from the sheet named after the
		// character and part.
		body = body.CreateSpriteWithFrameName("body", bodyFrame, spriteSheetsPath + characterName + "_Body", true, false);
		eyes = eyes.CreateSpriteWithFrameName("eyes", eyeFrame, spriteSheetsPath + characterName + "_Eyes", true, false);
		eyeLid = eyeLid.CreateSpriteWithFrameName("eyeLid", eyeLidFrame, spriteSheetsPath + characterName + "_EyeLids", true, false);

		eyes.transform.parent = transform;
		eyes.transform.localPosition = Vector3.zero;

		eyeLid.transform.parent = transform;
		// Eyelid and body both sit at local z -1, while the eyes stay at 0.
		eyeLid.transform.localPosition = new Vector3(0, 0, -1);

		body.transform.parent = transform;
		body.transform.localPosition = new Vector3(0, 0, -1);

		body.SetShader("Unlit/ColorAddSign");
		eyeLid.SetShader("Unlit/ColorAddSign");

		setColor();
	}

	void setColor()
	{
		string vowels = "AEIOU";
		// Contains is case-sensitive, so only uppercase vowels get vowelColor, and lowercase
		// letters take consonantColor.
		if(vowels.Contains(alphabet))
		{
			body.renderer.material.color = mainSceneScript.vowelColor;
			eyeLid.renderer.material.color = mainSceneScript.vowelColor;
		}
		else
		{
			body.renderer.material.color = mainSceneScript.consonantColor;
			eyeLid.renderer.material.color = mainSceneScript.consonantColor;
		}
	}

	public float noAnimation()
	{
		// The key must exist in animations, or Split is called on null and throws.
		string noFrames = (string)animations[characterName + "_Body_No_"];
		string[] noFramesArray = noFrames.Split(',');
		List<string> noAnimationFrames = new List<string>();

		foreach(string frame in noFramesArray)
		{
			noAnimationFrames.Add(characterName + "_Body_No_" + frame + ".png");
		}


		body.AnimateWithFrames(noAnimationFrames, fps, false);

		eyes.SetSpriteFrameWithName(characterName + "_Eye_Blink_blank.png", true);
		eyeLid.SetSpriteFrameWithName(characterName + "_EyeLid_Blink_blank.png", true);

		transform.FindChild("Alphabet").GetComponent<TextMesh>().text = "";
		
		// Frame count over fps: 15 frames at 30 fps gives 0.5 seconds, which characterFallAction
		// uses to time the rise.
		float waitTime = ((noFramesArray.Length) * (1.0f / (float)fps));
		return waitTime;

	}

	public void yesAnimation()
	{
		// Body, eyes and eyelid each build their list from their own _Yes_ key, then all three
		// start together.
		string bodyFrames = (string)animations[characterName + "_Body_Yes_"];
		string[] bodyFramesArray = bodyFrames.Split(',');
		List<string> bodyAnimationFrames = new List<string>();
		
		foreach(string frame in bodyFramesArray)
		{
			bodyAnimationFrames.Add(characterName + "_Body_Yes_" + frame + ".png");
		}


		string eyesFrames = (string)animations[characterName + "_Eye_Yes_"];
		string[] eyesFramesArray = eyesFrames.Split(',');
		List<string> eyeAnimationFrames = new List<string>();
		
		foreach(string frame in eyesFramesArray)
		{
			eyeAnimationFrames.Add(characterName + "_Eye_Yes_" + frame + ".png");
		}


		string eyeLidFrames = (string)animations[characterName + "_EyeLid_Yes_"];
		string[] eyeLidFramesArray = eyeLidFrames.Split(',');
		List<string> eyeLidAnimationFrames = new List<string>();
		
		foreach(string frame in eyeLidFramesArray)
		{
			eyeLidAnimationFrames.Add(characterName + "_EyeLid_Yes_" + frame + ".png");
		}

		eyes.AnimateWithFrames(eyeAnimationFrames, fps, true);
		body.AnimateWithFrames(bodyAnimationFrames, fps, true);
		eyeLid.AnimateWithFrames(eyeLidAnimationFrames, fps, true);

		GameObject childText = transform.FindChild("Alphabet").gameObject;
		childText.animation.Play();
        mainSceneScript.playCharacterSoundEffect("");
	}

	public void idle()
	{
		string bodyFrames = (string)animations[characterName + "_Body_Idle_"];
		string[] bodyFramesArray = bodyFrames.Split(',');
		List<string> bodyAnimationFrames = new List<string>();
		
		foreach(string frame in bodyFramesArray)
		{
			bodyAnimationFrames.Add(characterName + "_Body_Idle_" + frame + ".png");
		}
		
		string eyesFrames = (string)animations[characterName + "_Eye_Idle_"];
		string[] eyesFramesArray = eyesFrames.Split(',');
		List<string> eyeAnimationFrames = new List<string>();
		
		foreach(string frame in eyesFramesArray)
		{
			eyeAnimationFrames.Add(characterName + "_Eye_Idle_" + frame + ".png");
		}
		
		string eyeLidFrames = (string)animations[characterName + "_EyeLid_Idle_"];
		string[] eyeLidFramesArray = eyeLidFrames.Split(',');
		List<string> eyeLidAnimationFrames = new List<string>();
		
		foreach(string frame in eyeLidFramesArray)
		{
			eyeLidAnimationFrames.Add(characterName + "_EyeLid_Idle_" + frame + ".png");
		}
		
		eyes.AnimateWithFrames(eyeAnimationFrames, fps, true);
		body.AnimateWithFrames(bodyAnimationFrames, fps, true);
		eyeLid.AnimateWithFrames(eyeLidAnimationFrames, fps, true);
	}

	/// <summary>
	/// The body keeps its single blink frame; only the eyes and eyelid step through frames.
	/// </summary>
	public void blinkAnimation()
	{
		List<string> bodyAnimationFrames = new List<string>();
		bodyAnimationFrames.Add(characterName + "_Body_Blink.png");
		
		string eyesFrames = (string)animations[characterName + "_Eye_Blink_"];
		string[] eyesFramesArray = eyesFrames.Split(',');
		List<string> eyeAnimationFrames = new List<string>();
		
		foreach(string frame in eyesFramesArray)
		{
			eyeAnimationFrames.Add(characterName + "_Eye_Blink_" + frame + ".png");
		}
		
		string eyeLidFrames = (string)animations[characterName + "_EyeLid_Blink_"];
		string[] eyeLidFramesArray = eyeLidFrames.Split(',');
		List<string> eyeLidAnimationFrames = new List<string>();
		
		foreach(string frame in eyeLidFramesArray)
		{
			eyeLidAnimationFrames.Add(characterName + "_EyeLid_Blink_" + frame + ".png");
		}
		
		eyes.AnimateWithFrames(eyeAnimationFrames, fps, true);
		body.AnimateWithFrames(bodyAnimationFrames, fps, true);
		eyeLid.AnimateWithFrames(eyeLidAnimationFrames, fps, true);
	}

	public void characterFallOnWireAction()
	{
		Vector3 pos = transform.position;
		
		float time = UnityEngine.Random.Range(1.0f, 1.5f);
		// Drops by DEVICE_HEIGHT over a random 1 to 1.5 seconds, then rises 20 units for 0.2
		// seconds and settles 20 below the drop point. Each delay starts when the previous move
		// ends.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(pos.x, pos.y - mainSceneScript.DEVICE_HEIGHT, pos.z), "time", time, "easetype", iTween.EaseType.easeInSine));
        iTween.MoveTo(gameObject, iTween.Hash("delay", time, "position", new Vector3(pos.x, pos.y - mainSceneScript.DEVICE_HEIGHT + 20.0f, pos.z), "time", 0.2, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(gameObject, iTween.Hash("delay", time + 0.2f, "position", new Vector3(pos.x, pos.y - mainSceneScript.DEVICE_HEIGHT - 20.0f, pos.z), "time", 0.2, "easetype", iTween.EaseType.easeOutSine));
	}

	public void characterFallAction()
	{
        mainSceneScript.playCharacterJumpOffSoundEffect();
        
		fallen = true;

		float time = noAnimation();
		// z is forced to 0 before the tweens read the position.
		gameObject.transform.position = new Vector3(transform.position.x,transform.position.y,0);
		// Both targets are computed now: up 20 over the no-animation's length, then DEVICE_HEIGHT
		// below the starting height over one second. After that, deactivateSelf destroys the
		// object.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.position.x, transform.position.y + 20, transform.position.z), "time", time, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(gameObject, iTween.Hash("delay", time, "position", new Vector3(transform.position.x, transform.position.y - mainSceneScript.DEVICE_HEIGHT, transform.position.z), "time", 1, "easetype", iTween.EaseType.easeInSine, "oncomplete", "deactivateSelf"));

    }
}
