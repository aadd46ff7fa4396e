using UnityEngine;

// The sling's left band: the quadrant it is pulled into and whether it is drawn.
public class SK_SLeftHandController : MonoBehaviour
{
	public static int slingDrawingQuadrant;
	public static bool isToDraw;
	public static bool touchesEnabled;
}
