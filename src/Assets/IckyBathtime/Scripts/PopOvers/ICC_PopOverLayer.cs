/*
 * A pop-over layer that CreateNewLayerWithType places on its own GameObject. Only the reference
 * type acts: AddObject parents a hidden object, ShowPopOver scales it in, and DismissPopOver
 * scales it out before destroying the layer.
 */
using UnityEngine;

public class ICC_PopOverLayer : MonoBehaviour
{
	public enum ICCPopOverType
	{
		ICCPopOverTypeNone,
		ICCPopOverTypeReference,
		ICCPopOverTypeUnlock
	}
	private ICCPopOverType popOverType;
	
	private GameObject objRef;
	public bool isPopOverDisplayed;
	
	void UpdatePopOverStatusToVisible()
	{
		isPopOverDisplayed = true;	
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	public static ICC_PopOverLayer CreateNewLayerWithType(ICCPopOverType type)
	{
		GameObject gameObject = new GameObject("PopOverLayer");
		
		ICC_PopOverLayer popOverLayer = gameObject.AddComponent<ICC_PopOverLayer>();
		popOverLayer.popOverType = type;
		
		return popOverLayer;
	}
	
	
	public void AddObject(GameObject obj)
	{
		// For the None and Unlock types, AddObject ignores the object and ShowPopOver leaves
		// isPopOverDisplayed false.
		switch (popOverType)
		{
		case ICCPopOverType.ICCPopOverTypeReference:
			obj.transform.parent = this.gameObject.transform;
			obj.transform.localPosition = new Vector3(-70f, 346f, 0f);
			// Zero scale keeps the object hidden until ShowPopOver scales it to 1 over 0.5 s.
			obj.transform.localScale = Vector3.zero;
			objRef = obj;
			break;
		}
	}

	
	public void ShowPopOver()
	{
		if(isPopOverDisplayed)
			return;
		
		switch (popOverType)
		{
		case ICCPopOverType.ICCPopOverTypeReference:
			// The flag is set before the tween starts, so repeat calls during the scale-in return
			// early.
			UpdatePopOverStatusToVisible();
			iTween.ScaleTo(objRef, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
			break;
		}
	}
	
	
	void FinishDismissAnimation()
	{
		// Destroying the layer also destroys its children, including the added object.
		GameObject.Destroy(this.gameObject);
	}
	public void DismissPopOver()
	{
		if(!isPopOverDisplayed)
			return;
		
		switch (popOverType)
		{
		case ICCPopOverType.ICCPopOverTypeReference:
			iTween.ScaleTo(objRef, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInElastic, "oncomplete", "FinishDismissAnimation", "oncompletetarget", this.gameObject));
			break;
		}
	}
}
