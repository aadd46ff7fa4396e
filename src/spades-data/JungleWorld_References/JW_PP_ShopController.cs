using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shop overlay. It fills up to nine shelf slots from the plist toy list and rebuilds bought toys
/// in the play area from core data. A tap on a shelf toy drops a copy into the play area and closes
/// the shop.
/// </summary>
public class JW_PP_ShopController : MonoBehaviour 
{
	private string			sheetName;
    private GameObject      selectedSticker;
    /// <summary>
    /// A value of -1 means no finger holds the current tap. It is set on finger down when something
    /// is hit and cleared on any finger up.
    /// </summary>
    private int             dragFingerIndex	= -1;
    
    public List<GameObject>     currentItemList;
    public CoreDataManager      localCoreManager;
    public ArrayList            originalDB;
    public Hashtable            allPurchasedItems;
    
    private JW_PP_GameController    gameCtrl;
    private JW_PP_ToyController     toyCtrl;

	/// <summary>
	/// Every subscription here is removed in OnDisable, so a disabled shop gets no finger events.
	/// </summary>
	void OnEnable ()
    {
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
        FingerGestures.OnFingerUp	+= FingerGestures_OnFingerUp;
	}
    
    private Hashtable getDataFromCoreData()
    {
        return localCoreManager.getAllToys();
    }

    /// <summary>
    /// This must run before createToyAndPlaceOnShelf, which passes sheetName to the sprite creation
    /// call.
    /// </summary>
    public void loadPlayPenSheet()
    {
        sheetName = JW_PP_Constants.spritesPath + "PP_ToySheet_1";
        
        CCSpriteFrameCache _spriteSheet = CCSpriteFrameCache.sharedSpriteFrameCache;
        _spriteSheet.addSpriteFramesWithFile(sheetName + "_data");
    }
    
    public void enableMeshRend()
    {
        // This needs a child named "SHOPBG" that has a renderer.
        Transform t = this.gameObject.transform.FindChild("SHOPBG");
        t.renderer.enabled = true;
    }
    
    public void disableMeshRend()
    {
        Transform t = this.gameObject.transform.FindChild("SHOPBG");
        t.renderer.enabled = false;
    }
    
    // Getting original toysDB from Plist
    private void getOriginalDataFromPlist()
    {
        gameCtrl    = Camera.main.GetComponent<JW_PP_GameController>();
        originalDB  = gameCtrl.getToysDataFromPlist();
    }
    
    // This method is will be used to Init
    // PlayPen item list when first item is purchased
    private void addFirstItemToCoreData()
    {
        // Getting original toysDB from Plist
        Hashtable tempToy               = (Hashtable)originalDB[2];
        // First launch seeds core data with the entry at index 2 of the plist list. It is stored
        // at the default depth z = -175 and passed to addToy as not flipped.
        string fName                    = (string)tempToy["FileName"];
        string tid                      = (string)tempToy["ID"];
        string price                    = (string)tempToy["Price"];
        bool isFlippp                   = (bool)tempToy["isFlipped"];
        string iName                    = (string)tempToy["itemName"];
        Vector3 defaultPoint            = new Vector3(0, 0, -175);
        
        // addToy returns the whole purchased table, which replaces allPurchasedItems.
        allPurchasedItems = localCoreManager.addToy(tid, defaultPoint, false);
    }
    
    // This method is used to add all available
    // Shop items to ShopModel
    private void addShopItems()
    {
        // Index 0 is never shelved. This runs after addPurchasedItemsOnPlayPen has removed bought
        // entries from originalDB, so bought toys are skipped and later entries shift into lower
        // slots. Fewer entries fill fewer slots.
        for(int i=1; i<=9 && i<originalDB.Count; i++)
        {
            Hashtable tempToy               = (Hashtable)originalDB[i];
            string fName                    = (string)tempToy["FileName"];
            string tid                      = (string)tempToy["ID"];
            string price                    = (string)tempToy["Price"];
            bool isFlippp                   = (bool)tempToy["isFlipped"];
            string iName                    = (string)tempToy["itemName"];
            
            //Creating 9 Toys On Shlef with Tag "PP_ToyItems"
            GameObject _temp    = this.createToyAndPlaceOnShelf((i).ToString(),
                                                                fName,
                                                                isFlippp,
                                                                iName);
            //Seting Data For Toys created on Shelf
            toyCtrl             = _temp.GetComponent<JW_PP_ToyController>();
            // setToyData snapshots localPosition, so it has to follow the parenting done in
            // createToyAndPlaceOnShelf.
            toyCtrl.setToyData(tempToy);
        }
    }

    // This method save data To CoreData
    // Which Items were Purchesed And there location
    public void saveAllToysInfoToCoreData()
    {
        localCoreManager.saveAllToys(allPurchasedItems);
        AGGameState.printHashtable(allPurchasedItems);
    }
    
    public void addPurchasedItemsOnPlayPen()
    {
		// Core data is keyed by entry, and each value holds "sid" (a plist ID) and "po" (a
		// position string).
		allPurchasedItems	= getDataFromCoreData();
        
        Debug.Log("ToysDataCount:" + allPurchasedItems.Count);
        AGGameState.printHashtable(allPurchasedItems);
        
        // Getting original toysDB from Plist
        this.getOriginalDataFromPlist();
     
        // This loop runs only One time when For the First time
        // When user installs and Plays Playpen
        // Because, we will have a single pen When user installs 
        gameCtrl    = Camera.main.GetComponent<JW_PP_GameController>();
        gameCtrl.loadToySheetData();
        
        // Empty core data means the play pen was never opened. The seed toy is saved before the
        // loop below so that the loop places it.
        if(allPurchasedItems.Count == 0)
        {
            this.addFirstItemToCoreData();
            this.saveAllToysInfoToCoreData();
        }
        
        foreach (DictionaryEntry de in allPurchasedItems)
        {
            Hashtable toyAttribs= (Hashtable)de.Value;
            
            string _sid         = (string)toyAttribs["sid"];
            string _po          = (string)toyAttribs["po"];
            Vector2 _tempVector = Cocos2DExtensions.ToVector2FromNSStringPos(_po);
            // Depth is fixed at -175, the same depth used for seeded and dropped toys.
            Vector3 posVector   = new Vector3(_tempVector.x, _tempVector.y,-175);
            
            // Only the first plist entry with a matching ID is placed. An "sid" with no match
            // places nothing.
            for(int i=0; i<originalDB.Count; i++)
            {
                Hashtable tempToy   = (Hashtable)originalDB[i];
                
                string _fName       = (string)tempToy["FileName"];
                string _tid         = (string)tempToy["ID"];
                string _price       = (string)tempToy["Price"];
                bool _isFlipped     = (bool)tempToy["isFlipped"];
                string _iName       = (string)tempToy["itemName"];
                
                if(_sid.Equals(_tid))
                {
                    GameObject toy  = gameCtrl.createToyAndPlaceOnRandomPos(_fName, _isFlipped, _iName, posVector);
                    
                    //Seting Data For Toys created on Play Area
                    Debug.Log(posVector);
                    toyCtrl         = toy.GetComponent<JW_PP_ToyController>();
                    toyCtrl.setToyData(tempToy);
                    
                    //Remove toy data, So that this item is not added TWICE
                    originalDB.RemoveAt(i);
                    // The break must directly follow RemoveAt. That removal shifted every later
                    // entry down one index.
                    break;
                }
            }
        }//ForEach Loop
    }
    
    //Public Methods
    public void showPurchasedItems()
    {
        // Order matters here: placing bought toys prunes originalDB before the shelf is built from
        // what remains.
        this.addPurchasedItemsOnPlayPen();
        this.addShopItems();
    }
    
    //Private Methods
    // This method places a toy on Shelf in the shop and Animates it
    private GameObject createToyAndPlaceOnShelf(string ID, string _fileName, bool _isFlipped, string _itemName)
    {
        GameObject toy      = null;
        GameObject shelf    = null;
        toy = Cocos2DExtensions.CreateSpriteWithFrameName(toy, _itemName, _fileName, sheetName, true, true);
        toy.AddComponent("JW_PP_ToyController");
        toy.AddComponent("Animation");
        toy.tag = "PP_ToyItems";
        
        // Shelf children are named by the 1-based slot number. Without that child, the toy stays
        // unparented where it was created.
        Transform shelfTransform = this.gameObject.transform.FindChild(ID);
        if(shelfTransform != null)
        {
            shelf                       = shelfTransform.gameObject;
            toy.transform.parent        = shelf.transform;
            // Halving the shelf also halves the toy parented to it.
            shelf.transform.localScale  = new Vector3(0.5f, 0.5f, 1f);
            toy.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
	    
        toy.animation.AddClip((AnimationClip)Resources.Load(JW_PP_Constants.animationsPath + "wiggleAnim"), "wiggleAnim");
	    toy.animation.Play("wiggleAnim");
        toy.animation.wrapMode  = WrapMode.Loop;
    
        // deleteShopItems finds the shelf toys only through this list.
        currentItemList.Add(toy);
        return toy;
    }
    
    //Casting a Ray from the Camera and Picking the object which the ray hits
    private GameObject PickObject(Vector2 screenPos)
    {
 		Ray ray     = Camera.main.ScreenPointToRay(screenPos);
 		RaycastHit hit;
 	
        // Only objects with colliders can be picked, and the nearest hit wins.
        if (Physics.Raycast(ray, out hit))
            return hit.collider.gameObject;
        
        // No hit found, return null
        return null;
    }
    
    // Given a screen position, return the corresponding world position (the point on the plane where z=0)
	private Vector3 GetWorldPos(Vector2 screenPos)
	{
		// Example: an origin z of -10 and a direction z of 0.5 give t = 20. A ray parallel to the
		// plane has direction.z 0, which makes t infinite or NaN.
		Ray ray         = Camera.main.ScreenPointToRay(screenPos);
		
        // Compute t such that ray.origin + t*ray.direction has z == 0
		float t         = -ray.origin.z / ray.direction.z;
		
        return ray.GetPoint(t);
	}
    
    // Delete's all items on Shelf, Place down With toy,
    // So that there is not overcrowding On the Shelf
    private void deleteShopItems()
    {
        for(int i=0; i<currentItemList.Count; i++)
        {
            GameObject tempItem = currentItemList[i];
            // Destroy takes effect at the end of the frame, not right away.
            Destroy(tempItem);
        }
    }
    
    // This method adds Toy Data To Player CoreData
    // When a Toy is dropped off on to PlayArea
    private void addThisToyToCore(GameObject toyObj)
    {
        JW_PP_ToyController _toyCtrl    = toyObj.GetComponent<JW_PP_ToyController>();
        
        Hashtable tempToy   = _toyCtrl.getCurrentToyData();
        
        string fName        = (string)tempToy["FileName"];
        string tid          = (string)tempToy["ID"];
        string price        = (string)tempToy["Price"];
        bool _isFlipped     = (bool)tempToy["isFlipped"];
        string iName        = (string)tempToy["itemName"];
        
        // The saved position is local, relative to the toy's parent.
        Vector3 objPos      = toyObj.transform.localPosition;
        
        Debug.Log("Added this item to core data _ ID:" + tid + "__" + iName);
        // Each drop adds one record and then saves the whole table.
        allPurchasedItems   = localCoreManager.addToy(tid, objPos, _isFlipped);
        
        this.saveAllToysInfoToCoreData();
    }
    
    // Removes Toy from Shople And places it Down on PlayArea
    private GameObject createAToyFromShopItem(GameObject selectedToy, string itemName, string fileName)
    {
        gameCtrl    = Camera.main.GetComponent<JW_PP_GameController>();
        GameObject toy  = gameCtrl.createToyFromShopAnimateToPos(fileName, false, itemName);
        
        //Seting Data For Toys Which is created on Play Area
        toyCtrl             = selectedToy.GetComponent<JW_PP_ToyController>();
        Hashtable _toyAttribs       = toyCtrl.getCurrentToyData();
        JW_PP_ToyController _tempToyCtrl    = toy.GetComponent<JW_PP_ToyController>();
        _tempToyCtrl.setToyData(_toyAttribs);
        toy.transform.position  = selectedToy.transform.localPosition;
        
        //Updates core data with new item data
        this.addThisToyToCore(toy);
        
        return toy;
    }
    
    private void dropAToyOnPlayArea(GameObject selectedToy, string itemName, string fileName)
    {
        gameCtrl    = Camera.main.GetComponent<JW_PP_GameController>();
        GameObject toy  = gameCtrl.createToyFromShopAnimateToPos(fileName, false, itemName);
        
        //Seting Data For Toys Which is created on Play Area
        toyCtrl             = selectedToy.GetComponent<JW_PP_ToyController>();
        Hashtable _toyAttribs       = toyCtrl.getCurrentToyData();
        JW_PP_ToyController _tempToyCtrl    = toy.GetComponent<JW_PP_ToyController>();
        _tempToyCtrl.setToyData(_toyAttribs);
        // This copies the shelf toy's attributes to the new toy. The shelf toy itself is left in
        // place until deleteShopItems runs.
        toy.transform.position              = selectedToy.transform.localPosition;
        
        //Position of the Toy which needs to be placed down on Play Area
        float _randomX      = UnityEngine.Random.Range(-450, 450);
        float _randomY      = UnityEngine.Random.Range(-150, 95);
        // The int overload of Random.Range excludes the upper bound, so x runs from -450 to 449
        // and y from -150 to 94. After the 0.5 s move, iTween calls addThisToyToCore on this
        // object with the new toy, which saves where it landed. The shelf toys are destroyed after
        // 1 s.
        Vector3 posToDropToy        = new Vector3(_randomX, _randomY, -175);
        
        //Animate the toy to that position
        iTween.MoveTo(toy, 
                        iTween.Hash("position", posToDropToy,
                                    "islocal", true,
                                    "time", 0.5f,
                                    "oncomplete","addThisToyToCore",
                                    "oncompletetarget",this.gameObject,
                                    "oncompleteparams",toy));
        
        //Delete all toys After 1 Sec
        base.Invoke("deleteShopItems", 1f);
    }
    
    //This Moves The PlayArea UP
    private void movePlayAreaUP()
    {
        // The shop slides up to y 800 while the play area slides to y 0 at its own depth, both
        // over 1 s.
        gameCtrl    = Camera.main.GetComponent<JW_PP_GameController>();
        
        //Animate the shop away to hide it
        iTween.MoveTo(this.gameObject, 
                        new Vector3(0f, 800, 0f), 
                        1f);
        
        //Animate The PlayArea Up
        iTween.MoveTo(gameCtrl.playArea, 
                        new Vector3(0f, 0f, gameCtrl.playArea.transform.position.z), 
                        1f);
        
        //Set isShopOpen Flag to false because the shop is closed
        gameCtrl.isShopOpen     = false;

        // isShopOpen is cleared before the play area setup runs.
        gameCtrl.initialPlayAreaSetup();
        
        //Disable Shop Mesh Renderer to reduce work done by the Game
        base.Invoke("disableMeshRend", 1f);
    }

    /// <summary>
    /// Only the first finger that hits an object owns the tap. Only objects tagged "PP_ToyItems"
    /// trigger a drop, which happens once per tap and then closes the shop.
    /// </summary>
    private void FingerGestures_OnFingerDown( int             fingerIndex, //Which finger is used
                                              Vector2         fingerPos)   // current position of the finge
    {
        // Get the index of the first finger that was touched
        // Starts dragging only if the finger index is set when the first finger is put down
        // This is to prevent the use of two or more fingers in dragging it
        if( dragFingerIndex  != -1 )
            return;
        
        // Perform a raycast in the direction of the finger
        selectedSticker = PickObject(fingerPos);
        
        if(selectedSticker != null)
        {
            dragFingerIndex      = fingerIndex;
            string _text        = string.Empty;
            
            if(selectedSticker.tag  == "PP_ToyItems")
            {
                // This stops the wiggle on the tapped shelf toy only.
                selectedSticker.animation.Stop("wiggleAnim");
                
                toyCtrl     = selectedSticker.GetComponent<JW_PP_ToyController>();
                
                //This creates a toy emerge out of the selectedToy
                dropAToyOnPlayArea(selectedSticker, toyCtrl.itemName, toyCtrl.FileName);
                // This starts in the same frame as the drop. The shop mesh is hidden after 1 s,
                // once the 1 s slide has ended.
                this.movePlayAreaUP();
            }
        }
    }

	private void FingerGestures_OnFingerUp(int          fingerIndex, 
                                           Vector2      fingerPos, 
                                           float        timeHeldDown ) 
    {
        // Once we get the FingerUp message for the finger that started the dragging process,
        // we clear the finger index, which indicates that the sprite is not being dragged anymore
        dragFingerIndex         = -1;
        // Any finger lifting clears the lock, not only the finger stored in dragFingerIndex.
        selectedSticker         = null;
    }
    
	void OnDisable ()
    {
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
        FingerGestures.OnFingerUp   -= FingerGestures_OnFingerUp;
	}    
}
