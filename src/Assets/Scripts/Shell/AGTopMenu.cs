// The in-game top menu of landscape games (on the Main Camera): the home button (tap: home screen, hold: parents' dashboard),
// the world button (tap: back to the world's menu) and the child's picture with the star count (ChildImage prefab).
using UnityEngine;

public class AGTopMenu : MonoBehaviour
{
	public static string TopMenuImage = "HomeScreen/Sprites/Game-ModeSwith-button-hd";

	public AGWorldIndex currentWorldIndex = AGWorldIndex.k_None;
	public GameObject homeButton;
	public GameObject worldButton;
	public GameObject childImage;

	protected virtual void Awake()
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
			homeButton.renderer.material.mainTexture = (Texture2D)Resources.Load(TopMenuImage);
			AGButtonStateImage button = homeButton.AddComponent<AGButtonStateImage>();
			button.imagePath = "HomeScreen/Sprites/Game-ModeSwith-button_Selected-hd";
			button.hasCollider = true;
		}
	}

	void FingerGestures_OnFingerLongPress(int fingerIndex, Vector2 fingerPos)
	{
		GameObject go = Utils.PickObject(fingerPos);
		if (go != null && homeButton != null && go.name.Equals(homeButton.name))
		{
			AGGameState.gotoDashboard();
		}
	}

	void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		GameObject go = Utils.PickObject(fingerPos);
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

	// Where the buttons' row sits: the top right corner of the 1024x768 camera, less half a button.
	protected virtual Vector2 MenuCorner()
	{
		return new Vector2(512f - 42f, 342f);
	}

	// Home button at the top right, world button and child picture at the top left.
	void setupUI()
	{
		float x = MenuCorner().x;
		float y = MenuCorner().y;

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
		if (childImage != null)
		{
			childImage.transform.position = new Vector3(-x + 120f, y, childImage.transform.position.z);
		}
	}
}
