// The in-game top menu of landscape games whose camera spans the whole screen width (on the Main Camera): AGTopMenu, with
// its buttons at the corners of the full-width camera.
using UnityEngine;

public class AGTopMenuFullCamera : AGTopMenu
{
	protected override Vector2 MenuCorner()
	{
		return new Vector2(AGUtility.LandscapeUnityWidthWithFullCamera() / 2f - 42f, 342f);
	}
}
