using UnityEngine;

// Where the pulled ammo sits in the sling.
public class SK_StartPositionController : MonoBehaviour
{
	public static Vector3 startPosition;
}
