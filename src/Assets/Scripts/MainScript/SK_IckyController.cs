/*
 * Animates the character's quad by moving the texture offset across sprite-sheet grids, and does
 * nothing until SK_GameController reports that the narrative scroll has finished. On a first
 * launch (saved flag not 1), Update steps through a 51-cell skipping sheet twice, at up to 20
 * cells per second, then switches to a 3-cell sheet and shows the idle cell. The static ickyStat
 * selects idle, pulled or released, while the static textureChanged flag makes each state apply
 * its cell once and then clears. The first idle application plays a voice-over and enables touches
 * on several controllers as well as the gesture subscription.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SK_IckyController : MonoBehaviour
{
		public enum ICKY_STAT
		{
				IDLE = 0,
				PULLED,
				RELEASED,
				UNKNOWN
		};
		private bool bLoop;

		/// <summary>
		/// On a first launch, Start sets this to UNKNOWN, so the state dispatch in Update does
		/// nothing until other code sets it. The skipping path calls the idle method directly.
		/// </summary>
		public static ICKY_STAT ickyStat = ICKY_STAT.IDLE;
		/// <summary>
		/// textureChanged is the shared one-shot signal: each state method acts only while it is
		/// true, then clears it.
		/// </summary>
		public static bool isToDraw, narrativeScrollAnimCompleted, textureChanged;
		private bool skippingAnimCompleted;
		/// <summary>
		/// Grid of the sheet currently shown. Every play method resets these before choosing a
		/// cell.
		/// </summary>
		private int colCount = 9;
		private int rowCount = 6;
		private int totalCells = 51;
		private bool ickySkippingFirstPart, createColorMonsterCallBackEnabled;
		private int fps = 20;
		private int playerPrefValue;
		/// <summary>
		/// Extra column and row offsets added to each cell's position. Every method here keeps them
		/// at 0.
		/// </summary>
		private int colNumber, rowNumber;
		private int currentFrame;
		private List<Vector3> drawingPoints;
		private GameObject Ammo;
		private void createSkippingAnimation ()
		{
				skippingAnimationFrames = new ArrayList ();
				for (int i=0; i<51; i++) {
						skippingAnimationFrames.Add (i);
				}
		}

		private void Start ()
		{
				playerPrefValue = PlayerPrefs.GetInt ("IS_SKLAUNCHED_FIRSTTIME");

				CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile ("JW_SlingKing/Sprites/Animations/SK_TwangAnimData");

				createSkippingAnimation ();

				ickyStat = ICKY_STAT.UNKNOWN;
				ickySkippingFirstPart = true;
				createColorMonsterCallBackEnabled = true;

				if (playerPrefValue == 1) {
						textureChanged = true;
						ickyStat = ICKY_STAT.IDLE;
				}
		}

		private ArrayList skippingAnimationFrames;
		private int frameIndex;

		private void Update ()
		{
				if (!narrativeScrollAnimCompleted) {
						return;
				}

				// Count of 20-per-second ticks; for example, Time.time = 1.26 gives tick 25.
				// Comparing with currentFrame advances at most one cell per Update, so missed
				// ticks are not caught up.
				int frame = (int)(Time.time * fps);

				// Icky Skipping Animation is calculated in Update
				if (frame > currentFrame && !skippingAnimCompleted && playerPrefValue != 1) {
						currentFrame = frame;
						playSkippingAnimation ();
				}

				// Icky other animations are calculated in Update
				if (ickyStat == ICKY_STAT.IDLE) {
						playIckyIdleAnimation ();
				} else if (ickyStat == ICKY_STAT.PULLED) {
						playIckyPulledAnimation ();
				} else if (ickyStat == ICKY_STAT.RELEASED) {
						playIckyReleasedAnimation ();
				}
		}

		private void playSkippingAnimation ()
		{
				colCount = 9;
				rowCount = 6;
				colNumber = 0;
				rowNumber = 0;
				totalCells = 51;

				// While textureChanged is false, as it is for the whole first-launch skipping
				// phase, the skipping texture and scale are assigned again on every step.
				if (!textureChanged) {
						this.gameObject.GetComponent<Renderer> ().material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource ("JW_SlingKing/Sprites/ickySkippingAnim") as Texture2D;
						this.gameObject.transform.localScale = new Vector3 (92.5f, 130f, 1f);
				}
				
				if (frameIndex < 51) {
						setCurrentFrame ((int)skippingAnimationFrames [frameIndex]);
						frameIndex++;
						// The voice-over starts on the first cell of the first pass only.
						if (ickySkippingFirstPart && frameIndex == 1) {
								playIckySkippingVO ();
						}
						// After the first pass, frameIndex restarts, so the sheet plays twice. The
						// tick after the second pass ends marks skipping complete and switches to
						// idle.
						if (ickySkippingFirstPart && frameIndex >= 51) {
								frameIndex = 0;
								ickySkippingFirstPart = false;
						}
				} else {	// Skipping Animation has Completed
						skippingAnimCompleted = true;
						textureChanged = true;
						playIckyIdleAnimation ();
				}
		}

		private void setCurrentFrame (int index)
		{
				// Out-of-range indexes wrap when bLoop is set and are otherwise clamped to the
				// last cell.
				if (bLoop) {
						index = index % totalCells;
				} else if (index >= totalCells) {
						index = totalCells - 1;
				}
				float u_unit = 1f / colCount;
				float v_unit = 1f / rowCount;
				Vector2 offset_unit = new Vector2 (u_unit, v_unit);
				int col = (index % colCount);
				int row = (index / colCount);
				float u = (col + colNumber) * offset_unit.x;
				// V starts at the bottom of the texture, so rows are counted down from the top.
				// Example on the 9x6 sheet, index 10: col 1, row 1, u = 1/9 ≈ 0.111, v = 1 - 1/6 -
				// 1/6 ≈ 0.667, scale (0.111, 0.167). On the 3x1 sheet, index 2 gives u = 2/3, v =
				// 0.
				float v = 1f - offset_unit.y - (row + rowNumber) * offset_unit.y;
				Vector2 offset = new Vector2 (u, v);
				renderer.material.SetTextureOffset ("_MainTex", offset);
				renderer.material.SetTextureScale ("_MainTex", offset_unit);
		}

		public void playIckyIdleAnimation ()
		{
				// Loads the 3-cell sheet and shows cell 0. The inner one-time block runs only on
				// the first application.
				if (textureChanged) {
						colCount = 3;
						rowCount = 1;
						colNumber = 0;
						rowNumber = 0;
						totalCells = 3;

						gameObject.GetComponent<Renderer> ().material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource ("JW_SlingKing/Sprites/Animations/SK_IckyAnim") as Texture2D;
						gameObject.transform.localScale = new Vector3 (115f, 117.5f, 1f);
						setCurrentFrame (0);
						SK_ProjectileTrajectoryPrediction.createTwangEnabled = true;

						if (createColorMonsterCallBackEnabled) {
								playColorMonsterVO ();
								SK_ProjectileTrajectoryPrediction.touchesEnabled = true;
								SK_SLeftHandController.touchesEnabled = true;
								SK_SRightHandController.touchesEnabled = true;
								SK_Monster.createColorMonstersEnabled = true;
								SK_GameController.doEnableFingerGestures = true;
								createColorMonsterCallBackEnabled = false;
						}
						textureChanged = false;
				}
		}

		public void playIckyPulledAnimation ()
		{
				colCount = 3;
				rowCount = 1;
				colNumber = 0;
				rowNumber = 0;
				totalCells = 3;
				
				if (textureChanged) {
						gameObject.transform.localScale = new Vector3 (115f, 117.5f, 1f);
						// No texture is assigned here, so cell 1 comes from whatever sheet is
						// current.
						setCurrentFrame (1);
						textureChanged = false;
				}
		}

		public void playIckyReleasedAnimation ()
		{
				colCount = 3;
				rowCount = 1;
				colNumber = 0;
				rowNumber = 0;
				totalCells = 3;
				
				if (textureChanged) {
						gameObject.transform.localScale = new Vector3 (115f, 117.5f, 1f);
						setCurrentFrame (2);
						textureChanged = false;
						// Returns to the idle cell after half a second. ickyStat itself is not
						// changed.
						Invoke ("setIckyStatIdle", 0.5f);
				}
		}

		private void setIckyStatIdle ()
		{
				// Raises textureChanged so that the idle method reapplies its sheet and cell 0.
				textureChanged = true;
				playIckyIdleAnimation ();
		}

		private void playIckySkippingVO ()
		{
				AudioClip skippingSFX = null;
				var skippingClipList = new List<AudioClip> ();
				skippingSFX = LoadLocalGame.getAssetAccordingToAvailableResource (SK_Constants._VO + "rock") as AudioClip;
				skippingClipList.Add (skippingSFX);
				
				BELLERO_SoundManager.playAudioList (skippingClipList);
		}

		private void playColorMonsterVO ()
		{
				BELLERO_SoundManager.playAudioList (new List<AudioClip> () {
						LoadLocalGame.getAssetAccordingToAvailableResource (SK_Constants._VO + "projectile_ammo_all_todo_1a") as AudioClip,
						LoadLocalGame.getAssetAccordingToAvailableResource (SK_Constants._VO + "word_color") as AudioClip,
						LoadLocalGame.getAssetAccordingToAvailableResource (SK_Constants._VO + "projectile_ammo_all_todo_1b") as AudioClip
				});
		}
}
