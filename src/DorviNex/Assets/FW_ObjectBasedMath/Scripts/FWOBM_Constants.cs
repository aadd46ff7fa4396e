/*
 * Holds shared static layout values: screen and bubble sizes, a bubble speed, and three vertical
 * row midpoints.
 */
using UnityEngine;

public class FWOBM_Constants : MonoBehaviour 
{
	public static float screenWidth = 1280;
	public static float screenHeight = 800;

	public static float bubbleWidth =650;
	public static float bubbleHeight= 650;
	
	public static float bubbleSpeed =1;

	/// <summary>
	/// Evaluates once at class load to 1280 × 0.02 = 25.6 (460.8 − 435.2).
	/// </summary>
	public static float yDistance = screenWidth*0.36f - screenWidth*0.34f;

	public static float yUpperMidPoint = 72.5f;
	public static float yFlatMidPoint = -85f;
	public static float yLowerMidPoint = -242.5f;

	public static float halfYLengthOfScreenForBubble = 315f;
}
