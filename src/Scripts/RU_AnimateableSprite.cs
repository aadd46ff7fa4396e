/*
 * Plays frame-by-frame sprite animations on top of RU_Sprite as a chain of delayed calls.
 * RunAnimationForFrames copies the RU_FrameInfo list and calls StartSpriteAnimation, which shows
 * frame 0 and schedules UpdateAnimationFrame with Invoke. Each later call advances _currentIndex,
 * shows that frame and schedules itself again. A frame is drawn by joining resourceDirPath with
 * the frame's sheet name into spriteSheetPath, then passing the frame name to
 * UpdateTextureForFrameName.
 */
using System.Collections;
using System;
using UnityEngine;
public class RU_AnimateableSprite : RU_Sprite
{
	private int _currentIndex;
	private int _startFrame;
	private int _endFrame;
	private bool _stopAnim;
	private bool _repeat;
	private bool _cleanUp;
	private GameObject animEndTarget;
	private string animEndSelector;
	
	public ArrayList frames;
	/// <summary>
	/// Prefix joined directly to each frame's sheet name: "Anim/" plus "run" gives "Anim/run".
	/// </summary>
	public string resourceDirPath;

    private void ResetVars()
    {
        _currentIndex = 0;
        resourceDirPath = string.Empty;
        _cleanUp = false;
        _repeat = false;
    }

    void Initialize()
    {
    }

    // Use this for initialization
    void Start()
    {
        if (spriteFrameName != null && setFrameOnRunTime == true)
        {
            gameObject.SetSpriteFrameWithName(spriteFrameName, true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Needs spriteSheetPath set first, because the texture is loaded from it after the frame is
    /// chosen; a null frame name does nothing.
    /// </summary>
    public void UpdateTextureForFrameName(string frameName)
    {
        if (frameName != null)
        {
            gameObject.SetSpriteFrameWithName(frameName, true);
            gameObject.SetTexture2D(spriteSheetPath, false);
        }
    }

    // Animation
    void UpdateAnimationFrame()
    {
        if (_stopAnim)
        {
            ResetVars();
            return;
        }

        // Frame 0 is shown by StartSpriteAnimation, so the index is advanced before it is read.
        _currentIndex++;

        if (_currentIndex < frames.Count)
        {
            RU_FrameInfo frameInfo = (RU_FrameInfo)frames[_currentIndex];

            // A frame with no sheet name keeps the previous image but still waits its own
            // duration.
            if (frameInfo.spriteSheetName != null)
            {
                spriteSheetPath = resourceDirPath + frameInfo.spriteSheetName;
                UpdateTextureForFrameName(frameInfo.frameName);
            }

            // Durations are counted in thirtieths of a second, so a duration of 3 waits 0.1 s.
            // Invoke finds the method by its name string, so renaming UpdateAnimationFrame
            // silently stops the chain.
            float seconds = (1 / 30.0f) * frameInfo.duration;
            this.Invoke("UpdateAnimationFrame", seconds);
            return;
        }
        else
        {
			if (this.animEndTarget != null && this.animEndSelector != null)
            {
				Debug.Log("AnimEndSelector is : " + animEndSelector);
            }

            // Without repeat no further Invoke is scheduled, so the chain ends with _currentIndex
            // equal to frames.Count.
            if (_repeat)
            {
                _currentIndex = 0;
                this.StartSpriteAnimation();
                return;
            }
        }
    }

    void StartSpriteAnimation()
    {
        RU_FrameInfo frameInfo = (RU_FrameInfo)frames[0];

        if (frameInfo.spriteSheetName != null)
        {
            spriteSheetPath = resourceDirPath + frameInfo.spriteSheetName;
            UpdateTextureForFrameName(frameInfo.frameName);
        }

        float seconds = (1 / 30.0f) * frameInfo.duration;
        this.Invoke("UpdateAnimationFrame", seconds);
    }


    public bool RunAnimationForFrames(ArrayList framesInfo, GameObject target, string selector, bool clean, string resourcePath = "", bool repeat = false)
    {
        // Cancelling first keeps an earlier chain from running alongside the new one; this also
        // happens when the call then returns false.
        this.CancelInvoke("UpdateAnimationFrame");
        _stopAnim = false;

        if (framesInfo != null && framesInfo.Count > 0)
        {

            if (frames == null)
            {
                // A new ArrayList copies the caller's items, so later changes to the caller's list
                // do not alter a running animation.
                frames = new ArrayList(framesInfo);
            }
            else
            {
                frames = new ArrayList(framesInfo);
            }

            _currentIndex = 0;

            if (frames != null)
            {
                this.animEndTarget = target;
                this.animEndSelector = selector;
                _cleanUp = clean;
                _repeat = repeat;
                resourceDirPath = resourcePath;
                this.StartSpriteAnimation();
                return true;
            }

        }

        return false;
    }

    public void StopAnimations()
    {
        this.CancelInvoke("UpdateAnimationFrame");
        _stopAnim = true;
        
    }

    
	/// <summary>
	/// spriteSheetPath stays unset here; it is filled in from resourceDirPath when an animation
	/// frame names a sheet.
	/// </summary>
	public static RU_AnimateableSprite CreateSpriteWithFrameName(string gameObjectName, string frameName, string spriteSheetPath, bool isHD = true, bool collider = true)
    {
		GameObject gameObject = null;
		gameObject = gameObject.CreateSpriteWithFrameName(gameObjectName, frameName, spriteSheetPath, isHD, collider);
        gameObject.SetShader("Transparent/Unlit");
        gameObject.renderer.material.color = new Color(1f, 1f, 1f, 1f);

        RU_AnimateableSprite sprite = (RU_AnimateableSprite)gameObject.AddComponent<RU_AnimateableSprite>();

        return sprite;
    }

	public static RU_AnimateableSprite CreateSpriteWithTextureName(string gameObjectName, string texturePath, float width, float height, bool isHD = true, bool collider = true)
    {
		GameObject gameObject = null;
		gameObject = gameObject.CreateSpriteWithTextureName(gameObjectName, texturePath, collider, isHD);
        gameObject.SetShader("Transparent/Unlit");
		
        gameObject.renderer.material.color = new Color(1f, 1f, 1f, 1f);
        gameObject.ChangeVerticesSizeTo(width, height);
        RU_AnimateableSprite sprite = (RU_AnimateableSprite)gameObject.AddComponent<RU_AnimateableSprite>();

        return sprite;
    }
}

public class RU_FrameInfo
{
    public string frameName;
    public string spriteSheetName;
    public float duration;
    public float scaleX = 1;
    public float scaleY = 1;
    public Vector2 anchorPoint = Vector2.zero;
    public Vector2 offSet = Vector2.zero;
	
	public RU_FrameInfo()
	{
	}
}
