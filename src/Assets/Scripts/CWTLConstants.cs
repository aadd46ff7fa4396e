/*
 * Static helpers that parse brace-wrapped coordinate strings into vectors and rects, offset
 * positions, and test a point against a rect.
 */
using UnityEngine;

public class CWTLConstants
{
    public static float distanceAllowed = 30;
	public static int CAT_ID = 174;
    /// <summary>
    /// Subtracts 517 from x and 350 from y, so (600, 400) becomes (83, 50, 0).
    /// </summary>
    public static Vector3 unityPosition(Vector2 _position) {
        return new Vector3(_position.x - 512 - 5, _position.y - 384 + 40 - (6), 0);
    }

    /// <summary>
    /// Strips braces and spaces, then parses with the invariant culture so a dot is always the
    /// decimal mark; "{1.5, 2}" gives (1.5, 2).
    /// </summary>
    public static Vector2 positionFromString(string _position)
    {
        string formattedString = _position.Replace("{", string.Empty);
        formattedString = formattedString.Replace("}", string.Empty);
        formattedString = formattedString.Replace(" ", string.Empty);
        string[] values = formattedString.Split(',');
        return new Vector2(float.Parse(values[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(values[1], System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Parses the same way but shifts only x and y, by 512 and 384; "{{600, 400}, {100, 50}}" gives
    /// Rect(88, 16, 100, 50).
    /// </summary>
    public static Rect rectFromString(string _rect)
    {
        string formattedString = _rect.Replace("{", string.Empty);
        formattedString = formattedString.Replace("}", string.Empty);
        formattedString = formattedString.Replace(" ", string.Empty);
        string[] values = formattedString.Split(',');
        return new Rect(float.Parse(values[0], System.Globalization.CultureInfo.InvariantCulture)-512, float.Parse(values[1], System.Globalization.CultureInfo.InvariantCulture)-384, float.Parse(values[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(values[3], System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Comparisons are strict, so points on an edge count as outside, and z is ignored.
    /// </summary>
    public static bool rectContainsVector3(Rect rect, Vector3 vec)
    {
        if (vec.x > rect.x && vec.x < rect.x+rect.width && vec.y > rect.y && vec.y < rect.y + rect.height)
        {
            return true;
        }
        return false;
    }
}
