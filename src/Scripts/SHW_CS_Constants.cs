/*
 * Holds resource folder prefixes for prefabs, sprites, sounds and animations, and converts boxed
 * numbers from loaded data to float or int.
 */
using UnityEngine;

public class SHW_CS_Constants : MonoBehaviour {
	
	public static string prefabsPath = "SHW_CustomisingByStickers/Prefabs/";
	public static string spritesPath = "SHW_CustomisingByStickers/Sprites/";
	public static string soundsPath = "SHW_CustomisingByStickers/Sounds/";
	public static string AnimationsPath = "SHW_CustomisingByStickers/Animations/";

	public static float GetAsFloat(object theObject)
	{
		if (theObject == null) 
		{
			return 0f;
		}
		
		// Unboxing needs the exact boxed type, so each branch casts to that type before
		// converting; any other type reaches the last cast and throws InvalidCastException.
		if (theObject.GetType () == typeof(int)) 
		{
			return (int)theObject;
		}
		else if (theObject.GetType() == typeof(long))
		{
			return (long)theObject;
		}
		else if (theObject.GetType() == typeof(float))
		{
			return (float)theObject;
		}
		else if (theObject.GetType() == typeof(double))
		{
			return (float)((double)theObject);
		}
		
		return (float)theObject;
	}
	
	public static int GetAsInt(object theObject)
	{
		if (theObject == null) 
		{
			return 0;
		}
		
		if (theObject.GetType () == typeof(int)) 
		{
			return (int)theObject;
		}
		else if (theObject.GetType() == typeof(long))
		{
			return (int)((long)theObject);
		}
		else if (theObject.GetType() == typeof(float))
		{
			// Float and double convert by truncating toward zero: 2.9 gives 2 and -2.9 gives -2.
			return (int)((float)theObject);
		}
		else if (theObject.GetType() == typeof(double))
		{
			return (int)((double)theObject);
		}
		
		return (int)theObject;
	}
}
