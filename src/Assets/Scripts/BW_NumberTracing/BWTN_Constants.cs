// Bee World Number Tracing's constants: its Resources folders, the tracing tolerances,
// and the path points of its data ("{x,y}" in 1024x768 screen points) as world positions - the same sums as TLCConstants'.
using UnityEngine;

public class BWTN_Constants {
	public static string _SOUNDS = "BW_NumberTracing/Sounds/";
	public static string _prefabs = "BW_NumberTracing/Prefabs/";
	public static string _sprites = "BW_NumberTracing/Sprites/";

	public static float distanceAllowed = TLCConstants.distanceAllowed;
	public static float distanceAllowedForEndingPoints = TLCConstants.distanceAllowedForEndingPoints;

	public static Vector3 unityPosition(Vector2 _position) {
		return TLCConstants.unityPosition(_position);
	}

	// A point of the number's path, moved along x by its subpart's offset.
	public static Vector2 positionFromString(string _position, float xOffset) {
		Vector2 position = TLCConstants.positionFromString(_position);
		position.x += xOffset;
		return position;
	}
}
