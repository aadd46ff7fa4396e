using Holoville.HOTween;
using UnityEngine;
using System.Collections;
using System;

public class SHW_CS_SliderMenu : MonoBehaviour 
{
	const int Z_POS_STICKERS = -60;
	const int Z_POS_SLIDER = 1;
	const int Z_POS_MASK = -70;
	
	GameObject draggedObj;
	bool takeHiResShot;
	public GameObject spriteMask;
	
	public ICC_ScrollLayer stickerScrollLayer;
	public GameObject envrironmentObj;
	public GameObject sliderMenuBG;
	public GameObject sliderMenuHandle;
	public GameObject pagingIndicator1;
	public GameObject pagingIndicator2;
	public GameObject pagingIndicator3;
	public Texture2D activeTexture;
	public Texture2D inActiveTexture;
	
	SHW_CS_GameController gameCtrl;
	int prevPageNo;
	
	
	public void TakeHiResShot()
	{
		takeHiResShot = true;
	}
	
	/*
		Method to get adjust Y position of gameobject according to device  
	 */
	float getPosOF_Y_ToSetGameObjectAccordingToDevice(GameObject obj)
	{
		float posForY = obj.transform.position.y;
		
		// For others Devices i.e Square device(Eg:ipad Mini)
		posForY -=  AGUtility.DeviceHeightOffset();
		return posForY;
	}
    
	/*#####################################################################################
	 ****	For SpriteMask :Writing code in late update method 
	  ##################################################################################### */
	
	void LateUpdate () 
	{		
		int height;
		int width;
		int landscapeWidthForRenderingCameraOutput;
		float landscapeWidth;
	
		landscapeWidthForRenderingCameraOutput = (int)AGUtility.LandscapeUnityWidthWithFullCamera();
		height = 800;
		landscapeWidth =  AGUtility.LandscapeUnityWidthWithFullCamera();
		width = (int)landscapeWidth - 460;
		
		// Below given code is working as normal camera
		if(takeHiResShot==true)
		{
			RenderTexture rt = new RenderTexture(landscapeWidthForRenderingCameraOutput,height,24);
			Camera.main.camera.targetTexture = rt;
			
			
			Texture2D shot = new Texture2D(width,height,TextureFormat.RGB24,false);
			Camera.main.camera.Render();
			RenderTexture.active = rt;
			
			//Rect(0,0,width,height) - specifies an area of pixels to be saved from the current frame buffer.
			//0 - the x coordinate within the texture where the readback will begin 
			//0 - the y coordinate within the texture where the readback will begin 
			
			shot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			shot.Apply();
			
			Camera.main.camera.targetTexture = null;
			RenderTexture.active = null; // added to avoid errors  
			Destroy(rt);
			rt = new RenderTexture(Screen.width, Screen.height, 24);
			Camera.main.camera.targetTexture = rt;
			Camera.main.camera.Render();
			RenderTexture.active = null;
			Destroy(rt);
			Camera.main.camera.targetTexture = null;
			
			spriteMask = Cocos2DExtensions.CreateSpriteWithTexture2D(spriteMask,"mask", shot, false, false);
			Cocos2DExtensions.SetShader(spriteMask, "Unlit/Texture");
			spriteMask.transform.parent = transform;
			Cocos2DExtensions.SetAnchorPoint(spriteMask, 0, 0.5f);
			Vector3 pos = new Vector3(-landscapeWidth/2.0f - transform.position.x, 0, -70);  
			spriteMask.transform.localPosition = pos;
			
			if (AGUtility.UseHDAssets()) 
			{
				spriteMask.transform.localScale =  new Vector3(2.0f, 2.0f, 1.0f);
			}
			takeHiResShot = false;
		}
	}
	
	
	public void createMask()
	{
		Invoke("TakeHiResShot", 0);
	}

	public void deleteMask()
	{
		if(spriteMask != null)
		{
			spriteMask.SetActive(false);
			GameObject.Destroy(spriteMask);
			spriteMask = null;
		}
	}
	

	void  Start ()
	{
		createMenuScrollLayer();
		disableScrollLayer();
	}

	void createMenuScrollLayer ()
	{
		gameCtrl = Camera.main.camera.GetComponent<SHW_CS_GameController>();
		
		ArrayList stickerPageList = gameCtrl.createStickersFromPlist();
		stickerScrollLayer = SHW_CS_SliderMenuCtrl.CreateScrollLayerForStickers(stickerPageList);
		stickerScrollLayer.transform.parent = transform;
	
		stickerScrollLayer.transform.localPosition = new Vector3(512, 
															 stickerScrollLayer.transform.position.y,
															 Z_POS_STICKERS);
	
		stickerScrollLayer.startX = 512;
	
		// Set the layer to swipe-able
		stickerScrollLayer.isDraggingEnabled = true;
	
		// Register callbacks to learn about different touch events
		stickerScrollLayer.OnICCScrollBegin += new ICC_ScrollLayer.ICCScrollBeginEventHandler(ICC_ScrollLayer_OnICCScrollBegin);
		stickerScrollLayer.OnICCScrollDidEnd += new ICC_ScrollLayer.ICCScrollDidEndEventHandler(ICC_ScrollLayer_OnICCScrollDidEnd);
		stickerScrollLayer.OnICCScrollDragBegin += new ICC_ScrollLayer.ICCScrollDragBeginEventHandler(ICC_ScrollLayer_OnICCScrollDragBegan);
		stickerScrollLayer.OnICCScrollDragMoved += new ICC_ScrollLayer.ICCScrollDragMoveEventHandler(ICC_ScrollLayer_OnScrollDragMoved);
		stickerScrollLayer.OnICCScrollDragEnd += new ICC_ScrollLayer.ICCScrollDragEndEventHandler(ICC_ScrollLayer_OnScrollDragEnd);
		stickerScrollLayer.OnICCScrollDidTapOnGameObject += new ICC_ScrollLayer.ICCScrollDidTapOnGameObjectEventHandler(ICC_ScrollLayer_OnICCScrollDidTapOnGameObject);
	
		prevPageNo=stickerScrollLayer.currentPageNo;
		Debug.Log("Prev_pageNo:"+ prevPageNo);
		sliderMenuBG.renderer.material.color = new Color(1,1,1,1);
		pagingIndicator1.renderer.material.mainTexture = activeTexture;
		pagingIndicator2.renderer.material.mainTexture = inActiveTexture;
		pagingIndicator3.renderer.material.mainTexture = inActiveTexture;
	}

	void OnDisable ()
	{
		stickerScrollLayer.OnICCScrollBegin -= new ICC_ScrollLayer.ICCScrollBeginEventHandler(ICC_ScrollLayer_OnICCScrollBegin);
		stickerScrollLayer.OnICCScrollDidEnd -= new ICC_ScrollLayer.ICCScrollDidEndEventHandler(ICC_ScrollLayer_OnICCScrollDidEnd);
		stickerScrollLayer.OnICCScrollDragBegin -= new ICC_ScrollLayer.ICCScrollDragBeginEventHandler(ICC_ScrollLayer_OnICCScrollDragBegan);
		stickerScrollLayer.OnICCScrollDragMoved -= new ICC_ScrollLayer.ICCScrollDragMoveEventHandler(ICC_ScrollLayer_OnScrollDragMoved);
		stickerScrollLayer.OnICCScrollDragEnd -= new ICC_ScrollLayer.ICCScrollDragEndEventHandler(ICC_ScrollLayer_OnScrollDragEnd);
		stickerScrollLayer.OnICCScrollDidTapOnGameObject -= new ICC_ScrollLayer.ICCScrollDidTapOnGameObjectEventHandler(ICC_ScrollLayer_OnICCScrollDidTapOnGameObject);
	}

	GameObject createANewStickerFromIcon(GameObject tappedObj)
	{		
		string stickerTypeNo = string.Empty;
		GameObject obj;
		string stickerIcon = tappedObj.name;
		string[] tappedObjName = stickerIcon.Split('_');
		
		if(tappedObjName.Length > 2)
			stickerTypeNo = tappedObjName[2].ToString();
		stickerIcon = stickerIcon.Replace("stickericon","sticker");
		gameCtrl = Camera.main.camera.GetComponent<SHW_CS_GameController>();
		obj = gameCtrl.createASticker(stickerTypeNo, stickerIcon);
		
		gameCtrl.stickerObjectNameVO(obj.name);
		obj.transform.localPosition = new Vector3(tappedObj.transform.localPosition.x, tappedObj.transform.localPosition.y, -450f);
		
		return obj;
	}

	public void enableScrollLayer()
	{
		stickerScrollLayer.collider.enabled = true;
		stickerScrollLayer.isDraggingEnabled = true;
		stickerScrollLayer.isTouchEnabled = true;
	}

	public void disableScrollLayer()
	{
		stickerScrollLayer.collider.enabled = false;
		stickerScrollLayer.isDraggingEnabled = false;
		stickerScrollLayer.isTouchEnabled = false;
	}
	
	void setDraggedObjToNull(UnityEngine.Object obj)
	{
		GameObject temp = (GameObject)obj;

		if(draggedObj == temp)
		{
			draggedObj = null;
		}
	}

	void animateStickerToRandomPos(GameObject obj)
	{		
		gameCtrl = Camera.main.camera.GetComponent<SHW_CS_GameController>();
		int stickerCount =  gameCtrl.stickersList.Count;
		iTween.MoveTo(obj, iTween.Hash("islocal", true,
			"position", new Vector3 (UnityEngine.Random.Range (-425, 100),
									 UnityEngine.Random.Range (-300, 300), 
									 -350 - stickerCount)	, 
			"time", 1.0f, 
			"oncomplete", "setDraggedObjToNull", 
			"oncompletetarget", gameObject, 
			"oncompleteparams", obj));
	}

	void animateStickerToRandomPosWhenTapped(GameObject obj)
	{
		gameCtrl = Camera.main.camera.GetComponent<SHW_CS_GameController>();
		int stickerCount =  gameCtrl.stickersList.Count;
		iTween.MoveTo(obj, iTween.Hash("islocal", true,
			"position", new Vector3 (UnityEngine.Random.Range (-425, 100),
									 UnityEngine.Random.Range (-300, 300), 
									 -350 - stickerCount), 
			"time", 1.0f));
	}

	Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray =  Camera.main.ScreenPointToRay(screenPos);
		float distance = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(distance);
	}
	
	GameObject PickObject (Vector2 screenPos) 
	{
		Ray ray =  Camera.main.ScreenPointToRay(screenPos);			   
		RaycastHit hit;
		
		if(Physics.Raycast(ray,out hit)) {
			return hit.collider.gameObject;
		} else {
			return null;
		}
	}

	public void showAllPagesOnMenu()
	{

	}

	public void showOnlyCurrentPageOnMenu()
	{

	}
	


	#region ICC_ScrollLayer callbacks

	void ICC_ScrollLayer_OnICCScrollBegin (ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage)
	{
		Debug.Log("Starting sliding the menu at pageNo:"+onPage.pageNo);
	}
	
	void ICC_ScrollLayer_OnICCScrollDidEnd (ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage)
	{
		gameCtrl = Camera.main.camera.GetComponent<SHW_CS_GameController>();
    	gameCtrl.playPageSlidingSFX();
		if (onPage.pageNo == 1)
		{
			sliderMenuBG.renderer.material.color = new Color(1,1,1,1);
			pagingIndicator1.renderer.material.mainTexture = activeTexture;
			pagingIndicator2.renderer.material.mainTexture = inActiveTexture;
			pagingIndicator3.renderer.material.mainTexture = inActiveTexture;
		}
		else if (onPage.pageNo == 2)
		{
			sliderMenuBG.renderer.material.color = new Color(0.88235295f, 0.9411765f, 1.0f, 1);
			pagingIndicator1.renderer.material.mainTexture = inActiveTexture;
			pagingIndicator2.renderer.material.mainTexture = activeTexture;
			pagingIndicator3.renderer.material.mainTexture = inActiveTexture;
		}
		else if (onPage.pageNo == 3)
		{
			sliderMenuBG.renderer.material.color = new Color(0.84313726f,0.92156863f,0.9411765f, 1);
			pagingIndicator1.renderer.material.mainTexture = inActiveTexture;
			pagingIndicator2.renderer.material.mainTexture = inActiveTexture;
			pagingIndicator3.renderer.material.mainTexture = activeTexture;
		}
	}
	
	
	void ICC_ScrollLayer_OnICCScrollDragBegan (ICC_ScrollLayer scrollLayer, Vector2 location, ICC_Page onPage)
	{
		scrollLayer.collider.enabled = false;
		GameObject tappedObj = ICC_ScrollLayer.PickObject(location);
		
		if (tappedObj!=null && tappedObj.tag =="CS_StickerIcon")
		{
			draggedObj = createANewStickerFromIcon(tappedObj);
			
			draggedObj.transform.localPosition = new Vector3(tappedObj.transform.localPosition.x,
															 tappedObj.transform.localPosition.y + 25f, 
															 -450f);
		}
	}
	
	void ICC_ScrollLayer_OnScrollDragMoved (ICC_ScrollLayer scrollLayer, Vector2 location, ICC_Page onPage)
	{
		Vector3 newVal = GetWorldPos(location);
		
		if (draggedObj!= null)
		{
			Vector3 stickerOffsetEdited = draggedObj.transform.localPosition;
			stickerOffsetEdited.x = newVal.x;
			stickerOffsetEdited.y = newVal.y;

			draggedObj.transform.localPosition = stickerOffsetEdited;
		}
	}

	void ICC_ScrollLayer_OnScrollDragEnd (ICC_ScrollLayer scrollLayer, Vector2 location, ICC_Page onPage)
	{
		scrollLayer.collider.enabled = true;		
		gameCtrl = Camera.main.camera.GetComponent<SHW_CS_GameController>();
		
		if (draggedObj!=null)
		{
			draggedObj.transform.parent = envrironmentObj.transform;
			
			// Take the extents of the slider menu BG less the menu's X position to check     
			// whether draggedObj's X pos is beyond checkPoint or not to animate it or drop it.
			
			float extentX = sliderMenuBG.renderer.bounds.extents.x;
			float checkPoint = extentX - transform.position.x;
			Debug.Log("CheckPoint:"+checkPoint);
				
			if (draggedObj.transform.localPosition.x > checkPoint)
			{
				// Animate the sticker from slider menu to random point on the environment.
				animateStickerToRandomPos(draggedObj);
				Debug.Log("animate this sticker: "+draggedObj.name);
			}
			else
			{
				// Drop the sticker on the Slider menu itself.
				int stickerCount =  gameCtrl.stickersList.Count;
				draggedObj.transform.localPosition = new Vector3 (draggedObj.transform.localPosition.x,
					draggedObj.transform.localPosition.y, -350 - stickerCount);
			}
			draggedObj = null;
			
		}
		gameCtrl.invokeIDLEVO();
	}
	
	void ICC_ScrollLayer_OnICCScrollDidTapOnGameObject (ICC_ScrollLayer scrollLayer, GameObject onObject)
	{
		if(draggedObj != null)
		{
			return;
		}
		
		Debug.Log("Taped:"+onObject);
		if(onObject != null )
		{
			GameObject tappedObj = createANewStickerFromIcon(onObject);
			
			// Change the parent of the CS_sticker (Sticker Icon)  
			tappedObj.transform.parent = envrironmentObj.transform;
			animateStickerToRandomPosWhenTapped(tappedObj);
		}
	}
	#endregion
}
