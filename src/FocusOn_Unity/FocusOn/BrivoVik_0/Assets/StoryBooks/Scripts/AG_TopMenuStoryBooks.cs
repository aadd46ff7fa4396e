/*
 * Places the home button on a story book screen and routes input to navigation. A tap on the
 * button goes to the home screen. A long press, timed by AGUtility.HomeButtonPressDuration, goes
 * to the dashboard. The Android back key goes home, or exits when no home button is assigned.
 * Gesture handlers are subscribed in Start and removed in OnDisable, and study time is saved when
 * the app is paused.
 */
using UnityEngine;

public class AGTopMenuStoryBooks : MonoBehaviour {

	public GameObject homeButton;
	public GameObject childImage;
	
	void Awake()
	{
		
	}

	void OnDisable()
	{
		FingerGestures.OnFingerLongPress -= FingerGestures_OnFingerLongPress;
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}
	
	void Start()
	{
		// Defaults is static, so this changes the long-press duration for finger 0 everywhere, not
		// only on this screen.
		FingerGestures.Defaults.Fingers[0].LongPress.Duration = AGUtility.HomeButtonPressDuration;
		
		FingerGestures.OnFingerTap+=FingerGestures_OnFingerTap;
		FingerGestures.OnFingerLongPress +=FingerGestures_OnFingerLongPress;
		 
		setupUI();
		
		if(homeButton != null)
		{
			AGButtonStateImage hButtn = homeButton.AddComponent<AGButtonStateImage>();
			hButtn.imagePath = "HomeScreen/Sprites/Game-ModeSwith-button_Selected-hd";
			hButtn.hasCollider = true;
		}
	}

	public void hideHomeButtons(bool hide)
	{
	}
	
	void FingerGestures_OnFingerLongPress (int fingerIndex, Vector2 fingerPos)
	{
		GameObject obj = PickObject(fingerPos);
		if (obj == null)
			return;
		// Objects are matched by name, so any collider whose object has the home button's name
		// triggers navigation.
		if(homeButton != null && obj.name.Equals(homeButton.name))
		{
			Debug.Log(obj);
			AGGameState.gotoDashboard();
		}		
	}

	void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		GameObject obj = PickObject(fingerPos);
		if (obj == null)
			return;
		if(homeButton != null && obj.name.Equals(homeButton.name))
		{
			AGGameState.gotoHomeScreen();
		}		
	}

	GameObject PickObject(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
		{
			return hit.collider.gameObject;
		}
		return null;
	}
	
	Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		float distance = -ray.origin.z / ray.direction.z;
      	return ray.GetPoint(distance);
	}
	
	void Update()
	{
		if(Application.platform==RuntimePlatform.Android)
		{
			// GetKey returns true on every frame the key is held, so the navigation call can
			// repeat while it stays down.
			if(Input.GetKey(KeyCode.Escape))
			{
				if(homeButton != null)
				{
					AGGameState.gotoHomeScreen();
				}
				else
				{
					AGGameState.exitAll();
				}
			}
		}
	}

	void OnApplicationPause(bool pause)
    {
        if(pause)
        {
			AGGameState.saveStudyTime();
        }
        else
        {
        }
    }	
	
	void setupUI()
	{
		float x = (AGUtility.LandscapeUnityWidthWithFullCamera() / 2.0f);
		float y = 358f;
		// x is half the landscape width, and 42 is half the button's 84-unit scale. Example: a
		// width of 1366 gives x 683 and x2 641.
		float x2 = x - 42.0f;
		
		if(homeButton)
		{
			homeButton.transform.localScale = new Vector3(84, 84, 1);
			homeButton.transform.position = new Vector3(x2, y, homeButton.transform.position.z);
			if(AGGameSeparate.DisableHomeScreen)
			{
				homeButton.SetActive(false);
			}
		}
	}
}
