using UnityEngine;

// On FWOBM_FishPrefab: a yellow fish in a bubble that swims on the spot (its frames Yellow_Cutefish_0001..) until
// fishAnimationCheck holds it still.
public class FWOBM_Fish : MonoBehaviour
{
	public bool fishAnimationCheck;

	private Texture2D[] fishFrames;
	private int currentFrame;
	private float frameTime;
	private const int totalFrames = 10;
	private const float framesPerSecond = 12f;

	public void initializeFish()
	{
		fishFrames = new Texture2D[totalFrames];
		for (int i = 0; i < totalFrames; i++) {
			fishFrames[i] = LoadLocalGame.getAssetAccordingToAvailableResource(string.Format("FW_ObjectBasedMath/Textures/Yellow_Cutefish_{0:0000}", i + 1)) as Texture2D;
		}
		currentFrame = Random.Range(0, totalFrames);
		renderer.material.mainTexture = fishFrames[currentFrame];
	}

	void Update()
	{
		if (fishAnimationCheck == true)
			return;
		frameTime += Time.deltaTime;
		if (frameTime >= 1f / framesPerSecond) {
			frameTime = 0;
			currentFrame = (currentFrame + 1) % totalFrames;
			renderer.material.mainTexture = fishFrames[currentFrame];
		}
	}
}
