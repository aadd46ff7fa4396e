/*
 * Loops a monster's idle frames. Start fetches the frame-name list stored under this object's name
 * in SK_Monster.getAnimationImages, loads the sheet holding the first frame and shows that frame.
 * Update then sets the next frame name at most once per 1/20 s while monsterState is IDLE, which
 * is its default.
 */
using UnityEngine;
using System.Collections;

public class SK_IdleAnimation : MonoBehaviour
{
		private enum SK_MONSTER_STATE
		{
				IDLE = 0,
				GOOD_HIT,
				BAD_HIT
		};
		private SK_MONSTER_STATE monsterState;
		
		private Hashtable idleAnimation;
		private ArrayList animationList;
		private int fps = 20;
		private int currentFrame, index;

		private void Start ()
		{
				idleAnimation = SK_Monster.getAnimationImages ();
				animationList = (ArrayList)idleAnimation [this.gameObject.name];
				string initImageName = (string)animationList [0];

				string initTexture = CCSpriteFrameCache.sharedSpriteFrameCache.GetTextureSheetNameForFrameName (initImageName);
				initTexture = initTexture.Replace (".png", string.Empty); 
				this.gameObject.GetComponent<Renderer> ().material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource ("JW_SlingKing/Sprites/Animations/" + initTexture) as Texture2D;
				Cocos2DExtensions.SetSpriteFrameWithName (this.gameObject, initImageName, true);
		}

		private void Update ()
		{
				int frame = (int)(Time.time * fps);

				if (frame > currentFrame) {
						currentFrame = frame;
						checkAnimations ();
				}
		}

		private void checkAnimations ()
		{
				switch (monsterState) {
				case SK_MONSTER_STATE.IDLE:
						if (animationList != null && animationList.Count > 0) {
								Cocos2DExtensions.SetSpriteFrameWithName (this.gameObject, (string)animationList [index], true);
								index++;
						}
			
						// The index resets once it reaches Count - 1, so with names [a, b, c] the
						// sequence is a, b, a, b and the last name is not shown.
						if (animationList != null && index >= (animationList.Count - 1)) {
								index = 0;
						}
						break;

				case SK_MONSTER_STATE.GOOD_HIT:
						break;
		
				case SK_MONSTER_STATE.BAD_HIT:
						break;
					
				}
		}
}
