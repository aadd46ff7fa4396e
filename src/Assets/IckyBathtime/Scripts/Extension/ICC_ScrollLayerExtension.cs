/*
 * Extension methods that treat the first entry of a page's item list as its current object,
 * returning that GameObject or its ICC_Cloth component, and layer wrappers that apply this to the
 * page GetCurrentPage returns.
 */
using System.Collections;
using UnityEngine;

public static class ICC_ScrollLayerExtension
{	
	public static ICC_Cloth GetCurrentCloth(this ICC_Page page)
	{
		ArrayList items = page.items;
		
		if(items.Count > 0)
		{
			GameObject item = (GameObject)items[0];
			// GetComponent gives null when no ICC_Cloth is attached, and an empty list also gives
			// null.
			ICC_Cloth cloth = (ICC_Cloth)item.GetComponent(typeof(ICC_Cloth));
			
			return cloth;
		}
		
		return null;
	}
	public static GameObject GetCurrentObject(this ICC_Page page)
	{
		ArrayList items = page.items;
		
		if(items.Count > 0)
		{
			GameObject item = (GameObject)items[0];
			return item;
		}
		
		return null;
	}	
	
	public static ICC_Cloth GetCurrentClothOfCurrentPage(this ICC_ScrollLayer layer)
	{
		ICC_Page currentPage = layer.GetCurrentPage();
		return currentPage.GetCurrentCloth();
	}
	public static GameObject GetCurrentObjectOfCurrentPage(this ICC_ScrollLayer layer)
	{
		ICC_Page currentPage = layer.GetCurrentPage();
		return currentPage.GetCurrentObject();
	}
	
	
}
