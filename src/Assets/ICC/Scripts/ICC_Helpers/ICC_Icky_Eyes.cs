/*
 * Drives a pair of animated eyes and two eyebrow sprites. Each look or close action fetches named
 * left-eye and right-eye frame lists from ICC_AnimDataParser. It can reverse them to play the
 * motion backward, starts them on both ICC_AnimateableSprite eyes, and moves the eyebrows with
 * iTween. Start must run before these actions, because it sets the eyes' sprite sheet and records
 * the eyebrow rest positions that later tweens return to. StopBlinking cancels pending frame steps
 * and tweens and snaps the eyes and eyebrows to fixed poses.
 */
using UnityEngine;
using System.Collections;

public class ICC_Icky_Eyes : MonoBehaviour
{
    public ICC_AnimateableSprite eyeLeft;
    public ICC_AnimateableSprite eyeRight;

    public ICC_Sprite eyebrowLeft;
    public ICC_Sprite eyebrowRight;

    /// <summary>
    /// Start replaces these initial values with the eyebrows' actual local positions; the eye
    /// positions below are never replaced, and StopBlinking restores them.
    /// </summary>
    Vector3 POS_EYEBROW_LEFT = new Vector3(-81.4f, 36.3f, -1);
    Vector3 POS_EYEBROW_RIGHT = new Vector3(40.5f, 34.8f, -1);

    Vector3 POS_EYE_LEFT = new Vector3(-84, -26, -1);
    Vector3 POS_EYE_RIGHT = new Vector3(44.14f, -26.15f, -1);

    /// <summary>
    /// Each eyebrow drops 8 units over 0.1 s, then returns to its rest y between 0.2 s and 0.3 s.
    /// The drop is measured from the current y, so y 36.3 dips to 28.3. A call made mid-dip starts
    /// lower, but the return still targets the rest value.
    /// </summary>
    void BlinkEyeBrows()
    {
        iTween.MoveTo(eyebrowLeft.gameObject, iTween.Hash("islocal", true, "y", eyebrowLeft.transform.localPosition.y - 8.0f, "time", 0.1, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(eyebrowLeft.gameObject, iTween.Hash("delay", 0.2, "islocal", true, "time", 0.1, "y", POS_EYEBROW_LEFT.y, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(eyebrowRight.gameObject, iTween.Hash("islocal", true, "time", 0.1, "y", eyebrowRight.transform.localPosition.y - 8.0f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(eyebrowRight.gameObject, iTween.Hash("delay", 0.2, "islocal", true, "time", 0.1, "y", POS_EYEBROW_RIGHT.y, "easetype", iTween.EaseType.linear));
    }

    void PerformLookRightInReverse(bool reverse)
    {
        ArrayList leftEyeSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Look_Right_Left_Eye");
        ArrayList rightEyeSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Look_Right_Right_Eye");

        // Reverse works in place on the list from the parser. Because frame 0 only sets the first
        // delay, forward frames A,B,C,D show B,C,D, while the reversed list D,C,B,A shows C,B,A
        // and ends on A.
        if (reverse)
        {
            leftEyeSequence.Reverse();
            rightEyeSequence.Reverse();
        }

        eyeLeft.RunAnimationForFrames(leftEyeSequence, null, null, false);
        eyeRight.RunAnimationForFrames(rightEyeSequence, null, null, false);

        BlinkEyeBrows();
    }

    void PerformLookLeftInReverse(bool reverse)
    {
        ArrayList leftEyeSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Look_Left_Left_Eye");
        ArrayList rightEyeSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Look_Left_Right_Eye");

        if (reverse)
        {
            rightEyeSequence.Reverse();
            leftEyeSequence.Reverse();
        }

        eyeLeft.RunAnimationForFrames(leftEyeSequence, null, null, false);
        eyeRight.RunAnimationForFrames(rightEyeSequence, null, null, false);

        BlinkEyeBrows();
    }

    void PerformLookUpInReverse(bool reverse)
    {
        ArrayList leftEyeSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Look_Up_Left_Eye");
        ArrayList rightEyeSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Look_Up_Right_Eye");

        if (reverse)
        {
            rightEyeSequence.Reverse();
            leftEyeSequence.Reverse();
        }

        eyeLeft.RunAnimationForFrames(leftEyeSequence, null, null, false);
        eyeRight.RunAnimationForFrames(rightEyeSequence, null, null, false);

        BlinkEyeBrows();
    }

    void PerformCloseEyesForNod1InReverse(bool reverse)
    {
        ArrayList leftEyeSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Close_Left_Eye_For_Nod1");
        ArrayList rightEyeSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Close_Right_Eye_For_Nod1");

        if (reverse)
        {
            rightEyeSequence.Reverse();
            leftEyeSequence.Reverse();
        }

        eyeLeft.RunAnimationForFrames(leftEyeSequence, null, null, false);
        eyeRight.RunAnimationForFrames(rightEyeSequence, null, null, false);

        BlinkEyeBrows();
    }


	// Use this for initialization
	void Start ()
    {
        eyeLeft.spriteSheetPath = "ICC/Sprites/SS_Face";
        eyeRight.spriteSheetPath = "ICC/Sprites/SS_Face";

        // Recorded here so BlinkEyeBrows, Open and StopBlinking return the eyebrows to their scene
        // positions rather than to the defaults above.
        POS_EYEBROW_LEFT = eyebrowLeft.transform.localPosition;
        POS_EYEBROW_RIGHT = eyebrowRight.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Plays both blink sequences, dips the eyebrows, and plays the blink sound through
    /// ICC_SoundManager.
    /// </summary>
    public void BlinkOnce()
    {
        ArrayList leftEyeSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Blink_Left_Eye");
        eyeLeft.RunAnimationForFrames(leftEyeSequence, null, null, false);

        ArrayList rightEyeSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Blink_Right_Eye");
        eyeRight.RunAnimationForFrames(rightEyeSequence, null, null, false);

        BlinkEyeBrows();

        ICC_SoundManager.SharedInstance.PlayBlinkSound();
    }

    /// <summary>
    /// The public look methods only choose the direction and playback order; the Perform methods do
    /// the work.
    /// </summary>
    public void LookRight()
    {
        PerformLookRightInReverse(false);
    }

    public void ReverseLookRight()
    {
        PerformLookRightInReverse(true);
    }

    public void LookLeft()
    {
        PerformLookLeftInReverse(false);
    }

    public void ReverseLookLeft()
    {
        PerformLookLeftInReverse(true);
    }

    /// <summary>
    /// Halts every eye and eyebrow motion and restores a fixed pose.
    /// </summary>
    public void StopBlinking()
    {
        // CancelInvoke drops the pending UpdateAnimationFrame step, which ends a running sequence
        // at once instead of waiting for the stop flag.
        eyeLeft.CancelInvoke();
        iTween.Stop(eyeLeft.gameObject);

        eyeRight.CancelInvoke();
        iTween.Stop(eyeRight.gameObject);

        // Shows fixed frames by name and moves the eyes to the fixed POS_EYE positions.
        eyeLeft.UpdateTextureForFrameName("ickyEye01_0001.png");
        eyeRight.UpdateTextureForFrameName("ickyEyeRight01_0001.png");

        eyeLeft.transform.localPosition = POS_EYE_LEFT;
        eyeRight.transform.localPosition = POS_EYE_RIGHT;

        eyebrowLeft.CancelInvoke();
        iTween.Stop(eyebrowLeft.gameObject);
        eyebrowLeft.transform.localPosition = POS_EYEBROW_LEFT;

        eyebrowRight.CancelInvoke();
        iTween.Stop(eyebrowRight.gameObject);
        eyebrowRight.transform.localPosition = POS_EYEBROW_RIGHT;


        this.CancelInvoke();
        iTween.Stop(this.gameObject);
    }

    public void LookUp()
    {
        PerformLookUpInReverse(false);
    }

    public void ReverseLookUp()
    {
        PerformLookUpInReverse(true);
    }

    /// <summary>
    /// Plays the close sequences and lowers the eyebrows 8 units without a return tween, so they
    /// stay down until Open or StopBlinking moves them back.
    /// </summary>
    public void Close()
    {
        ArrayList leftEyeSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Close_Left_Eye");
        eyeLeft.RunAnimationForFrames(leftEyeSequence, null, null, false);

        ArrayList rightEyeSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Close_Right_Eye");
        eyeRight.RunAnimationForFrames(rightEyeSequence, null, null, false);

        iTween.MoveTo(eyebrowLeft.gameObject, iTween.Hash("y", eyebrowLeft.transform.localPosition.y - 8.0f, "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(eyebrowRight.gameObject, iTween.Hash("y", eyebrowRight.transform.localPosition.y - 8.0f, "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    public void CloseEyesForNod1()
    {
        PerformCloseEyesForNod1InReverse(false);
    }

    public void ReverseCloseEyesForNod1()
    {
        PerformCloseEyesForNod1InReverse(true);
    }

    /// <summary>
    /// Plays the close sequences reversed, so the last frame shown is frame 0 of each Close
    /// sequence, and tweens the eyebrows to their rest positions over 0.1 s.
    /// </summary>
    public void Open()
    {
        ArrayList leftEyeSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Close_Left_Eye");
        leftEyeSequence.Reverse();
        eyeLeft.RunAnimationForFrames(leftEyeSequence, null, null, false);

        ArrayList rightEyeSequence = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Close_Right_Eye");
        rightEyeSequence.Reverse();
        eyeRight.RunAnimationForFrames(rightEyeSequence, null, null, false);

        iTween.MoveTo(eyebrowLeft.gameObject, iTween.Hash("position", POS_EYEBROW_LEFT, "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(eyebrowRight.gameObject, iTween.Hash("position", POS_EYEBROW_RIGHT, "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
    }
}
