// The home screen's "delete this download?" alert: an "AGDeleteAlert" object in front of the camera with a cancel and an ok button
// (named by their texts); a tap on one calls its callback with the alert and closes it.
using UnityEngine;

/// <summary>
/// Builds a two-button confirmation at run time and waits for a tap. ShowAlert creates the object,
/// stores both callbacks and adds the buttons as children; OnEnable subscribes to FingerGestures
/// taps and OnDisable unsubscribes once the alert is destroyed. A tap acts only when its ray from
/// the main camera hits one of the two buttons.
/// </summary>
public class AGDeleteAlert : MonoBehaviour
{
	public delegate void OnAlertButtonPressed(AGDeleteAlert _alert);

	public string title;
	public string message;
	public GameObject cancelButton;
	public GameObject okButton;

	OnAlertButtonPressed cancelPressed;
	OnAlertButtonPressed okPressed;

	public static void ShowAlert(string _title, string _message, string _cancelText, OnAlertButtonPressed _cancel, string _okText, OnAlertButtonPressed _ok)
	{
		GameObject go = new GameObject("AGDeleteAlert");
		// One unit along z from the camera, so the buttons lie in front of it for the ray cast.
		go.transform.position = Camera.main.transform.position + new Vector3(0, 0, 1);

		AGDeleteAlert alert = go.AddComponent<AGDeleteAlert>();
		alert.title = _title;
		alert.message = _message;
		alert.cancelPressed = _cancel;
		alert.okPressed = _ok;
		alert.cancelButton = alert.CreateButton(_cancelText, -120f);
		alert.okButton = alert.CreateButton(_okText, 120f);

		Debug.Log("Alert: " + _title + " " + _message + " [" + _cancelText + "] [" + _okText + "]");
	}

	GameObject CreateButton(string _text, float _x)
	{
		GameObject button = new GameObject(_text);
		button.transform.parent = transform;
		// Buttons sit 120 units left and right of centre and 60 below; the BoxCollider is what the
		// tap's ray cast hits.
		button.transform.localPosition = new Vector3(_x, -60f, 0);
		button.transform.localScale = new Vector3(200f, 80f, 1f);
		button.AddComponent<BoxCollider>();
		return button;
	}

	void OnEnable()
	{
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
	}

	void OnDisable()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}

	void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		Ray ray = Camera.main.ScreenPointToRay(fingerPos);
		RaycastHit hit;
		// Taps that hit nothing, or hit any other collider, leave the alert open.
		if (!Physics.Raycast(ray, out hit))
		{
			return;
		}

		GameObject pickedObject = hit.collider.gameObject;
		if (pickedObject == cancelButton)
		{
			// Unity destroys the object at the end of the frame, so the callback still gets a live
			// alert.
			Destroy(gameObject);
			if (cancelPressed != null)
			{
				cancelPressed(this);
			}
		}
		else if (pickedObject == okButton)
		{
			Destroy(gameObject);
			if (okPressed != null)
			{
				okPressed(this);
			}
		}
	}
}
