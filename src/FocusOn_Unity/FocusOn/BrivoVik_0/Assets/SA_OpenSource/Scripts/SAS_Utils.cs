using UnityEngine;

public static class SAS_Utils 
{
	public static float VIDEO_WIDTH  = 1365;
	public static float VIDEO_HEIGHT = 800;

	public static int FingerIndex { set; get; }
	public static bool TouchesEnalbed {set; get;}
	
	// This flag is used to determine whether the App is currently in the tracing(i.e. the first phrase mode in Application).
	public static bool IsPlaying{set; get;}

	public static bool IsGuidePhrase{set; get;}

	// Object in scene which is currently selected.
	public static GameObject SelectedObject { set; get; }

	/// <summary>
	/// Converts ObjC to unity position for nick nack.
	/// In some cases the scale for nicknacks should be different than the others so this is 
	/// a special conversion.
	/// </summary>
	/// <returns>The to unity position for nick nack.</returns>
	/// <param name="position">Position.</param>
	public static Vector3 ToUnityPositionForNickNack(this float position)
	{
		// Only x comes from the input; y and z are fixed constants.
		float xTransform = position + SAS_Constants.XOffset_ToConvert_IOSPosToAndroid;
		float yTransform = SAS_Constants.Temp_NickNackPosition_Y;
		float zTransform = SAS_Constants.Temp_NickNackPosition_Z;
		
		return new Vector3(xTransform, yTransform, zTransform);
	}
	
	public static bool IsTryingMultiTouch(this int _fingerIndex)
	{
		// True when this finger differs from the one stored in FingerIndex.
		return _fingerIndex != FingerIndex;
	}
}
