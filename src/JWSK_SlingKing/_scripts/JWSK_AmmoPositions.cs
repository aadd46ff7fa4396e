using UnityEngine;

// Where the ammo waits when one launcher takes several ("One Letter Per Launcher" = N): [0] is the launcher itself,
// [1]..[4] the queue on the ground beside it.
public class JWSK_AmmoPositions
{
	public static Vector3[] AmmoPositionsN = {
		new Vector3((-12.5f - (AGUtility.DeviceWidthOffset() / 40.0f)), -5.8f, -0.27f),
		new Vector3((-10.5f - (AGUtility.DeviceWidthOffset() / 40.0f)), -8.6f, -0.27f),
		new Vector3((-9.0f - (AGUtility.DeviceWidthOffset() / 40.0f)), -8.6f, -0.27f),
		new Vector3((-7.5f - (AGUtility.DeviceWidthOffset() / 40.0f)), -8.6f, -0.27f),
		new Vector3((-6.0f - (AGUtility.DeviceWidthOffset() / 40.0f)), -8.6f, -0.27f)
	};
}
