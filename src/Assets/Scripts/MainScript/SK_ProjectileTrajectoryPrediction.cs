using UnityEngine;

// The sling's predicted flight path: the pull the game controller measures, and whether the path is shown.
public class SK_ProjectileTrajectoryPrediction : MonoBehaviour
{
	public static Vector3 startingVelocity;
	public static bool enablePrediction;
	public static bool createTwangEnabled;
	public static bool touchesEnabled;
}
