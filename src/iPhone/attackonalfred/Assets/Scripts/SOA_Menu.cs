/*
 * Builds the level-select screen as a horizontal scroll layer of pages, with one tile per level,
 * up to twelve per page, plus tap and scroll-end handlers. CreateMenuObjects must run before
 * UpdateMenuWithStarsAndLevelNumber, which indexes the tile list it creates. Tapping a playable
 * tile stops the background animations and asks the game manager to load that level. Finishing a
 * scroll switches which of the two page indicators shows as active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// How ICC_scrolllayer works: pages are created,
/// and normal objects can be placed on them. This class takes care of scrolling again an
/// again showing each page. 
/// </summary>
public class SOA_Menu : MonoBehaviour
{
    private const string LevelObjectPrefab_Path = "SOA/Menu/Level_Object";
    private const int TotalLevels = 20; 
    /// <summary>
    /// Holds the tiles in creation order, so index i holds level i + 1.
    /// </summary>
    private ArrayList _levelObjectsArray;
    private ICC_ScrollLayer scrollLayer;
    
    public SOA_GameManager _gameManager;
    public GameObject menuObjects;
    public GameObject pagingIndicator1;
    public GameObject pagingIndicator2;
    
    #region BUILT_IN_METHODS
    
    void Start()
    {
        // Start looks the manager up by the object name "GameManager", replacing any value
        // assigned in the inspector.
        _gameManager = GameObject.Find("GameManager").GetComponent<SOA_GameManager>();
    }
    #endregion

    #region CUSTOM_METHODS

    public void showMenuBackgroundElements()
    {
        if(menuObjects != null)
        {
            menuObjects.SetActive(true);
            // Activating first matters because GetComponentsInChildren without includeInactive
            // skips inactive children. Hiding mirrors this by stopping the scripts before
            // deactivating.
            SOA_IdleAnimation[] idleScripts = menuObjects.GetComponentsInChildren<SOA_IdleAnimation>();
            foreach(SOA_IdleAnimation script in idleScripts)
            {
                script.StartIdleAnimation();
            }
        }
    }
    public void hideMenuBackgroundElements()
    {
        if(menuObjects != null)
        {
            SOA_IdleAnimation[] idleScripts = menuObjects.GetComponentsInChildren<SOA_IdleAnimation>();
            foreach(SOA_IdleAnimation script in idleScripts)
            {
                script.StopIdleAnimation();
            }
            menuObjects.SetActive(false);
        }
    }

    public void CreateMenuObjects()
    {
        // Any existing child means the menu is already built, so repeated calls do not duplicate
        // pages or tiles.
        if(gameObject.transform.childCount > 0)
        {
            return;
        }
        
        
        _levelObjectsArray = new ArrayList(TotalLevels);
		
		
        Vector3 row1Pos = new Vector3(180, 620, -1);
        Vector3 row2Pos = new Vector3(180, 440, -1);
        Vector3 row3Pos = new Vector3(180, 260, -1);
        float spacing = 210;
        int numberRowsPerPage = 12;
        
        // Create the pages
        int numPages = (TotalLevels + numberRowsPerPage - 1) / numberRowsPerPage;     // ceil(TotalLevels/numberRowsPerPage)
        // With 20 levels and 12 per page, (20 + 11) / 12 gives 2 pages: the first holds levels 1
        // to 12 and the second holds levels 13 to 20.
        List<ICC_Page> pages = new List<ICC_Page>();
        for (int i = 0; i < numPages; i++) {
            int firstIndex = i * numberRowsPerPage;
            int lastIndex = (i + 1) * numberRowsPerPage;
            int rowCount = 0;
            int columnCount = 0;
            
            Vector3 currentPosition = row1Pos;
            
            ICC_Page page = ICC_Page.CreatePage();
            page.width = 32;
            page.height = TotalLevels;
            
            
            // idea is to keep mapping indices to row and column
            for (; firstIndex < TotalLevels && firstIndex < lastIndex; firstIndex++) {
                GameObject Mone = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(LevelObjectPrefab_Path)) as GameObject;
                Mone.transform.parent = page.transform;
                
                // set the object's position
                if (columnCount == 0) {
                    Mone.transform.localPosition = Cocos2DExtensions.Cocos2dToUnity(currentPosition) * 0.025f;

                    Mone.transform.localPosition = new Vector3(Mone.transform.localPosition.x, Mone.transform.localPosition.y, 1);
                }
                else {        
                    Mone.transform.localPosition = Cocos2DExtensions.Cocos2dToUnity(currentPosition + new Vector3(columnCount * spacing, 0, 0)) * 0.025f;
                    Mone.transform.localPosition = new Vector3(Mone.transform.localPosition.x, Mone.transform.localPosition.y, -1);
                }
                
                columnCount++;
                
                // check if we need a new row
                if (columnCount > 3) {
                    rowCount++;
                    columnCount = 0;
                    
                    if (rowCount == 1) {
                        currentPosition = row2Pos;
                    } else if (rowCount == 2) {
                        currentPosition = row3Pos;
                    }
                }
                
                _levelObjectsArray.Add(Mone);
            }
            
            pages.Add(page);
        }
        
        scrollLayer = ICC_ScrollLayer.CreateScrollLayer("MenuScroll", pages.ToArray(), 32, TotalLevels, Vector3.zero, ICC_ScrollLayer.ICCScrollType.kICCScrollTypeHorizontal, 0);

        // Parenting the scroll layer here is what makes the childCount guard stop a second build.
        scrollLayer.transform.parent = transform;
        scrollLayer.transform.localPosition = new Vector3(0,0, -1);
        scrollLayer.OnICCScrollDidTapOnGameObject += new ICC_ScrollLayer.ICCScrollDidTapOnGameObjectEventHandler(OnScrollTap);
        scrollLayer.OnICCScrollBegin += new ICC_ScrollLayer.ICCScrollBeginEventHandler(ICC_ScrollLayer_OnICCScrollBegin);
        scrollLayer.OnICCScrollDidEnd += new ICC_ScrollLayer.ICCScrollDidEndEventHandler(ICC_ScrollLayer_OnICCScrollDidEnd);
    }

    /// <summary>
    /// currenLevelInCore is 1-based and must be between 1 and 20. That tile becomes playable with
    /// no stars. Each starsOfLevel entry then maps a boxed int level number to a boxed int star
    /// count; any other key or value type throws on the cast.
    /// </summary>
    public void UpdateMenuWithStarsAndLevelNumber(int currenLevelInCore, Hashtable starsOfLevel)
    {
        //current Level->
        GameObject currentLevelObject = _levelObjectsArray[currenLevelInCore-1] as GameObject;
        SOA_LevelObject script = currentLevelObject.GetComponent<SOA_LevelObject>();
        script.SetLevelNumber(currenLevelInCore, 0);
        
        
        //Debug each star available
        AGGameState.printHashtable(starsOfLevel);
        
        foreach(DictionaryEntry _entry in starsOfLevel)
        {
            int levelNo = (int)_entry.Key;
            int stars = (int)_entry.Value;
            
            GameObject levelObject = _levelObjectsArray[levelNo-1] as GameObject;
            SOA_LevelObject levelObjectScript = levelObject.GetComponent<SOA_LevelObject>();
            
            levelObjectScript.SetLevelNumber(levelNo, stars);
        }
    }
    #endregion

    #region TOUCH_HANDLING_METHODS

    /// <summary>
    /// Only a tile carrying SOA_LevelObject that is marked playable starts a level. Missed taps,
    /// other objects and locked tiles are ignored.
    /// </summary>
    public void OnScrollTap(ICC_ScrollLayer tempScrollLayer, GameObject tempObject)
    {
        if(tempObject == null)
        {
            // tap missed
            return;
        }        
        
        if(tempObject != null)
        {
            SOA_LevelObject currentLevel = tempObject.GetComponent<SOA_LevelObject>();
            if(currentLevel != null)
            {
                if(!currentLevel.isLevelActive())
                {
                    return;
                }
            }
            if (currentLevel == null) return;
            hideMenuBackgroundElements();
            _gameManager.LoadLevelFromMenu(currentLevel.LevelNumber);
            
        }
    }
    
    private void ICC_ScrollLayer_OnICCScrollBegin(ICC_ScrollLayer tempScrollLayer,Vector2 OnLocation, ICC_Page onPage)
    {
    }
    
    /// <summary>
    /// Page 1 and page 2 swap the "Active" and "InActive" children of the two indicators. Any other
    /// page number leaves both indicators as they are.
    /// </summary>
    private void ICC_ScrollLayer_OnICCScrollDidEnd(ICC_ScrollLayer tempScrollLayer, Vector2 OnLocation, ICC_Page onPage)
    {
        if(onPage.pageNo == 1)
        {
            pagingIndicator1.transform.FindChild("Active").gameObject.SetActive(true);
            pagingIndicator1.transform.FindChild("InActive").gameObject.SetActive(false);
            
            pagingIndicator2.transform.FindChild("Active").gameObject.SetActive(false);
            pagingIndicator2.transform.FindChild("InActive").gameObject.SetActive(true);
            
        }else if(onPage.pageNo == 2)
        {
            pagingIndicator1.transform.FindChild("Active").gameObject.SetActive(false);
            pagingIndicator1.transform.FindChild("InActive").gameObject.SetActive(true);
            
            pagingIndicator2.transform.FindChild("Active").gameObject.SetActive(true);
            pagingIndicator2.transform.FindChild("InActive").gameObject.SetActive(false);
        }    
    }
    #endregion
}
