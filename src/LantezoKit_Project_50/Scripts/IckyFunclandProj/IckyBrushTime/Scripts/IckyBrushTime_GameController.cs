/*
 * Sets portrait orientation while enabled and landscape when disabled. It clears the gray image
 * away after one second. It forwards gargle and bubble show and hide calls to the gargle script
 * found on burstBubble.
 */
using UnityEngine;

public class IckyBrushTime_GameController : MonoBehaviour
{	
	/// <summary>
	/// Other scripts read this to reach the video component.
	/// </summary>
	public GameObject ickyVideo;	
	public GameObject burstBubble;
	public GameObject gargle;
	public GameObject grayImage;

	IckyBrushTime_Gargle burstBubbleScript;
	IckyBrushTime_ToothPaste toothPasteScript;
	

	void Start ()
	{
		// The forwarding methods below depend on this lookup, so they need Start to have run.
		burstBubbleScript = burstBubble.GetComponent("IckyBrushTime_Gargle") as IckyBrushTime_Gargle;
		Invoke("moveBackGrey",1.0f);
		
	}
	
	void Update ()
	{
		
	}

	void moveBackGrey()
	{
		// z 1000 pushes the gray image far behind the scene.
		grayImage.transform.position = new Vector3(0,0,1000);
	}
	
	void OnEnable()
	{
		//register to events
		FingerGestures.OnTap += FingureGestures_OnTap;
		
		AGUtility.setOrientationPortrait();
	}

	void OnDisable()
	{
		//unregister events
		FingerGestures.OnTap -= FingureGestures_OnTap;
		AGUtility.setOrientationLandscape();
	}

	/// <summary>
	/// Calls moveGargleObjects, which hides the gargle; the next method calls showGargleObjects,
	/// which shows it.
	/// </summary>
	public void showGargleFuncObjects()
	{
		burstBubbleScript.moveGargleObjects();
	}
	
	public void moveGargleFuncObjects()
	{
		burstBubbleScript.showGargleObjects();
	}	

	public void showBubbleObjects()
	{
		burstBubbleScript.showBubbleObjects();
	}
	
	public void moveBubbleObjects()
	{
		burstBubbleScript.moveBubbleObjects();
	}	
	
	
	/// <summary>
	/// Picks the tapped object and does nothing further.
	/// </summary>
	void FingureGestures_OnTap(Vector2 fingerPos, int tapCount)
	{		
		GameObject selectedObj = PickObject(fingerPos);
		
		if (selectedObj == null)
		{	return;
		}
	}
	
	GameObject PickObject(Vector3 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 10000))
		{
			return hit.collider.gameObject;		
		}
		return null;
	}
	
	/// <summary>
	/// Returns where the camera ray meets the z = 0 plane.
	/// </summary>
	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		float t = -ray.origin.z / ray.direction.z;
		
		return ray.GetPoint(t);
	}
}
