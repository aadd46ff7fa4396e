// The in-game top menu of landscape games whose camera spans the whole screen width (on the Main Camera): as AGTopMenu, the home button
// (tap: home screen, hold: parents' dashboard), the world button (tap: back to the world's menu) and the child's picture with the star count.
using UnityEngine;

public class AGTopMenuFullCamera : MonoBehaviour
{
	public AGWorldIndex currentWorldIndex = AGWorldIndex.k_None;
	public GameObject homeButton;
	public GameObject worldButton;
	public GameObject childImage;

	void Awake()
	{
		if (childImage == null)
		{
			childImage = Instantiate(Resources.Load(ChildImage.PREFAB_PATH)) as GameObject;
		}
	}

	void OnDisable()
	{
		FingerGestures.OnFingerLongPress -= FingerGestures_OnFingerLongPress;
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}

	void Start()
	{
		FingerGestures.Defaults.Fingers[0].LongPress.Duration = AGUtility.HomeButtonPressDuration;
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		FingerGestures.OnFingerLongPress += FingerGestures_OnFingerLongPress;
		setupUI();

		if (homeButton != null)
		{
			homeButton.renderer.material.mainTexture = (Texture2D)Resources.Load(AGTopMenu.TopMenuImage);
			AGButtonStateImage button = homeButton.AddComponent<AGButtonStateImage>();
			button.imagePath = "HomeScreen/Sprites/Game-ModeSwith-button_Selected-hd";
			button.hasCollider = true;
		}
	}

	void FingerGestures_OnFingerLongPress(int fingerIndex, Vector2 fingerPos)
	{
		GameObject go = PickObject(fingerPos);
		if (go != null && homeButton != null && go.name.Equals(homeButton.name))
		{
			AGGameState.gotoDashboard();
		}
	}

	void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		GameObject go = PickObject(fingerPos);
		if (go == null)
		{
			return;
		}
		if (homeButton != null && go.name.Equals(homeButton.name))
		{
			AGGameState.gotoHomeScreen();
		}
		else if (worldButton != null && go.name.Equals(worldButton.name))
		{
			AGGameState.switchWorlds(currentWorldIndex);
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

	void Update()
	{
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			if (homeButton != null)
			{
				AGGameState.gotoHomeScreen();
			}
			else
			{
				AGGameState.exitAll();
			}
		}
	}

	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			AGGameState.saveStudyTime();
		}
	}

	// Home button at the top right, world button and child picture at the top left of the full-width camera.
	void setupUI()
	{
		float x = AGUtility.LandscapeUnityWidthWithFullCamera() / 2f - 42f;
		float y = 342f;

		if (homeButton != null)
		{
			homeButton.transform.localScale = new Vector3(84, 84, 1);
			homeButton.transform.position = new Vector3(x, y, homeButton.transform.position.z);
			if (AGGameSeparate.DisableHomeScreen)
			{
				homeButton.SetActive(false);
			}
		}
		if (worldButton != null)
		{
			worldButton.transform.localScale = new Vector3(84, 84, 1);
			worldButton.transform.position = new Vector3(-x, y, worldButton.transform.position.z);
		}
		childImage.transform.position = new Vector3(-x + 120f, y, childImage.transform.position.z);
	}
}
