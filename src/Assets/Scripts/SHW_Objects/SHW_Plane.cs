/*
 * Flies a plane across the screen to the mirror of its starting x, then destroys itself. Start
 * loads the sprite sheet and picks one of two looks: a flying car with an animated fire sprite, or
 * a balloon ship that plays a balloon sound. OnDisable releases the sheet's frames.
 */
using UnityEngine;
using System.Collections.Generic;

public class SHW_Plane : MonoBehaviour
{
	public GameObject planeMain;
	public GameObject planeFire;
	const string dataFilePath="ShapeBuilding/FlyingObjects/Plane/SHW_Flying_1_data";
	// Use this for initialization
	void Start ()
	{
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(dataFilePath);
		// The integer range excludes 2, so the result is 0 or 1 with equal chance.
		int selection=Random.Range(0,2);
		switch(selection)
		{
		case 0:
			planeFire.SetSpriteFrameWithName("ShapeWorld_Tangram_flyingCar01b.png");
			planeMain.SetSpriteFrameWithName("ShapeWorld_Tangram_flyingCar01a.png");
			List<string> frameNames=new List<string>();
			frameNames.Add("ShapeWorld_Tangram_flyingCar01b.png");
			frameNames.Add("ShapeWorld_Tangram_flyingCar01c.png");
			// The fire sprite alternates between the b and c frames.
			planeFire.AnimateWithFrames(frameNames,15,false,-1,null);
			break;
		case 1:
			planeFire.SetSpriteFrameWithName("ShapeWorld_Tangram_BalloonShip01.png");
			planeMain.SetSpriteFrameWithName("ShapeWorld_Tangram_flyingCar01c.png");
			// This replaces the audio source's clip before playing it.
			AudioClip tempClip=Resources.Load("ShapeBuilding/Sounds/ShapeWorld_SFX_balloon") as AudioClip;
			this.audio.clip=tempClip;
			this.audio.Play();
			break;
		}
		
		// Negating x mirrors the start point across the origin: a plane starting at x = 5 flies to
		// x = -5 over ten seconds at constant speed.
		iTween.MoveTo(this.gameObject,iTween.Hash("x",this.transform.position.x*-1,
													"time",10.0f,
													"easetype","linear",
													"oncomplete","animationended"));
	}
	
	/// <summary>
	/// Runs when the move completes and removes the plane.
	/// </summary>
	public void animationended(){
		Destroy(this.gameObject);
	}
	
	void OnDisable()
	{
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile(dataFilePath);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
