/*
 * Runs the gargle step by hiding and showing its objects, shifting them 2000 units along x from
 * the positions recorded at start. Tapping the gargle hides it, tells the video, and brings the
 * bubble back 4 s later. Tapping the bubble tells the video and hides the bubble. It then restores
 * blinking at 3.5 s and brings the gargle back at 4 s.
 */
using UnityEngine;

public class IckyBrushTime_Gargle : MonoBehaviour
{
	IckyBrushTime_GameController mainControllerScript;

	public GameObject gargleObj;
	
	public GameObject burstBubble;
	public GameObject toothPasteCollider;

    /// <summary>
    /// On-screen home positions recorded in Start, restored by the show methods.
    /// </summary>
    Vector3 gargleObjPos;
	
	Vector3 burstBubblePos;
	

	void Start ()
	{
        mainControllerScript = Camera.main.GetComponent("IckyBrushTime_GameController") as IckyBrushTime_GameController;
        
		// Positions must be stored before moveBubbleObjects runs, or the off-screen spot would be
		// saved as home.
		burstBubblePos = burstBubble.transform.position;
		gargleObjPos = gargleObj.transform.position;
		
		moveBubbleObjects();		
	}
	
	public void showBubbleObjects()
	{
		burstBubble.transform.position = burstBubblePos;
	}
	
	public void moveBubbleObjects()
	{
		// A bubble at (0, -100, -50) moves to (2000, -100, -50).
		Vector3 moveOut = new Vector3(burstBubblePos.x + 2000,burstBubblePos.y,burstBubblePos.z);
		
		burstBubble.transform.position = moveOut;
	}
	
	public void showGargleObjects()
	{
		gargleObj.transform.position = gargleObjPos;
        // The toothpaste collider follows the gargle: x 250 when shown, x 1000 when hidden.
        toothPasteCollider.transform.position = new Vector3(250f, -250f, -120f);
	}
	
	public void moveGargleObjects()
	{
		Vector3 moveOut = new Vector3(gargleObjPos.x + 2000,gargleObjPos.y,gargleObjPos.z);
		
		gargleObj.transform.position = moveOut;
        toothPasteCollider.transform.position = new Vector3(1000f, -250f, -120f);
	}
	
	void OnEnable()
	{
		//register to events
		FingerGestures.OnTap += FingureGestures_OnTap;
	}
	
	void OnDisable()
	{
		//unregister events
		FingerGestures.OnTap -= FingureGestures_OnTap;
	}
	
	void FingureGestures_OnTap(Vector2 fingerPos, int tapCount)
	{		
		GameObject selectedObj = PickObject(fingerPos);
		
		
		if (selectedObj == null)
		{	return;
		}
		if (selectedObj == gargleObj)
		{	
			moveGargleObjects();
			IckyBrushTime_Video ickyVideo = mainControllerScript.ickyVideo.GetComponent("IckyBrushTime_Video") as IckyBrushTime_Video;
			ickyVideo.gargleTapped();
			
			// Invoked by name, so the method name must stay in step with this string.
			Invoke("showBubbleObjects",4.0f);
		}
		else if(selectedObj == burstBubble)
		{
			
			IckyBrushTime_Video ickyVideo = mainControllerScript.ickyVideo.GetComponent("IckyBrushTime_Video") as IckyBrushTime_Video;
			ickyVideo.gargleMouthTapped();
			
			moveBubbleObjects();
			
			Invoke("showGargleObjects",4.0f);
			
			// Blinking resumes at 3.5 s, just before the gargle reappears at 4 s.
			Invoke("temp1",3.5f);
		}
		
	}

	void temp1()
	{
		IckyBrushTime_Video ickyVideo = mainControllerScript.ickyVideo.GetComponent("IckyBrushTime_Video") as IckyBrushTime_Video;
		ickyVideo.normalBlinkingState();
	}
	
	
	/// <summary>
	/// A Vector2 argument converts to this Vector3 with z 0.
	/// </summary>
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
