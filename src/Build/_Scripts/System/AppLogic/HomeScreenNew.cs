/*
 * Runs the home screen: on start it places the side menu, shows the current child's photo, name,
 * stars and study time, fills the scroll view with world rows and plays the intro after one
 * second. A hold on the home button opens the dashboard: finger down on it tints it grey and
 * schedules GotoDashboard in three seconds, moving off cancels and restores white, lifting always
 * cancels, and a long press goes at once. Pausing the app closes the home-screen session and saves
 * study time; resuming reopens the session.
 */
using System;
using System.Collections;
using UnityEngine;

public class HomeScreenNew : MonoBehaviour
{
    public GameObject homeButton;
    public GameObject childSwitchButton;
    public Texture2D defaultChildImage;
    public GameObject childImage;
    public TextMesh starCount;
    public TextMesh childName;
    public TextMesh studyTime;
    public GameObject sideMenu;
    public GameObject sideMenuBg;
    public AudioSource introSource;
    public AGScrollView worldRowsScrollView;
    /// <summary>
    /// True while a GotoDashboard call is pending, so the move handler does not schedule a second
    /// one.
    /// </summary>
    private bool dashBoardInvoked;
    private bool downOnDashboard;

    private void OnDisable()
    {
        FingerGestures.OnFingerTap -= new FingerGestures.FingerTapEventHandler(this.FingerGestures_OnFingerTap);
        FingerGestures.OnFingerLongPress -= new FingerGestures.FingerLongPressEventHandler(this.FingerGestures_OnFingerLongPress);
        FingerGestures.OnFingerDown -= new FingerGestures.FingerDownEventHandler(this.FingerGesturesOnFingerDown);
        FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(this.FingerGesturesOnFingerUp);
        FingerGestures.OnFingerMove -= new FingerGestures.FingerMoveEventHandler(this.FingerGesturesOnFingerMove);
    }

    private void Start()
    {
        // Set before the handlers are attached; whichever of the long press and the three-second
        // Invoke comes first opens the dashboard, because the long-press handler cancels the
        // pending Invoke.
        FingerGestures.Defaults.Fingers[0].LongPress.Duration = AGUtility.HomeButtonPressDuration;

        FingerGestures.OnFingerTap += new FingerGestures.FingerTapEventHandler(this.FingerGestures_OnFingerTap);
        FingerGestures.OnFingerLongPress += new FingerGestures.FingerLongPressEventHandler(this.FingerGestures_OnFingerLongPress);
        FingerGestures.OnFingerDown += new FingerGestures.FingerDownEventHandler(this.FingerGesturesOnFingerDown);
        FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(this.FingerGesturesOnFingerUp);
        FingerGestures.OnFingerMove += new FingerGestures.FingerMoveEventHandler(this.FingerGesturesOnFingerMove);

        this.setupUI();
        this.updateChild();
        this.loadWorldRows();
        // Rounded to whole minutes, e.g. a total of 12.6 shows as "13 mins".
        this.studyTime.text = Mathf.Round(AGGameState.getChildTotalTime()) + " mins";
        base.Invoke("playIntroSound", 1f);

        if (AGGameSeparate.EnableAdMob)
        {
            AGAdBanner.ShowAdMobBanner(AGAdBannerPosition.AGAdBannerPositionBottom);
            AGAdBanner.ShowAdMobInterstitial();
        }
    }

    // The worlds' rows of game/book/video icons, from the shipped results file, the current world's row first,
    // in the vertical scroll view (at the first row's top left), so that a drag brings each row on screen.
    private void loadWorldRows()
    {
        Hashtable results = (Resources.Load("HomeScreenNew/WorldRows") as TextAsset).text.hashtableFromJson();
        // The rows are reordered by AGGameSeparate before placement, and each row's index decides
        // its height.
        ArrayList rows = AGGameSeparate.sortAllWorldRows((ArrayList)results["worldRows"]);
        for (int i = 0; i < rows.Count; i++)
        {
            Hashtable table = (Hashtable)rows[i];
            GameObject row = Instantiate(Resources.Load("HomeScreenNew/Prefabs/AGWorldRow")) as GameObject;
            row.name = (string)table["worldName"];
            // Row i sits i × (ICON_HEIGHT + 40) below y 284, so the third row (i = 2) is 2 ×
            // (ICON_HEIGHT + 40) lower; x shifts by the device width offset.
            row.transform.position = new Vector3(-412f + AGUtility.DeviceWidthOffset(), 284f - i * (AGHSContants.ICON_HEIGHT + 40f), 0f);
            row.transform.parent = this.worldRowsScrollView.contentGameObject.transform;
            row.GetComponent<AGHSWorldRow>().InitializeWithWorldTable(table);
        }
        // Content height is one row pitch per row and its width equals the scroller's, so the view
        // scrolls only vertically, and only when the rows are taller than the scroller.
        // setUpScrollView must run after contentSize is set, since it computes the bounds and
        // scroll axis from it.
        this.worldRowsScrollView.contentSize = new Vector2(this.worldRowsScrollView.scrollerSize.x, rows.Count * (AGHSContants.ICON_HEIGHT + 40f));
        this.worldRowsScrollView.setUpScrollView();
    }

    private void playIntroSound()
    {
        this.introSource.Play();
    }

    private void GotoDashboard()
    {
        AGGameState.gotoDashboard();
        // Both flags are cleared so a later press starts from a fresh state.
        this.dashBoardInvoked = false;
        this.downOnDashboard = false;
    }

    private void setupUI()
    {
        if (this.sideMenu != null)
        {
            float y = 0f;
            float x = 42f;
            y -= AGUtility.DeviceHeightOffset();
            // x works out to just DeviceWidthOffset because the 42s cancel, and y to minus
            // DeviceHeightOffset; the background takes the same x but stays at y 0.
            x = (x - 42f) + AGUtility.DeviceWidthOffset();
            this.sideMenu.transform.position = new Vector3(x, y, this.sideMenu.transform.position.z);
            this.sideMenuBg.transform.position = new Vector3(x, 0f, this.sideMenuBg.transform.position.z);
        }
        this.childSwitchButton.SetActive(true);
    }

    private void FingerGesturesOnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        GameObject obj2 = this.PickObject(fingerPos);
        if (obj2 != null)
        {
            if ((this.homeButton != null) && obj2.name.Equals(this.homeButton.name))
            {
                // 0.627451 is 160/255, the grey tint that marks the button as held.
                this.homeButton.renderer.material.color = new Color(0.627451f, 0.627451f, 0.627451f, 1f);
                // This Invoke is what opens the dashboard on a plain hold; the move and up
                // handlers cancel it when the finger leaves the button or lifts.
                base.Invoke("GotoDashboard", 3f);
                this.dashBoardInvoked = true;
                this.downOnDashboard = true;
            }
        }
    }

    private void FingerGesturesOnFingerMove(int fingerIndex, Vector2 fingerPos)
    {
        GameObject obj2 = this.PickObject(fingerPos);
        // Matching is by name, so any hit object with the home button's name counts as the button.
        if ((obj2 != null) && (this.homeButton != null) && obj2.name.Equals(this.homeButton.name))
        {
            // Sliding back onto the button restarts a full three-second countdown, since leaving
            // it cancelled the earlier Invoke.
            if (!this.dashBoardInvoked)
            {
                base.Invoke("GotoDashboard", 3f);
                this.dashBoardInvoked = true;
                this.homeButton.renderer.material.color = new Color(0.627451f, 0.627451f, 0.627451f, 1f);
            }
        }
        else
        {
            // Leaving the button, or moving over empty space, cancels the pending dashboard call
            // and restores the white tint.
            base.CancelInvoke("GotoDashboard");
            this.dashBoardInvoked = false;
            this.homeButton.renderer.material.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    private void FingerGesturesOnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        // Runs for every finger lift wherever it happens, so any release resets the button and
        // cancels the countdown.
        this.homeButton.renderer.material.color = new Color(1f, 1f, 1f, 1f);
        base.CancelInvoke("GotoDashboard");
        this.dashBoardInvoked = false;
        this.downOnDashboard = false;
    }

    private void FingerGestures_OnFingerLongPress(int fingerIndex, Vector2 fingerPos)
    {
        GameObject obj2 = this.PickObject(fingerPos);
        if (obj2 != null)
        {
            if ((this.homeButton != null) && obj2.name.Equals(this.homeButton.name))
            {
                // The pending Invoke is cancelled first so the dashboard is not opened a second
                // time three seconds later.
                base.CancelInvoke("GotoDashboard");
                this.dashBoardInvoked = false;
                this.GotoDashboard();
            }
        }
    }

    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
        GameObject obj2 = this.PickObject(fingerPos);
        if (obj2 != null)
        {
        }
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // Pausing closes the home-screen session in manual mode and saves study time; resuming
            // reopens the session without updating the study-time label.
            AGModuleSessionTime.ModuleExited(AGModuleSessionTime.HOMESCREEN_NAME, AGModuleSessionTime.MANUAL_MODE);
            AGGameState.saveStudyTime();
        }
        else
        {
            AGModuleSessionTime.ModuleEntered(AGModuleSessionTime.HOMESCREEN_NAME, AGModuleSessionTime.MANUAL_MODE);
        }
    }

    /// <summary>
    /// Casts from the main camera through the screen point and returns the first collider hit, or
    /// null when nothing is under the finger.
    /// </summary>
    private GameObject PickObject(Vector2 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            return hit.collider.gameObject;
        }
        return null;
    }

    private Vector3 GetWorldPos(Vector2 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        // Distance along the ray to the z = 0 plane: an origin at z −10 with direction z 1 gives
        // 10, so the returned point has z 0.
        float num = -ray.origin.z / ray.direction.z;
        return ray.GetPoint(num);
    }

    private Texture2D getDefaultChildTexture()
    {
        string childDefaultImageName = AGGameState.getChildDefaultImageName();
        // A null or empty stored name falls back to "0", making the path
        // HomeScreen/Sprites/child_default_image_0.
        if ((childDefaultImageName == null) || childDefaultImageName.Equals(string.Empty))
        {
            childDefaultImageName = "0";
        }
        string path = "HomeScreen/Sprites/child_default_image_" + childDefaultImageName;
        this.defaultChildImage = Resources.Load(path) as Texture2D;
        return this.defaultChildImage;
    }

    private void updateChild()
    {
        // A 1024 × 768 starting texture; LoadImage replaces its contents and size with the decoded
        // photo.
        Texture2D mainTexture = new Texture2D(0x400, 0x300);
        byte[] childImage = AGGameState.getChildImage();
        if ((childImage != null) && (childImage.Length > 0))
        {
            mainTexture.LoadImage(childImage);
        }
        else
        {
            // With no stored photo, the default child image is used instead of the newly made
            // texture.
            mainTexture = this.getDefaultChildTexture();
        }
        this.childImage.renderer.material.mainTexture = mainTexture;
        this.starCount.text = string.Format("{0}", AGGameState.getStarCount());
        string childName = AGGameState.getChildName();
        // When the stored name differs from the one on the label, study time is saved and the
        // total reread before the label is changed.
        if ((childName != null) && !childName.Equals(this.childName.text))
        {
            AGGameState.saveStudyTime();
            this.studyTime.text = Mathf.Round(AGGameState.getChildTotalTime()) + " mins";
        }
        if ((childName == null) || childName.Equals(string.Empty))
        {
            childName = "Child";
        }
        this.childName.text = childName;
        // The switch button shows only when more than one child exists, overriding the
        // SetActive(true) in setupUI.
        if (AGGameState.getChildCount() > 1)
        {
            this.childSwitchButton.SetActive(true);
        }
        else
        {
            this.childSwitchButton.SetActive(false);
        }
    }
}
