/*
 * Drives a two-frame sprite animation for one fish picked at random from four frame pairs. addFish
 * must run first, because it builds the sprite as a child of this object and chooses the pair.
 * After that, Update steps the animation at fps ticks per second: it holds the first frame while
 * idle and alternates the two frames while shaking. playShake and stopShake only flip the idle
 * flag, and OnDisable destroys the sprite's material.
 */
using UnityEngine;

public class FishesMovement : MonoBehaviour {
	GameObject fish;
	int currentFrame = 0;
	public string frame1 = "MemNum_fish_0000.png";
	public string frame2 = "MemNum_fish_0001.png";
	bool isIdle = true;
	string currentImage = "MemNum_fish_0000.png";
	/// <summary>
	/// Entry i here pairs with entry i in secondFrames, and addFish draws one index for both
	/// arrays.
	/// </summary>
	string[] firstFrames = new string[] {"MemNum_fish_0000.png", "MemNum_fish_0002.png", "MemNum_fish_0008.png", "MemNum_fish_0004.png"};
	string[] secondFrames = new string[] {"MemNum_fish_0001.png", "MemNum_fish_0006.png", "MemNum_fish_0003.png", "MemNum_fish_0007.png"};
	int fps = 10;

	void OnDisable() {
		Material mat = fish.renderer.material;
		fish.renderer.material = null;
		Destroy(mat);
	}

	// Use this for initialization
	void Start() {
	}
	
	public void addFish() {
		int randomFish = UnityEngine.Random.Range(0, 4);
		frame1 = firstFrames[randomFish];
		frame2 = secondFrames[randomFish];
		currentImage = frame1;
		fish = Cocos2DExtensions.CreateSpriteWithFrameName(fish, "fish", frame1, "JWMatchingQuantities/Sprites/AllFishes", true, false);
		Cocos2DExtensions.SetShader(fish, "Unlit/ColorAdd");
		fish.renderer.material.color = new Color(1.0f,1.0f,1.0f,1.0f);
		fish.transform.parent = transform;
		fish.transform.localPosition = Vector3.zero;	
	}
	
	public void playShake() {
		isIdle = false;
	}

	public void stopShake() {
		isIdle = true;
	}
	
	void Update() {
		// Counts whole ticks since startup, e.g. at fps 10 and 2.35 s the tick is 23, so
		// checkAnimations runs once per new tick rather than once per rendered frame.
		int frame = (int)(Time.time * fps);
		if (frame > currentFrame) { 
			currentFrame = frame;
			checkAnimations();
		}
	}
	
	void checkAnimations() {
		if(isIdle) {
			Cocos2DExtensions.SetSpriteFrameWithName(fish, frame1, true);
		} else {
			// Toggles by checking which frame was shown last; idle ticks never update
			// currentImage, so shaking resumes from whichever frame it last recorded.
			if (currentImage.Equals(frame1)) {
				Cocos2DExtensions.SetSpriteFrameWithName(fish, frame2, true);
				currentImage = frame2;
			} else {
				Cocos2DExtensions.SetSpriteFrameWithName(fish, frame1, true);
				currentImage = frame1;
			}
		}
	}
}
