/*
 * Plays sprite-sheet animations on an object named "Star" or "Stripes" by shifting the main
 * texture's offset and scale. Start builds one list of frame indices per sheet, and each Update
 * steps the counter whose list matches the object's name.
 */
using UnityEngine;
using System.Collections;

public class CW_SG_MerryGoRoundAnimation : MonoBehaviour {

	private ArrayList starFrames;
	private ArrayList stripeFrames;
	public int startingFrame;
	private int starFrameCounter;
	private int stripesFrameCounter;
		
	private int fps = 30;
	int colCount ;
	int rowCount ;
	int totalCells;
	int colNumber;
	int rowNumber;
	bool bLoop;
	int currentFrame;
	
	void Start(){
		createStarAnimation();
		createStripesAnimation();
	}
	
	void Update () {
		
		// The grid size is set again on every frame before setCurrentFrame reads it. The counter
		// wraps to 0 after the last list entry.
		if(this.gameObject.name=="Star"){
			colCount = 8;
			rowCount = 25;
			totalCells=200;
			
			if(starFrameCounter >= (starFrames.Count-1) ){
				starFrameCounter=0;
			}
			else{
				starFrameCounter++;
			}
			setCurrentFrame((int)starFrames[starFrameCounter], this.gameObject);
		}
		else if(this.gameObject.name=="Stripes"){
			colCount = 13;
			rowCount = 3;
			totalCells=39;
			if(stripesFrameCounter >= (stripeFrames.Count-1) ){
				stripesFrameCounter=0;
			}
			else{
				stripesFrameCounter++;
			}
			setCurrentFrame((int)stripeFrames[stripesFrameCounter], this.gameObject);
		}
		
	}

	void setCurrentFrame(int index, GameObject childObj){
		if (bLoop)
		{
			index %= totalCells;
		}
		else if (index >= totalCells)
		{
			index = totalCells - 1;
		}

		float sizeX = 1.0f / colCount;
		float sizeY = 1.0f / rowCount;
		Vector2 size = new Vector2(sizeX,sizeY);
		
		// Cells are read row by row from the texture's top. With 8 columns, 25 rows and index 10,
		// that is column 2, row 1, giving scale (0.125, 0.04) and offset (0.25, 0.92).
		int uIndex = index % colCount;
		int vIndex = index / colCount;
		
		float offsetX = (uIndex+colNumber) * size.x;
		float offsetY = 1.0f - size.y - (vIndex+rowNumber) * size.y;
		Vector2 offset = new Vector2(offsetX,offsetY);

		childObj.renderer.material.SetTextureOffset ("_MainTex", offset);
		childObj.renderer.material.SetTextureScale ("_MainTex", size);
		
    }
	
	void createStarAnimation(){
		starFrames = new System.Collections.ArrayList();
		
		int start = startingFrame;
		// Frames count up from startingFrame. After 201 is added, the next value is 1. Indices of
		// totalCells or more are clamped to the last cell, since bLoop stays false.
		for(int i=0; i<200; i++){
			starFrames.Add(start);
			if(start > 200){
				start=0;
			}
			start++;
		}
	}
	
	void createStripesAnimation(){
		stripeFrames = new System.Collections.ArrayList();
		
		for(int i=0; i<37; i++){
			stripeFrames.Add(i);
		}
	}
	

}
