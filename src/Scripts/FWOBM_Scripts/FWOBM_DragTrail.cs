using UnityEngine;

// On "FWOBM_DragTrail": the trail that follows the finger when the child slashes over the sea; a bubble being
// dragged turns it off until the drag ends.
public class FWOBM_DragTrail : MonoBehaviour
{
	private bool trailEnabled = true;

	void OnEnable()
	{
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
	}

	void OnDisable()
	{
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
	}

	void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		if (trailEnabled == false)
			return;
		Vector3 worldPos = Camera.main.ScreenToWorldPoint(fingerPos);
		transform.position = new Vector3(worldPos.x, worldPos.y, -90);
		renderer.enabled = true;
	}

	void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
	{
		renderer.enabled = false;
	}

	public void cancelDragTrail()
	{
		trailEnabled = false;
		renderer.enabled = false;
	}

	public void enableDragTrail()
	{
		trailEnabled = true;
	}
}
