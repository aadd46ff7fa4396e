/*
 * Builds the level-select menu as horizontally scrolling pages of shape thumbnails, 12 per page in
 * three rows of four. Thumbnails past the player's current level are dimmed unless the category is
 * complete. Taps on dimmed thumbnails are ignored, so dimming is what locks a level. A tap on a
 * bright thumbnail passes its index, stored as the object's name, to the parent manager. Two
 * paging indicators track which page the scroll ends on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SHW_Menu : MonoBehaviour {
	public SHW_GameManager parentManager{
		get;
		set;
	}
	ArrayList _shapesArray;
	GameObject _ChildImage;
	public int currentLevelPlayed{
		get;
		set;
	}
	public bool ISCategoryComplete{
		get;
		set;
	}
	ICC_ScrollLayer scrollLayer;
	
	void OnDisable () 
	{
		if(_ChildImage)
		{
			scrollLayer.OnICCScrollDidTapOnGameObject -= OnScrollTap;
		}
	}
	
	void OnEnable () 
	{		
		if(pagingIndicator1 != null && pagingIndicator2 != null)
		{
			pagingIndicator1.SetActive(true);
			pagingIndicator2.SetActive(true);
		}
	}
	
	// Use this for initialization
	void Start () 
	{		
		loadPagingIndicators();
	}	
	// Update is called once per frame
	void Update ()
	{
		
		// The star-count image is looked up and hidden once, and OnScrollTap shows it again after
		// a level is chosen.
		if( _ChildImage == null)
		{
			_ChildImage = GameObject.Find("StarCountChildImage(Clone)");
			_ChildImage.SetActive(false);
		}
	}
	
	public void CreateMenuWithShapes(ArrayList shapesArray)
	{	
		string spriteSheet = "ShapeBuilding/Menu/SHW_MenuSheet";
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(spriteSheet+"_data");
		int currentLevel = currentLevelPlayed;
		Debug.Log("level: "+currentLevelPlayed);
		_shapesArray = shapesArray;
		
		Vector2 tempPosition1 = new Vector2(180,620);
		Vector2 tempPosition2 = new Vector2(180,440);
		Vector2 tempPosition3 = new Vector2(180,260);
		float padding = 210;
		int itemPerColumn = 12;
		// This is a ceiling division. For example, 16 shapes give (16 + 11) / 12 = 2 pages, with
		// items 0 to 11 on the first and 12 to 15 on the second.
		int totalPages = (_shapesArray.Count + itemPerColumn - 1) / itemPerColumn;
		List<ICC_Page> tempPage = new List<ICC_Page>();
		
		bool completed = ISCategoryComplete;
		
		for (int pageNo = 0 ; pageNo < totalPages; pageNo++)
		{
			
			int startingNo = pageNo * itemPerColumn;
			int endingNo = ((pageNo + 1) * itemPerColumn);
			
			int lineNo = 0;
			int columnNo=0;
			
			Vector3 tempPosition = tempPosition1;
			
			ICC_Page page = ICC_Page.CreatePage();
			page.width = 1280;
			page.height = 800;
			
			for ( ; (startingNo < _shapesArray.Count && startingNo<endingNo); startingNo++)
			{
				string imageName = _shapesArray[startingNo] as string;
				GameObject childImage = null;
				
				// Each thumbnail is named with its list index, which OnScrollTap parses back into
				// the level number.
				childImage = Cocos2DExtensions.CreateSpriteWithFrameName(childImage,"" + startingNo,imageName+".png",spriteSheet,true,true);
				Cocos2DExtensions.SetShader(childImage,"Unlit/UnlitAlphaWithFade");	
				Cocos2DExtensions.SetOpacity(childImage,1);
				
				childImage.transform.parent = page.transform;
				
				if(columnNo==0)
					childImage.transform.localPosition = Cocos2DExtensions.Cocos2dToUnity(tempPosition);
				else
					childImage.transform.localPosition = Cocos2DExtensions.Cocos2dToUnity(tempPosition + new Vector3(columnNo*padding,0,0));
				
				// Items after the current level get an opacity of 0.3, and OnScrollTap rejects
				// anything with alpha below 1. For example, with currentLevel 5, items 6 and later
				// are locked.
				if(startingNo > currentLevel && !completed)
				{
					Cocos2DExtensions.SetOpacity(childImage,0.3f);
				}
				columnNo++;
				// After the fourth column the layout wraps to the next row, moving from y 620 to
				// 440 and then 260, with columns spaced 210 apart.
				if(columnNo > 3)
				{
					lineNo++;
					columnNo=0;
					if(lineNo==1) tempPosition = tempPosition2;
					else if(lineNo==2) tempPosition = tempPosition3;
				}
			} // for each image page
			tempPage.Add(page);
		}
		
		scrollLayer = ICC_ScrollLayer.CreateScrollLayer("MenuScroll",tempPage.ToArray(),1280,800,Vector3.zero,ICC_ScrollLayer.ICCScrollType.kICCScrollTypeHorizontal,0);
		scrollLayer.transform.parent = gameObject.transform;
		scrollLayer.transform.localPosition = new Vector3(0,0,-1);
		scrollLayer.OnICCScrollDidTapOnGameObject += OnScrollTap;
		scrollLayer.OnICCScrollDidEnd += ICC_ScrollLayer_OnICCScrollDidEnd;
		
		// A player whose current level is on the second page starts there.
		if(!ISCategoryComplete && currentLevel >= itemPerColumn )
		{
			scrollLayer.GotoNextPage();
		}
	}
	
	public void OnScrollTap(ICC_ScrollLayer tempScrollLayer, GameObject tempObject)
	{
		// Taps on empty space or on dimmed, locked thumbnails do nothing.
		if(tempObject==null || (tempObject!=null && tempObject.renderer.material.color.a<1))
			return;
		if(pagingIndicator1 != null && pagingIndicator2 != null)
		{
			pagingIndicator1.SetActive(false);
			pagingIndicator2.SetActive(false);
		}
		parentManager.LoadLevelWithNumber(int.Parse(tempObject.name));
		_ChildImage.SetActive(true);
	}
	
	GameObject pagingIndicator1;
	GameObject pagingIndicator2;
	/// <summary>
	/// The first indicator starts active and the second inactive. OnEnable shows both again after
	/// OnScrollTap has hidden them.
	/// </summary>
	public void loadPagingIndicators()
	{
		pagingIndicator1 = Instantiate(Resources.Load("HomeScreenNew/PagingIndicators/PagingIndicator")) as GameObject;
		pagingIndicator2 = Instantiate(Resources.Load("HomeScreenNew/PagingIndicators/PagingIndicator")) as GameObject;
		pagingIndicator1.transform.position = new Vector3(-12f,-220f,-500f);
		pagingIndicator2.transform.position = new Vector3(12f,-220f,-500f);
		
		pagingIndicator1.transform.FindChild("Active").gameObject.SetActive(true);
		pagingIndicator1.transform.FindChild("InActive").gameObject.SetActive(false);
		
		pagingIndicator2.transform.FindChild("Active").gameObject.SetActive(false);
		pagingIndicator2.transform.FindChild("InActive").gameObject.SetActive(true);		
	}
	
	void ICC_ScrollLayer_OnICCScrollDidEnd(ICC_ScrollLayer tempScrollLayer, Vector2 OnLocation, ICC_Page onPage)
	{
		// Page number 1 lights the first indicator and 2 lights the second. Any other page number
		// leaves them unchanged.
		if(onPage.pageNo ==1)
		{
			pagingIndicator1.transform.FindChild("Active").gameObject.SetActive(true);
			pagingIndicator1.transform.FindChild("InActive").gameObject.SetActive(false);
			
			pagingIndicator2.transform.FindChild("Active").gameObject.SetActive(false);
			pagingIndicator2.transform.FindChild("InActive").gameObject.SetActive(true);
		}
		else if(onPage.pageNo ==2)
		{
			pagingIndicator1.transform.FindChild("Active").gameObject.SetActive(false);
			pagingIndicator1.transform.FindChild("InActive").gameObject.SetActive(true);
			
			pagingIndicator2.transform.FindChild("Active").gameObject.SetActive(true);
			pagingIndicator2.transform.FindChild("InActive").gameObject.SetActive(false);
		}
	}
}
