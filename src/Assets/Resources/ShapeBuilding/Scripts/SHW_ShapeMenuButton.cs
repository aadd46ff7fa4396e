/*
 * Offsets a menu button by the device offsets at start. The first tap that lands on the button
 * records in PlayerPrefs that the shape scene was opened from the menu, then loads that scene. The
 * isClicked flag blocks any further taps from loading it again.
 */
using UnityEngine;

public class SHW_ShapeMenuButton : SampleBase {

    bool isClicked = false;
	// Use this for initialization
	void Start () 
    {
        Vector3 tempPosition = transform.localPosition;
        tempPosition.y = tempPosition.y - AGUtility.DeviceHeightOffset();
        tempPosition.x = tempPosition.x+AGUtility.DeviceWidthOffset();
        transform.localPosition = tempPosition;
	}

    // Update is called once per frame
    void Update()
    {
        
	}
    void OnEnable()
    {
        FingerGestures.OnFingerTap += FingerGestures_OnTFingerTap;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerTap -= FingerGestures_OnTFingerTap;
    }

    private void FingerGestures_OnTFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
        if (isClicked)
            return;
        GameObject tappedObject = PickObject(fingerPos);
        if (tappedObject != null)
        {
            if (tappedObject == (this.gameObject))
            {
                isClicked = true;
                PlayerPrefs.SetInt("ShapeBuildingFromMenu", 1);
                Application.LoadLevel("SHW_Scene");
            }
        }
    }
}
