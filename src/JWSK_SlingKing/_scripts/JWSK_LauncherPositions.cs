/*
 * Holds fixed sling positions, each x shifted left by the device width offset divided by 40. The
 * four Y positions sit 5 units apart; an offset of 0 gives -12.5, -7.5, -2.5 and 2.5.
 */
using UnityEngine;

public class JWSK_LauncherPositions
{

	static  Vector3 firstPos = new Vector3((-12.5f - (AGUtility.DeviceWidthOffset() / 40.0f)),-5.8f,-0.27f);
	static  Vector3 secondPos = new Vector3((-7.5f - (AGUtility.DeviceWidthOffset() / 40.0f)),-5.8f,-0.27f);
	 static Vector3 thirdPos = new Vector3((-2.5f - (AGUtility.DeviceWidthOffset() / 40.0f)),-5.8f,-0.27f);
	 static Vector3 fourthPos = new Vector3((2.5f - (AGUtility.DeviceWidthOffset() / 40.0f)),-5.8f,-0.27f);
	
	static Vector3 firstNPos = new Vector3((-12.5f - (AGUtility.DeviceWidthOffset() / 40.0f)), -5.8f, -0.27f);
	
	/// <summary>
	/// Static initializers run in text order, so these arrays must stay below the fields they copy.
	/// </summary>
	public static Vector3[] LauncherPositionsY = {firstPos, secondPos, thirdPos, fourthPos}; 
	public static Vector3[] LauncherPositionsN = {firstNPos}; //For letters per launcher = N
}
