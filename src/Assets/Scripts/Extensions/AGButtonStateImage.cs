/*
 * Swaps this object's texture for one loaded from Resources while a finger is pressed on it, and
 * restores the texture captured in Start on any finger up or move. Handlers are added in OnEnable
 * and removed in OnDisable, so only enabled objects react. Hit testing casts a ray from the main
 * camera, matching this object or, when hasCollider is false, its parent.
 */
using UnityEngine;

public class AGButtonStateImage : MonoBehaviour {
	
	public string imagePath;
	public bool hasCollider;
	private Texture2D originalTexture;
	private Texture2D pressedTexture;
	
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
		pressedTexture = Resources.Load(imagePath) as Texture2D;
		// The starting texture is kept here so up and move events can restore it.
		originalTexture = this.gameObject.renderer.material.mainTexture as Texture2D;
	}
	
	void FingerGesturesOnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		GameObject obj = PickObject(fingerPos);
		
		if(obj == null)
			return;
		
		// Without its own collider, the button counts a hit on its parent as a press.
		if((hasCollider && obj == this.gameObject) || (!hasCollider && obj.transform == this.gameObject.transform.parent) )
			this.gameObject.renderer.material.mainTexture = pressedTexture;
	}
	
	void FingerGesturesOnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		this.gameObject.renderer.material.mainTexture = originalTexture;
	}
	
	void FingerGesturesOnFingerMove(int fingerIndex, Vector2 fingerPos)
	{
		this.gameObject.renderer.material.mainTexture = originalTexture;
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
