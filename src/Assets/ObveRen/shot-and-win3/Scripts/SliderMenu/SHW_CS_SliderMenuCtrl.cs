using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SHW_CS_SliderMenuCtrl : MonoBehaviour
{
	public static ICC_ScrollLayer CreateScrollLayerForStickers(ArrayList stickersList)
	{
		ArrayList stickerList =  stickersList;
		int itemsPerRow = 4;
		int itemsPerCol = 3;
		int pageNo = 0;
		
		List<ICC_Page> pages = new List<ICC_Page>();
		ICC_Page pag;
		
		// This consumes the passed list by removing icons from the front, so the caller's
		// ArrayList is empty afterwards. Each page takes up to 12 icons (4 by 3), e.g. 30 icons
		// give pages of 12, 12 and 6. An empty list gives no pages.
		while (stickerList.Count > 0)
		{
			ArrayList newstickerList = new ArrayList();
			for (int j=0; j< (itemsPerRow*itemsPerCol) && stickerList.Count > 0; j++)
			{
				GameObject icon = (GameObject)stickerList[0];
				stickerList.RemoveAt(0);
				
				// Create or add PageInfo for the object/GameObject's node
				ICC_PageInfo objPageInfoObj = new ICC_PageInfo();
				
				// Assign shelfRow of the page as location TOP(0)
				objPageInfoObj.shelfRow = 0;
				
				// Add the pageNo as pageNo
				objPageInfoObj.pageNo = pageNo+1;

				//assign some key
				objPageInfoObj.index = j;
				objPageInfoObj = null;
				
				// Hold the sticker icons for each page
				newstickerList.Add(icon);		
			}
			pag = ICC_Page.CreatePageWithItems(newstickerList);
			pag.width = 520;
			pag.height = 712;
			pag.ArrangeItemsInRowsAndCols(itemsPerRow, itemsPerCol,true);
			newstickerList = null;
			pages.Add(pag);
			pag = null;
			pageNo++;
		}
		
		ICC_ScrollLayer PagesLayer = ICC_ScrollLayer.CreateScrollLayer("Stickers", pages.ToArray (), 1024, 812,
		                                                               Vector3.zero, ICC_ScrollLayer.ICCScrollType.kICCScrollTypeInfiniteHorizontal, 300);
		PagesLayer.minimumTouchLengthToSlide=0f;
		PagesLayer.pageChangeSpeed=0.1f;
		
		return PagesLayer;
	}
}
