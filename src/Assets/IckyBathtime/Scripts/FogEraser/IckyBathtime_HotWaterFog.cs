/*
 * Shows a fog layer that fades in with rising steam, lets the player clear it with drags, and
 * removes it when the wipe button is tapped. Start positions the objects and calls fadeInFog,
 * whose fade completion enables the button and sets isFogTappable. Only while that flag is true do
 * drag moves clear lines, from the previous to the current finger position, on a private copy of
 * the fog texture. Tapping the button slides the fog and the wiper off screen; when the slide
 * completes, the main script returns to the shower-off state and this object is hidden, which also
 * drops its gesture handlers.
 */
using UnityEngine;

public class IckyBathtime_HotWaterFog : MonoBehaviour
{
	public GameObject fogImage;
	private Texture2D fogTexture;
	public Texture2D fogTextureActual;
	public GameObject wiper;
	public GameObject wipeButton;
	public GameObject steamImage;
	
	private bool isFogTappable;
	
	private IckyBathtime_FogEraserTool fogEraser;
	private IckyBathtime_FogFingerPrintTool fingerPrint;
	
	private Vector2 lastPos;
	
	private IckyBathtime_MainScript mainSceneScript;
	
    private Samples AntiAlias = Samples.Samples4;
	
	private void Start()
	{
		mainSceneScript = Camera.main.GetComponent<IckyBathtime_MainScript>();
		
		fogEraser = new IckyBathtime_FogEraserTool();
		fingerPrint = new IckyBathtime_FogFingerPrintTool();
		
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y - 110, base.transform.position.z);
		
		wipeButton.transform.position = new Vector3(wipeButton.transform.position.x, wipeButton.transform.position.y + 150, wipeButton.transform.position.z);
		AGButtonStateColor wipeColorScript = wipeButton.AddComponent<AGButtonStateColor>();
		wipeColorScript.highlightColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		wipeColorScript.hasCollider = true;
		
		fadeInFog();
	}
	
	public void fadeInFog()
	{
		base.Invoke("playSteamSFX", 0.1f);
		// Painting on a clone leaves the source texture asset unchanged, and each fade-in starts
		// again from full fog.
		fogTexture = Instantiate(fogTextureActual) as Texture2D;
		fogImage.renderer.material.mainTexture = fogTexture;
		fogImage.transform.localPosition = Vector3.zero;
		
		// The fade waits 0.5 s and then runs 1.5 s, so wiping becomes possible about 2 s in; the
		// steam move runs for 3 s alongside it.
		iTween.FadeTo(fogImage, iTween.Hash("delay", 0.5f, "time", 1.5f, "alpha", 1, "onComplete", "enableWiperButton", "oncompletetarget", this.gameObject));
		iTween.MoveTo(steamImage, iTween.Hash("y", 0, "time", 3.0f, "islocal", true, "onComplete", "resetSteamPosition", "oncompletetarget", this.gameObject));
	}
	
	private void resetSteamPosition()
	{
		steamImage.transform.position = new Vector3(0, -1500, steamImage.transform.position.z);
	}
	
	private void enableWiperButton()
	{
		wipeButton.SetActive(true);
		Invoke("playWipeAwayVO", 2.0f);
		isFogTappable = true;
	}
	
	private void wipeAwayFog()
	{
		wipeButton.SetActive(false);
		iTween.MoveTo(wiper, iTween.Hash("position", new Vector3(0, -1500, -10), "time", 1.5f, "islocal", true));
		iTween.MoveTo(fogImage, iTween.Hash("delay", 0.1f, "position", new Vector3(0, -1500, 0), "time", 1.5f, "islocal", true, "onComplete", "disableFogObject", "oncompletetarget", this.gameObject));
		
		isFogTappable = false;
	}
	
	
	/// <summary>
	/// Drawing in Color.clear makes those pixels transparent, and Apply is needed before the
	/// painted pixels show on the rendered texture.
	/// </summary>
	private void removeFogFromLocation(Vector2 p1, Vector2 p2)
	{
		// The sample count is set on the Drawing type before each paint, so a value set elsewhere
		// does not carry into this stroke.
		Drawing.NumSamples = AntiAlias;
		fogTexture = Drawing.PaintLine(p1, p2, fogEraser.width, Color.clear, fogEraser.hardness, fogTexture);
		
		fogTexture.Apply();
	}
	
	private void addFingerPrintOnLocation(Vector2 p1, Vector2 p2)
	{
		Drawing.NumSamples = AntiAlias;
		// A zero end point is treated as absent, which turns the stroke into a single dot at p1.
		if(p2 == Vector2.zero)
		{
			p2 = p1;	
		}
		
		fogTexture = Drawing.PaintLine(p1, p2, fingerPrint.width, Color.clear, fingerPrint.hardness, fogTexture);
		
		fogTexture.Apply();
	}
	
	private void disableFogObject()
	{
		// Runs when the fog slide completes. Deactivating this object fires OnDisable, so gestures
		// stop until it is enabled again. The reset positions and zero alpha prepare the layer for
		// the next fadeInFog.
		mainSceneScript.gameState = IckyBathtime_GameStates.showerOffIdle;
		this.gameObject.SetActive(false);
		fogImage.transform.position = new Vector3(0, 0, fogImage.transform.position.z);
		wiper.transform.position = new Vector3(0, 1500, wiper.transform.position.z);
		fogImage.renderer.material.color = new Color(1, 1, 1, 0);
		IckyBathtime_IckyVideo ickyVideoPlayer = mainSceneScript.ickyVideo.GetComponent<IckyBathtime_IckyVideo>();
		ickyVideoPlayer.showerTurnedOff();
	}
	
	private void OnEnable()
	{
		// These events are static. OnDisable removes the same handlers, and this works with new
		// delegate instances because delegates compare equal by target and method.
		FingerGestures.OnFingerTap += new FingerGestures.FingerTapEventHandler(FingerGestures_OnFingerTap);
		FingerGestures.OnFingerDragBegin += new FingerGestures.FingerDragBeginEventHandler(FingerGestures_OnFingerDragBegin);
		FingerGestures.OnFingerDragMove  += new FingerGestures.FingerDragMoveEventHandler (FingerGestures_OnFingerDragMove);
		FingerGestures.OnFingerDragEnd += new FingerGestures.FingerDragEndEventHandler(FingerGestures_OnFingerDragEnd);
	}

	private void OnDisable()
	{
		FingerGestures.OnFingerTap -= new FingerGestures.FingerTapEventHandler(FingerGestures_OnFingerTap);
		FingerGestures.OnFingerDragBegin -= new FingerGestures.FingerDragBeginEventHandler(FingerGestures_OnFingerDragBegin);
		FingerGestures.OnFingerDragMove  -= new FingerGestures.FingerDragMoveEventHandler (FingerGestures_OnFingerDragMove);
		FingerGestures.OnFingerDragEnd -= new FingerGestures.FingerDragEndEventHandler(FingerGestures_OnFingerDragEnd);
	}
	
	
	private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		GameObject obj = PickObject(fingerPos);
		// The button needs a collider, or PickObject's raycast cannot return it.
		if(obj == wipeButton)
		{
			wipeAwayFog();	
		}
	}
	
	
	private void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		// Records where the stroke starts and plays the tap sound, even while the fog cannot yet
		// be wiped.
		lastPos = fingerPos;
		
		playSteamTapSound();
	}

	private void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		if(!isFogTappable) return;
		
		removeFogFromLocation(GetTexturePosition(lastPos), GetTexturePosition(fingerPos));
		addFingerPrintOnLocation(GetTexturePosition(lastPos), GetTexturePosition(fingerPos));
		// Each move paints only the segment since the previous event, so the segments join into
		// one continuous stroke.
		lastPos = fingerPos;
	}
	
	private void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
	{
	}
	
	
	// Confirm the object hit by the finger
	private GameObject PickObject(Vector3 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hitInfo;
		// Casts up to 10000 units and returns the GameObject of the collider hit, or null when
		// nothing is hit.
		if(Physics.Raycast(ray, out hitInfo, 10000))
			return hitInfo.collider.gameObject;
		return null;
	}
	
	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		// Distance along the ray to the z = 0 plane. A ray parallel to that plane divides by zero
		// and gives an infinite or NaN point.
		float dist = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(dist);
	}
	
	
	private Vector2 GetTexturePosition(Vector2 fingerPos)
	{
		Vector3 vec = GetWorldPos(fingerPos);
		
		// Maps the world point to texture pixels as x = round(0.65·wx + 150 + 100) and y =
		// round(0.34·wy + 256 + 37). World (0,0) gives (250, 293), and world (100, -200) gives
		// (315, 225).
		Rect rect = new Rect(0.0f, 0.0f, 300.0f, 512.0f);
		float originX = rect.width/2.0f;
		float originY = rect.height/2.0f;
		
		float sizeX = 0.65f;
		float sizeY = 0.34f;
		
		return new Vector2(Mathf.Round(sizeX*vec.x + originX + 100), Mathf.Round(sizeY*vec.y + originY + 37));
	}
	
	
	
	private void playWipeAwayVO()
	{
		IckyBathtime_SoundManager soundManager = mainSceneScript.soundObject.GetComponent<IckyBathtime_SoundManager>();
		soundManager.playVoiceOverForAnimation("Steam");
	}
	public void playSteamSFX()
	{
		IckyBathtime_SoundManager soundManager = mainSceneScript.soundObject.GetComponent<IckyBathtime_SoundManager>();
		soundManager.playHotWaterButtonPressVO();
	}
	
	private void playSteamTapSound()
	{
		IckyBathtime_SoundManager soundManager = mainSceneScript.soundObject.GetComponent<IckyBathtime_SoundManager>();
		soundManager.playSteamTapSound();
	}
	
}
