/*
 * Parses a plist file into a hashtable. Per-level data is read by index from "wireframes", the
 * frame-name table from "shapes", and the menu list from "menu".
 */
using UnityEngine;
using System.Collections;


public class SHW_Parser  {
	
	Hashtable _plistDataTable;
	public SHW_Parser(string plistPath)
	{
		_plistDataTable = new Hashtable();
		if(PListManager.ParsePListFile(plistPath, ref _plistDataTable))
		{
		}
	}
	public Hashtable GetDataForLevelNumber(int levelNumber)
	{
		ArrayList wireFrameData = _plistDataTable["wireframes"] as ArrayList;
		Hashtable levelData = wireFrameData[levelNumber] as Hashtable;
		return levelData;
	}
	
	
	public Hashtable GetShapeFrameNames()
	{
		return _plistDataTable["shapes"] as Hashtable;
	}
	public ArrayList GetDataForMenu()
	{
		ArrayList levelData =_plistDataTable["menu"] as ArrayList;
		//remove the shape until it's ready
		levelData.RemoveRange(16,levelData.Count-16);//16 = index
		return levelData;
	}
}
