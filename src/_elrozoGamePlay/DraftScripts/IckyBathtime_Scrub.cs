/*
 * Runs the soap-and-chain scrubbing round. Pulling the chain turns off the shower and sets
 * gameState to scrubbing, and timed Invoke calls then enable the soap, lay a fresh dirt texture
 * over Icky and play voice-overs. Dragging the soap paints clear lines into that texture. When a
 * drag ends with more than 80% of its pixels clear, the soap returns to its shelf, the dirt fades
 * and the towel is enabled. disableScrub then resets the state to showerOffIdle and drops the
 * chain for another round.
 */
using UnityEngine;

public class IckyBathtime_EraserTool
{
	/// <summary>
	/// Brush width and hardness passed to Drawing.PaintLine on every scrub stroke.
	/// </summary>
	public float width = 40.0f;
	public float hardness = 100.0f;
	
}

public class IckyBathtime_Scrub : MonoBehaviour {

	private  bool scrubDisabled;
	/// <summary>
	/// True only after the chain's drop-in tween completes; cleared when the chain is pulled or
	/// slides off screen, so one drop allows one pull.
	/// </summary>
	private bool chainTapEnabled;
	
	public GameObject	soapBar;
	public GameObject	sparkleImage;
	private bool soapGrabbed;
	private Vector3 soapActualPos;
	public GameObject	chain;
	private Vector3 chainActualPos;
	private IckyBathtime_MainScript mainSceneScript;
	
	

	//drawing stuff
	private IckyBathtime_EraserTool eraser;
	public Texture2D actualDirtImage;
	public Texture2D emptyTexture;
	private Texture2D  dirtTexture;
	public GameObject dirtObject;
	private Rect dirtImageRect = new Rect(0,0,366,512);
	private Vector2 lastPos ;
	private Samples AntiAlias = Samples.Samples4;
	
	private Vector3 soapBarActualScale;
	
	public AudioSource scrubbingSound;


	void  Start () {
		mainSceneScript = Camera.main.GetComponent<IckyBathtime_MainScript>();
		soapActualPos = soapBar.transform.localPosition;
		chainActualPos = chain.transform.localPosition;
		// mainSceneScript has to be assigned first because disableScrub writes its gameState; this
		// write and the main script's own Start both set the state, so which value remains depends
		// on which Start runs last.
		disableScrub();
		
		eraser = new IckyBathtime_EraserTool();
		
		soapBarActualScale = soapBar.transform.localScale;
	}
	
	public void disableScrub(){
		// An alpha of 150/255 (about 0.59) dims the soap while it cannot be used.
		soapBar.renderer.material.color = new Color(1,1,1,150.0f/255.0f);
		scrubDisabled = true;
		activateChain();
		mainSceneScript.gameState = IckyBathtime_GameStates.showerOffIdle;
	}
	
	private  void  enableScrub(){
		soapBar.renderer.material.color = new Color(1,1,1,1);
		scrubDisabled = false;
	}
	
	private void  removeDirtFromLocation ( Vector2 p1 , Vector2 p2  ){
		// Paints a transparent line from p1 to p2 in texture pixels; Apply uploads the changed
		// pixels so the stroke shows on screen.
		Drawing.NumSamples = AntiAlias;
		dirtTexture = Drawing.PaintLine(p1,	p2,	eraser.width, Color.clear, eraser.hardness, dirtTexture);
		dirtTexture.Apply();
		playScrubbingSFX();
	}
	
	
	void  addDirtTexture (){
		// A new instance each round, so strokes land on the copy and the next round starts from
		// the full dirt image.
		dirtTexture = Object.Instantiate(actualDirtImage) as Texture2D;
		dirtObject.renderer.material.mainTexture = dirtTexture;
		
		iTween.MoveTo(soapBar, iTween.Hash("position", new Vector3(0,0,soapBar.transform.localPosition.z),"time",1,"islocal",true,"easetype",iTween.EaseType.easeInOutSine));
		iTween.ScaleTo(soapBar, iTween.Hash("scale", new Vector3(soapBarActualScale.x*1.5f,soapBarActualScale.y*1.5f,1),"time",1,"islocal",true,"easetype",iTween.EaseType.easeInSine));
		
		sparkleImage.SetActive(true);
	}
	
	public void removeAllDirt(){
		// The fade lowers the material alpha to 0, and setEmptyTexture restores it to 1 when the
		// fade ends.
		iTween.FadeTo(dirtObject, iTween.Hash("time",1.5f,"alpha",0,"onComplete","setEmptyTexture","oncompletetarget", this.gameObject));
		
	}
	
	void  setEmptyTexture(){
		dirtObject.renderer.material.color = new Color(1,1,1,1);
		dirtTexture = Object.Instantiate(emptyTexture) as Texture2D;
		dirtObject.renderer.material.mainTexture = dirtTexture;
	}
	
	private void  throwDirtOnIcky(){
		playIckyVO();
		// Invoke resolves these methods by name. Timeline: chain hidden at 0.1 s, scrub enabled at
		// 3 s, dirt added at 3.6 s, cleanup voice-over at 4 s.
		Invoke("addDirtTexture",3.6f);
		Invoke("enableScrub",3);
		Invoke("playCleanupVO",4);
		Invoke("deactivateChain",0.1f);
		
		mainSceneScript.turnOffShower();
		IckyBathtime_IckyVideo ickyVideo;
		ickyVideo = mainSceneScript.ickyVideo.GetComponent<IckyBathtime_IckyVideo>();
		ickyVideo.scrubTapped();
		mainSceneScript.gameState = IckyBathtime_GameStates.scrubbing;
	}
	
	public void deactivateChain(){
		chain.SetActive(false);
	}
	
	public void activateChain(){
		
		// The chain starts 300 units above its home position and drops back over 0.5 s; tapping is
		// enabled only when the drop completes.
		chain.transform.position = new Vector3(chainActualPos.x,chainActualPos.y+300,chainActualPos.z);
		iTween.MoveTo(chain, iTween.Hash("position", chainActualPos,"time",0.5f,"islocal",true,"easetype",iTween.EaseType.easeOutSine,"onComplete","enableChainTapping","oncompletetarget", this.gameObject));
		
		chain.SetActive(true);
	}

	public void moveObjectsOutOfScreen(float moveTime ){
		
		// Blocks a pull while the chain slides off screen.
		chainTapEnabled = false;
		
		Vector3 offScreenPos = new Vector3(soapActualPos.x,soapActualPos.y+300,soapActualPos.z);
		iTween.MoveTo(soapBar, iTween.Hash("position", offScreenPos,"time",moveTime,"islocal",true,"easetype",iTween.EaseType.easeInSine));
		
		Vector3 offScreenPos2 = new Vector3(chainActualPos.x,chainActualPos.y+300,chainActualPos.z);
		iTween.MoveTo(chain, iTween.Hash("position", offScreenPos2,"time",moveTime,"islocal",true,"easetype",iTween.EaseType.easeInSine));
	}
	
	public void moveObjectsIntoScreen (float moveTime ){
		chain.SetActive(true);
		iTween.MoveTo(soapBar, iTween.Hash("position", soapActualPos,"time",moveTime,"islocal",true,"easetype",iTween.EaseType.easeOutSine));
		// In towelDry the chain snaps home after 0.05 s instead of sliding; both paths enable
		// tapping again on completion.
		if(mainSceneScript.gameState == IckyBathtime_GameStates.towelDry){
			iTween.MoveTo(chain, iTween.Hash("delay",0.05f,"position", chainActualPos,"time",0,"islocal",true,"onComplete","enableChainTapping","oncompletetarget", this.gameObject));
		}else{
			iTween.MoveTo(chain, iTween.Hash("position", chainActualPos,"time",moveTime,"islocal",true,"easetype",iTween.EaseType.easeOutSine,"onComplete","enableChainTapping","oncompletetarget", this.gameObject));
		}
	}
	
	private void enableChainTapping(){
		chainTapEnabled = true;
	}
	
	public void moveScrubOnlyIntoScreen(float moveTime){
		iTween.MoveTo(soapBar, iTween.Hash("position", soapActualPos,"time",moveTime,"islocal",true,"easetype",iTween.EaseType.easeOutSine));
	}


	void  OnEnable (){
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin; // subscribe to the drag begin event
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;   // subscribe to the drag move event
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;     // subscribe to the drag end event
	}
	
	void OnDisable(){
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin; // unsubscribe to the drag begin event
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;   // unsubscribe to the drag move event
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;     // unsubscribe to the drag end event
	}	
	
	void FingerGestures_OnFingerTap( int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		if(mainSceneScript.gameState == IckyBathtime_GameStates.dancing || 
		   mainSceneScript.gameState == IckyBathtime_GameStates.hotWaterOn || 
		   mainSceneScript.gameState == IckyBathtime_GameStates.shampooing || 
		   mainSceneScript.gameState == IckyBathtime_GameStates.curtained || 
		   mainSceneScript.gameState == IckyBathtime_GameStates.coldWaterOn) {
			return;
		}
		GameObject  obj = PickObject( (Vector3) fingerPos );
		if( obj == null )
			return;
		
		if(obj == chain && chainTapEnabled){
			// Cleared before the pull so a second tap does nothing until activateChain or
			// moveObjectsIntoScreen enables it again.
			chainTapEnabled = false;
			throwDirtOnIcky();
		}
	}
	
	void FingerGestures_OnFingerDragBegin( int fingerIndex, Vector2 fingerPos, Vector2 startPos){
		GameObject  obj = PickObject( (Vector3) fingerPos );
		if( obj == null )
			return;
		// A drag counts only in the scrubbing state and only if it starts on the soap bar.
		if(mainSceneScript.gameState != IckyBathtime_GameStates.scrubbing){
			return;
		}
		if(obj==soapBar){
			soapGrabbed = true;
		}
		lastPos = fingerPos;
	}
	
	void FingerGestures_OnFingerDragMove(int fingerIndex , Vector2 fingerPos , Vector2 delta)
	{
		Vector3 pos = GetWorldPos( fingerPos );
		// The soap follows the finger on the z = 0 plane and keeps its own z; each move paints the
		// segment from the previous finger position, so strokes join up.
		if(soapGrabbed && !scrubDisabled){
			soapBar.transform.localPosition = new Vector3(pos.x,pos.y,soapActualPos.z);
			removeDirtFromLocation (GetTexturePosition(lastPos), GetTexturePosition(fingerPos));
		}
		lastPos = fingerPos;
	}
	
	void FingerGestures_OnFingerDragEnd(int fingerIndex , Vector2 fingerPos)
	{
		if(soapGrabbed && !scrubDisabled){
			soapGrabbed = false;
			if(checkIfDirtCleaned()){
				moveSoapBackToShelf();
				removeAllDirt();
				mainSceneScript.enableTowel();
			}
		}
	}
	
	private void removeSparkleImage(){
		sparkleImage.SetActive(false);
		// Runs when the soap reaches its shelf; disableScrub sets showerOffIdle and drops the
		// chain again.
		disableScrub();
	}
	
	private void  moveSoapBackToShelf(){
		iTween.MoveTo(soapBar, iTween.Hash("position", soapActualPos,"time",1,"islocal",true,"easetype",iTween.EaseType.easeInOutSine,"onComplete","removeSparkleImage","oncompletetarget", this.gameObject));
		iTween.ScaleTo(soapBar, iTween.Hash("scale", soapBarActualScale ,"time",1,"islocal",true,"easetype",iTween.EaseType.easeOutSine));
	}
	
	private bool checkIfDirtCleaned(){
		Color[] texColor = dirtTexture.GetPixels();
		int numClear=0;
		for(int i = 0; i < texColor.Length; i++){
			// Counts only pixels exactly equal to Color.clear, and the percentage must exceed 80:
			// 800 clear out of 1000 fails, 801 passes.
			if(texColor[i]==Color.clear){
				numClear++;
			}			
		}
		float percentClear = ((float)numClear/(float)texColor.Length)*100.0f;
		if(percentClear>80){
			return true;
		}
		return false;
	}
	
	GameObject  PickObject( Vector3 screenPos )
	{
		Ray ray = Camera.main.ScreenPointToRay( screenPos );
        RaycastHit hit;
        if( Physics.Raycast( ray, out hit, 10000 ) )
			return hit.collider.gameObject;
        return null;
	}
	
	public static Vector3  GetWorldPos ( Vector2 screenPos  ){
		Ray ray = Camera.main.ScreenPointToRay( screenPos );
        float dist = -ray.origin.z / ray.direction.z ;
        return ray.GetPoint(dist);
	}
	
	private Vector2 GetTexturePosition(Vector2 fingerPos)
	{
		Vector3 wp = GetWorldPos (fingerPos);
		
		// The centre is (183, 256); e.g. world (0, 0) maps to texture (175, 220) after the −8 and
		// −36 offsets, at one pixel per world unit, then rounding.
		float finalCenterX = dirtImageRect.width/2.0f;
		float finalCenterY = dirtImageRect.height/2.0f; 
		
		float finalUPP = 1.0f;
		
		return new Vector2(Mathf.Round(finalUPP*wp.x-8+finalCenterX), Mathf.Round(finalUPP*wp.y-36+finalCenterY));
	}
	
	private void playScrubbingSFX(){
		// Starts the sound only if it is not already playing, so a continuous drag does not
		// restart it on every move.
		if(!scrubbingSound.isPlaying){
			scrubbingSound.Play();
		}
	}
	
	private void playIckyVO(){
		IckyBathtime_SoundManager soundManagerScript;
		soundManagerScript = mainSceneScript.soundObject.GetComponent<IckyBathtime_SoundManager>();
		soundManagerScript.playVoiceOverForAnimation("After Chain Pulled");	
	}
	private void playCleanupVO(){
		IckyBathtime_SoundManager soundManagerScript;
		soundManagerScript = mainSceneScript.soundObject.GetComponent<IckyBathtime_SoundManager>();
		soundManagerScript.playVoiceOverForAnimation("CleanUp");
	}
}
