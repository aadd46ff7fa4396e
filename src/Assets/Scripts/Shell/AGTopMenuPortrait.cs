// The in-game top menu of portrait games (on the Main Camera): AGTopMenu's home button (tap: home screen, hold: parents'
// dashboard) and world button at the top of the 768x1024 camera, without the child's picture.
using UnityEngine;

public class AGTopMenuPortrait : AGTopMenu
{
	protected override void Awake()
	{
	}

	protected override Vector2 MenuCorner()
	{
		return new Vector2(384f - 42f, 512f - 42f);
	}
}
