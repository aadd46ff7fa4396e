/*
 * Runs the accessories cupboard. On start it builds a draggable scroll layer of accessories from
 * ICC_DataParser. Its drag and tap events are forwarded so that a chosen accessory is copied onto
 * Icky through the game layer's accessories handler. Showing the cupboard requests a one-off
 * capture of the game camera's view, done in LateUpdate, and that capture becomes the mask sprite;
 * hiding destroys the sprite, so the next showing captures it again. Interaction turns on 0.1
 * seconds after showing, and the first Update shows only the current page and disables the layer's
 * collider.
 */
using UnityEngine;

public class ICC_Cupboard : MonoBehaviour 
{
	#region Constants
	/// <summary>
	/// Local z values for children of this object: the scroll layer goes to -20 and the captured
	/// mask to -30.
	/// </summary>
	const int Z_POS_ACCESSORIES = -20;
	const int Z_POS_CUPBOARD = 1;
	const int Z_POS_MASK = -30;
	#endregion
	
	#region Variables
	/// <summary>
	/// Guards the one-time collider and page setup done in the first Update call.
	/// </summary>
	private bool isUpdateStarted;
	#endregion
	
	#region Public Variables
	public GameObject spriteCupboard;
	public ICC_ScrollLayer scrollLayerAccessories;
	public GameObject spriteMask;
	public ICC_GameLayer gameLayer;
	#endregion
	
	#region Public Functions
	/// <summary>
	/// Only raises a flag. The capture itself happens in the next LateUpdate, so the mask does not
	/// exist yet when this returns.
	/// </summary>
	public void TakeHiResShot()
	{
		takeHiResShot = true;
	}
	#endregion
	
	#region Monobehaviour Functions
	
	/// <summary>
	/// Set by TakeHiResShot and cleared once the sprite has been placed, so each request yields one
	/// capture.
	/// </summary>
	private bool takeHiResShot;
	void LateUpdate()
	{
		// The camera renders at 1000x1280, but only the left half, 500x1280, is read back, and the
		// resulting sprite is placed at local x 166.
		int resWidth = 1000;
		float xPos = 166f;
		int resHeight = 1280;
		
		if(takeHiResShot) 
		{
			// On-screen items are hidden so they are not baked into the mask, and they are shown
			// again once the sprite is built.
			gameLayer.ShowOnScreenItemsForCupboardMask(false);
			
		    RenderTexture renderTexture = new RenderTexture(resWidth, resHeight, 24);
		    gameLayer.camera.targetTexture = renderTexture;
		    Texture2D screenShot = new Texture2D(resWidth/2, resHeight, TextureFormat.ARGB32, false);
		    gameLayer.camera.Render();
		    // ReadPixels copies from the active render texture, so the camera's target must be
		    // made active before reading; here it reads the rectangle (0, 0, 500, 1280).
		    RenderTexture.active = renderTexture;
		    screenShot.ReadPixels(new Rect(0, 0, resWidth/2, resHeight), 0, 0);
		    // Apply uploads the read pixels to the texture before it is turned into a sprite.
		    screenShot.Apply();

			// Resetting the target sends the camera back to the screen before the temporary
			// texture is released.
			gameLayer.camera.targetTexture = null;
		    RenderTexture.active = null;
		    Destroy(renderTexture);
			
			//clear the screen
			renderTexture = new RenderTexture(Screen.width, Screen.height, 24);
		    gameLayer.camera.targetTexture = renderTexture;
			
			gameLayer.camera.Render();
			RenderTexture.active = null;
			Destroy(renderTexture);
			gameLayer.camera.targetTexture = null;
			
		    // The spriteMask reference is replaced by a new sprite built from the captured texture
		    // and parented under the cupboard.
		    spriteMask = spriteMask.CreateSpriteWithTexture2D("mask", screenShot, false, false);
			spriteMask.transform.parent = transform;
			if(AGUtility.UseHDAssets())
			{
				// With HD assets the mask gets twice the scale.
				spriteMask.transform.localScale *= 2;
			}
			spriteMask.transform.localPosition = new Vector3(xPos, 0, Z_POS_MASK);
			gameLayer.ShowOnScreenItemsForCupboardMask(true);
			takeHiResShot = false;	
	   }
	}
	#endregion
	
	#region Custom Functions
	
	/// <summary>
	/// Builds the layer from every accessory ICC_DataParser returns. It places the layer at local x
	/// 196 on phones or 246 on other devices and records that x as startX; y is taken from the
	/// layer's current world position.
	/// </summary>
	private void SetupAccessoriesScrollLayer()
	{
		int xPos = 196;
		if(!AGUtility.isPhone())
		{		
			Debug.Log("Device is a iPad");
			xPos += 50;
		}		
		else
		{
			Debug.Log("Device is an Phone");
		}
		scrollLayerAccessories = ICC_CommonUtility.CreateScrollLayerForAccessories(ICC_DataParser.SharedInstance.GetAllAccessories());
		scrollLayerAccessories.transform.parent = transform;
		scrollLayerAccessories.transform.localPosition = new Vector3(xPos, scrollLayerAccessories.transform.position.y, Z_POS_ACCESSORIES);
		scrollLayerAccessories.startX = xPos;
		
		// setup touch enable
		scrollLayerAccessories.isDraggingEnabled = true;
		
		// OnDisable removes these six handlers again, so the two lists must stay in step.
		scrollLayerAccessories.OnICCScrollDragBegin 		+= ICC_ScrollLayer_OnICCScrollDragBegan;
		scrollLayerAccessories.OnICCScrollDragMoved 		+= ICC_ScrollLayer_OnScrollDragMoved;
		scrollLayerAccessories.OnICCScrollDragEnd 			+= ICC_ScrollLayer_OnScrollDragEnd;
		scrollLayerAccessories.OnICCScrollWillEnd 			+= ICC_ScrollLayer_OnICCScrollWillEnd;
		scrollLayerAccessories.OnICCScrollDidTap 			+= ICC_ScrollLayer_OnICCScrollDidTap;
		scrollLayerAccessories.OnICCScrollDidTapOnGameObject+= ICC_ScrollLayer_OnICCScrollDidTapOnGameObject;
	}
	
	private void UpdateAccessoriesScrollLayerCollider()
	{
		// Only a BoxCollider is resized; any other collider type is left as it is.
		BoxCollider boxColliderAcessoriesView = scrollLayerAccessories.gameObject.collider as BoxCollider;
		if(boxColliderAcessoriesView != null)
		{
			boxColliderAcessoriesView.size = new Vector3(3200, 714, 1);
			boxColliderAcessoriesView.center = new Vector3(2600, 58, 0);
		}
	}
	
	private void CreateMask()
	{
		// A capture is requested only while no mask exists, and the sprite appears after the next
		// LateUpdate.
		if(spriteMask == null)
		{
			TakeHiResShot();
		}
	}
	
	/// <summary>
	/// SetupCupboardForVisibility calls this by name through Invoke, so renaming it breaks that
	/// delayed call without a compile error.
	/// </summary>
	private void EnableCupboardInteraction()
	{
		scrollLayerAccessories.ShowAllPages();
		scrollLayerAccessories.isTouchEnabled = true;
		scrollLayerAccessories.collider.enabled = true;
	}
	
	/// <summary>
	/// Toggles the scroll layer and cupboard sprite colliders together.
	/// </summary>
	private void EnableCupboardColliders(bool flag)
	{
		scrollLayerAccessories.collider.enabled = flag;
		spriteCupboard.collider.enabled = flag;
	}
	#endregion	
	#region unity Functions
	void Start () 
	{
		SetupAccessoriesScrollLayer();
	}
	
	void Update () 
	{
		//Setting the collider only in update, as shelfs get swapped at this time
		if(!isUpdateStarted)
		{
			isUpdateStarted = true;
			// Pages other than the current one stay hidden until EnableCupboardInteraction shows
			// them all.
			scrollLayerAccessories.ShowOnlyCurrentPage();
			var boxColliderAcessoriesView = scrollLayerAccessories.gameObject.collider as BoxCollider;
			// The collider gets its size and a local z of -400 but stays disabled until
			// EnableCupboardInteraction turns it on.
			boxColliderAcessoriesView.center = new Vector3(2600, 64, -400);
			boxColliderAcessoriesView.size = new Vector3(3200, 722, 1);
			boxColliderAcessoriesView.enabled = false;
		}
	}
	
	void OnDisable()
	{
		// Mirrors the subscriptions made in SetupAccessoriesScrollLayer.
		scrollLayerAccessories.OnICCScrollDragBegin 		-= ICC_ScrollLayer_OnICCScrollDragBegan;
		scrollLayerAccessories.OnICCScrollDragMoved 		-= ICC_ScrollLayer_OnScrollDragMoved;
		scrollLayerAccessories.OnICCScrollDragEnd 			-= ICC_ScrollLayer_OnScrollDragEnd;
		scrollLayerAccessories.OnICCScrollWillEnd 			-= ICC_ScrollLayer_OnICCScrollWillEnd;
		scrollLayerAccessories.OnICCScrollDidTap 			-= ICC_ScrollLayer_OnICCScrollDidTap;
		scrollLayerAccessories.OnICCScrollDidTapOnGameObject-= ICC_ScrollLayer_OnICCScrollDidTapOnGameObject;	
	}
	#endregion
	
	#region ICC Scroll Layer Delegate Functions
	/// <summary>
	/// Leaves the shelf accessory in place and works on a copy. The original's position is stored
	/// as shelfPosition and the original is marked as dragging. The copy moves under Icky at the
	/// same spot with its collider off and z at ICC_Constants.Z_POS_ACCESSORIES (-300). It is then
	/// handed to the accessories handler as accessoryToAdd and tweened to unit scale over 0.5
	/// seconds.
	/// </summary>
	private ICC_Accessory SetupAccessory(ICC_Accessory accessory)
	{
		ICC_SoundManager.SharedInstance.PlaySoundWithName(ICC_Constants.SOUND_SELECT2);
		accessory.shelfPosition = accessory.transform.position;
		
		var accessoryCopy = accessory.GetCopy();
		accessory.BeginDragging();
		accessoryCopy.transform.parent = gameLayer.icky.transform;
		accessoryCopy.transform.position = accessory.transform.position;
		accessoryCopy.collider.enabled = false;
		RU_Helper.UpdateLocalZ(accessoryCopy.gameObject, ICC_Constants.Z_POS_ACCESSORIES);
		
		gameLayer.icky.accessoriesHandler.accessoryToAdd = accessoryCopy;
		iTween.ScaleTo(accessoryCopy.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.5f);
		return accessoryCopy;
	}
	
	private void ICC_ScrollLayer_OnICCScrollDragBegan(ICC_ScrollLayer scrollLayer, Vector2 location, ICC_Page onPage)
	{
		// Both cupboard colliders are off while the object under the touch is picked, and they are
		// switched back on afterwards whether or not an accessory was found.
		EnableCupboardColliders(false);
		var onObject = ICC_ScrollLayer.PickObject(location);	
		ICC_Accessory accessory = null;		
		if (onObject != null) 
		{		
			accessory = onObject.GetComponent(typeof(ICC_Accessory)) as ICC_Accessory;
			// An accessory already being dragged is skipped, so a single drag never spawns a
			// second copy.
			if(accessory != null && !accessory.isDragged)
			{
				SetupAccessory(accessory);	
			}
		}
		EnableCupboardColliders(true);
	}
	
	private void ICC_ScrollLayer_OnICCScrollWillEnd(ICC_ScrollLayer scrollLayer, ICC_Page onPage, ICC_ScrollLayer.ICCScrollDirection direction)
	{
		ICC_SoundManager.SharedInstance.PlaySoundWithName(ICC_Constants.SOUND_SWOOSH1);
	}
	
	/// <summary>
	/// Moves and drops go to the accessories handler, which works on the copy stored as
	/// accessoryToAdd.
	/// </summary>
	private void ICC_ScrollLayer_OnScrollDragMoved(ICC_ScrollLayer scrollLayer, Vector2 location, ICC_Page onPage)
	{
		// Call Icky Accessories handler func to handle the touch moved.
		gameLayer.icky.accessoriesHandler.HandleTouchMovedAtLocation(location);
	}
	
	private void ICC_ScrollLayer_OnScrollDragEnd(ICC_ScrollLayer scrollLayer, Vector2 location, ICC_Page onPage)
	{
		gameLayer.icky.accessoriesHandler.HandleTouchEndAtLocation(location);
	}
	
	private void ICC_ScrollLayer_OnICCScrollDidTap(ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage)
	{
		// A tap switches the cupboard collider off, and the tap-on-object handler switches it back
		// on at its end.
		spriteCupboard.collider.enabled = false;
	}
	
	private void ICC_ScrollLayer_OnICCScrollDidTapOnGameObject(ICC_ScrollLayer scrollLayer, GameObject onObject)
	{
		if(onObject != null)
		{
			var accessory = onObject.GetComponent(typeof(ICC_Accessory)) as ICC_Accessory;
			if(accessory != null && !accessory.isDragged)
			{
				var accessoryCopy = SetupAccessory(accessory);
				// A tap skips dragging: the pending accessoryToAdd is cleared and the copy is
				// added straight away.
				gameLayer.icky.accessoriesHandler.accessoryToAdd = null;
				gameLayer.icky.accessoriesHandler.AddAccessory(accessoryCopy);
			}
		}
		spriteCupboard.collider.enabled = true;
	}
	#endregion
	
	#region Public Functions
	public void EnableAccessoriesScrolllayerCollider()
	{
		// Only a BoxCollider is affected, and the call sets its enabled flag to false.
		var boxColliderAcessoriesView = scrollLayerAccessories.gameObject.collider as BoxCollider;
		if(boxColliderAcessoriesView != null)
		{
			boxColliderAcessoriesView.enabled = false;
		}
	}
	
	/// <summary>
	/// Showing reuses an existing mask or requests a capture, widens the cupboard sprite's collider
	/// to 2.3 on x and turns on interaction 0.1 seconds later. Hiding turns off touch and the layer
	/// collider, destroys the mask so the next showing captures a fresh one, and narrows the
	/// collider to 1.
	/// </summary>
	public void SetupCupboardForVisibility(bool visible)
	{
		if(visible)
		{
			if(spriteMask == null)
			{
				CreateMask();
			}
			else
			{
				spriteMask.SetActive(true);
			}
			BoxCollider boxColliderCupboardSprite = spriteCupboard.collider as BoxCollider;
			boxColliderCupboardSprite.size = new Vector3(2.3f, boxColliderCupboardSprite.size.y, boxColliderCupboardSprite.size.z);
		 	Invoke("EnableCupboardInteraction", 0.1f);		
		}
		else
		{
			scrollLayerAccessories.isTouchEnabled = false;
			scrollLayerAccessories.collider.enabled = false;
			
			DestroyObject(spriteMask);
			spriteMask = null;
			
			BoxCollider boxColliderCupboardSprite = spriteCupboard.collider as BoxCollider;
			boxColliderCupboardSprite.size = new Vector3(1, boxColliderCupboardSprite.size.y, boxColliderCupboardSprite.size.z);
		}
	}
	
	/// <summary>
	/// Hides the mask rather than destroying it, so a later showing can reactivate it without a new
	/// capture.
	/// </summary>
	public void RemoveMask()
	{
		if(spriteMask != null)
		{
			scrollLayerAccessories.ShowOnlyCurrentPage();
			spriteMask.SetActive(false);
		}
	}
	
	/// <summary>
	/// Only shelf row 0 looks up a page; rows 1 and 2 and any other value find no page, so nothing
	/// is restored. Every item on the page must carry ICC_Accessory, and each one whose page index
	/// matches has its dragging ended.
	/// </summary>
	public void RestoreAccoryWithPageInfo(ICC_PageInfo pageInfo)
	{
		ICC_Page pageForShelf = null;
		switch (pageInfo.shelfRow) 
		{
		case 0:
			pageForShelf = scrollLayerAccessories.GetPageWithNo(pageInfo.pageNo);
			break;
		case 1:
			break;
		case 2:
			break;
		default:
			break;
		}
		if(pageForShelf != null)
		{
			var itemsInPage = pageForShelf.items;
			foreach(GameObject item in itemsInPage)
			{
				var accessory = (ICC_Accessory)item.GetComponent(typeof(ICC_Accessory));
				if(accessory.pageInfo.index == pageInfo.index)
				{
					accessory.EndDragging();
				}
			}
		}
	}
	
	/// <summary>
	/// Both queries pass the scroll layer's state straight through.
	/// </summary>
	public bool IsSliding()
	{
		if(scrollLayerAccessories.IsSliding())
		{
			return true;
		}
		return false;
	}
	
	public bool IsAccessoryDragging()
	{
		if(scrollLayerAccessories.isDragging())
		{
			return true;
		}
		return false;
	}
	#endregion
}
