/*
 * Runs the top-menu buttons of the bumper car screen. Start hooks the finger tap and long-press
 * events and lays out the home and world buttons. Each gesture is resolved by raycasting from the
 * main camera and comparing the hit object's name with a button's name. A tap on home resets the
 * bumper car question count before leaving, a long press on home opens the dashboard, and a tap on
 * the world button switches worlds.
 */
using UnityEngine;
using System;


public class AGTopMenu_Physics_BumperCar : MonoBehaviour {
	    
    public GUISkin customSkin;
    
    void Awake (){  }
    
    /// <summary>
    /// Removing the handlers keeps the static gesture events from calling this component once it is
    /// disabled or destroyed.
    /// </summary>
    void OnDisable (){
		FingerGestures.OnFingerLongPress -= new FingerGestures.FingerLongPressEventHandler(FingerGestures_OnFingerLongPress);
		FingerGestures.OnFingerTap -= new FingerGestures.FingerTapEventHandler(FingerGestures_OnFingerTap);
	}
    // Use this for initialization
    void Start () 
    {
		// The long-press length is set before subscribing, so it applies from the first gesture.
		FingerGestures.Defaults.Fingers[0].LongPress.Duration = AGUtility.HomeButtonPressDuration;
		FingerGestures.OnFingerTap += new FingerGestures.FingerTapEventHandler(FingerGestures_OnFingerTap);
		FingerGestures.OnFingerLongPress += new FingerGestures.FingerLongPressEventHandler(FingerGestures_OnFingerLongPress);
		setupUI();
		
		if(homeButton != null)
		{
            homeButton.renderer.material.mainTexture = (Texture2D)Resources.Load(AGTopMenu.TopMenuImage);
            AGButtonStateImage button = homeButton.AddComponent<AGButtonStateImage>();
            button.imagePath = "HomeScreen/Sprites/Game-ModeSwith-button_Selected-hd";
            button.hasCollider = true;
		}
	}

	public void hideHomeButtons(bool hide)
	{
	}
	
	void FingerGestures_OnFingerLongPress (int fingerIndex, Vector2 fingerPos)
	{
		GameObject go =  PickObject(fingerPos);
		if(go ==null)		return ;
		
		if(homeButton != null)
		{
			if(go.name.Equals(homeButton.name))
			{
                Debug.Log(go);
                AGGameState.gotoDashboard();
			}
		}
	}
	
	void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		GameObject go =  PickObject(fingerPos);
		if(go ==null)		return ;	
		
		if(homeButton != null)
		{
			// Matching is by name, so any collider object named like the button triggers it.
			if(go.name.Equals(homeButton.name))
			{
				CW_BC_GameController gameController = Camera.main.camera.GetComponent<CW_BC_GameController>();
				// The count is reset only when a bumper car controller sits on the main camera.
				if(gameController != null)
				{
				gameController.resetQuestionCount();
				}
				
				AGGameState.gotoHomeScreen();
			}
		}
		if(worldButton != null)
		{
			if(go.name.Equals(worldButton.name))
			{
				AGGameState.switchWorlds(currentWorldIndex);
			}
		}
	}
	
	/// <summary>
	/// Returns the first collider hit along the ray, or null when nothing is hit.
	/// </summary>
	GameObject PickObject (Vector2 screenPos)
	{
		Ray ray = UnityEngine.Camera.main.ScreenPointToRay (screenPos);
		RaycastHit hit;
		if (Physics.Raycast (ray,out hit))			return hit.collider.gameObject;
		return null;
	}
	
	/// <summary>
	/// Finds where the ray crosses z = 0. For example, with origin z -10 and direction z 1 the
	/// distance is 10.
	/// </summary>
	Vector3 GetWorldPos (Vector2 screenPos)
	{
		Ray ray = UnityEngine.Camera.main.ScreenPointToRay (screenPos);
		float z = -ray.origin.z/ray.direction.z;
		return ray.GetPoint(z);
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		// On Android, the back key goes to the home screen when a home button exists and exits
		// otherwise.
		if(UnityEngine.Application.platform ==  RuntimePlatform.Android  && Input.GetKey(KeyCode.Escape))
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
    
	
					void OnApplicationPause (bool pause)
					{
						if(pause == true)
						{
							AGGameState.saveStudyTime();
						}
						else
						{
						}
					}

	private void setupUI()
	{
		// Layout values are multiplied by phyMultiplier. Example: if the width is 1024, horizPos
		// is 462, so home sits at x 11.55 and y 7.375 with scale 2.1.
		float width = AGUtility.LandscapeUnityWidthWithFullCamera();
		float height = 295f;
		float horizPos = width/2-50 ;
		
		if(homeButton)
		{
			homeButton.transform.localScale = new Vector3 (((float)84)*phyMultiplier,((float)84)*phyMultiplier,1f );
			homeButton.transform.position = new Vector3 ((horizPos)*phyMultiplier,(height)*phyMultiplier,homeButton.transform.position.z);
			if(AGGameSeparate.DisableHomeScreen)
			{
				homeButton.SetActive(false);
			}
			
		}
		
		if(worldButton)
		{
			// The child image and the ad banner are created only when no child image was assigned.
			if(childImage == null)
			{
				childImage = GameObject.Instantiate(Resources.Load("HomeScreen/Prefabs/StarCountChildImage")) as GameObject;
				AGAdBanner.CreateAdBanner(phyMultiplier, 400f);
			}
			
			ChildImage childImageScript = childImage.GetComponent<ChildImage>();

            if (AGGameState.currentGameIndex == (int)AGGameIndex.k_BubbleButler)
            {
				childImageScript.disableStarCountAndImage();
			}
			else
			{
				childImageScript.starCount.color = starCountColor;

			}
			// Mirrors horizPos to the left. With horizPos 462, the world button lands at x -1000 +
			// -11.55 = -1011.55, because the -1000 is not scaled. The child image lands at -442 *
			// 0.025 = -11.05, y 12.55.
			horizPos = -horizPos;
			worldButton.transform.localScale = new Vector3 (((float)84)*phyMultiplier,((float)84)*phyMultiplier,1f );
			worldButton.transform.position = new Vector3 (-1000 + (horizPos)*phyMultiplier,(height)*phyMultiplier,worldButton.transform.position.z);
			childImage.transform.position = new Vector3((horizPos + 20)*phyMultiplier,(height + 207)*phyMultiplier, childImage.transform.position.z) ;
			Vector3 localScale = new Vector3(phyMultiplier, phyMultiplier,1f);
			childImage.transform.localScale = localScale;
		}
	}

	public AGWorldIndex currentWorldIndex = AGWorldIndex.k_None;
    public UnityEngine.GameObject homeButton;
    public UnityEngine.GameObject worldButton;
    public UnityEngine.Color starCountColor = UnityEngine.Color.white;
    public UnityEngine.GameObject childImage;
    public bool shouldShowStarCount = false;
	private float phyMultiplier = 0.025f;
}
