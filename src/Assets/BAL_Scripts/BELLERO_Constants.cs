// Constants and value helpers of the BELLERO games (written for Drawing Shapes' data manager, which reads its numbers through it).
using UnityEngine;
using System.Collections;

public class BELLERO_Constants {

	// Resources folders of Shape Sort By Size (the stairway game).
	public static string _soundsPath = "ShapeSortBySize/Sounds/";
	public static string _prefabsPath = "ShapeSortBySize/Prefabs/";
	public static string _pinataPath = "ShapeSortBySize/Textures/Pinata/";
	public static string _giftPath = "ShapeSortBySize/Textures/Gifts/";
	public static string _stonesTexturePath = "ShapeSortBySize/Textures/Stones/";
	public static string _ollyTexturesPath = "ShapeSortBySize/Textures/Olly/";
	public static string _pillarPath = "ShapeSortBySize/Textures/Pillar/";
	public static string _refPath = "ShapeSortBySize/Textures/Referent/";
	public static string _pillarLabelsPath = "ShapeSortBySize/Textures/Labels/";

	/// <summary>
	/// Get value as int
	/// </summary>
	public static int GetAsInt(object theObject)
	{
		if (theObject == null)
		{
			return 0;	
		}
		if (theObject.GetType() == typeof(int))
		{
			return (int)theObject;
		}
		if (theObject.GetType() == typeof(long))
		{
			return (int)(long)theObject;
		}
		if (theObject.GetType() == typeof(float))
		{
			return (int)(float)theObject;
		}
		if (theObject.GetType() == typeof(double))
		{
			return (int)(double)theObject;
		}
		return (int)theObject;
	}
	
}
