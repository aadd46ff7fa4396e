/*
 * Drives the character's video as a state machine of frame ranges. Start parses framesInfoPlist
 * into framesInfoTable, creates and loads the video through IckyBrushTime_VideoPlayer, subscribes
 * to its events and, 0.25 s later, begins the idle state. Each state change plays the video and
 * gives the player that state's start and end frames from the table; when the player reaches the
 * end frame it raises OnPause, and MP_OnPause picks the next state or repeats the current one.
 * Other scripts switch states through public methods such as toothPasteTapped.
 */
using UnityEngine;
using System.Collections;
 

public class IckyBrushTime_Video : MonoBehaviour {

	// declarations	
	IckyBrushTime_VideoPlayer mediaPlayer;
	IckyBrushTime_GameController mainControllerScript;
	
	
	/// <summary>
	/// Same component as mediaPlayer, fetched separately; used for pauses that raise no OnPause.
	/// </summary>
	IckyBrushTime_VideoPlayer accessPauseVideo;
	
	public TextAsset framesInfoPlist;
	/// <summary>
	/// Maps an animation name to a table holding startFrame and endFrame.
	/// </summary>
	Hashtable framesInfoTable;
	
	
	[HideInInspector]
	public AnimationStates_IckyBrushTime state;
	
	// Use this for initialization
	void Start () 
	{
		mainControllerScript = Camera.main.GetComponent<IckyBrushTime_GameController>();
		accessPauseVideo = gameObject.GetComponent<IckyBrushTime_VideoPlayer>();
		
			
		// On a failed parse Start returns here: no player is created, no callbacks are registered
		// and pauseDelay is never scheduled.
		bool result = PListManager.ParsePListFile(framesInfoPlist.text, ref framesInfoTable);
		if (!result)
			return;
	
		state = AnimationStates_IckyBrushTime.idleBLinkingState_On;
		initMediaPlayer();
		registerCallBackMethods();		
		
		Invoke("pauseDelay",0.25f);
		
	} // Start()

	void pauseDelay()
	{
		accessPauseVideo.pausingIckyVideo();
		updateAndManageAnimationStates(AnimationStates_IckyBrushTime.idleBLinkingState_On);
	}
		
	

	void initMediaPlayer()
	{
		mediaPlayer = gameObject.GetComponent<IckyBrushTime_VideoPlayer>();
		// 800 by 1500 at z -100; the video is read from the app's persistent data folder as a file
		// URL.
		mediaPlayer.InitMediaPlayer(800f, 1500f, new Vector3(0f,0f,-100f));
		
		string filePath = "file://" + Application.persistentDataPath + "/IckyBrushGame.mp4";
		
		mediaPlayer.LoadVideoByName(filePath);
		
	}
	
	void registerCallBackMethods()
	{
		mediaPlayer.OnPlayBegin += MP_OnPlayBegin;		
		mediaPlayer.OnPause += MP_OnPause;
		mediaPlayer.OnPauseAutoMode += MP_OnPauseAutoMode;
		mediaPlayer.OnTraceEnd += MP_OnTraceEnd;		
		mediaPlayer.OnPlayEnd += MP_OnPlayEnd;
		
	} 	
	
	void runAnimation(string animName)
	{
		// A name absent from the table gives null here and the next line throws; the casts need
		// both frames stored as boxed ints.
		Hashtable info = (Hashtable) framesInfoTable[animName];
		int startFrame = (int) info["startFrame"];
		int endFrame = (int) info["endFrame"];
		mediaPlayer.setCurrentFrames(startFrame, endFrame);
	}

	public void updateAndManageAnimationStates(AnimationStates_IckyBrushTime newState)
	{
		// mediaPlayer stays unassigned if Start returned after a failed parse; Utils.IsNull is the
		// guard for that case.
		if (Utils.IsNull(mediaPlayer))
			return;
		
		// Set before the clip starts so MP_OnPause sees the new state when this range ends.
		state = newState;
		mediaPlayer.playClip();
		playAnimationState();
		
	}
	
	
	
	/// <summary>
	/// Each state here maps to one plist key; a state with no branch keeps the frame range already
	/// set.
	/// </summary>
	void playAnimationState()
	{
		if(state == AnimationStates_IckyBrushTime.idleBLinkingState_On)
		{			
			runAnimation("Icky_Idle");
		}
		if(state == AnimationStates_IckyBrushTime.gargle_On)
		{			
			runAnimation("gargle_Start");
			Debug.Log("Staaaaarteddddd");
		}
		if(state == AnimationStates_IckyBrushTime.gargle_MouthFilled_On)
		{						
			runAnimation("gargle_mouthFilled");
		}
		if(state == AnimationStates_IckyBrushTime.gargle_Throw_On)
		{			
			runAnimation("gargle_mouthThrow");
		}
		
		if(state == AnimationStates_IckyBrushTime.gargle_End_On)
		{			
			runAnimation("gargle_mouthEnd");
			
		}
		
		if(state == AnimationStates_IckyBrushTime.toothPaste_Start_On)
		{			
			runAnimation("toothPaste_Start");
		}
		
		if(state == AnimationStates_IckyBrushTime.toothPaste_Idle_On)
		{					
			runAnimation("toothPaste_Idle");
		}
		
		if(state == AnimationStates_IckyBrushTime.toothPaste_Gargle_On)
		{			
			runAnimation("toothPaste_Gargle");
		}
		
		if(state == AnimationStates_IckyBrushTime.toothPaste_EndSparkle_On)
		{			
			runAnimation("toothPaste_EndSparkle");
		}
		
	}
		
	
	// Call back methods
	void MP_OnPlayBegin()
	{
		// Do something on play begin
		Debug.Log("=================== MP_OnPlayBegin ===================");
	}
	
	void MP_OnPause()
	{
		// Do something on pause
		AnimationStates_IckyBrushTime currentState = state;
		
		// Idle: the video is held paused and the idle range replayed two seconds later through
		// pause_IdleBlinkingState.
		if(currentState == AnimationStates_IckyBrushTime.idleBLinkingState_On)
		{
			accessPauseVideo.pausingIckyVideo();
			Invoke("pause_IdleBlinkingState",2f);
		}
		
		// Resulting chains: gargle_On moves to gargle_MouthFilled_On, which then repeats;
		// gargle_Throw_On moves to gargle_End_On; toothPaste_Start_On moves to toothPaste_Idle_On,
		// which then repeats; toothPaste_Gargle_On moves to toothPaste_EndSparkle_On.
		// gargle_End_On and toothPaste_EndSparkle_On have no branch, so the video stays paused
		// after them.
		if(currentState == AnimationStates_IckyBrushTime.gargle_On)
		{
			currentState = AnimationStates_IckyBrushTime.gargle_MouthFilled_On;
			updateAndManageAnimationStates(currentState);
		}
		
		else if(currentState == AnimationStates_IckyBrushTime.gargle_MouthFilled_On)
		{
			updateAndManageAnimationStates(state);
		}
		
		if(currentState == AnimationStates_IckyBrushTime.gargle_Throw_On)
		{
			currentState = AnimationStates_IckyBrushTime.gargle_End_On;
			updateAndManageAnimationStates(currentState);
		}
		
		if(currentState == AnimationStates_IckyBrushTime.toothPaste_Start_On)
		{
			currentState = AnimationStates_IckyBrushTime.toothPaste_Idle_On;
			updateAndManageAnimationStates(currentState);
		}
		
		else if(currentState == AnimationStates_IckyBrushTime.toothPaste_Idle_On)
		{
			updateAndManageAnimationStates(state);
		}
		
		if(currentState == AnimationStates_IckyBrushTime.toothPaste_Gargle_On)
		{
			currentState = AnimationStates_IckyBrushTime.toothPaste_EndSparkle_On;
			updateAndManageAnimationStates(currentState);
		}
		
	}
	
	void MP_OnPauseAutoMode()
	{
		// Do something on pause auto
		Debug.Log("=================== MP_OnPause AutoMode=============");
	}
	
	void MP_OnTraceEnd()
	{
		Debug.Log("=================== MP_OnTraceEnd ===================");
	}
	
	
	void pause_IdleBlinkingState()
	{
		// Replays idle only if no other state was started during the two-second wait.
		if(state == AnimationStates_IckyBrushTime.idleBLinkingState_On)
		{
			updateAndManageAnimationStates(AnimationStates_IckyBrushTime.idleBLinkingState_On);
		}
	}
	
	
	void MP_OnPlayEnd()
	{
		
	}
	
	
	
	
	// Video calling functions
	
	public void gargleTapped()
	{
		
		Debug.Log("Gargle tapped first");
		updateAndManageAnimationStates(AnimationStates_IckyBrushTime.gargle_On);
	}
	
	
	/// <summary>
	/// These entry points each hand one state to updateAndManageAnimationStates; toothPasteTapped
	/// is called by the toothpaste tap handler.
	/// </summary>
	public void normalBlinkingState()
	{
		updateAndManageAnimationStates(AnimationStates_IckyBrushTime.idleBLinkingState_On);
	}
	
	public void gargleMouthTapped()
	{
		updateAndManageAnimationStates(AnimationStates_IckyBrushTime.gargle_Throw_On);
	}
	
	public void gargleMouthFilled()
	{
		updateAndManageAnimationStates(AnimationStates_IckyBrushTime.gargle_MouthFilled_On);
	}
	
	public void gargleEnd()
	{
		updateAndManageAnimationStates(AnimationStates_IckyBrushTime.gargle_End_On);
	}
	
	public void toothPasteTapped()
	{
		updateAndManageAnimationStates(AnimationStates_IckyBrushTime.toothPaste_Start_On);
	}
	
	public void toothPasteIdle()
	{
		updateAndManageAnimationStates(AnimationStates_IckyBrushTime.toothPaste_Idle_On);
	}
		
	public void toothPasteGargle()
	{
		updateAndManageAnimationStates(AnimationStates_IckyBrushTime.toothPaste_Gargle_On);
	}
	
	public void toothPasteEndSparkle()
	{
		updateAndManageAnimationStates(AnimationStates_IckyBrushTime.toothPaste_EndSparkle_On);
	}
	
	
	// tap callback method
	void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount) 
	{
		GameObject obj = PickObject(fingerPos);
		if (obj == null)
			return;
	}
	
	void OnEnable()
	{
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;	
	}
	
	
	void OnDisable()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}
	
	
	GameObject PickObject (Vector3 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 10000))
			return hit.collider.gameObject;
		else
			return null;
	}
	
	public static Vector3 GetWorldPos( Vector2 screenPos )
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		float depth = -ray.origin.z / ray.direction.z; // the depth at which the ray hits the z=0 plane
		return ray.GetPoint(depth);
	}
	
} // IckyBrushTime_Video
