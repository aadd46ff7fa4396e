/*
 * Drives the dress-up character. It checks whether the worn clothes and accessories match a known
 * character, and on a match it plays a celebration: a head dip, three hops, sliding name banners
 * and a sound. It also runs idle head animations, a breathing loop and a full reset with a frame
 * animation. Two public flags gate the work: isAnimating keeps head animations from overlapping,
 * and isCelebrating marks the character as busy for other code. Most sequencing is chained through
 * iTween oncomplete callbacks and MonoBehaviour.Invoke by method name, so renaming any of those
 * methods breaks the chain without a compile error.
 */
using UnityEngine;
using System.Collections;

public class ICC_Icky : MonoBehaviour 
{
    #region Instance variables
    /// <summary>
    /// Set by CheckIfCharacterIsCompleted to the matched character, or to null. The celebration
    /// reads its name and stage tag, so it must be non-null before PlayCharacterCompleteAnimation
    /// runs.
    /// </summary>
    ICC_Character_Comp_Info matchingCompletionInfo;

    /// <summary>
    /// True while a head or celebration animation runs. Each animation entry point in this class
    /// returns early while it is set, and the end callbacks or ResetAnimationState clear it.
    /// </summary>
    public bool isAnimating = false;
    public bool isCelebrating =false;
    /// <summary>
    /// Set from the start of runIckyResetAnimation until FinishResetAnimation runs.
    /// </summary>
    public bool isResetAnimationPlaying = false;
    
    public ICC_Body body;
    public ICC_Head head;
    public ICC_Icky_Acc_Handler accessoriesHandler;
    public ICC_GameLayer gameLayer;

    #endregion

    #region Character Celebration Animation related stuff

    /// <summary>
    /// Counts the hops in the current celebration. FallDown uses it to pick the next step and sets
    /// it back to 0 after the third hop.
    /// </summary>
    private int jumpCount = 0;
    private float headY = 0.0f;

    /// <summary>
    /// Tilt in degrees for each hop: right hops use -angle and left hops use +angle. jumpDistance
    /// is the upward move per hop, and jumpTime is the length of each rise and each fall.
    /// </summary>
    private float angle = 9.0f;
    private int jumpDistance = 130;
    private float jumpTime = 0.2f;

    /// <summary>
    /// Used when a celebration starts with the shelf open. It hides the cupboard, then calls
    /// PlayCharacterCompleteAnimation again after 0.7 s, which re-runs its shelf check before
    /// starting.
    /// </summary>
    private void CloseShelfAndResumeAnimation()
    {
        gameLayer.HideCupboard();
        Invoke("PlayCharacterCompleteAnimation", 0.7f);
    }

    /// <summary>
    /// Asks the background to switch to the matched character's stage. The celebration plays in
    /// both outcomes; only on success is isCelebrating set here before the animation starts.
    /// </summary>
    private void JumpToStageAndCelebrate()
    {
        int destBgTag = matchingCompletionInfo.currentBgTag;
        if(gameLayer.background.JumpToStageWithTag(destBgTag) == true )
        {
            isCelebrating = true;//this is so that during icky animation game pannel doesn't move
            DisableAllScrollers();
            PlayCharacterCompleteAnimation();
        }
        else
        {
            DisableAllScrollers();
            PlayCharacterCompleteAnimation();
        }
    }

    /// <summary>
    /// Shows the character's name twice. One half-transparent copy slides from x -600 to 0 in 0.5 s
    /// and is removed at 0.6 s. A second copy starts at x 600, slides to 0 after a 0.3 s delay,
    /// slides back to 600 at 1.8 s, and removes itself when that move completes.
    /// </summary>
    private void RunFontAnimationForName(string characterName)
    {
        float moveTime = 0.5f;
        ICC_Sprite charName = ICC_Sprite.CreateSprite(characterName, "icc_name_" + characterName + "-hd.png", "ICC/Sprites/SS_Names", true, false);
        Cocos2DExtensions.SetOpacity(charName.gameObject, 0.5f);
        charName.transform.parent = gameLayer.transform;
        charName.transform.localPosition = new Vector3(-600f,380.0f,300.0f);
        iTween.MoveTo(charName.gameObject, iTween.Hash("x", 0f, "time", moveTime));
        charName.Invoke("RemoveFromParent", moveTime+0.1f);

        ICC_Sprite charName2 = ICC_Sprite.CreateSprite(characterName, "icc_name_" + characterName + "-hd.png", "ICC/Sprites/SS_Names", true, false);
        charName2.transform.parent = gameLayer.transform;
        charName2.transform.localPosition = new Vector3(600.0f,380.0f,300.0f);
        iTween.MoveTo(charName2.gameObject, iTween.Hash("delay", 0.3f,"x", 0f, "time", moveTime));
        iTween.MoveTo(charName2.gameObject, iTween.Hash("delay", 1.8f,"x", 600f, "time", moveTime, "oncomplete", "RemoveFromParent", "oncompletetarget", charName2.gameObject));
    }
    
    #endregion
    
    #region Idle animation related stuff
    /// <summary>
    /// Callback for LookRight and LookLeft. Unlike ResetAnimationState, it clears only isAnimating,
    /// so no new random animation is requested.
    /// </summary>
    private void IdleAnimationEndCallBack()
    {
        isAnimating = false;
    }

    private void StopBreathingAnimation()
    {
    }

    /// <summary>
    /// CancelInvoke with no argument drops every pending Invoke on the Icky, the game layer and the
    /// face. Queued calls such as Breath, ResetAnimationState, EnableAllScrollers or
    /// CheckIfCharacterIsCompleted are lost along with the idle ones.
    /// </summary>
    private void StopIdleAnimations()
    {
        CancelInvoke();
        gameLayer.CancelInvoke();
        head.face.CancelInvoke();
        StopBreathingAnimation();
    }
    
    /// <summary>
    /// End point of most head animations and of the celebration. It clears both flags, resets the
    /// game layer and asks the game layer for another random animation.
    /// </summary>
    public void ResetAnimationState() 
    {
        Debug.Log("ResetAnimationState");
        isAnimating = false;
        isCelebrating = false;

        gameLayer.ResetState();

        gameLayer.RunRandomAnimation();
    }
    #endregion

    #region generic overrides
    void Start ()
    {
        // The handler subscribes to the static gesture events in its constructor, and OnDisable
        // releases it through CleanUp.
        accessoriesHandler = new ICC_Icky_Acc_Handler(this);    
    }

    // Update is called once per frame
	void Update () 
    {
	}

    void OnDisable()
    {
        Debug.Log("Icky OnDisable Called");
        // CleanUp removes all worn accessories and unsubscribes the gesture handlers before the
        // reference is dropped.
        accessoriesHandler.CleanUp();
        accessoriesHandler = null;
    }
    #endregion
    #region Celebration animation specific methods
    /// <summary>
    /// One hop of the celebration: the Icky rises by jumpDistance while tilting to -angle, and the
    /// rotation's oncomplete calls FallDown. JumpLeft is the same with the opposite tilt.
    /// </summary>
    void JumpRight() 
    {
        jumpCount += 1;
        iTween.MoveBy(gameObject, iTween.Hash("y", jumpDistance, "time", jumpTime));
        iTween.RotateTo(gameObject, iTween.Hash("z", -angle, "time", jumpTime, "islocal", true, "oncomplete", "FallDown", "oncompletetarget", gameObject));
    }

    void JumpLeft()
    {
        jumpCount += 1;
        iTween.MoveBy(gameObject, iTween.Hash("y", jumpDistance, "time", jumpTime));
        iTween.RotateTo(gameObject, iTween.Hash("z", angle, "time", jumpTime, "islocal", true, "oncomplete", "FallDown", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Runs after the third hop. It restores the face, the pages and the leg accessories, clears
    /// both flags and snaps local x to 0. ResetAnimationState follows at 0.3 s and the scrollers
    /// come back at 0.6 s.
    /// </summary>
    void FinishCelebrationAnimation() 
    {
        head.face.OpenEyes();
        head.face.ReverseLaugh2();
        
        gameLayer.ShowAllPagesOnAllScrollLayers();
        
        accessoriesHandler.ChangeParentOfStationaryAccessories(false);
        
        isAnimating = false;
        isCelebrating = false;

        RU_Helper.UpdateLocalX(gameObject, 0);

        Invoke("ResetAnimationState", 0.3f);
        Invoke("EnableAllScrollers", 0.6f);
    }

    /// <summary>
    /// Drops back to y 0 and x 0 and untilts, then chains on jumpCount: 1 leads to JumpLeft, 2 to
    /// JumpRight, and 3 to FinishCelebrationAnimation with the count reset. Traced from
    /// PlayCharacterCompleteAnimation, this gives right, left, right hops, taking about 0.3 s + 3 ×
    /// 0.4 s = 1.5 s in all.
    /// </summary>
    void FallDown()
    {
        iTween.MoveTo(gameObject, iTween.Hash("y", 0, "x", 0, "time", jumpTime));
        string followupMethod = string.Empty;

        switch (jumpCount) 
        {
            case 1:
                followupMethod = "JumpLeft";
                break;
            case 2:
                followupMethod = "JumpRight";
                break;
            case 3:
                followupMethod = "FinishCelebrationAnimation";
                jumpCount = 0;
                break;
            default:
                break;
        }
        
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", jumpTime, "islocal", true, "oncomplete", followupMethod, "oncompletetarget", gameObject));
    }
    #endregion
    #region Scroll layer related methods
    public void DisableAllScrollers()
    {
        Debug.Log("DisableAllScrollLayers");
        body.DisableAllBodyScrollers();
        head.DisableAllHeadScrollers();
    }

    public void EnableAllScrollers()
    {
        Debug.Log("EnableAllScrollers");
        body.EnableAllBodyScrollers();
        head.EnableAllHeadScrollers();
    }

    public bool IsSliding()
    {
        if (head.IsSliding() || body.IsSliding()) 
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion

    #region CharacterCompleteAnimation
    
    /// <summary>
    /// Starts the celebration unless one is already running; with the shelf open it closes it first
    /// and retries. It cancels idle calls, freezes the scrollers, shows the current page on each
    /// layer and detaches the leg accessories. It then dips the head by 15, and that move's
    /// oncomplete starts the hop chain.
    /// </summary>
    public void PlayCharacterCompleteAnimation()
    {
        Debug.Log("1: PlayCharacterCompleteAnimation");

        if (isAnimating)
        {
            return;
        }
        Debug.Log("2: PlayCharacterCompleteAnimation");
        if (gameLayer.isShelfVisible)
        {
            CloseShelfAndResumeAnimation();
            return;
        }

        isAnimating = true;
        isCelebrating = true;
        StopIdleAnimations();
        DisableAllScrollers();
        
        gameLayer.ShowCurrentPageOnAllScrollLayers();
        accessoriesHandler.ChangeParentOfStationaryAccessories(true);

        head.face.CloseEyes();
        head.face.DoLaugh2();

        // The first move calls JumpRight when it ends after 0.3 s. The second raises the head back
        // by 15 at 1.2 s, while the hops are still running.
        iTween.MoveBy(head.gameObject, iTween.Hash("y", -15, "easetype", iTween.EaseType.easeOutBack, "time", 0.3f, "oncomplete", "JumpRight", "islocal", true, "oncompletetarget", gameObject));
        iTween.MoveBy(head.gameObject, iTween.Hash("delay", 1.2f, "y", 15, "easetype", iTween.EaseType.easeOutBack, "islocal", true, "time", 0.3f));
        
        RunFontAnimationForName(matchingCompletionInfo.characterName);
        
        ICC_SoundManager.SharedInstance.PlayCharacterCompleteSound();
    }

    /// <summary>
    /// Sets the game layer's reference character from the candidates for the current outfit. One
    /// candidate is used as is, several give a random pick, and none clears the reference and
    /// disables the reference button.
    /// </summary>
    private void CheckForReferenceMatchWithCompletionInfo(ICC_Character_Comp_Info currentCompInfo)
    {
        ArrayList matchingCompInfos = new ArrayList (ICC_CommonUtility.GetReferenceCharactersForCompletionInfo(currentCompInfo));
        if (matchingCompInfos.Count > 0)
        {
            ICC_Character_Comp_Info compInfoTobogan = null;
            if(matchingCompInfos.Count == 1)
            {
                compInfoTobogan = (ICC_Character_Comp_Info)matchingCompInfos[0];
            }
            else if (compInfoTobogan == null)
            {
                // Random.Range with ints excludes the upper bound, so the index always lies in 0
                // to Count - 1.
                int randomIndex = Random.Range(0, matchingCompInfos.Count);
                compInfoTobogan = (ICC_Character_Comp_Info)matchingCompInfos[randomIndex];
            }
            gameLayer.refCompletionInfo = compInfoTobogan;
            gameLayer.EnableReferenceButton(true);
        }
        else
        {
            gameLayer.refCompletionInfo = null;
            gameLayer.EnableReferenceButton(false);
        }
    }

    /// <summary>
    /// Builds a snapshot of the outfit from the current page of the five cloth scroll layers plus
    /// the worn accessory tags. It refreshes the reference button, then looks for a matching
    /// character. It returns true only on a match, in which case it also starts the celebration.
    /// The accessory handler calls it by name through Invoke, which discards the result.
    /// </summary>
    public bool CheckIfCharacterIsCompleted()
    {
        bool needsReset = false;

        ICC_Cloth currentBodyCloth = body.scrollLayerShirts.GetCurrentClothOfCurrentPage();
        ICC_Cloth currentLowerCloth = body.scrollLayerLowers.GetCurrentClothOfCurrentPage();
        ICC_Cloth currentGlassCloth = head.scrollLayerGlasses.GetCurrentClothOfCurrentPage();
        ICC_Cloth currentHairCloth = head.scrollLayerHairs.GetCurrentClothOfCurrentPage();
        ICC_Cloth currentHatCloth = head.scrollLayerHats.GetCurrentClothOfCurrentPage();
        
        ICC_Character_Comp_Info currentCompInfo = new ICC_Character_Comp_Info();
        
        currentCompInfo.currentBodyTag = currentBodyCloth.clothTag;
        currentCompInfo.currentLowerTag = currentLowerCloth.clothTag;
        currentCompInfo.currentGlassesTag = currentGlassCloth.clothTag;
        currentCompInfo.currentHairTag = currentHairCloth.clothTag;
        currentCompInfo.currentHatTag = currentHatCloth.clothTag;
        
        currentCompInfo.accessoriesTags = accessoriesHandler.GetCurrentAccessoriesTags();
        
        CheckForReferenceMatchWithCompletionInfo(currentCompInfo);

        matchingCompletionInfo = null;//first reset it then look at matching results, in case no match, it will remain null
        
        matchingCompletionInfo = ICC_CommonUtility.GetMatchingCharacterCompletionInfo(currentCompInfo);
        
        if (matchingCompletionInfo != null) 
        {
            needsReset = true;
            isCelebrating = true;
            DisableAllScrollers();

            Debug.Log("Matching Character: " + matchingCompletionInfo.displayName);
            
            // Clears isAnimating so PlayCharacterCompleteAnimation is not refused, and cancels
            // pending Invokes. It must run before the Invoke below, or it would cancel
            // JumpToStageAndCelebrate.
            StopAllIckyActiveAnimations();
            
            ICC_ScrollLayer stagesLayer = gameLayer.background.scrollLayerStages;
            GameObject curStageObj = stagesLayer.GetCurrentObjectOfCurrentPage();
            ICC_Stage currentStage = (ICC_Stage)curStageObj.GetComponent(typeof(ICC_Stage));

            int destBgTag = matchingCompletionInfo.currentBgTag;
            
            // A tag of 0, or the stage already on screen, plays at once. A different stage with
            // the shelf open hides the cupboard and jumps 0.9 s later. Otherwise it jumps straight
            // away.
            if(destBgTag == 0)//not dependent on stage, just play animation
            {
                PlayCharacterCompleteAnimation();
            }
            else if(currentStage.stageTag == destBgTag)// stage is there so just play animation
            {
                PlayCharacterCompleteAnimation();
            }
            else if(gameLayer.isShelfVisible)//stage is different than what is shown
            {
                gameLayer.HideCupboard();
                Invoke("JumpToStageAndCelebrate", 0.9f);
            }
            else
            {
                JumpToStageAndCelebrate();
            }
        }

        currentCompInfo = null;

        return needsReset;
    }
    #endregion

    #region Reset specific methods
    
    /// <summary>
    /// Used by runIckyResetAnimation while head and body are hidden. Besides the head and body
    /// resets, it returns every worn accessory to the cupboard and plays the change sound.
    /// </summary>
    public void ResetIcky()
    {
        head.ResetHead();
        body.ResetBody();
        accessoriesHandler.RemoveAllAccessories();
        ICC_SoundManager.SharedInstance.PlaySoundWithName("ICC/Sounds/Sfx/bg_change_accent_01");
    }
    #endregion
    #region Breathing animation related methods

    /// <summary>
    /// Stores the start height in headY so MoveHeadDown can return to it. The rise lifts the head
    /// by headMovement (10) over time - 0.2 = 1.8 s.
    /// </summary>
    private void MoveHeadUp()
    {
        headY = head.transform.position.y;
        iTween.MoveTo(head.gameObject, iTween.Hash("y", headY + headMovement, "time", time - 0.2f, "islocal", true, "oncomplete", "MoveHeadDown", "oncompletetarget", gameObject));
    }

    private void MoveHeadDown()
    {
        // Returns to the stored height after a 0.4 s delay, again over 1.8 s.
        iTween.MoveTo(head.gameObject, iTween.Hash("delay", 0.4f, "y", headY, "time", time - 0.2f, "islocal", true));
    }

    void ScaleBodyUp()
    {
        Cocos2DExtensions.SetAnchorPoint(body.gameObject, 0.5f, 0.5f);
        // The stretch to 1.06 takes time (2 s). ScaleBodyDown then waits 0.2 s, shrinks back over
        // 2 s and calls StartBreathingAnimation, which closes the loop.
        iTween.ScaleTo(body.gameObject, iTween.Hash("y", 1.06f, "time", time, "islocal", true, "oncomplete", "ScaleBodyDown", "oncompletetarget", gameObject));
    }

    void ScaleBodyDown()
    {
        iTween.ScaleTo(body.gameObject, iTween.Hash("delay", 0.2f, "y", 1.0f, "time", time, "islocal", true, "oncomplete", "StartBreathingAnimation", "oncompletetarget", gameObject));
    }

    private float time = 2.0f;
    private int headMovement = 10;
    private void Breath()
    {
        Debug.Log("Breath Called");
        MoveHeadUp();
        ScaleBodyUp();
    }

    /// <summary>
    /// Each breath starts 2 s after this call, so one full cycle is 2 + 2 + 0.2 + 2 = 6.2 s.
    /// </summary>
    public void StartBreathingAnimation()
    {
        Invoke("Breath", 2.0f);
    }
    #endregion

    #region head animations
    /// <summary>
    /// LookRight and LookLeft leave other pending idle calls in place, unlike the animations below
    /// that call StopIdleAnimations. They end through IdleAnimationEndCallBack.
    /// </summary>
    public void LookRight()
    {
        if (isAnimating)
        {
            return;
        }
        isAnimating = true;
        head.RunLookRightAnimationWithTarget(gameObject, "IdleAnimationEndCallBack");
    }

    public void LookLeft()
    {
        if (isAnimating) 
        {
            return;
        }
        isAnimating = true;
        head.RunLookLeftAnimationWithTarget(gameObject, "IdleAnimationEndCallBack");
    }

    /// <summary>
    /// Cancels pending idle calls before playing, and finishes through ResetAnimationState, which
    /// asks the game layer for the next random animation.
    /// </summary>
    public void Laugh1()
    {
        if (isAnimating)
        {
            return;
        }
        isAnimating = true;
        StopIdleAnimations();
        head.RunLaughter1AnimationWithTarget(gameObject, "ResetAnimationState");
    }

    public void Nod1()
    {
        if (isAnimating)
        {
            return;
        }
        isAnimating = true;
        StopIdleAnimations();
        head.RunNod1AnimationWithTarget(gameObject, "ResetAnimationState");
    }

    /// <summary>
    /// isAnimating is cleared here so that an animation call made right afterwards is not refused.
    /// </summary>
    public void StopAllIckyActiveAnimations()
    {
        isAnimating = false;
        head.StopAllActiveAnimations();
        StopIdleAnimations();
    }
    #endregion

    #region Idle animations methods
    void LookDownWithSurprise()
    {
        Debug.Log("LookDownWithSurprise");
        if (isAnimating)
        {
            return;
        }
        isAnimating = true;
        StopIdleAnimations();
        head.RunLookDownWithSurpriseAnimationWithTarget(gameObject, "ResetAnimationState");
    }

    void LookDownWithSmile()
    {
        if (isAnimating)
        {
            return;
        }
        isAnimating = true;
        StopIdleAnimations();
        head.RunLookDownWithSmileAnimationWithTarget(gameObject, "ResetAnimationState");
    }

    public void RunRandomAnimationForLower()
    {
        int range = 5;

        // Random.Range(1, 5) yields 1 to 4, so one of the look-down, laugh or nod animations is
        // picked with a 1 in 4 chance each. It does nothing if an animation is already playing.
        int rand = Random.Range(1, range);
        
        switch (rand)//look down anims, Laugh 1
        {
            case 1:
                LookDownWithSurprise();
                break;
            case 2:
                LookDownWithSmile();
                break;
            case 3:
                Laugh1();
                break;
            case 4:
                Nod1();
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            default:
                break;
        }
    }

    void LookUpWithSmile()
    {
        if (isAnimating)
        {
            return;
        }
        isAnimating = true;
        StopIdleAnimations();
        head.RunLookUpWithSmileAnimationWithTarget(gameObject, "ResetAnimationState");
    }

    void LookUpWithSurprise()
    {
        if (isAnimating) 
        {
            return;
        }
        isAnimating = true;
        StopIdleAnimations();
        head.RunLookUpWithSurpriseAnimationWithTarget(gameObject, "ResetAnimationState");
    }

    /// <summary>
    /// Same selection as RunRandomAnimationForLower, with the look-up animations in the first two
    /// slots.
    /// </summary>
    public void RunRandomAnimationForUpper()
    {
        int range = 5;

        int rand = Random.Range(1, range);

        switch (rand) 
        {
            case 1:
                LookUpWithSmile();
                break;
            case 2:
                LookUpWithSurprise();
                break;
            case 3:
                Laugh1();
                break;
            case 4:
                Nod1();
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            default:
                break;
        }
    }
    #endregion

    #region Reset Animation

    /// <summary>
    /// Builds a sprite on the first reset frame with a transparent unlit shader and attaches an
    /// ICC_AnimateableSprite pointing at the reset sheet. Returns null when the sprite cannot be
    /// created.
    /// </summary>
    public static ICC_AnimateableSprite CreateResetSprite()
    {
        GameObject newGameObject = null;
        newGameObject = Cocos2DExtensions.CreateSpriteWithFrameName(newGameObject, "RESET","icky_reset01_0001.png", "ICC/Sprites/SS_ResetAnimation", true, false);
        if (newGameObject != null)
        {
            Cocos2DExtensions.SetShader(newGameObject, "Unlit/Transparent");
            ICC_AnimateableSprite animatableSprite = newGameObject.AddComponent<ICC_AnimateableSprite>();
            animatableSprite.spriteSheetPath = "ICC/Sprites/SS_ResetAnimation";
            return animatableSprite;
        }
        return null;
    }

    /// <summary>
    /// Completion callback of the reset frames. Head and body are reactivated before their scroll
    /// events are registered again; then the flags are cleared, idle animations resume and the
    /// scrollers come back.
    /// </summary>
    private void FinishResetAnimation()
    {
        Debug.Log("FinishResetAnimation called");
        head.gameObject.SetActive(true);
        body.gameObject.SetActive(true);

        head.RegisterScrollEventsForAllScrollLayer();
        body.RegisterScrollEventsForAllScrollLayer();
        
        ResetAnimationState();
        EnableAllScrollers();

        isResetAnimationPlaying = false;
    }

    /// <summary>
    /// Hides head and body, resets the outfit and plays the Reset_Icky frames in their place;
    /// FinishResetAnimation undoes the hiding. The reference button and the scrollers stay off for
    /// the whole run.
    /// </summary>
    public void runIckyResetAnimation() 
    {
        isResetAnimationPlaying = true;
        gameLayer.EnableReferenceButton(false);
        StopAllIckyActiveAnimations();
        DisableAllScrollers();

        head.gameObject.SetActive(false);
        body.gameObject.SetActive(false);

        ResetIcky();

        ArrayList framesInfo = ICC_AnimDataParser.SharedInstance.GetFramesInfoForAnimation("Reset_Icky");

        ICC_AnimateableSprite renderNode = ICC_Icky.CreateResetSprite();
        renderNode.transform.position = new Vector3(-26f, -144f, -500f);

        renderNode.RunAnimationForFrames(framesInfo, true, new ICC_AnimateableSprite.OnAnimationComplete(FinishResetAnimation));
    }
    #endregion
}
