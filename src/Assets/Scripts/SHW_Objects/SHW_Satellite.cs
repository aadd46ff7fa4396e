/*
 * Shows a satellite whose signal sprite cycles through three frames, loading its sprite sheet in
 * Start and releasing the frames in OnDisable. PlaySound and RemoveFlyingElement are not called
 * from this class; they play the audio and destroy the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SHW_Satellite : MonoBehaviour {
	public GameObject mainObject,signal;
	const string spritesheetdata="ShapeBuilding/FlyingObjects/Satellite/SHW_Satillite_data";
	void OnDisable()
	{
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile(spritesheetdata);
	}
	// Use this for initialization
	void Start ()
	{
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(spritesheetdata);
		mainObject.SetSpriteFrameWithName("ShapeWorld_Tangram_Satillite01a.png");
		signal.SetSpriteFrameWithName("ShapeWorld_Tangram_Satillite01b.png");
		List<string> frameNames=new List<string>();
		frameNames.Add("ShapeWorld_Tangram_Satillite01b.png");
		frameNames.Add("ShapeWorld_Tangram_Satillite01c.png");
		frameNames.Add("ShapeWorld_Tangram_Satillite01d.png");
		// The signal shows frames b, c and d in turn.
		signal.AnimateWithFrames(frameNames,1,false,-1,null);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void PlaySound(){
			audio.Play();
	}
	
	void RemoveFlyingElement(){
		Destroy(this.gameObject);
	}
}
