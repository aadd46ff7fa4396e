/*
 * Drives a three-layer sprite character (body, eyes, eyelids) from frame lists stored under
 * "Dumbo" in a plist asset parsed by Start, which must run before any animation call.
 * setCharacterTexture creates the sprites via addCharacter, tints body and eyelids from an RGB
 * table and moves the object to a hiding spot. A 4-second timer calls blinkAnimation while isIdle
 * is true. yesAnimation clears isIdle and schedules toWork to set it back after 2 seconds, so
 * blinks cannot replace the yes frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HS_CharacterAnim_4 : HS_CharacterScriptMain
{

    private GameObject character;
    private GameObject eyes;
    private GameObject eyeLid;
    private bool noError;
    /// <summary>
    /// Plist text parsed in Start; its "CharacterAnimationSheets" dictionary must contain a "Dumbo"
    /// entry.
    /// </summary>
    public TextAsset AnimationList;
    private Hashtable gameDataTable;
    private Hashtable animationSheets;
    /// <summary>
    /// Maps frame-name prefixes such as "Dumbo_Eye_Idle_" to comma-separated frame suffixes.
    /// </summary>
    private Hashtable Dumbo;
    private int currentFrame;
    private String idleFrameBody = "Dumbo_Body_Idle_1.png";
    private String idleFrameEyes = "Dumbo_Eye_Blink_1.png";
    /// <summary>
    /// The eyelid layer starts on its "blank" idle frame, unlike the body and eyes.
    /// </summary>
    private String idleFrameEyeLId = "Dumbo_EyeLid_Idle_blank.png";
    /// <summary>
    /// Checked by blinkAnimation; starts true so the first timer tick blinks.
    /// </summary>
    private bool isIdle = true;
    private int fps = 30;
    void OnDisable()
    {
    }
    void Start()
    {
        // The parsed dictionary arrives through the ref argument; the return value reports
        // success.
        noError = PListManager.ParsePListFile(AnimationList.text, ref gameDataTable);
        if (noError)
        {
            animationSheets = (Hashtable)gameDataTable["CharacterAnimationSheets"];
        }
        Dumbo = (Hashtable)animationSheets["Dumbo"];

    }

    /// <summary>
    /// Creates the body, eye and eyelid sprites from their own Dumbo folders, parents them to this
    /// object and starts the blink timer. Animation and color methods use these sprite fields, so
    /// this must come first.
    /// </summary>
    public void addCharacter()
    {
        character = character.CreateSpriteWithFrameName("character", idleFrameBody, "CW_HideAndSeek/Sprites/AnimationImages" + "/Dumbo" + "/Dumbo" + "_Body", true, false);
        eyes = eyes.CreateSpriteWithFrameName("eyes", idleFrameEyes, "CW_HideAndSeek/Sprites/AnimationImages" + "/Dumbo" + "/Dumbo" + "_Eyes", true, false);
        eyeLid = eyeLid.CreateSpriteWithFrameName("eyeLid", idleFrameEyeLId, "CW_HideAndSeek/Sprites/AnimationImages" + "/Dumbo" + "/Dumbo" + "_EyeLids", true, false);
        // One shared shader gives all layers the _Tint and _Color properties set later.
        character.SetShader("Unlit/ColorAdd");
        eyes.SetShader("Unlit/ColorAdd");
        eyeLid.SetShader("Unlit/ColorAdd");
        character.transform.parent = this.transform;
        character.transform.localPosition = new Vector3(0, 0, 0);
        eyes.transform.parent = this.transform;
        eyes.transform.localPosition = new Vector3(0, 0, 1);
        eyeLid.transform.parent = this.transform;
        // Eyes and eyelids both sit at local z 1; the body stays at 0.
        eyeLid.transform.localPosition = new Vector3(0, 0, 1);
        // First blink comes 4 seconds after creation, then every 4 seconds.
        InvokeRepeating("blinkAnimation", 4f, 4f);
    }

    /// <summary>
    /// Called by the delayed Invoke in yesAnimation to allow blinking again.
    /// </summary>
    public void toWork()
    {
        isIdle = true;
    }

    /// <summary>
    /// Plays the "Yes" frames on all three layers at rate 20 and the letter's default animation,
    /// clearing isIdle first so blink ticks are skipped until toWork runs. Example: an entry "2,4"
    /// yields Dumbo_Eye_Yes_2.png and Dumbo_Eye_Yes_4.png.
    /// </summary>
    public override void yesAnimation()
    {
        isIdle = false;
        string frames1 = (string)Dumbo["Dumbo_Body_Yes_"];
        // Suffixes are used as written, in the order listed; Split keeps empty pieces, so an empty
        // entry gives a single frame named "Dumbo_Body_Yes_.png".
        string[] split = frames1.Split(',');
        List<string> Frames1 = new List<string>();
        foreach (string s in split)
        {
            Frames1.Add("Dumbo_Body_Yes_" + s + ".png");
        }

        string frames2 = (string)Dumbo["Dumbo_Eye_Yes_"];
        string[] split2 = frames2.Split(',');
        List<string> Frames2 = new List<string>();
        foreach (string s in split2)
        {
            Frames2.Add("Dumbo_Eye_Yes_" + s + ".png");
        }

        string frames3 = (string)Dumbo["Dumbo_EyeLid_Yes_"];
        string[] split3 = frames3.Split(',');
        List<string> Frames3 = new List<string>();
        foreach (string s in split3)
        {
            Frames3.Add("Dumbo_EyeLid_Yes_" + s + ".png");
        }
        eyes.AnimateWithFrames(Frames2, 20, true);
        character.AnimateWithFrames(Frames1, 20, true);
        eyeLid.AnimateWithFrames(Frames3, 20, true);
        letter.animation.Play();
        // Restores isIdle 2 seconds later, regardless of the yes frames' length.
        Invoke("toWork", 2f);
    }
    /// <summary>
    /// Loops the idle frames on every layer at rate 10. isIdle is untouched, so the next blink tick
    /// can replace these frames.
    /// </summary>
    public override void idle()
    {
        string frames1 = (string)Dumbo["Dumbo_Body_Idle_"];
        string[] split1 = frames1.Split(',');
        List<string> Frames1 = new List<string>();
        foreach (string s in split1)
        {
            Frames1.Add("Dumbo_Body_Idle_" + s + ".png");
        }

        string frames2 = (string)Dumbo["Dumbo_Eye_Idle_"];
        string[] split2 = frames2.Split(',');
        List<string> Frames2 = new List<string>();
        foreach (string s in split2)
        {
            Frames2.Add("Dumbo_Eye_Idle_" + s + ".png");
        }

        string frames3 = (string)Dumbo["Dumbo_EyeLid_Idle_"];
        string[] split3 = frames3.Split(',');
        List<string> Frames3 = new List<string>();
        foreach (string s in split3)
        {
            Frames3.Add("Dumbo_EyeLid_Idle_" + s + ".png");
        }
        eyes.AnimateWithFrames(Frames2, 10, true);
        character.AnimateWithFrames(Frames1, 10, true);
        eyeLid.AnimateWithFrames(Frames3, 10, true);
    }
    /// <summary>
    /// Changes only the body layer; eyes and eyelids keep their current frames.
    /// </summary>
    public override void noAnimation()
    {
        string frames1 = (string)Dumbo["Dumbo_Body_No_"];
        string[] split1 = frames1.Split(',');
        List<string> Frames1 = new List<string>();
        foreach (string s in split1)
        {
            Frames1.Add("Dumbo_Body_No_" + s + ".png");
        }
        character.AnimateWithFrames(Frames1, 10, true);
    }

    /// <summary>
    /// Timer callback; returns without change while the yes sequence holds isIdle false.
    /// </summary>
    public void blinkAnimation()
    {

        if (isIdle)
        {
            // A one-frame body list holds the body still during the blink.
            List<string> Frames1 = new List<string>();
            Frames1.Add("Dumbo_Body_Blink.png");

            string frames2 = (string)Dumbo["Dumbo_Eye_Blink_"];
            string[] split2 = frames2.Split(',');
            List<string> Frames2 = new List<string>();
            foreach (string s in split2)
            {
                Frames2.Add("Dumbo_Eye_Blink_" + s + ".png");
            }

            string frames3 = (string)Dumbo["Dumbo_EyeLid_Blink_"];
            string[] split3 = frames3.Split(',');
            List<string> Frames3 = new List<string>();
            foreach (string s in split3)
            {
                Frames3.Add("Dumbo_EyeLid_Blink_" + s + ".png");
            }
            eyes.AnimateWithFrames(Frames2, 20, true);
            character.AnimateWithFrames(Frames1, 20, true);
            eyeLid.AnimateWithFrames(Frames3, 20, true);

        }

    }

    /// <summary>
    /// Creates the sprites, sets the letter text and the object name to importedLetter, applies
    /// color index randCharacters and moves the object to entry Positions of the EasyMode hiding
    /// spots.
    /// </summary>
    public override void setCharacterTexture(Hashtable Allcharcters, Hashtable hidingSpots, int randCharacters, string importedLetter, int Positions, Hashtable RGB_Values)
    {
        addCharacter();
        letter.GetComponent<TextMesh>().text = importedLetter.ToString();
        gameObject.transform.name = importedLetter.ToString();

        // The index is turned into a string key, e.g. 5 gives "5".
        string RGBJSon = string.Format("{0}", randCharacters);
        Hashtable die = (Hashtable)RGB_Values[RGBJSon];
        // Expected as "r,g,b" in 0-255; pieces after the third are ignored.
        string RGBvalues = (string)die["CharacterColor"];
        string[] RGB = RGBvalues.Split(',');
        ArrayList RGBdie = new ArrayList();

        foreach (string RGBVal in RGB)
            RGBdie.Add(RGBVal);

        float r1 = CWHSConstants.GetAsFloat((string)RGBdie[0]);
        float g1 = CWHSConstants.GetAsFloat((string)RGBdie[1]);
        float b1 = CWHSConstants.GetAsFloat((string)RGBdie[2]);

        // Each component is divided by 255, e.g. "0,255,51" gives (0, 1, 0.2). The eyes receive
        // only the white _Color, not the tint.
        character.renderer.material.SetColor("_Tint", new Color(r1 / 255, g1 / 255, b1 / 255, 0));
        character.renderer.material.SetColor("_Color", new Color(1, 1, 1, 1));

        eyeLid.renderer.material.SetColor("_Tint", new Color(r1 / 255, g1 / 255, b1 / 255, 0));
        eyeLid.renderer.material.SetColor("_Color", new Color(1, 1, 1, 1));

        eyes.renderer.material.SetColor("_Color", new Color(1, 1, 1, 1));
        // A spot entry supplies rotation, scale and an x, y, z position table.
        Hashtable diedie = (Hashtable)hidingSpots["EasyMode"];
        var font = string.Format("{0}", Positions);
        Hashtable diceDie = (Hashtable)diedie[font];
        float a = CWHSConstants.GetAsFloat(diceDie["rotation"]);
        float booloon = CWHSConstants.GetAsFloat(diceDie["scale"]);
        Hashtable SpotPos = (Hashtable)diceDie["position"];
        float SpotPosX = CWHSConstants.GetAsFloat(SpotPos["x"]);
        float SpotPosY = CWHSConstants.GetAsFloat(SpotPos["y"]);
        float SpotPosZ = CWHSConstants.GetAsFloat(SpotPos["z"]);
        gameObject.transform.localPosition = new Vector3(SpotPosX, SpotPosY, SpotPosZ);
        // Rotation is in degrees about z only.
        gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, a));
        // The scale value sets x and y; z is kept at 1.
        gameObject.transform.localScale = new Vector3(booloon * 1, booloon * 1, 1);
        // Captured after the move, so it holds the hiding-spot position.
        originalCharacterPos = gameObject.transform.localPosition;

    }

    /// <summary>
    /// Passes this class's fixed value 4 to the shared sound manager.
    /// </summary>
    public override void playCelebrationSound()
    {
        int Cal = 4;
        CWHSSoundManager.getSoundManager().characterCelebrationSound(Cal);
    }

    /// <summary>
    /// Recolors the already created sprites for index colorSel using the same lookup and 0-255
    /// scaling as setCharacterTexture.
    /// </summary>
    public override void setCharColor(int colorSel, Hashtable RGB_Values)
    {
        string RGBJSon = string.Format("{0}", colorSel);
        Hashtable die = (Hashtable)RGB_Values[RGBJSon];
        string RGBvalues = (string)die["CharacterColor"];
        string[] RGB = RGBvalues.Split(',');
        ArrayList RGBdie = new ArrayList();

        foreach (string RGBVal in RGB)
            RGBdie.Add(RGBVal);

        float r1 = CWHSConstants.GetAsFloat((string)RGBdie[0]);
        float g1 = CWHSConstants.GetAsFloat((string)RGBdie[1]);
        float b1 = CWHSConstants.GetAsFloat((string)RGBdie[2]);

        character.renderer.material.SetColor("_Tint", new Color(r1 / 255, g1 / 255, b1 / 255, 0));
        character.renderer.material.SetColor("_Color", new Color(1, 1, 1, 1));

        eyeLid.renderer.material.SetColor("_Tint", new Color(r1 / 255, g1 / 255, b1 / 255, 0));
        eyeLid.renderer.material.SetColor("_Color", new Color(1, 1, 1, 1));
        eyes.renderer.material.SetColor("_Color", new Color(1, 1, 1, 1));
    }
}
