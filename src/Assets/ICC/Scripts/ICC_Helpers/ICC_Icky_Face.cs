/*
 * Builds a face from a static face sprite, an animated mouth and an ICC_Icky_Eyes component, and
 * runs expressions on them. Mouth poses come from a frame name plus a fixed scale and position.
 * Mouth sequences come from ICC_AnimDataParser, and eye actions are passed on to eyes. ResetFace
 * stops tweens and invokes on the face and its parts and puts them back at fixed positions.
 */
using UnityEngine;
using System.Collections;

public class ICC_Icky_Face : MonoBehaviour {

    public ICC_Sprite sprite_face;
    public ICC_AnimateableSprite sprite_mouth;

    public ICC_Icky_Eyes eyes;

    /// <summary>
    /// The rest positions that UpdateMouthToIdleFrame and ResetFace restore.
    /// </summary>
    public Vector3 POS_MOUTH = new Vector3(-20, -178, -2);
    public Vector3 POS_FACE = new Vector3(-20, -86, -1);

    private ICC_Icky_Face()
    {
    }

    void CreateDefaultFace()
    {
        sprite_face = ICC_Sprite.CreateSprite("faceSprite", "ickyFace01.png", "ICC/Sprites/SS_Face");
        sprite_face.transform.parent = this.transform;
        sprite_face.transform.localPosition = new Vector3(-20, -84, -1);
    }

    void CreateEyes()
    {

    }

    void CreateMouth()
    {
    }

	// Use this for initialization
	void Start ()
    {
        // The other mouth methods require sprite_mouth to be assigned.
        if (sprite_mouth != null)
        {
            sprite_mouth.spriteSheetPath = "ICC/Sprites/SS_Face";
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Creates a GameObject holding only this component; sprite_face, sprite_mouth and eyes stay
    /// unassigned until they are set elsewhere.
    /// </summary>
    static public ICC_Icky_Face CreateFace(string name)
    {
        GameObject emptyGameObject = new GameObject(name);
        ICC_Icky_Face face = emptyGameObject.AddComponent<ICC_Icky_Face>();

        return face;
    }    

    public void BlinkOnce()
    {
        eyes.BlinkOnce();
    }

    public void CloseMouth()
    {
        sprite_mouth.UpdateTextureForFrameName("ickyMouth01.png");
    }

    public void UpdateMouthToIdleFrame()
    {
        sprite_mouth.UpdateTextureForFrameName("ickyMouth02.png");
        sprite_mouth.transform.localScale = new Vector3(1, 1, 1);
        sprite_mouth.transform.localPosition = POS_MOUTH;
    }

    public void UpdateMouthToSurpriseFrame()
    {
        sprite_mouth.UpdateTextureForFrameName("ickySurprise01.png");
        sprite_mouth.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        // A half-size mouth shifted 20 left and 7 down from POS_MOUTH, which is (-40, -185, -2)
        // with the defaults.
        sprite_mouth.transform.localPosition = new Vector3(POS_MOUTH.x-20.0f, POS_MOUTH.y-7.0f, POS_MOUTH.z);
    }    

    public void ResetFace()
    {
        // Tweens and invokes are stopped before each part is moved, so nothing keeps moving it
        // afterwards.
        iTween.Stop(this.gameObject);
        this.CancelInvoke();
        this.transform.localPosition = new Vector3(0, 0, -2);

        iTween.Stop(sprite_mouth.gameObject);
        sprite_mouth.CancelInvoke();
        this.UpdateMouthToIdleFrame();
        sprite_mouth.transform.localPosition = POS_MOUTH;

        iTween.Stop(sprite_face.gameObject);
        sprite_face.CancelInvoke();
        sprite_face.transform.localPosition = POS_FACE;

        iTween.Stop(eyes.gameObject);
        eyes.CancelInvoke();
        eyes.transform.localPosition = new Vector3(0, 0, -2);
        eyes.StopBlinking();
    }

    public void RunSurpriseAnimationForMouth()
    {
        ICC_SoundManager.SharedInstance.PlaySurpriseSound();

        // With 0.8 s in total, the mouth moves to (0, -200) in 0.4 s, then after 0.4 s moves to
        // (30, -186) in 0.6 s, ending at 1.0 s. Its scale grows to 1 over 0.8 s. When the second
        // move completes, it calls UpdateMouthToIdleFrame on this object, which snaps the mouth
        // back to POS_MOUTH.
        float totalAnimduration = 0.8f;

        iTween.MoveTo(sprite_mouth.gameObject, iTween.Hash("position", new Vector3(0, -200, POS_MOUTH.z), "time", totalAnimduration / 2, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(sprite_mouth.gameObject, iTween.Hash("position", new Vector3(30, -186, POS_MOUTH.z), "time", totalAnimduration / 2 + 0.2f, "delay", totalAnimduration / 2, "islocal", true, "easetype", iTween.EaseType.linear, 
                                                                                          "oncompletetarget", this.gameObject,"onComplete", "UpdateMouthToIdleFrame"));

        iTween.ScaleTo(sprite_mouth.gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", totalAnimduration, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    public void DoLaugh1()
    {
        ArrayList mouthSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Laugh_1");
        sprite_mouth.RunAnimationForFrames(mouthSequence, null, null, false);
    }

    public void DoLaugh2()
    {
        ArrayList mouthSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Laugh_2");
        sprite_mouth.RunAnimationForFrames(mouthSequence, null, null, false);
    }
    public void ReverseLaugh1()
    {
        ArrayList mouthSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Laugh_1");
        // Reversing plays the laugh backward; because frame 0 only sets the delay, the mouth ends
        // on the sequence's first frame.
        mouthSequence.Reverse();
        sprite_mouth.RunAnimationForFrames(mouthSequence, null, null, false);
    }

    public void ReverseLaugh2()
    {
        ArrayList mouthSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Laugh_2");
        mouthSequence.Reverse();
        sprite_mouth.RunAnimationForFrames(mouthSequence, null, null, false);
    }

    public void CloseEyes()
    {
        // StopBlinking first cancels any eye sequence and resets the eyebrows, so Close starts its
        // 8-unit dip from the rest position.
        eyes.StopBlinking();
        eyes.Close();
    }

    public void OpenEyes()
    {
        eyes.Open();
    }
}
