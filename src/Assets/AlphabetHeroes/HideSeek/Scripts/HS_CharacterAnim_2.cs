/*
 * Animates the Fly character as three layered sprites (body, eyes, eyelid) using frame lists read
 * from a property list, in the same way as HS_CharacterAnim_1. Start stores the "Fly" sheet table,
 * whose entries pair a frame prefix with a comma-separated list of frame numbers. The animation
 * methods expand these lists into file names and play them on all three sprites at once.
 * setCharacterTexture builds the sprites, sets the letter text and colour, and moves the character
 * to its hiding spot. Blinking repeats on a timer but is suppressed while isIdle is false, which
 * yesAnimation arranges for two seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HS_CharacterAnim_2 : HS_CharacterScriptMain
{

    GameObject character;
    GameObject eyes;
    GameObject eyeLid;

    bool noError;

    public TextAsset AnimationList;

    Hashtable gameDataTable;
    Hashtable animationSheets;
    Hashtable fly;

    int currentFrame = 0;
    String idleFrameBody = "Fly_Body_Idle_1.png";
    String idleFrameEyes = "Fly_Eye_Idle_1.png";
    /// <summary>
    /// The eyelid starts on a blank frame rather than a numbered one.
    /// </summary>
    String idleFrameEyeLId = "Fly_EyeLid_Idle_blank.png";
    /// <summary>
    /// Read only by blinkAnimation. yesAnimation and toWork are its only writers.
    /// </summary>
    bool isIdle = true;
    int fps = 30;

    void OnDisable()
    {
        
    }
    // Use this for initialization
    void Start()
    {
        // Parses the property list into gameDataTable. The Fly lookup below reads animationSheets,
        // so the asset must contain CharacterAnimationSheets with a Fly entry.
        noError = PListManager.ParsePListFile(AnimationList.text, ref gameDataTable);
        if (noError)
        {
            animationSheets = (Hashtable)gameDataTable["CharacterAnimationSheets"];
        }

        fly = (Hashtable)animationSheets["Fly"];

    }

    /// <summary>
    /// Creates the three sprites from the Fly sheets under this transform. Blinking starts after 3
    /// seconds and repeats every 6, and each extra call adds another repeating blink.
    /// </summary>
    public void addCharacter()
    {
        character = Cocos2DExtensions.CreateSpriteWithFrameName(character, "character", idleFrameBody, "CW_HideAndSeek/Sprites/AnimationImages/Fly/Fly_Body", true, false);
        eyes = Cocos2DExtensions.CreateSpriteWithFrameName(eyes, "eyes", idleFrameEyes, "CW_HideAndSeek/Sprites/AnimationImages/Fly/Fly_Eyes", true, false);
        eyeLid = Cocos2DExtensions.CreateSpriteWithFrameName(eyeLid, "eyeLid", idleFrameEyeLId, "CW_HideAndSeek/Sprites/AnimationImages/Fly/Fly_EyeLids", true, false);
        Cocos2DExtensions.SetShader(character, "Unlit/ColorAdd");
        Cocos2DExtensions.SetShader(eyes, "Unlit/ColorAdd");
        Cocos2DExtensions.SetShader(eyeLid, "Unlit/ColorAdd");
        character.transform.parent = this.transform;
        character.transform.localPosition = Vector3.zero;
        eyes.transform.parent = this.transform;
        // The eyes and eyelid both sit 1 unit toward positive z from the body.
        eyes.transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f);
        eyeLid.transform.parent = this.transform;
        eyeLid.transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f);
        InvokeRepeating("blinkAnimation", 3.0f, 6.0f); 

    }

    /// <summary>
    /// Scheduled by yesAnimation to end its two-second block on blinking.
    /// </summary>
    public void toWork()
    {
        isIdle = true;
    }
    public override void yesAnimation()
    {
        // Stops the timed blink from overwriting the yes frames.
        isIdle = false;
        // A value like "1,2" yields Fly_Body_Yes_1.png and Fly_Body_Yes_2.png. The eye and eyelid
        // lists repeat this pattern with their own prefixes.
        string frames = (String)fly["Fly_Body_Yes_"];
        string[] frameNums = frames.Split(',');
        List<string> framesB = new List<string>();
        foreach (string s in frameNums)
        {
            framesB.Add("Fly_Body_Yes_" + s + ".png");
        }

        frames = (String)fly["Fly_Eye_Yes_"];
        frameNums = frames.Split(',');

        List<string> framesE = new List<string>();
        foreach (string s in frameNums)
        {
            framesE.Add("Fly_Eye_Yes_" + s + ".png");
        }

        frames = (String)fly["Fly_EyeLid_Yes_"];
        frameNums = frames.Split(',');

        List<string> framesEL = new List<string>();
        foreach (string s in frameNums)
        {
            framesEL.Add("Fly_EyeLid_Yes_" + s + ".png");
        }


        Cocos2DExtensions.AnimateWithFrames(eyes, framesE, 20.0f, true, 1.0f, null);
        Cocos2DExtensions.AnimateWithFrames(character, framesB, 20.0f, true, 1.0f, null);
        Cocos2DExtensions.AnimateWithFrames(eyeLid, framesEL, 20.0f, true, 1.0f, null);
        // Starts the legacy Animation on the base class's letter object alongside the sprite
        // frames.
        letter.animation.Play();
        Invoke("toWork", 2.0f);
 
    }

    /// <summary>
    /// Leaves isIdle as it is, so the next timed blink can replace these frames.
    /// </summary>
    public override void idle()
    {
        string frames = (String)fly["Fly_Body_Idle_"];
        string[] frameNums = frames.Split(',');
        List<string> framesB = new List<string>();
        foreach (string s in frameNums)
        {
            framesB.Add("Fly_Body_Idle_" + s + ".png");
        }

        frames = (String)fly["Fly_Eye_Idle_"];
        frameNums = frames.Split(',');

        List<string> framesE = new List<string>();
        foreach (string s in frameNums)
        {
            framesE.Add("Fly_Eye_Idle_" + s + ".png");
        }

        frames = (String)fly["Fly_EyeLid_Idle_"];
        frameNums = frames.Split(',');

        List<string> framesEL = new List<string>();
        foreach (string s in frameNums)
        {
            framesEL.Add("Fly_EyeLid_Idle_" + s + ".png");
        }

        Cocos2DExtensions.AnimateWithFrames(eyes, framesE, 10.0f, true, 1.0f, null);
        Cocos2DExtensions.AnimateWithFrames(character, framesB, 10.0f, true, 1.0f, null);
        Cocos2DExtensions.AnimateWithFrames(eyeLid, framesEL, 10.0f, true, 1.0f, null);
    }

    /// <summary>
    /// Only the body is animated here, and the eyes, eyelid and isIdle are left alone.
    /// </summary>
    public override void noAnimation()
    {
        string frames = (String)fly["Fly_Body_No_"];
        string[] frameNums = frames.Split(',');
        List<string> framesB = new List<string>();
        foreach (string s in frameNums)
        {
            framesB.Add("Fly_Body_No_" + s + ".png");
        }

        Cocos2DExtensions.AnimateWithFrames(character, framesB, 10.0f, true, 1.0f, null);
    }

    public void blinkAnimation()
    {

        // While isIdle is false the timer still fires but does nothing. Otherwise the body holds
        // one blink frame while the eyes and eyelid run their numbered blink frames.
        if (isIdle)
        {
            List<string> framesB = new List<string>();
            framesB.Add("Fly_Body_Blink.png");
            string frames = (String)fly["Fly_Eye_Blink_"];
            string[] frameNums = frames.Split(',');
            List<string> framesE = new List<string>();
            foreach (string s in frameNums)
            {
                framesE.Add("Fly_Eye_Blink_" + s + ".png");
            }

            frames = (String)fly["Fly_EyeLid_Blink_"];
            frameNums = frames.Split(',');
            List<string> framesEL = new List<string>();
            foreach (string s in frameNums)
            {
                framesEL.Add("Fly_EyeLid_Blink_" + s + ".png");
            }

            Cocos2DExtensions.AnimateWithFrames(eyes, framesE, 20.0f, true, 1.0f, null);
            Cocos2DExtensions.AnimateWithFrames(character, framesB, 20.0f, true, 1.0f, null);
            Cocos2DExtensions.AnimateWithFrames(eyeLid, framesEL, 20.0f, true, 1.0f, null);

        }

    }

    /// <summary>
    /// Builds the sprites through addCharacter, so setCharColor and any animation on the sprites
    /// need this call first.
    /// </summary>
    public override void setCharacterTexture(Hashtable Allcharcters, Hashtable hidingSpots, int randCharacters, string importedLetter, int Positions, Hashtable RGB_Values)
    {
        addCharacter();
        this.letter.GetComponent<TextMesh>().text = importedLetter.ToString();
        this.gameObject.transform.name = importedLetter.ToString();
        string randCharactersId = string.Format("{0}", randCharacters);
        // The colour number becomes a string key, so 2 becomes "2". The entry's CharacterColor
        // must list at least three comma-separated numbers from 0 to 255.
        Hashtable characterSettings = (Hashtable)RGB_Values[randCharactersId];
        string color = (string)characterSettings["CharacterColor"];
        string[] colorsArr = color.Split(',');
        ArrayList onlyColors = new ArrayList();
        foreach (string s in colorsArr)
        {
            onlyColors.Add(s);
        }
        float r = CWHSConstants.GetAsFloat((string)onlyColors[0]);
        float g = CWHSConstants.GetAsFloat((string)onlyColors[1]);
        float b = CWHSConstants.GetAsFloat((string)onlyColors[2]);
        // Each channel is divided by 255, so "0,255,51" gives roughly (0, 1, 0.2) as _Tint with
        // alpha 0 on the body and eyelid. The eyes get only a white _Color.
        this.character.renderer.material.SetColor("_Tint", new Color(r / 255f, g / 255f, b / 255f, 0f));
        this.character.renderer.material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, 1.0f));
        this.eyeLid.renderer.material.SetColor("_Tint", new Color(r / 255f, g / 255f, b / 255f, 0f));
        this.eyeLid.renderer.material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, 1.0f));
        this.eyes.renderer.material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, 1.0f));
        // Hiding spots always come from EasyMode. A Positions of 4 reads the "4" entry for its
        // rotation, scale and x, y, z.
        Hashtable settingType = (Hashtable)hidingSpots["EasyMode"];
        string positionId = string.Format("{0}", Positions);
        Hashtable position = (Hashtable)settingType[positionId];
        float rotation = CWHSConstants.GetAsFloat(position["rotation"]);
        float scale = CWHSConstants.GetAsFloat(position["scale"]);
        Hashtable posVector = (Hashtable)position["position"];
        float x = CWHSConstants.GetAsFloat(posVector["x"]);
        float y = CWHSConstants.GetAsFloat(posVector["y"]);
        float z = CWHSConstants.GetAsFloat(posVector["z"]);
        gameObject.transform.localPosition = new Vector3(x, y, z);

        // Turns only about z and scales only x and y.
        gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotation));
        gameObject.transform.localScale = new Vector3(scale * 1.0f, scale * 1.0f, 1.0f);
        // Saved into the base class field once the character is placed.
        this.originalCharacterPos = gameObject.transform.localPosition;
    }
    public override void playCelebrationSound()
    {
        // Passing 2 makes the sound manager choose cute clip 6 or 7.
        int character = 2;
        CWHSSoundManager.getSoundManager().characterCelebrationSound(character);
    }
    /// <summary>
    /// Retints an existing character with another colour entry. addCharacter must already have
    /// created the sprites.
    /// </summary>
    public override void setCharColor(int colorSel, System.Collections.Hashtable RGB_Values)
    {
        string randCharactersId = string.Format("{0}", colorSel);
        Hashtable characterSettings = (Hashtable)RGB_Values[randCharactersId];
        string color = (string)characterSettings["CharacterColor"];
        string[] colorsArr = color.Split(',');
        ArrayList onlyColors = new ArrayList();
        foreach (string s in colorsArr)
        {
            onlyColors.Add(s);
        }
        float r = CWHSConstants.GetAsFloat((string)onlyColors[0]);
        float g = CWHSConstants.GetAsFloat((string)onlyColors[1]);
        float b = CWHSConstants.GetAsFloat((string)onlyColors[2]);
        this.character.renderer.material.SetColor("_Tint", new Color(r / 255f, g / 255f, b / 255f, 0f));
        this.character.renderer.material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, 1.0f));
        this.eyeLid.renderer.material.SetColor("_Tint", new Color(r / 255f, g / 255f, b / 255f, 0f));
        this.eyeLid.renderer.material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, 1.0f));
        this.eyes.renderer.material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, 1.0f));
    }
}
