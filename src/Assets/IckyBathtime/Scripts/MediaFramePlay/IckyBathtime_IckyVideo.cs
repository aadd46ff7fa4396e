/*
 * Drives the character's animations by playing frame ranges of a single video. Start parses a
 * plist of named ranges into framesInfoTable, sets up the IckyBathtime_VideoPlayer on this object,
 * subscribes to its events and starts the shower-on idle loop. Every state change goes through
 * updateAndManageAnimationStates, which maps the state to an animation name and hands that entry's
 * startFrame and endFrame to the player. The pause and play-end callbacks then choose the
 * follow-up state. Public methods let other scripts request actions, and taps or drags on this
 * object trigger tickle or slip reactions, depending on the main script's gameState.
 */
using UnityEngine;
using System.Collections;

public class IckyBathtime_IckyVideo : MonoBehaviour
{
	private IckyBathtime_MainScript mainSceneScript;
	private IckyBathtime_VideoPlayer mediaPlayer;
	public IckyBathtime_AnimationStates state;
	private Hashtable framesInfoTable;
	
	private void Start()
	{
		mainSceneScript = Camera.main.GetComponent<IckyBathtime_MainScript>();
		
		TextAsset textAsset = Resources.Load("Progression/IckyBathtimeDataPlist/IckyBathtime_AnimFrames") as TextAsset;
		bool isSuccessully = PListManager.ParsePListFile(textAsset.text, ref framesInfoTable);
		// On a parse failure, Start returns before the player is set up or any events are
		// subscribed, so mediaPlayer stays null.
		if(!isSuccessully) return;
		
		initMediaPlayer();
		registerCallBackMethods();
		
		updateAndManageAnimationStates(IckyBathtime_AnimationStates.idleWithShowerOn);
	}
	
	private void initMediaPlayer()
	{
		mediaPlayer = this.gameObject.GetComponent<IckyBathtime_VideoPlayer>();
		// Sets up an 800 by 1064 player at (0, 108, -100) before loading the one video that every
		// frame range below refers to.
		mediaPlayer.InitMediaPlayer(800, 1064, new Vector3(0f, 108f, -100f));
		
		string videoName = "IckyShowerGame.mp4";
		
		mediaPlayer.LoadVideoByName(videoName);
	}
	
	private void registerCallBackMethods()
	{
		// Pause and play-end events drive the transitions below; the begin, auto-mode pause and
		// trace-end handlers are empty.
		mediaPlayer.OnPlayBegin		+= new IckyBathtime_VideoPlayer.MediaPlayer_PlayBegin_EventHandler	(MP_OnPlayBegin);
		mediaPlayer.OnPause			+= new IckyBathtime_VideoPlayer.MediaPlayer_OnPause_EventHandler	(MP_OnPause);
		mediaPlayer.OnPauseAutoMode	+= new IckyBathtime_VideoPlayer.MediaPlayer_OnPause_EventHandler	(MP_OnPauseAutoMode);
		mediaPlayer.OnTraceEnd		+= new IckyBathtime_VideoPlayer.MediaPlayer_OnTracingComplete_EventHandler(MP_OnTraceEnd);
		mediaPlayer.OnPlayEnd		+= new IckyBathtime_VideoPlayer.MediaPlayer_PlayEnd_EventHandler	(MP_OnPlayEnd);
	}
	
	private void runAnimation(string animName)
	{
		// A name missing from the table yields null and throws on the next line. The (int) casts
		// unbox, so the parsed values must be boxed ints.
		Hashtable animContentTable = (Hashtable)framesInfoTable[animName];
		
		int startFrame = (int)animContentTable["startFrame"];
		int endFrame = (int)animContentTable["endFrame"];
		mediaPlayer.setCurrentFrames(startFrame, endFrame);
	}
	
	public void updateAndManageAnimationStates(IckyBathtime_AnimationStates newState)
	{
		// Until Start has run, mediaPlayer still holds its default null.
		if (Utils.IsNull(mediaPlayer))
			return;
		
		// The state is stored before the frames are chosen, because playAnimationState and the
		// event callbacks read it.
		state = newState;
		mediaPlayer.playClip();
		playAnimationState();
	}
	
	private void playAnimationState()
	{
		// Each branch maps one state to a plist entry name, and these names must match the keys in
		// the parsed table.
		if(state == IckyBathtime_AnimationStates.turnShowerOn)
		{
			runAnimation("petShowerOn");
		}
		
		if(state == IckyBathtime_AnimationStates.idleWithNoAction)
		{
			runAnimation("petShowerOff");
		}
		if(state == IckyBathtime_AnimationStates.idleWithShowerOn)
		{
			runAnimation("petShowerOnLoop");
		}
		if(state == IckyBathtime_AnimationStates.idleWithShowerOff)
		{
			runAnimation("petPreShowerIdle");
		}
		
		if(state == IckyBathtime_AnimationStates.hotWaterOn)
		{
			runAnimation("petHotWaterOn");
		}
		
		if(state == IckyBathtime_AnimationStates.coldWaterOff)
		{
			runAnimation("petColdWaterOff");
		}
		
		if(state == IckyBathtime_AnimationStates.coldWaterOn)
		{
			runAnimation("petColdWaterOn");
		}
		
		if(state == IckyBathtime_AnimationStates.coldWaterLoop)
		{
			runAnimation("petColdWaterLoop");
		}
		
		if(state == IckyBathtime_AnimationStates.scrubbing)
		{
			runAnimation("petDirtDump");
		}
		
		if(state == IckyBathtime_AnimationStates.shampooing)
		{
			runAnimation("petShampooTap");
		}
		
		if(state == IckyBathtime_AnimationStates.towelDry)
		{
			runAnimation("petDryFan");
		}
		if(state == IckyBathtime_AnimationStates.tickle)
		{
			// The integer range 0–89 is split into thirds: 0–29 plays giggle 1, 30–59 giggle 2 and
			// 60–89 giggle 3. For example, 45 plays petGiggle2.
			int random = Random.Range(0, 90);
			
			if( random < 30) runAnimation("petGiggle1");
			else if(random < 60) runAnimation("petGiggle2");
			else runAnimation("petGiggle3");
		}
		if(state == IckyBathtime_AnimationStates.swipped)
		{
			runAnimation("petSlip");
		}
		
		if(state == IckyBathtime_AnimationStates.dance)
		{
			// Values 0–29, one chance in three, play the disco dance; values 30–89 play the plain
			// dance.
			int random = Random.Range(0, 90);
			if(random < 30)
			{
				runAnimation("petDiscoDanceRadio");
			}
			else
			{
				runAnimation("petDanceRadio");
			}
		}
		
		if(state == IckyBathtime_AnimationStates.petCurtainOpen)
		{
			runAnimation("petCurtainOpen");
		}
		if(state == IckyBathtime_AnimationStates.petCurtainClose)
		{
			runAnimation("petCurtainClose");
		}
	}
	
	private void MP_OnPlayBegin()
	{
	}
	
	private void MP_OnPause()
	{
		// Cold water keeps looping, because both coldWaterOn and coldWaterLoop request
		// coldWaterLoop on pause. Other states get no new request here.
		IckyBathtime_AnimationStates next = state;
		
		if(state == IckyBathtime_AnimationStates.coldWaterLoop)
		{
			next = IckyBathtime_AnimationStates.coldWaterLoop;
			updateAndManageAnimationStates(next);
		}
		if(state == IckyBathtime_AnimationStates.coldWaterOn)
		{
			next = IckyBathtime_AnimationStates.coldWaterLoop;
			updateAndManageAnimationStates(next);
		}
	}	
	
	private void MP_OnPauseAutoMode()
	{
	}
	
	private void MP_OnTraceEnd()
	{
	}
	
	private void MP_OnPlayEnd()
	{
		// Chooses the follow-up once a clip finishes. Idle states replay themselves, and curtain
		// opening, dance and towel drying fall back to shower-off idle. Cold-water-off, slip and
		// tickle return to the idle that matches isShowerOn, and scrubbing goes to the no-action
		// clip. Other states get no new request.
		IckyBathtime_AnimationStates next = state;
		
		
		if(state == IckyBathtime_AnimationStates.petCurtainOpen)
		{
			next = IckyBathtime_AnimationStates.idleWithShowerOff;
			updateAndManageAnimationStates(next);
			// Also sets the main script's gameState, as the dance branch below does.
			mainSceneScript.gameState = IckyBathtime_GameStates.showerOffIdle;
		}
		if(state == IckyBathtime_AnimationStates.dance)
		{
			mainSceneScript.gameState = IckyBathtime_GameStates.showerOffIdle;
			mainSceneScript.showScreenObjects();
			next = IckyBathtime_AnimationStates.idleWithShowerOff;
			updateAndManageAnimationStates(next);
		}
		if(state == IckyBathtime_AnimationStates.towelDry)
		{
			mainSceneScript.showScreenObjects();
			next = IckyBathtime_AnimationStates.idleWithShowerOff;
			updateAndManageAnimationStates(next);
			playDriedUpVO();
		}
		if(state == IckyBathtime_AnimationStates.coldWaterOff)
		{
			if (mainSceneScript.isShowerOn())
			{
				next = IckyBathtime_AnimationStates.idleWithShowerOn;
			}
			else
			{
				next = IckyBathtime_AnimationStates.idleWithShowerOff;
			}
			
			updateAndManageAnimationStates(next);
		}
		if(state == IckyBathtime_AnimationStates.idleWithShowerOn)
		{
			next = IckyBathtime_AnimationStates.idleWithShowerOn;
			updateAndManageAnimationStates(next);
		}
		if(state == IckyBathtime_AnimationStates.idleWithShowerOff)
		{
			next = IckyBathtime_AnimationStates.idleWithShowerOff;
			updateAndManageAnimationStates(next);
		}
		
		if((state == IckyBathtime_AnimationStates.swipped) || (state == IckyBathtime_AnimationStates.tickle))
		{
			if (mainSceneScript.isShowerOn())
			{
				next = IckyBathtime_AnimationStates.idleWithShowerOn;
			}
			else
			{
				next = IckyBathtime_AnimationStates.idleWithShowerOff;
			}
			
			updateAndManageAnimationStates(next);
		}
		if(state == IckyBathtime_AnimationStates.scrubbing)
		{
			next = IckyBathtime_AnimationStates.idleWithNoAction;
			updateAndManageAnimationStates(next);
		}
	}
	
	// Implement functions
	public void showerTurnedOn()
	{
		// Each public action only requests a state; its frames and follow-up come from
		// playAnimationState and MP_OnPlayEnd.
		updateAndManageAnimationStates(IckyBathtime_AnimationStates.idleWithShowerOn);
	}
	public void showerTurnedOff()
	{
		updateAndManageAnimationStates(IckyBathtime_AnimationStates.idleWithShowerOff);
	}
	public void towelTapped()
	{
		updateAndManageAnimationStates(IckyBathtime_AnimationStates.towelDry);
	}
	public void scrubTapped()
	{
		updateAndManageAnimationStates(IckyBathtime_AnimationStates.scrubbing);
	}
	public void radioTapped()
	{
		updateAndManageAnimationStates(IckyBathtime_AnimationStates.dance);
	}
	public void shampooTapped()
	{
		updateAndManageAnimationStates(IckyBathtime_AnimationStates.shampooing);
	}
	public void hotWaterTurnedOn()
	{
		updateAndManageAnimationStates(IckyBathtime_AnimationStates.hotWaterOn);
	}
	public void coldWaterTurnedOff()
	{
		updateAndManageAnimationStates(IckyBathtime_AnimationStates.coldWaterOff);
	}

	public void coldWaterTurnedOn()
	{
		updateAndManageAnimationStates(IckyBathtime_AnimationStates.coldWaterOn);
	}
	
	
	
	private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		GameObject obj = PickObject(fingerPos);
		// A miss, or a hit on another collider, is ignored, so this object needs its own collider
		// to react.
		if(obj == null) return;
		
		if(obj == this.gameObject)
		{
			// Tickling happens only in the two idle game states.
			if((mainSceneScript.gameState == IckyBathtime_GameStates.showerOnIdle) || (mainSceneScript.gameState == IckyBathtime_GameStates.showerOffIdle))
			{
				updateAndManageAnimationStates(IckyBathtime_AnimationStates.tickle);
			}
		}
	}
	
	private void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
	{
		GameObject obj = PickObject(fingerPos);
		if(obj == null) return;
		
		// A drag that ends on the character makes it slip, with a voice-over, while the shower is
		// on, and tickles it in shower-off idle; other game states ignore it.
		if(obj == this.gameObject)
		{
			if(mainSceneScript.gameState == IckyBathtime_GameStates.showerOnIdle)
			{
				updateAndManageAnimationStates(IckyBathtime_AnimationStates.swipped);
				playSlipVO();
			}
			else if(mainSceneScript.gameState == IckyBathtime_GameStates.showerOffIdle)
			{
				updateAndManageAnimationStates(IckyBathtime_AnimationStates.tickle);
			}
		}
	}
	
	
	private void OnEnable()
	{
		// Only tap and drag-end are subscribed, and OnDisable removes the same pair from the
		// static events.
		FingerGestures.OnFingerTap += new FingerGestures.FingerTapEventHandler(FingerGestures_OnFingerTap);
		FingerGestures.OnFingerDragEnd += new FingerGestures.FingerDragEndEventHandler(FingerGestures_OnFingerDragEnd);
	}

	private void OnDisable()
	{
		FingerGestures.OnFingerTap -= new FingerGestures.FingerTapEventHandler(FingerGestures_OnFingerTap);
		FingerGestures.OnFingerDragEnd -= new FingerGestures.FingerDragEndEventHandler(FingerGestures_OnFingerDragEnd);
	}
	
	private GameObject PickObject(Vector3 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hitInfo;
		if(Physics.Raycast(ray, out hitInfo, 10000))
			return hitInfo.collider.gameObject;
		return null;
	}
	
	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		// Distance along the ray to the z = 0 plane, giving the world point under the screen
		// position.
		float dist = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(dist);
	}
	
	private void playSlipVO()
	{
		IckyBathtime_SoundManager soundManager = mainSceneScript.soundObject.GetComponent<IckyBathtime_SoundManager>();
		soundManager.playVoiceOverForAnimation("Icky Falls");
	}
	private void playDriedUpVO()
	{
		IckyBathtime_SoundManager soundManager = mainSceneScript.soundObject.GetComponent<IckyBathtime_SoundManager>();
		soundManager.playVoiceOverForAnimation("Icky Dried");
	}	
	
}
