/*
 * Plays a frame sequence on a sprite by chaining Invoke calls to UpdateAnimationFrame, each
 * waiting the current frame's duration times 0.0333 s. RunAnimationForFrames copies the frames,
 * resets the index and schedules the first step. Each step advances the index, swaps the texture
 * by frame name and schedules the next step. Past the last frame it calls the optional delegate
 * and can destroy the object. StopAnimations only raises a flag, which the next scheduled step
 * checks.
 */
using UnityEngine;
using System.Collections;

public class ICC_AnimateableSprite : ICC_Sprite {

    public delegate void OnAnimationComplete();
    OnAnimationComplete animEndSelector;

    public ArrayList frames;
    public string spriteSheetPath;

    int _currentIndex;

    int _startFrame;
    int _endFrame;

    bool _stopAnim;

    GameObject animEndTarget;
    string animEndSelectorString;
    bool cleanUp;

    void ResetVars()
    {
        _currentIndex = 0;
    }

    void Initialize()
    {
        
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void UpdateTextureForFrameName(string frameName)
    {
        if (frameName != null)
        {
            this.gameObject.SetSpriteFrameWithName(frameName);
            this.gameObject.SetTexture2D(spriteSheetPath);
        }
    }

    void UpdateAnimationFrame()
    {
        if (_stopAnim)
        {
            this.ResetVars();
            return;
        }

        // Frame 0 only sets the first delay, so the first texture change uses frames[1]: frames
        // A,B,C show B, then C.
        _currentIndex++;

        if (_currentIndex < frames.Count)
        {
            ICC_FrameInfo iccFrame = (ICC_FrameInfo)frames[_currentIndex];
            UpdateTextureForFrameName(iccFrame.frameName);

            //Callback for the next frame
            float duration = 0.033333335f * iccFrame.duration;
            Invoke("UpdateAnimationFrame", duration);
        }
        else
        {
            if (animEndSelector != null)
            {
                Debug.Log("AnimEndSelector is : " + animEndSelector);
                animEndSelector();
            }
            if (cleanUp)
            {
                Destroy(gameObject);
            }
        }
    }

    public bool RunAnimationForFrames(ArrayList framesInfo,bool clean = false,OnAnimationComplete endSelector = null)
    {
        // Only this overload assigns animEndSelector; the four-argument overload keeps whichever
        // delegate was last set.
        animEndSelector = endSelector;
        return RunAnimationForFrames(framesInfo, null, null, clean);
    }

    public bool RunAnimationForFrames(ArrayList framesInfo, GameObject target, string selector,bool clean)
    {
        _stopAnim = false;

        if (framesInfo != null && framesInfo.Count > 0)
        {
            if (frames == null)
            {
                // Copying separates playback from the caller's list, so reversing or clearing that
                // list afterwards does not change the running sequence.
                frames = new ArrayList(framesInfo);
            }
            else
            {
                ArrayList framesCopy = new ArrayList(framesInfo);
                frames.RemoveRange(0,frames.Count);
                frames = framesCopy;
            }
            

            _currentIndex = 0;

            if (frames != null)
            {
                animEndTarget = target;
                animEndSelectorString = selector;
                cleanUp = clean;

                ICC_FrameInfo iccFrame = (ICC_FrameInfo)frames[0];
                float duration = 0.033333335f * iccFrame.duration;
                Invoke("UpdateAnimationFrame", duration);

                return true;
            }
        }

        return false;
    }

    public void StopAnimations()
    {
        _stopAnim = true;
    }
}
