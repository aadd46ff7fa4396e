/*
 * Builds a one-page scrolling menu of shape icons and turns a tap on an icon into a shape
 * selection. CreateMenuWithShapes lays out up to twelve icons in a four-by-three grid and creates
 * the scroll layer that owns them. OnScrollTap maps the tapped icon back to its place in the
 * stored shapes list and passes a 1-based index to the game controller. The menu then slides up
 * out of view, and when the move ends the top menu's child image is shown again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public class SHW_DS_MainMenu : MonoBehaviour {
	/// <summary>
	/// Holds the names passed to CreateMenuWithShapes; icon objects are named after these entries
	/// so a tap can be mapped back to its index.
	/// </summary>
	private ArrayList _shapesArray;
	public SHW_DS_GameController gameController;
	private ICC_ScrollLayer scrollLayer;
	public int currentLevelPlayed{get; set;}
	public bool ISCategoryComplete{get; set;}
	
	private void OnDisable(){
		// Unsubscribing with a new delegate still works, because delegates for the same method and
		// target are equal.
		if(scrollLayer!=null)
			scrollLayer.OnICCScrollDidTapOnGameObject-=new ICC_ScrollLayer.ICCScrollDidTapOnGameObjectEventHandler(OnScrollTap);
	}
	
	public void disableChildImageObject(){
		AGTopMenu topMenuObj=Camera.main.camera.GetComponent<AGTopMenu>();
		topMenuObj.childImage.SetActive(false);
	}
	
	public void CreateMenuWithShapes(ArrayList shapesArray){
		// Only the first call builds the menu; later calls return without using the new list.
		if(scrollLayer!=null)
			return;
		int levelTracking = currentLevelPlayed;
		_shapesArray=shapesArray;
		Vector2 position1=new Vector2(180, 620);
		Vector2 position2=new Vector2(180, 440);
		Vector2 position3=new Vector2(180, 260);
		float deltaX=210;
		// One screen of 12 slots, so items beyond the twelfth are never shown.
		int numberofObjectsPerScreen=12;
		int numberOfScreens=1;
		List<ICC_Page> pages=new List<ICC_Page>();
		var itemsdone = ISCategoryComplete;
		for(int i=0;i<numberOfScreens;i++)
		{
			int startWith=i*numberofObjectsPerScreen;
			int endWith=(i+1)*numberofObjectsPerScreen;
			int row=0;
			int column=0;
			Vector3 startLocation=position1;
			ICC_Page page=ICC_Page.CreatePage();
			page.width=1280;
			page.height=800;
			// Stops at the end of the list or at the page limit, whichever comes first.
			for(;startWith< _shapesArray.Count && startWith<endWith;startWith++)
			{
				string item=_shapesArray[startWith] as string;
				GameObject cObject=null;
				// The icon texture's path is the menu icon folder plus a fixed prefix and the
				// shape name.
				var tex = LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._Shapes_Menu_Icons+"ShapeWorld_Tangram_Icon_"+item) as Texture2D;
				// The sprite is named after the item string, which OnScrollTap uses to find the
				// index.
				cObject=cObject.CreateSpriteWithTexture2D(item, tex, true, true);
				cObject.SetShader("Unlit/UnlitAlphaWithFade");
				cObject.SetOpacity(1);
				cObject.transform.parent=page.transform;
				cObject.tag="SHW_Shapes";
				// Column x is 180 + column × 210, giving 180, 390, 600 and 810 px.
				if(column==0)
					cObject.transform.localPosition=startLocation.Cocos2dToUnity();
				else
					cObject.transform.localPosition=(startLocation+new Vector3(column*deltaX,0,0)).Cocos2dToUnity();
				column=column+1;
				// After four columns it wraps to the next row: the sixth item (index 5) lands at
				// row 1, column 1, that is (390, 440).
				if(column>3)
				{
					row=row+1;
					column=0;
					if(row==1)
					{
						startLocation=position2;
					}
					else if(row==2)
					{
						startLocation=position3;
					}
				}
			}
			pages.Add(page);
		}
		if(scrollLayer==null)
		{
			// The layer is built as a single horizontal page of 1280 × 800.
			scrollLayer=ICC_ScrollLayer.CreateScrollLayer("MenuScroll", pages.ToArray(), 1280, 800 , Vector3.zero,ICC_ScrollLayer.ICCScrollType.kICCScrollTypeHorizontal);	
			scrollLayer.transform.parent=this.transform;
			scrollLayer.isTouchEnabled=false;
			scrollLayer.transform.localPosition=new Vector3(0,0,-1);
			scrollLayer.OnICCScrollDidTapOnGameObject+=OnScrollTap;
		}
	}	
		
	public void OnScrollTap(ICC_ScrollLayer tempScrollLayer,GameObject tempObject)
	{
		// Null hits and icons that are not fully opaque (alpha below 1) are ignored.
		if(((tempObject==null) || (tempObject!=null && tempObject.renderer.material.color.a<1)))
		{
			return;
		}
		if(tempObject.tag == "SHW_Shapes")
		{
			// IndexOf returns -1 for a name that is not in the list, so 0 would be passed on.
			int index = _shapesArray.IndexOf(tempObject.name);
			// The controller receives a 1-based index: the first shape in the list is 1.
			gameController.selectShapeFromMenu((index+1));
			animateToTop();
		}
	}
	
	public void enableChildImageAndMenuButton(){
		AGTopMenu topMenuObj=Camera.main.camera.GetComponent<AGTopMenu>();
		topMenuObj.childImage.SetActive(true);
	}
	
	public void animateToTop(){
		// Moves the menu to y = 800 in half a second; enableChildImageAndMenuButton runs on this
		// object when the move ends.
		iTween.MoveTo(this.gameObject,iTween.Hash("position",new Vector3(0,800,-475),"time",0.5f,"oncomplete","enableChildImageAndMenuButton","oncompletetarget",this.gameObject,"easetype",iTween.EaseType.linear));
	}
}
