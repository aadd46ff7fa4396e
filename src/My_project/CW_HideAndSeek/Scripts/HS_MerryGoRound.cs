/*
 * Shows and spins a merry-go-round sprite. Start parses a plist text asset and keeps its
 * "MerryGoRoundAnimation" table. MerryGoRoundTexture creates the sprite, and moveRound plays the
 * frame sequence listed in the table and starts the ride sound. Start and MerryGoRoundTexture must
 * both run before moveRound, because it uses the table and the sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HS_MerryGoRound : MonoBehaviour {
	
	private GameObject MerryGoRound;
	private bool noError;
	public TextAsset AnimationList;
	private Hashtable gameDataTable;
	private Hashtable animationSheets;
	private int currentFrame;
	
	/// <summary>
	/// This name matches what moveRound builds from the suffix "08".
	/// </summary>
	private string idleFrame = "merryGoRound01_0008.png";
	
	private int fps = 30;
	
	// Use this for initialization
	void Start () {
	
		noError = PListManager.ParsePListFile(AnimationList.text, ref gameDataTable);
		
		if (noError) 
		{
			animationSheets = (Hashtable) gameDataTable["MerryGoRoundAnimation"];
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void MerryGoRoundTexture (){
		
		// Each call creates a new sprite, parented to this object at its origin.
		MerryGoRound = Cocos2DExtensions.CreateSpriteWithFrameName(MerryGoRound, "MerryGoRound", idleFrame, "CW_HideAndSeek/Sprites/AnimationImages/MerryGoRound/merryGoRound", true, false);
		
		
		MerryGoRound.transform.parent = transform;
		MerryGoRound.transform.localPosition = Vector3.zero;
	}
	
	public void moveRound(){
		
		// A comma-separated list of frame suffixes. A missing key gives null, and the Split call
		// below throws.
		String animationRound = (String)animationSheets["AnimationRound"];
		
		String[] splitString = animationRound.Split(',');
		
		
		List<string> splitedStringValues = new List<string>();
		
		foreach(String splitedString in splitString)
		{
			// Each suffix goes after "merryGoRound01_00", so "08" becomes merryGoRound01_0008.png
			// and "12" becomes merryGoRound01_0012.png.
			splitedStringValues.Add("merryGoRound01_00" + splitedString + ".png");
			
		}
		
		Cocos2DExtensions.AnimateWithFrames(MerryGoRound, splitedStringValues, 20, true, 1);
		
		// The sound starts together with the animation, through the shared sound manager.
		CWHSSoundManager.getSoundManager().merrySound();
	
	}
	
	
	
	
	
}
