/*
 * Tints this object's material with highlightColor while a finger is pressed on it, and sets it
 * back to opaque white on any finger up or move. The finger handlers are added in OnEnable and
 * removed in OnDisable, so only enabled objects react. A press counts when a main-camera raycast
 * hits this object, or hits its parent when hasCollider is false.
 */
using UnityEngine;

public class AGButtonStateColor : MonoBehaviour {
	
	public Color highlightColor;
	public bool hasCollider;

	void OnDisable()
	{
		FingerGestures.OnFingerDown -= FingerGesturesOnFingerDown;
		FingerGestures.OnFingerUp -= FingerGesturesOnFingerUp;
		FingerGestures.OnFingerMove -= FingerGesturesOnFingerMove;
	}
	
	void OnEnable()
	{
		FingerGestures.OnFingerDown += FingerGesturesOnFingerDown;
		FingerGestures.OnFingerUp += FingerGesturesOnFingerUp;
		FingerGestures.OnFingerMove += FingerGesturesOnFingerMove;
	}
	
	void Start () {
		// necessary
		renderer.material.shader = Shader.Find("Transparent/Unlit");
	}
	
	void FingerGesturesOnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		GameObject obj = PickObject(fingerPos);
		
		if(obj == null)
			return;
		
		// With hasCollider false, the collider sits on the parent, so a hit on the parent's
		// transform counts as a press.
		if((hasCollider && obj == this.gameObject) || (!hasCollider && obj.transform == this.gameObject.transform.parent) )
			renderer.material.color = highlightColor;
	}
	
	void FingerGesturesOnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		// Any finger up or move, on any object, clears the tint.
		renderer.material.color = new Color(1f, 1f, 1f, 1f);
	}
	
	void FingerGesturesOnFingerMove(int fingerIndex, Vector2 fingerPos)
	{
		renderer.material.color = new Color(1f, 1f, 1f, 1f);
	}
	
	GameObject PickObject(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
    	RaycastHit hit;
    	
    	if (Physics.Raycast(ray, out hit))
	        return hit.collider.gameObject;
		else
			return null;
	}
}
