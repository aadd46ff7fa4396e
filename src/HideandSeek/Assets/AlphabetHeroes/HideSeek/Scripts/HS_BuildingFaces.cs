/*
 * Plays a periodic blink on a building face sprite. Start loads the frame sheet into the shared
 * cache, creates the face and schedules playBlink every blinkRate seconds. Update ticks fps times
 * per second, and each tick shows either the next blink frame or the resting frame1. OnDisable
 * destroys the material and removes the sheet's frames from the cache.
 */
using UnityEngine;
using System;
public class HS_BuildingFaces : MonoBehaviour {

	private GameObject face;
    public String[] firstFrames = {"face01_0001.png","face01_0002.png","face01_0003.png","face01_0004.png"};
    public int fps = 1;
    private int currentFrame = 0;
    public String datafile = "CW_HideAndSeek/facesallData";
    public String imagefile = "CW_HideAndSeek/Sprites/facesall";
    public String frame1 = "face01_0001.png";
    private int counter = 0;
    public float blinkRate = 9.0f;
    private bool isIdle = true; 

    void OnDisable()
    {
        Material mat = face.renderer.material;
        face.renderer.material = null;
        Destroy(mat);
        CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile(datafile);

    }

	void Start () {
        CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(datafile);
        addFace();
        InvokeRepeating("playBlink", 0.0f, blinkRate);
	}

    public void addFace()
    {
		face = Cocos2DExtensions.CreateSpriteWithFrameName(face, "face", frame1, imagefile, true, false);
        face.transform.parent = this.transform;
        face.transform.localPosition = Vector3.zero;
    }

    public void playBlink()
    {
        // Restarts from the first frame even if a blink is still running.
        isIdle = false;
        counter = 0;
    }
    void Update()
    {
        // At fps 1 a tick happens once per second, so the four default blink frames take four
        // seconds. With fps 0 it never ticks.
        int currentTime = (int)(Time.time * fps);
        if (currentTime > currentFrame)
        {
            currentFrame = currentTime;
            checkAnimations();
        }
    }
    private void checkAnimations()
    {
        if(!isIdle)
        {
            Cocos2DExtensions.SetSpriteFrameWithName(face, firstFrames[counter], true);
            counter++;
            // After the last frame, the next tick shows frame1 again.
            if (counter >= firstFrames.Length)
            {
                isIdle = true;
            }
        }
        else
        {
            Cocos2DExtensions.SetSpriteFrameWithName(face, frame1, true);
        }

    }
}
