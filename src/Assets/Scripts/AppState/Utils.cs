// Small helpers the tracing games, storybooks and media player share: visibility, positions, picking and iTween moves of GameObjects.
// SetPosition and SetLocalPosition are also called as GameObject extension methods (go.SetPosition(p)).
using System;
using System.Collections;
using UnityEngine;

public static class Utils
{
	public static bool IsNull(object obj)
	{
		if (obj is UnityEngine.Object)
			return (UnityEngine.Object)obj == null;
		return obj == null;
	}

	public static bool IsNotNull(object obj)
	{
		return !IsNull(obj);
	}

	// True when the picked object is there and has that name.
	public static bool IsSelectionValid(GameObject selection, string name)
	{
		return selection != null && selection.name.Equals(name);
	}

	// The object whose collider is under the screen point, or null.
	public static GameObject PickObject(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
			return hit.collider.gameObject;
		return null;
	}

	// The world point under the screen point, on the z = 0 plane.
	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 0f));
		pos.z = 0f;
		return pos;
	}

	// Show/Hide switch the renderers (the object stays active); Enable/Disable switch the object itself.
	public static void Show(GameObject go)
	{
		foreach (Renderer r in go.GetComponentsInChildren<Renderer>())
			r.enabled = true;
	}

	public static void Hide(GameObject go)
	{
		foreach (Renderer r in go.GetComponentsInChildren<Renderer>())
			r.enabled = false;
	}

	public static void Enable(GameObject go)
	{
		go.SetActive(true);
	}

	public static void Disable(GameObject go)
	{
		go.SetActive(false);
	}

	public static Vector3 GetPosition(GameObject go)
	{
		return go.transform.position;
	}

	public static void SetPosition(this GameObject go, Vector3 position)
	{
		go.transform.position = position;
	}

	public static Vector3 GetLocalPosition(GameObject go)
	{
		return go.transform.localPosition;
	}

	public static void SetLocalPosition(this GameObject go, Vector3 position)
	{
		go.transform.localPosition = position;
	}

	public static void SetLocalScale(GameObject go, Vector3 scale)
	{
		go.transform.localScale = scale;
	}

	public static void SetParent(GameObject child, GameObject parent)
	{
		child.transform.parent = parent.transform;
	}

	public static void SetTexture(GameObject go, Texture2D texture)
	{
		go.renderer.material.mainTexture = texture;
	}

	// Sets the colour's red, green and blue; the alpha stays.
	public static void SetRGBColor(GameObject go, Color color)
	{
		Color c = go.renderer.material.color;
		c.r = color.r;
		c.g = color.g;
		c.b = color.b;
		go.renderer.material.color = c;
	}

	// Moves the object to a local position at constant speed; oncomplete is sent to oncompleteTarget when there is one.
	public static void Move(GameObject go, Vector3 position, float time, string oncomplete, GameObject oncompleteTarget)
	{
		Hashtable args = iTween.Hash("position", position, "time", time, "islocal", true, "easetype", iTween.EaseType.linear);
		if (oncompleteTarget != null) {
			args["oncomplete"] = oncomplete;
			args["oncompletetarget"] = oncompleteTarget;
		}
		iTween.MoveTo(go, args);
	}

	// Scales the object to a local scale; oncomplete is sent to oncompleteTarget when there is one.
	public static void Scale(GameObject go, Vector3 scale, float time, string oncomplete, GameObject oncompleteTarget)
	{
		Hashtable args = iTween.Hash("scale", scale, "time", time, "easetype", iTween.EaseType.linear);
		if (oncompleteTarget != null) {
			args["oncomplete"] = oncomplete;
			args["oncompletetarget"] = oncompleteTarget;
		}
		iTween.ScaleTo(go, args);
	}

	// Grows the object by the factor and back, over and over, until Stop.
	public static void Pulsate(GameObject go, float scale, float time)
	{
		Vector3 s = go.transform.localScale;
		Vector3 to = new Vector3(s.x * scale, s.y * scale, s.z);
		iTween.ScaleTo(go, iTween.Hash("scale", to, "time", time, "easetype", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong));
	}

	public static void Stop(GameObject go)
	{
		iTween.Stop(go);
	}

	// As iTween.Pause/Resume do: the object's tweens (iTween components) stop running while disabled.
	public static void PauseiTween(GameObject go)
	{
		foreach (iTween tween in go.GetComponents<iTween>())
			tween.enabled = false;
	}

	public static void ResumeiTween(GameObject go)
	{
		foreach (iTween tween in go.GetComponents<iTween>())
			tween.enabled = true;
	}

	public static void SetOrientation_Landscape()
	{
		AGUtility.setOrientationLandscape();
	}

	public static void PrintException(Exception e)
	{
		Debug.LogError(e.ToString());
	}
}
