/*
 * Shows a rocket whose fire sprite is animated, loading the rocket sprite sheet in Start and
 * releasing its frames in OnDisable. RemoveFlyingElement destroys the rocket and playRocketSound
 * plays its audio; neither is called from this class.
 */
using UnityEngine;
using System.Collections.Generic;

public class SHW_Rocket : MonoBehaviour {
	public GameObject rocket, rocketFire;
	string sheetName="ShapeBuilding/FlyingObjects/Rocket/SHW_Rocket_data";
	// Use this for initialization
	void Start ()
	{
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(sheetName);
		rocket.SetSpriteFrameWithName("ShapeWorld_Tangram_Rocket01a.png");
		rocketFire.SetSpriteFrameWithName("ShapeWorld_Tangram_Rocket01b.png");
		List<string> frameNames=new List<string>();
		// Each name is added twice, so every fire image stays on screen for two steps of the
		// sequence.
		frameNames.Add("ShapeWorld_Tangram_Rocket01b.png");
		frameNames.Add("ShapeWorld_Tangram_Rocket01b.png");
		frameNames.Add("ShapeWorld_Tangram_Rocket01c.png");
		frameNames.Add("ShapeWorld_Tangram_Rocket01c.png");
		frameNames.Add("ShapeWorld_Tangram_Rocket01d.png");
		frameNames.Add("ShapeWorld_Tangram_Rocket01d.png");
		// The sequence cycles b, b, c, c, d, d.
		rocketFire.AnimateWithFrames(frameNames,30,false,-1,null);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnDisable()
	{
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile(sheetName);
	}		
	
	void RemoveFlyingElement(){
		Destroy(this.gameObject);
	}
	
	void playRocketSound(){
		audio.Play();
	}
}
