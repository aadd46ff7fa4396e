/*
 * Holds the resource folder paths used to load the drawing-shape sprites, prefabs and sounds, plus
 * two helpers that turn a boxed number into a float or an int. The paths are relative folder
 * prefixes, so callers append a file name to them.
 */
using UnityEngine;

public class SHW_DS_Constants{
	
	public static string _bucketsPath = "SHW_DrawingShapes/Sprites/Buckets/";
	public static string _brushesPath = "SHW_DrawingShapes/Sprites/Paint-brushes/";
	public static string _colorObjPath = "SHW_DrawingShapes/Prefabs/ColorParent";
	public static string _newColorObjPath = "SHW_DrawingShapes/Prefabs/NewColor";
	public static string _newColorSelPath = "SHW_DrawingShapes/Prefabs/ColorSelState";
	public static string _newColorImagesPath = "SHW_DrawingShapes/Sprites/New-colors/";
	public static string _optionsImagesPath = "SHW_DrawingShapes/Sprites/Options/";
	public static string _prefabsPath = "SHW_DrawingShapes/Prefabs/";
	public static string _soundsPath = "SHW_DrawingShapes/Sounds/";

	//shapes
	public static string _Shapes_1_10 = "SHW_DrawingShapes/Sprites/Wireframes/Shapes-1-10/";
	public static string _Shapes_1_10_Text = "SHW_DrawingShapes/Sprites/Wireframes-text/Shapes-1-10/";
	public static string _Shapes_Menu_Icons = "SHW_DrawingShapes/Sprites/Main-Menu/Icons/";

	/// <summary>
	/// A null object returns 0; otherwise the exact runtime type picks the cast, so a boxed double
	/// 1.5 comes back as 1.5f.
	/// </summary>
	public static float GetAsFloat(object theObject)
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
			return (long)theObject;
		}
		if (theObject.GetType() == typeof(float))
		{
			return (float)theObject;
		}
		if (theObject.GetType() == typeof(double))
		{
			return (float)(double)theObject;
		}
		return (float)theObject;
	}
	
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
