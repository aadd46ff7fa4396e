/*
 * Drives the head. On Start it creates hair, hat and glasses scroll layers as children at fixed
 * offsets and handles their scroll events: all three colliders are locked while a directed scroll
 * settles, and parentLayer is asked whether the character is complete once it has. It also runs
 * face and head animations built from iTween tweens and timed Invoke calls. The public Run methods
 * store a completion target and selector in shared fields that the final tween fires. The laugh
 * and nod loops repeat by naming themselves as a tween's oncomplete, count passes in headMoveCount
 * and faceMoveCount, and set the shared animTime back to 0.35 when they end.
 */
using UnityEngine;

public class ICC_Head : MonoBehaviour {
	
	public ICC_Icky parentLayer;
	
	public GameObject goHead;
	
	public ICC_Sprite sprite_head;
	
	public ICC_ScrollLayer scrollLayerHairs;
	
	public ICC_ScrollLayer scrollLayerHats;
	
	public ICC_ScrollLayer scrollLayerGlasses;
	
	public ICC_Icky_Face face;
	
	/// <summary>
	/// Its sign picks the direction. 15 sends the face to y -15 (looking down), and -15 sends it to
	/// y 15 (looking up).
	/// </summary>
	int faceElementsDistance;
	
	/// <summary>
	/// Completion callback for the look up/down tweens. It keeps the value from the last call whose
	/// selector was not null, so a call with a null selector reuses the previous callback.
	/// </summary>
	string animationEndSelector;
	
	GameObject animationEndTarget; 
	
	/// <summary>
	/// Pass counters for the recursive laugh and nod loops. Each loop makes two bobs and resets its
	/// counter on the third call.
	/// </summary>
	int headMoveCount;
	
	int faceMoveCount;
	
	ICC_ScrollLayer.ICCScrollDirection scrollDirection = ICC_ScrollLayer.ICCScrollDirection.kICCScrollDirectionNone;
	
	/// <summary>
	/// Tag of the cloth the last scroll landed on; the did-end handler reads it to decide whether
	/// an upper animation runs.
	/// </summary>
	int currentClothTag = -1;
	
	/// <summary>
	/// Tween duration shared by the up/down, laugh and nod animations. The laugh sets it to 0.15
	/// and the nod to 0.2, and the end of each loop restores 0.35.
	/// </summary>
	float animTime = 0.35f;
	
	/// <summary>
	/// Hold before the face moves back in the look up/down animations: the return starts at
	/// delayTime + 0.7 = 1.9 s.
	/// </summary>
	float delayTime = 1.2f;
	
	private void RegisterForScrollEventsForScrollLayer(ICC_ScrollLayer layer)
	{
		layer.OnICCScrollWillEnd += new ICC_ScrollLayer.ICCScrollWillEndEventHandler(ICCScrollLayer_OnICCScrollWillEnd);
		layer.OnICCScrollDidEnd += new ICC_ScrollLayer.ICCScrollDidEndEventHandler(ICCScrollLayer_OnICCScrollDidEnd);
	}
	
	private void UnRegisterScrollEventsForScrollLayer(ICC_ScrollLayer layer)
	{
		layer.OnICCScrollWillEnd -= new ICC_ScrollLayer.ICCScrollWillEndEventHandler(ICCScrollLayer_OnICCScrollWillEnd);
		layer.OnICCScrollDidEnd -= new ICC_ScrollLayer.ICCScrollDidEndEventHandler(ICCScrollLayer_OnICCScrollDidEnd);
	}
	
	private void SetupScrollLayers()
	{
		scrollLayerHairs = ICC_CommonUtility.CreateICCScrollLayerForClothWithType(	ICC_Cloth.ICCClothType.kICCClothTypeHair );
		scrollLayerHairs.transform.parent = gameObject.transform;
		// The Y offsets 144, 268 and -18 are repeated in ResetZPositionForAllScrollLayers and must
		// stay in step with it.
		scrollLayerHairs.transform.localPosition = new Vector3 (0, 144, -20);
		
		scrollLayerHats = ICC_CommonUtility.CreateICCScrollLayerForClothWithType(	ICC_Cloth.ICCClothType.kICCClothTypeHat );
		scrollLayerHats.transform.parent = gameObject.transform;
		scrollLayerHats.transform.localPosition = new Vector3 (0, 268, -30);
		
		scrollLayerGlasses = ICC_CommonUtility.CreateICCScrollLayerForClothWithType(	ICC_Cloth.ICCClothType.kICCClothTypeGlasses );
		scrollLayerGlasses.transform.parent = gameObject.transform;
		scrollLayerGlasses.transform.localPosition = new Vector3 (0, -18, -10);
		

		RegisterScrollEventsForAllScrollLayer ();
	}
	
	private void PlayLookSound() {
		ICC_SoundManager.SharedInstance.PlaySoundWithName("ICC/Sounds/Sfx/vmote_01");
	}
	
	private void ResetScrollerPositions() {

	}
	
	void Start () {
		SetupScrollLayers();
	}
	
	// Update is called once per frame
	void Update () {
		 
	}
	
	/// <summary>
	/// Start runs once, so after a disable and re-enable the handlers stay detached until
	/// RegisterScrollEventsForAllScrollLayer is called again.
	/// </summary>
	void OnDisable ()
	{
		UnRegisterScrollEventsForScrollLayer ( scrollLayerHairs );
		UnRegisterScrollEventsForScrollLayer ( scrollLayerHats );
		UnRegisterScrollEventsForScrollLayer ( scrollLayerGlasses );
	}
	
	public void RegisterScrollEventsForAllScrollLayer()
	{
		RegisterForScrollEventsForScrollLayer( scrollLayerHairs );
		RegisterForScrollEventsForScrollLayer( scrollLayerHats );
		RegisterForScrollEventsForScrollLayer( scrollLayerGlasses );
	}
	
	void ICCScrollLayer_OnICCScrollTap(ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page page)
	{

	}
	
	void ICCScrollLayer_OnICCScrollWillEnd( ICC_ScrollLayer scrollLayer, ICC_Page page,
				ICC_ScrollLayer.ICCScrollDirection direction ) {
		Debug.Log ( "OnScrollWillEnd Call" );
		// Direction and tag are stored before the NONE_TAG return below, so the did-end handler
		// still sees them when the lock is skipped.
		scrollDirection = direction;
		
		ICC_Cloth cloth = page.GetCurrentCloth();
		currentClothTag = cloth.clothTag;
		
		// Landing on an empty cloth returns before the colliders are switched off, so there is no
		// lock and no sound.
		if ( cloth.clothTag == ICC_Config.ClothNameTag.NONE_TAG )
		{
			return;
		}
		
		if ( direction == ICC_ScrollLayer.ICCScrollDirection.kICCScrollDirectionLeft )
		{
			
		}
		else if ( direction == ICC_ScrollLayer.ICCScrollDirection.kICCScrollDirectionLeft )
		{
			
		}
		
		if ( scrollDirection != ICC_ScrollLayer.ICCScrollDirection.kICCScrollDirectionNone )
		{
			DisableAllHeadScrollers ();
		}

		if ( scrollLayer == scrollLayerGlasses )
		{
			// Each branch casts the cloth to the subclass of its layer to reach PlayClothSound.
			ICC_Glasses glasses = cloth as ICC_Glasses;
			if ( glasses.clothTag != ICC_Config.ClothNameTag.NONE_TAG )
			{
				glasses.PlayClothSound();
			}
		}
		else if ( scrollLayer == scrollLayerHairs )
		{
			ICC_Hair hair = cloth as ICC_Hair;
			if ( hair.clothTag != ICC_Config.ClothNameTag.NONE_TAG )
			{
				hair.PlayClothSound();
			}
		}
		else if ( scrollLayer == scrollLayerHats )
		{
			ICC_Hat hat = cloth as ICC_Hat;
			if ( hat.clothTag != ICC_Config.ClothNameTag.NONE_TAG )
			{
				hat.PlayClothSound();
			}
		}
	}
	
	void ICCScrollLayer_OnICCScrollDidEnd( ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage ) {		
		if ( scrollLayer == scrollLayerGlasses )
		{
			
		}
		else if ( scrollLayer == scrollLayerHairs )
		{
			
		}
		else if ( scrollLayer == scrollLayerHats )
		{
			
		}
		
		bool isCharacterCompleted = false;
		if ( scrollDirection != ICC_ScrollLayer.ICCScrollDirection.kICCScrollDirectionNone )
		{
			// With no direction neither check runs, and the colliders are simply re-enabled. An
			// empty landing cloth also skips the upper animation.
			if (parentLayer.CheckIfCharacterIsCompleted() == true)
			{
				Debug.Log("Run Character Complete Animation");
				isCharacterCompleted = true;
			}
			else if (currentClothTag != ICC_Config.ClothNameTag.NONE_TAG)
			{
				parentLayer.RunRandomAnimationForUpper();
			}
		}
		
		// When the character is complete the colliders stay off here.
		if ( isCharacterCompleted == false )
		{
			EnableAllHeadScrollers();
		}
	}
	
	public void ResetZPositionForAllScrollLayers()
	{
		// Same Y offsets as SetupScrollLayers; each layer then jumps to the page it already shows.
		RU_Helper.UpdateY(scrollLayerHairs.gameObject, 144.0f);
		RU_Helper.UpdateY(scrollLayerHats.gameObject, 268.0f);
		RU_Helper.UpdateY(scrollLayerGlasses.gameObject, -18.0f);
		scrollLayerHairs.JumpToPage( scrollLayerHairs.currentPageNo );
		scrollLayerHats.JumpToPage( scrollLayerHats.currentPageNo );
		scrollLayerGlasses.JumpToPage( scrollLayerGlasses.currentPageNo );
	}
	
	public void DisableAllHeadScrollers()
	{
		scrollLayerHats.collider.enabled = false;
		scrollLayerHairs.collider.enabled = false;
		scrollLayerGlasses.collider.enabled = false;
	}
	
	public void EnableAllHeadScrollers()
	{
		scrollLayerHats.collider.enabled = true;
		scrollLayerHairs.collider.enabled = true;
		scrollLayerGlasses.collider.enabled = true;
	}
	
	public bool IsSliding()
	{
		// True while any of the three layers is still moving.
		if ( scrollLayerHairs.IsSliding() == true || 
			 	scrollLayerHats.IsSliding() == true || 
				scrollLayerGlasses.IsSliding() == true )
		{
			return true;
		}
		
		return false;
	}
	public void ResetHead() {
		scrollLayerHairs.JumpToPage(1);
		scrollLayerHats.JumpToPage(1);
		scrollLayerGlasses.JumpToPage(1);
	}
	
	
	/// <summary>
	/// Timeline from the call: the face moves 13 units right over 0.4 s and the eyes look right. At
	/// t = 1 + 0.4 = 1.4 s the eyes reverse, the mouth goes idle, the look sound plays and the face
	/// heads back, arriving at 1.8 s, when animEndSelector is sent to target. The start x is read
	/// at call time, so a call made during another face move returns to that mid-move spot.
	/// </summary>
	public void RunLookRightAnimationWithTarget(GameObject target, string animEndSelector) {
		if ( animEndSelector != null )
		{
		}
		
		float moveByAmount = 13;
		float animMoveTime = 0.4f;
		
		Vector3 currentPos = face.transform.localPosition;
		float t = 1f;
		iTween.MoveTo(face.gameObject, iTween.Hash("time", animMoveTime, "x", currentPos.x + moveByAmount, "islocal", true, "easetype", iTween.EaseType.linear));
		face.eyes.LookRight();
		
		t += animMoveTime;
		iTween.MoveTo(face.gameObject, iTween.Hash("delay", t, "time", animMoveTime, "x", currentPos.x, "islocal", true, "easetype", iTween.EaseType.linear, "oncompletetarget", target, "oncomplete", animEndSelector));
		face.eyes.Invoke("ReverseLookRight", t);
		
		face.CloseMouth();
		// Quick squash: the mouth's x scale goes to 0.8 within 0.01 s, then back to 1.0 over 0.1
		// s.
		iTween.ScaleTo(face.sprite_mouth.gameObject, iTween.Hash("x", 0.8f, "time", 0.01f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(face.sprite_mouth.gameObject, iTween.Hash("x", 1.0f, "delay", 0.01f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
		face.Invoke("UpdateMouthToIdleFrame", 1.4f);
		Invoke("PlayLookSound", 1.4f);
	}
	
	/// <summary>
	/// Mirror of RunLookRightAnimationWithTarget, with the face moving 13 units left and the eyes
	/// looking left.
	/// </summary>
	public void RunLookLeftAnimationWithTarget(GameObject target, string animEndSelector) {
		if ( animEndSelector != null )
		{
		}
		
		float moveByAmount = 13;
		float animMoveTime = 0.4f;
		
		Vector3 currentPos = face.transform.localPosition;
		float t = 1f;
		iTween.MoveTo(face.gameObject, iTween.Hash("time", animMoveTime, "x", currentPos.x - moveByAmount, "islocal", true, "easetype", iTween.EaseType.linear));
		face.eyes.LookLeft();
		
		t += animMoveTime;
		iTween.MoveTo(face.gameObject, iTween.Hash("delay", t, "time", animMoveTime, "x", currentPos.x, "islocal", true, "easetype", iTween.EaseType.linear, "oncompletetarget", target, "oncomplete", animEndSelector));
		face.eyes.Invoke("ReverseLookLeft", t);

		face.CloseMouth();
		iTween.ScaleTo(face.sprite_mouth.gameObject, iTween.Hash("x", 0.8f, "time", 0.01f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(face.sprite_mouth.gameObject, iTween.Hash("x", 1.0f, "delay", 0.01f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
		face.Invoke("UpdateMouthToIdleFrame", 1.4f);
		Invoke("PlayLookSound", 1.4f);
	}

	public void StopAllActiveAnimations() {
		// Clears pending Invoke calls on this component only, such as PlayLookSound and
		// RunLookUpDownSound. Calls queued through face.Invoke or face.eyes.Invoke are not
		// cancelled by this line.
		CancelInvoke ();
		
		iTween.Stop ( sprite_head.gameObject );
		sprite_head.CancelInvoke();
		
		face.ResetFace ();
		ResetScrollerPositions ();
		// Lets the next laugh or nod start a full two-bob loop.
		headMoveCount = 0;
	}
	
	void FaceDownAnimation() {
	}
	
	void EyesDownAnimation() {
		
		face.eyes.StopBlinking();
		face.eyes.BlinkOnce();
		
		// MoveTo sets an absolute local y, so the face's rest height is taken as 0. It moves to
		// -faceElementsDistance over animTime and returns to 0 starting at 1.9 s, and the stored
		// callback fires when that return finishes.
		iTween.MoveTo(face.gameObject, iTween.Hash("y", -faceElementsDistance, "time", animTime, "islocal", true, "easytype", iTween.EaseType.linear));
		// Second blink at delayTime + 0.55 = 1.75 s, just before the face starts back.
		face.eyes.Invoke ( "BlinkOnce", delayTime + 0.55f );
		iTween.MoveTo(face.gameObject, iTween.Hash("y", 0f, "time", animTime, "islocal", true, "delay", delayTime + 0.7f, "easytype", iTween.EaseType.linear, "oncompletetarget", animationEndTarget, "oncomplete", animationEndSelector) );
	}
	
	void MouthDownAnimation() {

		// Surprise mouth frame at animTime (0.35 s by default), with its animation 0.3 s later.
		face.Invoke("UpdateMouthToSurpriseFrame", animTime);
		face.Invoke("RunSurpriseAnimationForMouth", animTime + 0.3f);
	}
	
	void MoveFaceElementsForLookUpDownAnimBy(
		Vector2 moveBy, float animTime, float delay, Vector2 glassesMoveBy, float startDelay ) {
	}
	
	void EyesUpAnimation() {
		
		face.eyes.StopBlinking();
		face.eyes.LookUp();
		
		// Same timing as EyesDownAnimation; with faceElementsDistance -15 the face rises to y 15.
		iTween.MoveTo(face.gameObject, iTween.Hash("y", -faceElementsDistance, "time", animTime, "islocal", true, "easytype", iTween.EaseType.linear));
		face.eyes.Invoke( "ReverseLookUp", delayTime + 0.55f );
		iTween.MoveTo(face.gameObject, iTween.Hash("y", 0f, "time", animTime, "islocal", true, "delay", delayTime + 0.7f, "easytype", iTween.EaseType.linear, "oncompletetarget", animationEndTarget, "oncomplete", animationEndSelector) );
	}
	
	void RunLookUpDownSound() {
		ICC_SoundManager.SharedInstance.PlaySoundWithName ( "ICC/Sounds/Sfx/vmote_02" );
	}
	
	void RunNodSound() {
		ICC_SoundManager.SharedInstance.PlaySoundWithName ( "ICC/Sounds/Sfx/IC_head_mm_mm" );
	}
	
	void HeadDownAnimation() {
	}
	
	public void RunLookDownWithSurpriseAnimationWithTarget(GameObject target, string selector) {
		Debug.Log ( "RunLookDownWithSurpriseAnimationWithTarget" );
		// A null selector keeps the previously stored target and selector, and EyesDownAnimation
		// fires those.
		if ( selector != null )
		{
			animationEndSelector = selector;
			animationEndTarget = target;
		}
		
		FaceDownAnimation();
		
		// Must be set before EyesDownAnimation reads it.
		faceElementsDistance = 15;
		EyesDownAnimation();

		MouthDownAnimation();
		
		HeadDownAnimation();
		MoveFaceElementsForLookUpDownAnimBy( new Vector2(0, -7), animTime, 1.2f, new Vector2(0, -20), 0 );
	}

	public void RunLookDownWithSmileAnimationWithTarget(GameObject target, string selector) {
		Debug.Log ( "RunLookDownWithSmileAnimationWithTarget" );
		if ( selector != null )
		{
			animationEndSelector = selector;
			animationEndTarget = target;
		}
		
		faceElementsDistance = 15;
		EyesDownAnimation();
		
		// Smile variant: laugh face now, look sound at 0.2 s, and the laugh reversed at delayTime
		// + 0.5 = 1.7 s, before the face starts back at 1.9 s.
		face.DoLaugh1 ();
		Invoke ( "RunLookUpDownSound", 0.2f );
		face.Invoke ( "ReverseLaugh1", delayTime + 0.5f );
		HeadDownAnimation();
		MoveFaceElementsForLookUpDownAnimBy( new Vector2(0, -7), animTime, 1.2f, new Vector2(0, -20), 0 );
	}
	
	public void RunLookUpWithSmileAnimationWithTarget(GameObject target, string selector) {
		Debug.Log ( "RunLookUpWithSmileAnimationWithTarget" );
		if ( selector != null )
		{
			animationEndSelector = selector;
			animationEndTarget = target;
		}
		
		// A negative distance makes EyesUpAnimation move the face up.
		faceElementsDistance = -15;
		EyesUpAnimation();
		
		face.DoLaugh1 ();
		Invoke ( "RunLookUpDownSound", 0.2f );
		face.Invoke ( "ReverseLaugh1", delayTime + 0.5f );
		HeadDownAnimation();
		
		MoveFaceElementsForLookUpDownAnimBy( new Vector2(0, 7), animTime, 1.2f, new Vector2(0, 20), 0.1f );
	}
	
	public void RunLookUpWithSurpriseAnimationWithTarget(GameObject target, string selector) {
		Debug.Log ( "RunLookUpWithSurpriseAnimationWithTarget" );
		if ( selector != null )
		{
			animationEndSelector = selector;
			animationEndTarget = target;
		}
		
		faceElementsDistance = -15;
		EyesUpAnimation();
		
		MouthDownAnimation();
		
		HeadDownAnimation();
		
		MoveFaceElementsForLookUpDownAnimBy( new Vector2(0, -7), animTime, 1.2f, new Vector2(0, -20), 0 );
	}
	
	/// <summary>
	/// Each call while headMoveCount &lt; 2 moves this object down 15 units over animTime, then
	/// back up after one more animTime, with itself named as the completion callback. That gives
	/// two bobs, about 0.6 s with the 0.15 s set by the laughter entry. The third call resets the
	/// counter, opens the eyes, reverses the laugh, restores animTime and tells parentLayer to
	/// reset its animation state.
	/// </summary>
	void RunHeadAnimationForLaugh1() {
		float headMoveAmount = 15;
		
		if ( headMoveCount < 2 ) {
			headMoveCount++;

			iTween.MoveBy(base.gameObject, iTween.Hash("y", -headMoveAmount, "time", animTime, "islocal", true, "easytype", iTween.EaseType.linear));
			GameObject target = animationEndTarget;
			string selector = animationEndSelector;
			// Completion always comes back to this object and this method, whatever the stored
			// callback holds.
			target = base.gameObject;
			selector = "RunHeadAnimationForLaugh1";
			iTween.MoveBy(base.gameObject, iTween.Hash("y", headMoveAmount, "time", animTime, "islocal", true, "delay", animTime, "easytype", iTween.EaseType.linear, "oncompletetarget", target, "oncomplete", selector) );
		}
		else {
			headMoveCount = 0;
			
			face.OpenEyes ();
			
			face.ReverseLaugh1 ();
			
			animTime = 0.35f;
			parentLayer.ResetAnimationState ();
		}
	}

	/// <summary>
	/// The laugh loop ends by calling parentLayer.ResetAnimationState rather than the stored
	/// selector.
	/// </summary>
	public void RunLaughter1AnimationWithTarget(GameObject target, string selector) {
		
		Debug.Log ( "RunLaughter1AnimationWithTarget" );
		if ( selector != null )
		{
			animationEndSelector = selector;
			animationEndTarget = target;
		}
		
		face.DoLaugh2 ();
		face.CloseEyes ();
		
		// Set before the loop starts, because every bob reads it.
		animTime = 0.15f;
		ICC_SoundManager.SharedInstance.PlaySmileSound ();
		RunHeadAnimationForLaugh1();
	}
	
	/// <summary>
	/// Moves this object 7 units down after a 0.1 s delay, then back up, ending at 2 × animTime +
	/// 0.1 = 0.5 s with the nod's 0.2 s, then calls itself again. There are two bobs, and the third
	/// call only resets the counter.
	/// </summary>
	void RunHeadAnimationForNod1() {
		
		float headMoveAmount = 7;
		
		if ( headMoveCount < 2 ) {
			headMoveCount++;
			iTween.MoveBy(base.gameObject, iTween.Hash("y", -headMoveAmount, "time", animTime, "delay", 0.1f, "islocal", true, "easytype", iTween.EaseType.easeInSine));
			iTween.MoveBy(base.gameObject, iTween.Hash("y", headMoveAmount, "time", animTime, "delay", animTime + 0.1f, "islocal", true, "easytype", iTween.EaseType.easeInSine, "oncompletetarget", base.gameObject, "oncomplete", "RunHeadAnimationForNod1" ));
		}
		else {
			headMoveCount = 0;
		}
	}
	
	/// <summary>
	/// Runs alongside the head chain with the same timing but a 10-unit dip. Its end restores
	/// animTime, reopens the eyes, idles the mouth and notifies parentLayer, so this chain marks
	/// the end of the nod.
	/// </summary>
	void RunFaceAnimationForNod1() {
		
		float faceMoveAmount = 10;
		
		if ( faceMoveCount < 2 ) {
			faceMoveCount++;
			iTween.MoveBy(face.gameObject, iTween.Hash("y", -faceMoveAmount, "time", animTime, "delay", 0.1f, "islocal", true, "easytype", iTween.EaseType.easeInSine));
			iTween.MoveBy(face.gameObject, iTween.Hash("y", faceMoveAmount, "time", animTime, "delay", animTime + 0.1f, "islocal", true, "easytype", iTween.EaseType.easeInSine, "oncompletetarget", base.gameObject, "oncomplete", "RunFaceAnimationForNod1" ));
		}
		else {
			faceMoveCount = 0;
			animTime = 0.35f;
			
			face.eyes.ReverseCloseEyesForNod1();
			face.UpdateMouthToIdleFrame ();
			
			parentLayer.ResetAnimationState ();
		}
	}
	
	public void RunNod1AnimationWithTarget(GameObject target, string selector) {
		Debug.Log ( "RunNod1AnimationWithTarget" );
		if ( selector != null )
		{
			animationEndSelector = selector;
			animationEndTarget = target;
		}
		// Set before both chains start, since each tween takes animTime when it is created.
		animTime = 0.2f;
		face.eyes.CloseEyesForNod1 ();
		face.CloseMouth ();
		RunNodSound ();
		RunHeadAnimationForNod1();
		RunFaceAnimationForNod1();
	}
}
