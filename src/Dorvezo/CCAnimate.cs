// Frame animation component of the Cocos2D port (Dorvezo), behind Cocos2DExtensions.AnimateWithFrames / StopFrameAnimation:
// shows the sprite frames one after the other through CCSpriteFrameCache at fps, repeats times (a repeat count of 0 or less
// runs until stopped), puts the original frame back if asked, then calls the completion delegate and removes itself.
using UnityEngine;
using System.Collections.Generic;

public class CCAnimate : MonoBehaviour
{
	public delegate void OnAnimationComplete();

	List<string> frames;
	float fps;
	bool restoreOriginalFrame;
	bool forever;
	int totalFrames;
	OnAnimationComplete onAnimationComplete;
	Vector2[] originalUVs;
	Vector3[] originalVertices;
	float elapsed;
	int shownFrame = -1;
	bool running;

	public void AnimateWithFrames(List<string> frames, float fps, bool restoreOriginalFrame, float repeats, OnAnimationComplete onAnimationComplete)
	{
		this.frames = new List<string>(frames);
		this.fps = fps;
		this.restoreOriginalFrame = restoreOriginalFrame;
		this.onAnimationComplete = onAnimationComplete;
		forever = repeats <= 0;
		totalFrames = forever ? 0 : Mathf.CeilToInt(repeats * this.frames.Count);

		// the newest animation of a sprite replaces the one running, and keeps its original frame
		foreach (CCAnimate other in GetComponents<CCAnimate>())
		{
			if (other == this || !other.running)
				continue;
			if (originalUVs == null)
			{
				originalUVs = other.originalUVs;
				originalVertices = other.originalVertices;
			}
			other.running = false;
			Destroy(other);
		}
		if (originalUVs == null)
		{
			originalUVs = gameObject.GetCurrentUV();
			originalVertices = gameObject.GetCurrentVertices();
		}

		elapsed = 0;
		shownFrame = -1;
		running = true;
		if (this.frames.Count > 0)
			ShowFrame(0);
	}

	public void StopAnimation(bool restoreOriginalFrame)
	{
		foreach (CCAnimate animation in GetComponents<CCAnimate>())
		{
			if (!animation.running)
				continue;
			animation.running = false;
			if (restoreOriginalFrame)
				animation.RestoreOriginalFrame();
			Destroy(animation);
		}
	}

	void Update()
	{
		if (!running)
			return;
		elapsed += Time.deltaTime;
		int frameNumber = (int)(elapsed * fps);
		if (frames.Count == 0 || (!forever && frameNumber >= totalFrames))
		{
			Complete();
			return;
		}
		ShowFrame(frameNumber % frames.Count);
	}

	void ShowFrame(int index)
	{
		if (index == shownFrame)
			return;
		shownFrame = index;
		gameObject.SetSpriteFrameWithName(frames[index]);
	}

	void Complete()
	{
		running = false;
		if (restoreOriginalFrame)
			RestoreOriginalFrame();
		Destroy(this);
		if (onAnimationComplete != null)
			onAnimationComplete();
	}

	void RestoreOriginalFrame()
	{
		if (originalUVs != null)
			gameObject.SetMainMeshUVTo(originalUVs);
		if (originalVertices != null)
			gameObject.SetMainMeshVerticesTo(originalVertices);
	}
}
