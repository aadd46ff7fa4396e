/*
 * Runs the dress-up scene. Awake loads the sprite sheets. Start builds the reset, screenshot and
 * reference buttons, subscribes to FingerGestures drag and tap events, and starts a random
 * idle-animation chain. A drag that starts on the cupboard sprite slides the cupboard, Icky and
 * the background together; on release a 0.3 s tween snaps them open or shut, and its completion
 * callback re-enables or locks the scrollers. ShouldTouchStop blocks input while anything is
 * sliding, tweening, celebrating, resetting or saving. A screenshot tap sets a flag that
 * LateUpdate turns into an 800x1280 capture, which is framed, animated away and saved as PNG.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ICC_GameLayer : MonoBehaviour
{
	/// <summary>
	/// Duration in seconds shared by the cupboard slide tweens, the flash fade and the
	/// reference-button fade.
	/// </summary>
	const float CUPBOARD_ANIM_TIME = 0.3f;
	
	ICC_Sprite btnReset;
	ICC_Sprite btnSnapShot;
	ICC_Sprite btnRef;
	/// <summary>
	/// While true, RunRandomAnimationsWithRange picks a random case from 1 to 5; false forces case
	/// 7, which schedules nothing and so ends the idle chain.
	/// </summary>
	bool isGameLaunched = true;
	bool isIntroPlaying = false;
	public GameObject btnHome;
	public GameObject btnIckyWorld;
	float startX;
	/// <summary>
	/// Holds -1 when no drag is owned; otherwise it holds the finger index whose move and end
	/// events drive the cupboard, so only one drag is tracked at a time.
	/// </summary>
	int dragFingerIndex = -1;
	/// <summary>
	/// Set when the screenshot button is tapped and cleared in destroyScreenShot; while set,
	/// ShouldTouchStop blocks input and the screenshot and reference buttons ignore taps.
	/// </summary>
	bool screenShotBeingSaved;
	/// <summary>
	/// Consumed by LateUpdate on the frame after TakeHiResShot sets it; destroyScreenShot clears it
	/// again.
	/// </summary>
	bool takeHiResShot;
	
	/// <summary>
	/// The open reference pop-over; the next drag-begin or tap only dismisses it and does nothing
	/// else.
	/// </summary>
	ICC_PopOverLayer currentPopOverLayer;
	
	/// <summary>
	/// Set at the start of ShowCupboard or HideCupboard, before the tween finishes, so later checks
	/// see the target state at once.
	/// </summary>
	public bool isShelfVisible;
	/// <summary>
	/// True from the start of a cupboard tween until ResetState runs, 0.2 s after the tween
	/// completes.
	/// </summary>
	public bool isAnimating;
	
	public ICC_Icky icky;
	public ICC_Cupboard cupboard;
	public ICC_BackgroundLayer background;
	
	public ICC_Character_Comp_Info refCompletionInfo;
	
	/// <summary>
	/// Registers each sprite sheet's frames in the shared frame cache; it runs from Awake, so
	/// before Start creates the buttons.
	/// </summary>
	void LoadSpriteSheets()
	{
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("ICC/Sprites/SS_Shirts_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("ICC/Sprites/SS_Lowers_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("ICC/Sprites/SS_Glasses_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("ICC/Sprites/SS_Hairs_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("ICC/Sprites/SS_Hats_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("ICC/Sprites/SS_Accessories_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("ICC/Sprites/SS_Names_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("ICC/Sprites/SS_Assets_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("ICC/Sprites/SS_Face_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("ICC/Sprites/SS_ResetAnimation_data");
	}
	
	/// <summary>
	/// True only when the object picked under the finger is the cupboard sprite itself.
	/// </summary>
	bool IsTouchBeganInCupboard(Vector2 fingerPos)
	{
		GameObject obj = ICC_ScrollLayer.PickObject(fingerPos);
		if(obj == cupboard.spriteCupboard)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns whichever of the three menu buttons was picked, or null.
	/// </summary>
	ICC_Sprite IsTapDoneOnButton(Vector2 fingerPos)
	{
		GameObject obj = ICC_ScrollLayer.PickObject(fingerPos);
		if(obj == btnReset.gameObject)
		{
			return btnReset;
		}

		if(obj == btnSnapShot.gameObject)
		{
			return btnSnapShot;
		}
		
		if(obj == btnRef.gameObject)
		{
			return btnRef;
		}
		
		return null;
	}
	
	void CreateMenuButtons()
	{
		// Shared depth for the buttons; the flash (-800), pop-over (-850) and screenshot frame
		// (-875) use more negative z values.
		int z = -700;
		btnReset = ICC_Sprite.CreateSprite("btnReset", "icc_button_reset.png", "ICC/Sprites/SS_Assets", true, true);
		btnReset.transform.position = new Vector3(-300, -580, z);
		
		btnSnapShot = ICC_Sprite.CreateSprite("btnScreenshot", "icc_button_screenshot.png", "ICC/Sprites/SS_Assets", true, true);
		btnSnapShot.transform.position = new Vector3(300, -580, z);
		
		btnRef = ICC_Sprite.CreateSprite("btnReference", "icc_button_ref.png", "ICC/Sprites/SS_Assets", true, true);
		btnRef.transform.position = new Vector3(0, 580, z);
		// The reference button starts at half opacity with its collider off; EnableReferenceButton
		// toggles both.
		btnRef.gameObject.SetOpacity(0.5f);
		btnRef.collider.enabled = false;
		
		// Only the reset and screenshot buttons get the AGButtonStateColor highlight.
		AGButtonStateColor tempScriptBtnReset =  btnReset.transform.gameObject.AddComponent<AGButtonStateColor>();
		tempScriptBtnReset.highlightColor = new Color(1,1,1,0.5f);
		tempScriptBtnReset.hasCollider = true;
		
		AGButtonStateColor tempScriptBtnScreenShot =  btnSnapShot.transform.gameObject.AddComponent<AGButtonStateColor>();
		tempScriptBtnScreenShot.highlightColor = new Color(1,1,1,0.5f);
		tempScriptBtnScreenShot.hasCollider = true;
	}
	
	/// <summary>
	/// Called on every drag move and on a cupboard tap; ResetCupboardAnimationState restores all
	/// pages once the cupboard is hidden.
	/// </summary>
	public void ShowCurrentPageOnAllScrollLayers()
	{
		background.scrollLayerStages.ShowOnlyCurrentPage();
		icky.head.scrollLayerGlasses.ShowOnlyCurrentPage();
		icky.head.scrollLayerHats.ShowOnlyCurrentPage();
		icky.head.scrollLayerHairs.ShowOnlyCurrentPage();
		icky.body.scrollLayerLowers.ShowOnlyCurrentPage();
		icky.body.scrollLayerShirts.ShowOnlyCurrentPage();
	}
	
	public void ShowAllPagesOnAllScrollLayers()
	{
		background.scrollLayerStages.ShowAllPages();
		icky.head.scrollLayerGlasses.ShowAllPages();
		icky.head.scrollLayerHats.ShowAllPages();
		icky.head.scrollLayerHairs.ShowAllPages();
		icky.body.scrollLayerLowers.ShowAllPages();
		icky.body.scrollLayerShirts.ShowAllPages();
	}
	
	/// <summary>
	/// The cupboard follows the drag 1:1, clamped to [-416, 0]. Icky moves at 0.66 of the delta,
	/// clamped to [-274.56, 0], and -416 × 0.66 = -274.56, so both ranges end together. For
	/// example, with the cupboard at -100, Icky at -66 and delta.x = -50, the cupboard moves to
	/// -150 and Icky to -99.
	/// </summary>
	void UpdateCupboardPositionWithDelta(Vector2 delta)
	{
		float x = cupboard.transform.position.x + delta.x;
		
		if(x < -416f)
		{
			x = -416f;
		}
		else if(x > 0f)
		{
			x = 0f;
		}
		
		RU_Helper.UpdateX(cupboard.gameObject, x);
		
		//Updating icky position
		
		x = icky.transform.position.x + delta.x * 0.66f;
		
		if(x < -274.56f)
		{
			x = -274.56f;
		}
		else if(x > -0f)
		{
			x = -0f;
		}
		
		RU_Helper.UpdateX(		icky.gameObject, x);
		// The background takes Icky's clamped x, so the two stay aligned.
		RU_Helper.UpdateX(background.gameObject, x);
		ShowCurrentPageOnAllScrollLayers();
	}
	
	/// <summary>
	/// The snap depends only on how far the drag travelled from startX, not its direction. Over 100
	/// units toggles the state, and 100 or less snaps back. For example, with the shelf hidden and
	/// startX at 400, ending at 250 gives a distance of 150 and shows the cupboard, while ending at
	/// 350 gives 50 and hides it again.
	/// </summary>
	void ShowHideCupboardfAtLocation(float xLoc)
	{
		int dist = (int)(Mathf.Abs(xLoc - startX));
		
		if(isShelfVisible == false)
		{
			if(dist > 100)
			{
				ShowCupboard();
			}
			else
			{
				HideCupboard();
			}
		}
		else
		{
			if(dist > 100)
			{
				HideCupboard();
			}
			else
			{
				ShowCupboard();
			}
		}
	}
	
	/// <summary>
	/// Tweens all three objects to the open-side clamp limits. Only the cupboard tween carries the
	/// completion callback, which iTween invokes by name on target.
	/// </summary>
	void ShowCupboardWithTarget(GameObject target, string onCompleteSelector, float initialDelay = 0)
	{
		isAnimating = true;
		Vector3 pos = new Vector3(-416f ,cupboard.transform.position.y, cupboard.transform.position.z);
		iTween.MoveTo(cupboard.gameObject, iTween.Hash("delay",initialDelay, "position", pos, "time", CUPBOARD_ANIM_TIME, "oncompletetarget", target, "onComplete", onCompleteSelector));
		
		pos = new Vector3(-274.56f ,icky.transform.position.y, icky.transform.position.z);
		iTween.MoveTo(icky.gameObject, iTween.Hash("delay",initialDelay, "position", pos, "time", CUPBOARD_ANIM_TIME));
		
		pos = new Vector3(-274.56f ,background.transform.position.y, background.transform.position.z);
		iTween.MoveTo(background.gameObject, iTween.Hash("delay",initialDelay, "position", pos, "time", CUPBOARD_ANIM_TIME));
	}
	
	/// <summary>
	/// Mirror of ShowCupboardWithTarget, tweening all three objects back to x = 0.
	/// </summary>
	void HideCupboardWithTarget(GameObject target, string onCompleteSelector, float initialDelay = 0)
	{
		isAnimating = true;
		Vector3 pos = new Vector3(0f ,cupboard.transform.position.y, cupboard.transform.position.z);
		iTween.MoveTo(cupboard.gameObject, iTween.Hash("delay",initialDelay, "position",pos, "time", CUPBOARD_ANIM_TIME, "oncompletetarget", target, "onComplete", onCompleteSelector));
		
		pos = new Vector3(-0f ,icky.transform.position.y, icky.transform.position.z);
		iTween.MoveTo(icky.gameObject, iTween.Hash("delay",initialDelay, "position", pos, "time", CUPBOARD_ANIM_TIME));
		
		pos = new Vector3(-0f ,background.transform.position.y, background.transform.position.z);
		iTween.MoveTo(background.gameObject, iTween.Hash("delay",initialDelay, "position", pos, "time", CUPBOARD_ANIM_TIME));
	}
	
	void PlayIntroSound()
	{
		ICC_SoundManager.SharedInstance.PlaySoundWithName("ICC/Sounds/Voiceovers/icky_dressup_intro_1");
	}
	
	void AnimationFinished()
	{
	}
	
	/// <summary>
	/// Waits delay seconds, then asks AGGameState to load the next game in the loop after this one.
	/// </summary>
	IEnumerator EndGame(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		AGGameState.loadNextGameInLoop(AGGameIndex.k_IckyWorld_DressUp);
	}
	
	/// <summary>
	/// Does nothing during a celebration or while the cupboard is open. Otherwise it builds a
	/// 330x366 pop-over showing the reference image for refCompletionInfo.characterName and stores
	/// it, so the next touch dismisses it.
	/// </summary>
	void ShowCurrentReference()
	{
		if(icky.isCelebrating)
		{
			return ;
		}
		
		if(isShelfVisible == false)
		{
			Debug.Log("Displaying Current Reference");
			
			ICC_PopOverLayer popOverLayer = ICC_PopOverLayer.CreateNewLayerWithType(ICC_PopOverLayer.ICCPopOverType.ICCPopOverTypeReference);
			popOverLayer.transform.position = new Vector3(0, 0, -850);
			
			GameObject obj = null;
			obj = Cocos2DExtensions.CreateSpriteWithTextureName(obj, "PopOver_Ref", "ICC/Sprites/References/ref_" + refCompletionInfo.characterName, false, true);
			obj.SetShader("Unlit/Transparent");
			obj.ChangeVerticesSizeTo(330, 366);
			
			popOverLayer.AddObject(obj);
			popOverLayer.ShowPopOver();
			
			currentPopOverLayer = popOverLayer;
		}
	}
	
	/// <summary>
	/// A null or empty default image name falls back to "0"; Resources.Load returns null if nothing
	/// is at the path.
	/// </summary>
	Texture2D getDefaultChildTexture()
	{
		string textureName = AGGameState.getChildDefaultImageName();
		if (textureName == null || textureName.Equals(string.Empty))
		{
			textureName="0";
		}
		string texturePath="HomeScreen/Sprites/child_default_image_"+ textureName;
		Texture2D childTexture = Resources.Load(texturePath) as Texture2D;
		
		return childTexture;
	}
	
	/// <summary>
	/// Clones the child-info prefab, fills it with the stored child photo or the default texture
	/// plus the child's name, and parents it to screenShotFrame. Both callers assign
	/// screenShotFrame first.
	/// </summary>
	void addChildInfo()
	{
		childInfo = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ICC/Prefabs/ICC_ChildInfo"), Vector3.zero, Quaternion.identity) as GameObject;
		
		// LoadImage replaces the texture's size and pixels with the decoded image's, so the
		// initial 1024x768 size is overwritten.
		Texture2D texture = new Texture2D(1024,768);
		byte[] bytes = AGGameState.getChildImage();
		
		if (bytes != null && bytes.Length > 0)
		{
			texture.LoadImage(bytes);
		}
		else
		{
			texture = getDefaultChildTexture();
		}
		
		if (childInfo != null)
		{
			GameObject childTexture = childInfo.transform.FindChild("ChildImage").gameObject;
			childTexture.SetActive(true);
			childTexture.renderer.material.mainTexture = texture;
			
			GameObject childName = childInfo.transform.FindChild("ChildName").gameObject;
			childName.SetActive(true);
			string text = AGGameState.getChildName();
			childName.gameObject.GetComponent<TextMesh>().text = text;
			
			// Parented before the local position is set, so (-320, 580, -10) is relative to the
			// frame.
			childInfo.transform.parent = screenShotFrame.transform;
			childInfo.transform.localPosition = new Vector3(-320, 580, -10);
		}
	}
	
	/// <summary>
	/// For example, (800, 1280) gives "screen_800x1280_" followed by a timestamp and ".png". The
	/// timestamp has one-second resolution, so two shots within the same second get the same name.
	/// </summary>
	public static string ScreenShotName(int width, int height)
	{
		return string.Format("screen_{0}x{1}_{2}.png",
		                     width, height,
		                     System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
	}
	
	void RunFlashAnimation()
	{
		ICC_SoundManager.SharedInstance.PlaySoundWithName("ICC/Sounds/Sfx/IC_sfx_camera_01");
		ICC_Sprite flash = ICC_Sprite.CreateSpriteWithTextureName("flash", "ICC/Sprites/icc_flash", 800, 1280, false, false);
		flash.transform.position = new Vector3(0, 0, -800);
		// The flash fades out after 0.4 s and then calls RemoveFromParent on its own GameObject.
		iTween.FadeTo(flash.gameObject, iTween.Hash("delay", 0.4, "alpha", 0f, "time", CUPBOARD_ANIM_TIME, "oncomplete", "RemoveFromParent", "oncompletetarget", flash.gameObject));
	}
	
	public void TakeHiResShot()
	{
		takeHiResShot = true;
	}
	
	/// <summary>
	/// The parameter is inverted: true hides the cupboard sprite, the reset and snapshot buttons
	/// and, unless the home screen is disabled, the top-menu buttons; false shows them again.
	/// </summary>
	void HideItemsForScreenshot(bool hideItems)
	{
		hideItems = !hideItems;
		cupboard.spriteCupboard.SetActive(hideItems);
		
		btnReset.gameObject.SetActive(hideItems);
		btnSnapShot.gameObject.SetActive(hideItems);

		if(AGGameSeparate.DisableHomeScreen == false)
		{
		    AGTopMenuPortrait btnHome_Script= Camera.main.GetComponent<AGTopMenuPortrait>();
		    btnHome_Script.homeButton.SetActive(hideItems);
    		btnHome_Script.worldButton.SetActive(hideItems);
		}
	}
	
	/// <summary>
	/// Shifts the object's world y down by the device height offset.
	/// </summary>
	float getPosOF_Y_ToSetGameObjectAccordingToDevice(GameObject obj)
	{
		float y = obj.transform.position.y;
		
		y -= AGUtility.DeviceHeightOffset();
		
		return y;
	}
	
	GameObject screenShotFrame;
	GameObject screenShot;
	Texture2D texture;
	
	/// <summary>
	/// Used by the LateUpdate capture; ssPos is only logged here, and the frame sits at local (0,
	/// 0, -875).
	/// </summary>
	void AddFrameAndChildPicture()
	{
		screenShotFrame = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ICC/Prefabs/ICC_Frame"), Vector3.zero, Quaternion.identity) as GameObject;
		screenShot = screenShotFrame.transform.FindChild("ScreenShot").gameObject;
		addChildInfo();
		
		float ssPos = getPosOF_Y_ToSetGameObjectAccordingToDevice(screenShotFrame);
		Debug.Log("Value of ssPos:" + ssPos);
		screenShotFrame.transform.localPosition = new Vector3(0, 0, -875);
	}
	
	/// <summary>
	/// Screen-resolution capture path: it hides the UI, builds the frame at y = ssPos/2 with the
	/// ScreenShot child off, then reads the screen in a coroutine.
	/// </summary>
	void takeScreenShot()
	{
		if (takeHiResShot == false)
		{
			takeHiResShot = true;
			HideItemsForScreenshot(true);
			
			screenShotFrame = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ICC/Prefabs/ICC_Frame"), Vector3.zero, Quaternion.identity) as GameObject;
			screenShot = screenShotFrame.transform.FindChild("ScreenShot").gameObject;
			addChildInfo();
			
			float ssPos = getPosOF_Y_ToSetGameObjectAccordingToDevice(screenShotFrame);
			Debug.Log("Value of ssPos:" + ssPos);
			screenShotFrame.transform.localPosition = new Vector3(0, ssPos/2, -875);
			screenShot.SetActive(false);
			
			ICC_SoundManager.SharedInstance.PlaySoundWithName("ICC/Sounds/Sfx/IC_sfx_camera_01");
			StartCoroutine(ScreenshotEncode());
		}
	}
	
	/// <summary>
	/// Completion callback of the fly-away tween. It destroys the frame and its children, releases
	/// the captured texture, re-shows the hidden UI and clears both screenshot flags, which
	/// unblocks input.
	/// </summary>
	void destroyScreenShot()
	{
		Destroy(screenShotFrame);
		screenShotFrame = null;
		screenShot = null;
		DestroyObject(texture);
		HideItemsForScreenshot(false);
		takeHiResShot = false;
		screenShotBeingSaved = false;
	}
	
	void animateScreenShotAndThenDelete()
	{
		float timeDelay = 0.5f;
		// Rotation to 25° and halving in scale start at 0.5 s and end at 2.25 s.
		iTween.RotateTo(screenShotFrame, iTween.Hash("delay",timeDelay, "rotation", new Vector3(0, 0, 25), "time", 1.75f));
		iTween.ScaleTo(screenShotFrame, iTween.Hash("delay",timeDelay, "scale", new Vector3(0.5f, 0.5f, 1), "time", 1.75f));
		
		// The 1000-unit drop runs from 1.5 s to 3.0 s, then calls destroyScreenShot.
		iTween.MoveTo(screenShotFrame, iTween.Hash("delay", 1.5f, "position", new Vector3(screenShotFrame.transform.localPosition.x, screenShotFrame.transform.localPosition.y - 1000, screenShotFrame.transform.localPosition.z),
		                                           "time", 1.5f, "onComplete", "destroyScreenShot", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Turns the frame into a photo: it hides the frame's own renderer and the child info, then
	/// shows the ScreenShot quad at 800x1280 with the captured texture. texture, childInfo and
	/// screenShot must already be set.
	/// </summary>
	void assignScreenShot()
	{
		screenShotFrame.renderer.enabled = false;
		childInfo.SetActive(false);
		screenShot.SetActive(true);
		screenShot.transform.localScale = new Vector3(800, 1280 , 1);
		screenShot.renderer.material.mainTexture = texture;
		screenShot.SetShader("Unlit/Texture");
		
		animateScreenShotAndThenDelete();
	}
	
	IEnumerator ScreenshotEncode()
	{
		// Waiting for the end of the frame lets ReadPixels read the completed screen.
		yield return new WaitForEndOfFrame();
		texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		texture.Apply();
		assignScreenShot();
		// Waits one frame after showing the photo before encoding the PNG.
		yield return 0;
		
		byte[] bytes = texture.EncodeToPNG();
		string filename = ScreenShotName(Screen.width, Screen.height);
		
		AGGameState.saveImageToGallery(bytes, filename,"ICC_Screenshot");
	}
	
	void LateUpdate()
	{
		int resWidth = 800;
		int resHeight = 1280;
		
		// Cleared first so the capture runs once per request. The UI is hidden and the frame with
		// child info added before rendering, so the capture shows them without the buttons.
		if (takeHiResShot)
		{
			takeHiResShot = false;
			
			HideItemsForScreenshot(true);
			
			AddFrameAndChildPicture();
			
			// Renders into an offscreen 800x1280 target regardless of screen size. ReadPixels
			// reads from RenderTexture.active, so active must be set between Render and
			// ReadPixels; the camera target and active are reset before rt is destroyed.
			RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
			
			camera.targetTexture = rt;
			texture = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
			camera.Render();
			RenderTexture.active = rt;
			texture.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
			texture.Apply();
			camera.targetTexture = null;
			RenderTexture.active = null;
			Destroy(rt);
			
			rt = new RenderTexture(Screen.width, Screen.height, 24);
			camera.targetTexture = rt;
			camera.Render();
			RenderTexture.active = null;
			Destroy(rt);
			
			camera.targetTexture = null;
			
			
			// Shows the capture in the frame and starts the fly-away tween that ends in
			// destroyScreenShot.
			assignScreenShot();
			ICC_SoundManager.SharedInstance.PlaySoundWithName("ICC/Sounds/Sfx/IC_sfx_camera_01");
			
			// Encode texture into PNG
			byte[] bytes = texture.EncodeToPNG();
			
			string filename = ScreenShotName(resWidth, resHeight);
			Debug.Log(string.Format("Took screenshot to: {0}", filename));
			
			AGGameState.saveImageToGallery(bytes, filename, "test description");
			
			// Re-shows the buttons right after saving while the frame is still animating;
			// destroyScreenShot does this again when the tween ends.
			HideItemsForScreenshot(false);
		}
	}
	
	GameObject childInfo;
	
	void Awake()
	{
		LoadSpriteSheets();
	}
	
	// Use this for initialization
	void Start ()
	{
		// The data parsers are set up before the buttons and gesture handlers. The intro voiceover
		// plays 1 s later, and RunRandomAnimation starts the idle chain.
		ICC_AnimDataParser.SharedInstance.LoadPlistData();
		ICC_DataParser.SharedInstance.SetupDataParser();

		CreateMenuButtons();

		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove	+= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd	+= FingerGestures_OnFingerDragEnd;

		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		
		Invoke("PlayIntroSound", 1.0f);
		
		RunRandomAnimation();
	}
	
	void OnEnable()
	{
		// The scene runs in portrait; OnDisable switches back to landscape.
		AGUtility.setOrientationPortrait();
	}
	
	void OnDisable()
	{
		// Undoes Start's subscriptions and tears down the shared sound and data parsers.
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove	-= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd	-= FingerGestures_OnFingerDragEnd;

		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;

		ICC_SoundManager.SharedInstance.DestroySharedInstance();
		ICC_DataParser.SharedInstance.DestroySharedInstance();
		ICC_AnimDataParser.SharedInstance.DestroySharedInstance();
		AGUtility.setOrientationLandscape();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	bool ShouldTouchStop()
	{
		// Touch is blocked while any of these is true; isAnimating stays set until ResetState
		// runs.
		if(icky.IsSliding() ||
			isAnimating ||
			cupboard.IsSliding() ||
			cupboard.IsAccessoryDragging() ||
			screenShotBeingSaved ||
			background.IsStageSliding() ||
			icky.isCelebrating || 
		    icky.isResetAnimationPlaying)
		{
			return true;
		}
		
		return false;
	}

	void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		// Ignored while touch is blocked or another finger already owns a drag.
		if(ShouldTouchStop() || dragFingerIndex != -1)
		{
			return;
		}
		
		// With a pop-over open, the drag only dismisses it.
		if(currentPopOverLayer != null)
		{
			currentPopOverLayer.DismissPopOver();
			currentPopOverLayer = null;
			return;
		}
		
		if(isShelfVisible == true)
		{
			// A drag is claimed only if it starts on the cupboard sprite, and Icky's scrollers are
			// disabled for its duration. With the shelf open, the mask is also removed and the
			// accessory scroller's collider is turned off.
			if(IsTouchBeganInCupboard(fingerPos))
			{
				cupboard.RemoveMask();
				dragFingerIndex = fingerIndex;
				// Taken from the gesture's start position, so the distance checked at drag end
				// covers the whole swipe.
				startX = startPos.x;
				
				cupboard.scrollLayerAccessories.collider.enabled = false;
				icky.DisableAllScrollers();
			}
		}
		else 
		{
			if(IsTouchBeganInCupboard(fingerPos))
			{
		        ICC_SoundManager.SharedInstance.PlaySoundWithName("ICC/Sounds/Sfx/IC_select_01");
				startX = startPos.x;
				dragFingerIndex = fingerIndex;
				icky.DisableAllScrollers();
			}
		}
	}
	
	void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		// Only the finger that owns the drag moves the cupboard.
		if(dragFingerIndex == -1 || fingerIndex != dragFingerIndex)
		{
			return ;
		}
		
		UpdateCupboardPositionWithDelta(delta);
	}
	
	void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
	{
		if(dragFingerIndex == -1 || fingerIndex != dragFingerIndex)
		{
			return ;
		}

		// Decides the snap, then releases ownership so a new drag can begin.
		ShowHideCupboardfAtLocation(fingerPos.x);
		
		dragFingerIndex = -1;
	}
	
	void EnableColliderForGameObject(GameObject obj, bool enable)
	{
		// Objects without a BoxCollider are left unchanged. Otherwise the collider is toggled and
		// alpha fades to 1 or 0.5 over 0.3 s.
		BoxCollider collider = obj.GetComponent<BoxCollider>();
		if(collider != null)
		{
			collider.enabled = enable;
			iTween.FadeTo(	obj, iTween.Hash(	"alpha",(enable == true ? 1 : 0.5f),
			                	             	"time", CUPBOARD_ANIM_TIME, "easetype", iTween.EaseType.linear));
		}
	}

	void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		// Taps are ignored during a drag, a celebration or any blocking state, and a tap on an
		// open pop-over only dismisses it.
		if(dragFingerIndex != -1 || icky.isCelebrating)
		{
			return;
		}
		
		if(ShouldTouchStop())
		{
			return;
		}
		
		if(currentPopOverLayer != null)
		{
			currentPopOverLayer.DismissPopOver();
			currentPopOverLayer = null;
			return;
		}
		
		ICC_Sprite obj = null;

		// A tap on the cupboard toggles it; the menu buttons respond only while the cupboard is
		// hidden.
		if(IsTouchBeganInCupboard(fingerPos))
		{
			ShowCurrentPageOnAllScrollLayers();
			if(isShelfVisible == true)
			{
				cupboard.RemoveMask();
				HideCupboard();
			}
			else
			{
				ShowCupboard();
			}
		}
		else if(isShelfVisible == false && (obj = IsTapDoneOnButton(fingerPos)) != null)
		{
			// The reset animation runs only when Icky is not celebrating.
			if(obj == btnReset)
			{
				Debug.Log("btn reset pressed");
				if(!icky.isCelebrating)
				{
					icky.runIckyResetAnimation();
				}
			}
			else if(obj == btnSnapShot)
			{
				// Starts a capture only when none is in progress and no reset animation is
				// playing; screenShotBeingSaved blocks repeat taps at once.
				if(takeHiResShot == false && screenShotBeingSaved == false && icky.isResetAnimationPlaying == false)
				{
					screenShotBeingSaved = true;
					Debug.Log("btn snapshot pressed");
					
					// TakeHiResShot sets the flag after 0.05 s, and the next LateUpdate does the
					// capture.
					Invoke("TakeHiResShot", 0.05f);
		    	}
			}
			else if(obj == btnRef && screenShotBeingSaved == false && icky.isResetAnimationPlaying == false)
			{
				Debug.Log("btn Reference pressed");
				ShowCurrentReference();
			}
		}
	}
	
	public void ResetState()
	{
		isAnimating = false;
	}
	
	/// <summary>
	/// Completion callback of the cupboard tweens. Open: Icky's scrollers and stage scrolling are
	/// locked. Closed: they are re-enabled (Icky's only if not celebrating) and all pages are shown
	/// again. ResetState runs 0.2 s later, so input stays blocked that long.
	/// </summary>
	void ResetCupboardAnimationState()
	{
		if(isShelfVisible == true)
		{
			icky.DisableAllScrollers();
			background.scrollLayerStages.isTouchEnabled = false;
			cupboard.SetupCupboardForVisibility(true);
		}
		else
		{
			if(!icky.isCelebrating)
			{
				icky.EnableAllScrollers();
			}
			background.scrollLayerStages.isTouchEnabled = true;
			ShowAllPagesOnAllScrollLayers();
			cupboard.SetupCupboardForVisibility(false);
		}
		
		Invoke("ResetState", 0.2f);
	}
	
	public void ShowCupboard()
	{
		isShelfVisible = true;
		ShowCupboardWithTarget(this.gameObject, "ResetCupboardAnimationState");
	}
	
	public void HideCupboard()
	{
		// The flag is set before the tween so tap and drag-end logic see the new state at once.
		isShelfVisible = false;
		cupboard.RemoveMask();
		ICC_SoundManager.SharedInstance.PlaySoundWithName("ICC/Sounds/Sfx/IC_select_01");
		HideCupboardWithTarget(this.gameObject, "ResetCupboardAnimationState");
	}
	
	/// <summary>
	/// Passes hide straight to SetActive, so true shows these items and false hides them.
	/// </summary>
	public void ShowOnScreenItemsForCupboardMask(bool hide)
	{
		icky.accessoriesHandler.ShowAllAccessories(hide);
		
		icky.body.HideBody(hide);
		icky.head.sprite_head.gameObject.SetActive(hide);
		
		btnReset.gameObject.SetActive(hide);
		if(AGGameSeparate.DisableHomeScreen == false)
		{
		    btnHome.SetActive(hide);
		}
		btnIckyWorld.SetActive(hide);
	}
	
	/// <summary>
	/// start and end are not read. With isGameLaunched true, Random.Range(1, 6) gives 1 to 5. Cases
	/// 1 to 3 blink after 2 to 4 s and reschedule 0.5 s later; 4 and 5 look right or left after 3
	/// to 6 s and reschedule 1.5 s later. Cases 6 and 7 schedule nothing.
	/// </summary>
	public void RunRandomAnimationsWithRange(int start, int end)
	{
		float delayTime = 0;
		
		int temp_randNum = 1;
		
		if(isGameLaunched == false)
		{
			temp_randNum = 7;
		}
		else
		{
			temp_randNum = Random.Range(1, 6);
		}

		switch(temp_randNum)
		{
		case 1:
		case 2:
		case 3:
			delayTime = Random.Range(2f,4f);
			icky.head.face.Invoke("BlinkOnce", delayTime);
			Invoke("RunRandomAnimation", delayTime+0.5f);
			break;

		case 4:
			delayTime = Random.Range(3f,6f);
			icky.Invoke("LookRight", delayTime);
			Invoke("RunRandomAnimation", delayTime+1.5f);
			break;

		case 5:
			delayTime = Random.Range(3f,6f);
			icky.Invoke("LookLeft", delayTime);
			Invoke("RunRandomAnimation", delayTime+1.5f);
			break;
			
		case 6:
			break;

		case 7:
			break;

		default:
			break;

		}
	}
	
	bool CheckForIdleState()
	{
		// Returns false, so RunRandomAnimation takes the (1, 6) branch.
		return false;
	}
	
	//Used for Random Animations
	public void RunRandomAnimation()
	{
		// Each scheduled case re-invokes this method, forming a loop that isIntroPlaying suspends.
		if(isIntroPlaying == true)
		{
			return ;
		}
		
		if(isShelfVisible == true)
		{
			RunRandomAnimationsWithRange(1, 6);
		}
		else
		{
			
			if(CheckForIdleState())
			{
				RunRandomAnimationsWithRange(1,7);
			}
			else
			{
				RunRandomAnimationsWithRange(1,6);
			}
		}
	}
	
	public void EnableReferenceButton(bool enable)
	{
		// Toggles the reference button's collider and fades it to full or half opacity.
		EnableColliderForGameObject(btnRef.gameObject, enable);
	}
}
