/*
 * Turns a tap on the retry button into a retry: while enabled it listens to FingerGestures taps,
 * and a tap inside its 2D collider flags retry on the result screen and main layer before asking
 * the main layer to load a level.
 */
using UnityEngine;

public class JWSK_RetryButton : MonoBehaviour {

    JWSK_MainLayer parentLayer;
    JWSK_ResultScreen rSreenInst;

	// Use this for initialization
	void Start () {
        parentLayer = Camera.main.GetComponent<JWSK_MainLayer>();
        // Requires the button to be a direct child of the result screen object.
        rSreenInst = gameObject.transform.parent.GetComponent<JWSK_ResultScreen>();
	}

	// Update is called once per frame
	void Update () {
	
	}

    #region Awake And Sleep Methods
    void OnEnable()
    {
        FingerGestures.OnFingerTap += FingerGesture_OnFingerTap;
    }

    void FingerGesture_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {

        if (gameObject.name == "RetryButton" && collider2D.OverlapPoint(Camera.main.ScreenToWorldPoint(fingerPos)))
        {
            rSreenInst.RetryButtonStatus(true);
            parentLayer.RetryButtonStatus(true);
            parentLayer.InvokeLoadNewLevel();
        }
    }

    void OnDisable()
    {
        
        FingerGestures.OnFingerTap -= FingerGesture_OnFingerTap;
    }
    #endregion
}
