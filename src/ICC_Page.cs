using UnityEngine;
using System.Collections;

/// <summary>
/// A page is a layer whose items are parented under it. Every entry in items must be a GameObject,
/// because each one is cast without a check.
/// </summary>
public class ICC_Page : ICC_Layer {
	
	public ArrayList items;
	public int pageNo;
	public static ICC_Page CreatePage()
	{
		GameObject pageContainer = new GameObject("ICC_Page");
		ICC_Page page = pageContainer.AddComponent<ICC_Page>();
		
		return page;
	}
	
	public static ICC_Page CreatePageWithItems(ArrayList pageItems)
	{
		ICC_Page page = ICC_Page.CreatePage();
		// The caller's list is assigned as is, not copied.
		page.items = pageItems;
		page.setupPage();
		return page;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void setupPage()
	{
		for (int itemsIndex=0; itemsIndex<items.Count; itemsIndex++) {
			GameObject item = (GameObject)items[itemsIndex];
			
			//parent the item to the cocos2d layer
			item.transform.parent = transform;
		}
	}
	
	public void ArrangeItemsInRowsAndCols(int rows, int cols, bool isYInverted=true)
	{
		int count = items.Count;
		
		// Margins are 8% of the page size. For example, width 800 gives MARGIN_X 64. With 3 cols,
		// paddingX = 800 - 64*4 = 544, so each cell is about 181 wide.
		float MARGIN_X = width*0.08f;
		float MARGIN_Y = height*0.08f;
		
		int startY = (isYInverted ? height : 0);
		
		//calculating where to put the items evenly
		float paddingX = width-(MARGIN_X*(cols+1));
		float newX = paddingX/cols; 
		
		float paddingY = height-(MARGIN_Y*(rows+1));
		float newY = paddingY/rows; 
		
		float moveX = 0;
		float lastY = MARGIN_Y + (newY/2);
		if(isYInverted)
		{
			lastY = startY - (MARGIN_Y + newY) - 320;
		}
		
		for(int i=1;i<=count;i++)
		{
			GameObject item = (GameObject)items[i-1];

			float scaleX;
			float scaleY;
			scaleX = newX/item.renderer.bounds.size.x;
			scaleY = newY/item.renderer.bounds.size.y;
			// The tighter axis wins so the item fits its cell. The cap at 1 means items are shrunk
			// but never enlarged.
			float scale = Mathf.Min(scaleX,scaleY);
			if (scale>1.0f) {
				scale = 1.0f;
			}
			item.transform.localScale = new Vector3 (scale ,scale,1);
			
			
			// reset x and y values of we have crossed our size of screen
			if (moveX+MARGIN_X+newX>width) {
				moveX = 0;
				
				//check if we are flipping the dimentions
				if (isYInverted) {
					lastY -= MARGIN_Y + newY; //change directions || +newY won't be applicable here
				} else {
					lastY += MARGIN_Y + newY; //change directions || +newY will also be applicable here
				}
				
			}
			
			Vector3 point = new Vector3(newX/2 + moveX + MARGIN_X,
										lastY + item.renderer.bounds.size.y/2,
										item.transform.position.z);
			item.transform.localPosition = point;

			//prepare for next item
			moveX += newX+MARGIN_X;
		}
	}
	
	/// <summary>
	/// The ray goes up to 1000 units from the main camera. It returns null when nothing with a
	/// collider is hit.
	/// </summary>
	public GameObject GetItemAtLocation(Vector3 location)
	{
		Ray ray = Camera.main.ScreenPointToRay(location);
		RaycastHit hit;
		
		//need to catch all items in scene, coz concept is, we can also scroll any page while ICC_Layer and we can go to different pages
		//and see particular items per page, so we don't want to restrict scope to the page
		if(Physics.Raycast(ray, out hit, 1000))
		{
			if (hit.transform.gameObject != null) {
				Debug.Log ("Found: "+hit.transform.gameObject.name);
				return hit.transform.gameObject;
			}
		}
		
		Debug.Log("No Item found");
		return null;
	}
	
	
}
