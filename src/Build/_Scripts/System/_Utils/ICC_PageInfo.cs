using UnityEngine;

public class ICC_PageInfo {

	public int pageNo;
	public int index;
	public int shelfRow;
	// Use this for initialization
	public ICC_PageInfo()
	{
		pageNo = -1;
		index = -1;
		shelfRow = -1;
	}
}
