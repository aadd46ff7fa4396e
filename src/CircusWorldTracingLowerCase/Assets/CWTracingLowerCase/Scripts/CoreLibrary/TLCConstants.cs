/*
 * Holds the resource paths and tuning numbers for lowercase tracing. It also parses brace-wrapped
 * coordinate strings such as "{x, y}" into Unity vectors and rectangles, moving them by -512 on x
 * and -384 on y.
 */
using UnityEngine;
public class TLCConstants {
    public static string _PREFAB = "CWTracingLowerCase/Prefabs/";
    public static string _SHAPE_IMAGES = "CWTracingLowerCase/Sprites/Characters/";
    public static string _Alphabets_Object = "CWTracingLowerCase/Sprites/Objects/";
    public static string _SOUNDS = "CWTracingLowerCase/Sounds/";
    public static string _EmptyCanvas = "CWTracingLowerCase/Sprites/emtpyTracing";//images for emty canvas
public static float distanceAllowed = 40;
public static float OFFSET_HANDLE_TRACING_SLICE_ISSUE = 0;
public static float distanceAllowedForEndingPoints = 10;
public static int CAT_ID = 173;
public static int MAX_WRONGS_ALLOWED = 5;
public static int MAX_QUESTIONS_IN_GAMELOOP = 3;
/// <summary>
/// Computed once, when the class is first used, from AGUtility.DeviceHeightOffset().
/// </summary>
public static float UPPERFRILL_POSITION_Y = 369 - AGUtility.DeviceHeightOffset();
public static string PROGRESSION_DATA = "Progression/LowerCaseTracing/TracingLowerCaseData";




	public static Vector3 unityPosition(Vector2 _position) {
		// Example: (600, 400) becomes (88, 16, 0).
		return new Vector3(_position.x - 512.0F, _position.y - 384.0F, 0);
	}

	public static Vector2 positionFromString(string _position) {
		
		
		// Braces and spaces are stripped first, so "{ 600, 400 }" becomes "600,400" before the
		// split.
		string pos = _position.Replace("{", string.Empty);
		pos = pos.Replace("}", string.Empty);
		pos = pos.Replace(" ", string.Empty);
		
		
		string[] pos_arr = pos.Split(new char[] {','});
		
		// The invariant culture makes a decimal point parse the same on any device locale. Input
		// with fewer than two parts throws on the array index.
		return new Vector2(float.Parse(pos_arr[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(pos_arr[1], System.Globalization.CultureInfo.InvariantCulture));
	}
    
    public static Rect rectFromString(string _rect) {
		
		string r = _rect.Replace("{", string.Empty);
        r = r.Replace("}", string.Empty);
        r = r.Replace(" ", string.Empty);
		
		string[] r_arr = r.Split(new char[] {','});
		
		// Example: "{{100,200},{50,30}}" strips to "100,200,50,30" and gives Rect(-412, -184, 60,
		// 40). The origin is shifted like unityPosition, and both width and height grow by 10.
		return new Rect(float.Parse(r_arr[0], System.Globalization.CultureInfo.InvariantCulture) - 512.0F, float.Parse(r_arr[1], System.Globalization.CultureInfo.InvariantCulture) - 384.0F, float.Parse(r_arr[2], System.Globalization.CultureInfo.InvariantCulture) + 10, float.Parse(r_arr[3], System.Globalization.CultureInfo.InvariantCulture) + 10);
	}
    
    public static bool rectContainsVector3(Rect rect, Vector3 vec) {
        // The comparisons are strict, so a point lying exactly on an edge counts as outside.
        if (vec.x > rect.x  && vec.x < rect.x + rect.width &&
             vec.y > rect.y  && vec.y < rect.y + rect.height) {
            return true;
        }
        return false;
    }
}
