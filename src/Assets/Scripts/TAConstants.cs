using UnityEngine;

// Paths, distances and position helpers of Tracing Uppercase (Tap and Trace), on the model of TLCConstants and CWTLConstants:
// the plist points are iPad design pixels (1024x768, origin bottom left), the scene's units are pixels around the centre.
public class TAConstants
{
	public static string _PREFAB = "CWTracingABC/Prefabs/";
	public static string _SHAPE_IMAGES = "CWTracingABC/Sprites/Characters/";
	public static string _SOUNDS = "CWTracingABC/Sounds/";
	/// <summary>
	/// Distances are in design pixels.
	/// </summary>
	public static float distanceAllowed = 40;
	public static float distanceAllowedForEndingPoints = 10;
	public static int CATEGORY_ID = 172;

	// Where the upper and lower case referent letters stand; W and w are wider and stand apart.
	public static Vector3 UpperCaseReferent_POS = new Vector3(330, 250, -100);
	public static Vector3 UpperCaseReferent_POS_W = new Vector3(310, 250, -100);
	public static Vector3 LowerCaseReferent_POS = new Vector3(420, 250, -100);
	public static Vector3 LowerCaseReferent_POS_w = new Vector3(440, 250, -100);

	public static Vector3 unityPosition(Vector2 _position) {
		// Design pixels to scene units around the centre. (512, 384) maps to (0, 0), and (1024,
		// 768) maps to (512, 384).
		return new Vector3(_position.x - 512.0F, _position.y - 384.0F, 0);
	}

	/// <summary>
	/// Parses "{x, y}". For example, "{100, 200}" gives (100, 200). Braces and spaces are dropped,
	/// and numbers are parsed in the invariant culture.
	/// </summary>
	public static Vector2 positionFromString(string _position) {
		string pos = _position.Replace("{", string.Empty);
		pos = pos.Replace("}", string.Empty);
		pos = pos.Replace(" ", string.Empty);
		string[] pos_arr = pos.Split(new char[] {','});
		return new Vector2(float.Parse(pos_arr[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(pos_arr[1], System.Globalization.CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Parses "{{x, y}, {w, h}}". The origin is moved to the centre as in unityPosition, and the
	/// size is kept.
	/// </summary>
	public static Rect rectFromString(string _rect) {
		string r = _rect.Replace("{", string.Empty);
		r = r.Replace("}", string.Empty);
		r = r.Replace(" ", string.Empty);
		string[] r_arr = r.Split(new char[] {','});
		return new Rect(float.Parse(r_arr[0], System.Globalization.CultureInfo.InvariantCulture) - 512.0F, float.Parse(r_arr[1], System.Globalization.CultureInfo.InvariantCulture) - 384.0F, float.Parse(r_arr[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(r_arr[3], System.Globalization.CultureInfo.InvariantCulture));
	}

	public static bool rectContainsVector3(Rect rect, Vector3 vec) {
		// Strict comparisons: a point exactly on an edge is outside.
		if (vec.x > rect.x && vec.x < rect.x + rect.width && vec.y > rect.y && vec.y < rect.y + rect.height) {
			return true;
		}
		return false;
	}
}
