/*
 * Runs the sling scene. Start loads the animation sprite sheets and hides the HUD. On a repeat
 * launch (saved flag equal to 1), Start also jumps straight to the end of the narrative scroll.
 * Every frame, Update pushes the current launch vector and drag quadrant into static fields of the
 * trajectory and hand controllers, and it starts the narrative scroll or the gesture subscription
 * when their static flags are raised. Drags from one tracked finger are clamped to a circle of
 * radius 100 around the sling center and turned into a scaled launch vector. The end of the
 * narrative scroll reveals the HUD and sets SK_IckyController.narrativeScrollAnimCompleted, which
 * the character controller waits on.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SK_GameController : MonoBehaviour
{
		private Vector3 startTouchPoint;
		private Vector3 endTouchPoint;
		/// <summary>
		/// World-space sling center, set once in Start to (-365, -224, -50). The drag handler
		/// measures distances and clamps pulls against it.
		/// </summary>
		private Vector3 centerPos;
		/// <summary>
		/// Launch vector from the latest drag. It keeps its last value after a drag ends, because
		/// nothing here resets it.
		/// </summary>
		private Vector3 forceWithAngle;
		public GameObject 	SlingContainer, HomeButton, WorldButton, waveBarContainer, cloudBottomLayer1, cloudBottomLayer2;
		/// <summary>
		/// When raised, the next Update starts the narrative scroll and clears the flag, so the
		/// scroll runs once per raise.
		/// </summary>
		public static bool 	scrollNarrativeLayer;
		/// <summary>
		/// When raised, the next Update subscribes the gesture handlers and clears the flag.
		/// SK_IckyController raises it the first time its idle cell is applied.
		/// </summary>
		public static bool 	doEnableFingerGestures;
		public GameObject 	SlingKing;
		public GameObject 	Narratives;
		private List<Vector3> projectileTrajectory;
		private List<Vector3> drawingPoints;
		private GameObject 	Ammo;
		private GameObject 	SlingAmmo;
		private GameObject 	Monsters;
		private GameObject 	ammoBullet;
		private LineRenderer lineRenderer;
		/// <summary>
		/// Index of the finger whose drag is tracked, or -1 when none. Move and end events from any
		/// other finger are ignored.
		/// </summary>
		private int 		fingerDragIndex = -1;
		/// <summary>
		/// Quadrant (1 to 4) chosen by applyForceWithAngle, relayed to both hand controllers on
		/// every Update.
		/// </summary>
		public static int 	slingDrawingQuadrant;


		private void Start ()
		{
				// Each sheet added here is removed again in OnDisable.
				CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_BadHitData");
				CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_bigFaceData");
				CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_ColorsData");
				CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_FaceAnimationData");
				CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_HandAnimData");
				CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_LegAnimData");
				CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_MixedAnimData1");
				CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_MixedAnimData2");
				CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_MixedAnimData3");
				CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_TwangAnimData");

				// Hide buttons initially
				if (WorldButton != null) {
						WorldButton.SetActive (false);
				}
				if (HomeButton != null) {
						HomeButton.SetActive (false);
				}
				if (SlingContainer != null) {
						SlingContainer.SetActive (false);
				}
				if (waveBarContainer != null) {
						waveBarContainer.SetActive (false);
				}

				lineRenderer = GetComponent<LineRenderer> ();
				SlingAmmo = GameObject.Find ("SlingAmmo");
				Monsters = GameObject.Find ("Monsters");

				forceWithAngle = new Vector3 (0f, 0f, 0f);
				centerPos = new Vector3 (-365, -224, -50);
				scrollNarrativeLayer = false;

				// A saved value of 1 skips the narrative: the HUD is shown at once, and Narratives
				// and SlingKing are placed at the same end positions that playNarrativeScrollAnim
				// tweens them to.
				if (PlayerPrefs.GetInt ("IS_SKLAUNCHED_FIRSTTIME") == 1) {
						doEnableFingerGestures = true;
						onCompleteNarrativeScroll ();
						Narratives.transform.position = new Vector3 (0f, -800f, 2f);
						SlingKing.transform.position = new Vector3 (0f, 0f, 0f);
				}
		}

		private void Update ()
		{
				// These values are copied every frame rather than on change, so the other
				// controllers always read the latest drag result, even between drag events.
				SK_ProjectileTrajectoryPrediction.startingVelocity = forceWithAngle; 
				SK_SLeftHandController.slingDrawingQuadrant = slingDrawingQuadrant;
				SK_SRightHandController.slingDrawingQuadrant = slingDrawingQuadrant;

				if (scrollNarrativeLayer) {
						playNarrativeScrollAnim ();
				}

				if (doEnableFingerGestures) {
						enableFingerGestures ();
				}
		}

		private void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount)
		{
		}

		private void FingerGestures_OnFingerDragBegin (int fingerIndex, Vector2 fingerPos, Vector2 delta)
		{
				// Only the most recent finger to begin a drag is tracked, so a second finger
				// starting a drag takes over.
				fingerDragIndex = fingerIndex;
		}

        	private void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
        	{
                	if (this.fingerDragIndex != fingerIndex)
                	{
                        	return;
                	}
                
                	// Maximum pull distance from the sling center, in world units.
                	float radius = 100;
                	// The event position is projected onto the z = 0 plane. Storing it in a
                	// Vector2 keeps only x and y.
                	Vector2 pt2 = this.GetWorldPos(fingerPos); 			// Event Drag Position
               	 	// pt2 converts back to a Vector3 with z = 0 while centerPos.z is -50, so this
               	 	// distance includes a 50-unit depth gap. The point counts as inside only when
               	 	// its x/y distance is below about 86.6.
               	 	float dist2Pt = Vector3.Distance(this.centerPos, pt2 );

                	// A drag counts as a pull only while it is below the center's y. Since
                	// centerPos.y is -224, both tests agree. At or above that line, drawing and
                	// prediction are switched off.
                	if(pt2.y < -224f && pt2.y < this.centerPos.y)
                	{
                        	SK_SRightHandController.isToDraw = true;
                        	SK_SLeftHandController.isToDraw = true;
                        	SK_ProjectileTrajectoryPrediction.enablePrediction = true;
                        
                        	if(dist2Pt < radius) 
                        	{
                                	SK_StartPositionController.startPosition = new Vector3(pt2.x, pt2.y, -10);
                                	applyForceWithAngle(this.centerPos, pt2);
                        	}
                        	else 
                        	{
                                	// Outside the radius, the point is pulled back toward the
                                	// center by the factor radius / len, where len again includes
                                	// the depth gap. Example: a finger at (-293, -320) is 72 right
                                	// and 96 below, 120 in x/y, so len = 130 and r ≈ 0.77, giving
                                	// about (-309.6, -297.8).
                                	float len = Vector3.Distance(this.centerPos, pt2 ); //distance of finger position from center
                                	float r = radius / len; //line length / distance from sling center
                                	float nhx = this.centerPos.x + r * (pt2.x - this.centerPos.x);
                                	float nhy = this.centerPos.y + r * (pt2.y - this.centerPos.y);
                                
                                	SK_StartPositionController.startPosition = new Vector3(nhx, nhy, -10f);
                                	// applyForceWithAngle ignores this z. The example above lands
                                	// in quadrant 4 and yields a force of about (-138.5, 184.5,
                                	// -50).
                                	applyForceWithAngle(this.centerPos, new Vector3(nhx, nhy, -50));
                        	}
                	}
                	else
                	{
                        	SK_SRightHandController.isToDraw = false;
                        	SK_SLeftHandController.isToDraw = false;
                        	SK_ProjectileTrajectoryPrediction.enablePrediction = false;
                        	// Parks the start marker far off screen while the drag is not a valid
                        	// pull.
                        	SK_StartPositionController.startPosition = new Vector3(-2080, -2080, 50);
                	}
        	}

		private void FingerGestures_OnFingerDragEnd (int fingerIndex, Vector2 fingerPos)
		{
				if (this.fingerDragIndex != fingerIndex) {
						return;
				}
				// Ending the tracked drag stops prediction but leaves isToDraw, the start position
				// and forceWithAngle as they were.
				fingerDragIndex = -1;
				SK_ProjectileTrajectoryPrediction.enablePrediction = false;
		}

        	/// <summary>
        	/// Returns the game object of the first collider the camera ray through the screen
        	/// point hits, or null when it hits nothing.
        	/// </summary>
        	private GameObject PickObject(Vector2 screenPos)
        	{
                	Ray ray = Camera.main.ScreenPointToRay(screenPos);
                	RaycastHit hit;
                	if (Physics.Raycast(ray, out hit))
                	{
                        	return hit.collider.gameObject;
                	}
                	return null;
        	}

		/// <summary>
		/// The renderer's position count is not changed here, so it must already hold at least
		/// drawingPoints.Count positions.
		/// </summary>
		private void SetLinePoints(List<Vector3> drawingPoints)
        	{
                	for (int index = 0;index < drawingPoints.Count;index++)
                	{
                        	lineRenderer.SetPosition(index, drawingPoints[index]);
                	}
        	}

        	private Vector3 GetWorldPos(Vector2 screenPos)
        	{
                	Ray ray = Camera.main.ScreenPointToRay(screenPos);
                	// Solves origin.z + f * direction.z = 0 for f, so the result is where the
                	// camera ray crosses the z = 0 plane. For example, origin z = -100 with
                	// direction z = 0.5 gives f = 200.
                	float f = ( - ray.origin.z) / ray.direction.z; 
                	return ray.GetPoint(f);
        	}

        	private void enableFingerGestures()
        	{
                	// Cleared first so Update subscribes only once per raise of the flag.
                	doEnableFingerGestures = false;
                	FingerGestures.OnFingerTap += new FingerGestures.FingerTapEventHandler(FingerGestures_OnFingerTap);
                	FingerGestures.OnFingerDragBegin += new FingerGestures.FingerDragBeginEventHandler(FingerGestures_OnFingerDragBegin);
                	FingerGestures.OnFingerDragMove += new FingerGestures.FingerDragMoveEventHandler(FingerGestures_OnFingerDragMove);
                	FingerGestures.OnFingerDragEnd += new FingerGestures.FingerDragEndEventHandler(FingerGestures_OnFingerDragEnd);
        	}

        	private void disableFingerGestures()
        	{
                	// Removing a freshly built delegate works because C# delegate equality
                	// compares target and method, so this undoes enableFingerGestures.
                	FingerGestures.OnFingerTap -= new FingerGestures.FingerTapEventHandler(FingerGestures_OnFingerTap);
                	FingerGestures.OnFingerDragBegin -= new FingerGestures.FingerDragBeginEventHandler(FingerGestures_OnFingerDragBegin);
                	FingerGestures.OnFingerDragMove -= new FingerGestures.FingerDragMoveEventHandler(FingerGestures_OnFingerDragMove);
                	FingerGestures.OnFingerDragEnd -= new FingerGestures.FingerDragEndEventHandler(FingerGestures_OnFingerDragEnd);
        	}

		/// <summary>
		/// Spawns one monster under Monsters at a random y in [-180, 330); the int overload
		/// excludes the maximum. It tweens the monster linearly to x = -743 over 10 s, destroys it
		/// on arrival, and schedules itself again 3 s later, so once started it keeps spawning.
		/// </summary>
		private void showMonsterWave ()
		{
				GameObject monster = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource ("JW_SlingKing/Prefabs/Monster")) as GameObject;
				monster.transform.parent = Monsters.transform;
				int min = -180;
				int max = 330;
				int random = UnityEngine.Random.Range (min, max);
				Vector3 startPos = new Vector3 (monster.transform.position.x, random, -10);
				monster.transform.position = startPos;
				Vector3 endPos = new Vector3 (-743, random, -10);
				iTween.MoveTo (monster, iTween.Hash ("position", endPos, "time", 10, "oncompletetarget", this.gameObject, "oncomplete", "destroyMonster", "oncompleteparams", monster, "easetype", iTween.EaseType.linear));
				Invoke ("showMonsterWave", 3f);
		}

		/// <summary>
		/// iTween calls this with the monster passed through oncompleteparams.
		/// </summary>
		private void destroyMonster (GameObject monster)
		{
				Destroy (monster, 0);
		}

        	/// <summary>
        	/// Turns a pull from pt1 to pt2 into a launch vector scaled by 2.5, with z fixed at
        	/// -50, and records pt2's quadrant around pt1. Quadrants 1 and 2 (pt2 above) use pt2 -
        	/// pt1; quadrants 3 and 4 (pt2 below) use pt1 - pt2, which points away from the pull.
        	/// The drag handler passes only points below the center, so it reaches only quadrants 3
        	/// and 4. If pt2 shares pt1's x or y exactly, no branch matches and the previous vector
        	/// and quadrant remain.
        	/// </summary>
        	private void applyForceWithAngle(Vector3 pt1, Vector3 pt2)
        	{
                	if (pt2.x > pt1.x && pt2.y > pt1.y) 
                	{
                        	forceWithAngle = new Vector3((float)((pt2.x - pt1.x)*2.5), (float)( (pt2.y - pt1.y)*2.5 ), -50);
                        	slingDrawingQuadrant = 1;
                	}
                	else if (pt2.x < pt1.x && pt2.y > pt1.y) 
                	{
                        	forceWithAngle = new Vector3((float)((pt2.x - pt1.x)*2.5), (float)( (pt2.y - pt1.y)*2.5 ), -50);
                        	slingDrawingQuadrant = 2;
                	}
                	else if (pt2.x < pt1.x && pt2.y < pt1.y) 
                	{ 
                       	 	forceWithAngle = new Vector3((float)((pt1.x - pt2.x)*2.5), (float)( (pt1.y - pt2.y)*2.5 ), -50);
                        	slingDrawingQuadrant = 3;
                	}
                	else if (pt2.x > pt1.x && pt2.y < pt1.y) 
                	{
                        	forceWithAngle = new Vector3((float)((pt1.x - pt2.x)*2.5), (float)( (pt1.y - pt2.y)*2.5 ), -50);
                        	slingDrawingQuadrant = 4;
                	}
        	}

        	/// <summary>
        	/// Builds a polyline from centerPos in which each point is offset from the previous one
        	/// by t * velocity across and t * velocity - 4.9 t² up. Because of the loop's t++ plus
        	/// the added step, t advances by 1 + time / 30 per pass. So time = 3 gives t = 0, 1.1
        	/// and 2.2, which makes four points including the start.
        	/// </summary>
        	private void calculateProjectileTrajectory(float time, float velocity)
        	{
                	float g = 9.8f; //m/s^2
                	float step = time / (30);
               
                	projectileTrajectory = new List<Vector3>();
                	Vector3 startPosition = centerPos;
                	projectileTrajectory.Add(startPosition);
                	for (float t = 0; t < time; t++)
                	{
                        	float xPos = t * velocity;
                        	float yPos = (float)((t * velocity) - (0.5 * g * Mathf.Pow (t, 2)));
                        
                        	Vector3 endPosition = new Vector3(startPosition.x + xPos, startPosition.y + yPos, -10);
                        	projectileTrajectory.Add(endPosition);
                        	startPosition = endPosition;
                        	t = t + step;
                	}
                	DrawProjectileTrajectory();
        	}
        
        	private void DrawProjectileTrajectory()
        	{
                	// Draws each consecutive pair of points as a red line in the editor's Scene
                	// view.
                	for (int counter = 0; counter < projectileTrajectory.Count - 1; counter++)
                	{
                        	Debug.DrawLine(projectileTrajectory[counter], projectileTrajectory[counter + 1], Color.red);
                	}
        	}
		
		private void OnDisable ()
		{
				// Unsubscribes the gestures, then drops the sheets loaded in Start plus
				// SK_WrongHitData.
				disableFingerGestures ();
				CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_BadHitData");
				CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_bigFaceData");
				CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_ColorsData");
				CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_FaceAnimationData");
				CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_HandAnimData");
				CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_LegAnimData");
				CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_MixedAnimData1");
				CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_MixedAnimData2");
				CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_MixedAnimData3");
				CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_TwangAnimData");
				CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_WrongHitData");
		}

		private void playNarrativeScrollAnim ()
		{
				// Cleared first so the tweens start once per raise of scrollNarrativeLayer.
				scrollNarrativeLayer = false;
				iTween.MoveTo (Narratives, iTween.Hash ("position", new Vector3 (0f, -800f, 2f), "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject));
				// Only this tween carries the completion callback. Both tweens last 2 s, so the
				// HUD appears as both finish. The whoosh sound is scheduled 1.4 s into the scroll.
				iTween.MoveTo (SlingKing, iTween.Hash ("position", new Vector3 (0f, 0f, 0f), "time", 2f, "oncomplete", "onCompleteNarrativeScroll", "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject));
				Invoke ("playSFX", 1.4f);
		}

		/// <summary>
		/// Shows the HUD and hides both bottom cloud layers. It is reached either from the scroll
		/// tween or straight from Start on a repeat launch.
		/// </summary>
		private void onCompleteNarrativeScroll ()
		{	
				// Show Buttons initially
				if (WorldButton != null) {
						WorldButton.SetActive (true);
				}
				if (HomeButton != null) {
						HomeButton.SetActive (true);
				}
				if (SlingContainer != null) {
						SlingContainer.SetActive (true);
				}
				if (waveBarContainer != null) {
						waveBarContainer.SetActive (true);
				}
				if (cloudBottomLayer1 != null) {
						cloudBottomLayer1.SetActive (false);
				}
				if (cloudBottomLayer2 != null) {
						cloudBottomLayer2.SetActive (false);
				}
				
				// Unblocks SK_IckyController.Update, which returns early until this is set.
				SK_IckyController.narrativeScrollAnimCompleted = true;
		}

		private void playSFX ()
		{
				AudioClip slideSFX = null;
				slideSFX = LoadLocalGame.getAssetAccordingToAvailableResource (SK_Constants._NEWSOUNDS + "swiiish") as AudioClip;
				BELLERO_SoundManager.playSFX (slideSFX);
		}
}
