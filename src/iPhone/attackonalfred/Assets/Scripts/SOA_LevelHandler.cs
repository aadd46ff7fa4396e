/*
 * Builds a level by instantiating the numbered prefabs listed in a level's data hashtable and
 * laying them out left to right in rows, keeping every spawned object in one list. The constructor
 * loads at once. Later calls can check whether every object's top-centre point lies inside a box,
 * make all bodies kinematic, return a copy of the list, or destroy the objects and reset the
 * loaded flag. ClearCurrentLevelData finds objects by the tag that loading sets, so the tag and
 * the list have to stay in step.
 */
using UnityEngine;
using System.Collections;


public class SOA_LevelHandler
{
    #region MEMBER VARIABLES

    public bool isGameLoaded;
    /// <summary>
    /// Holds every object instantiated by LoadLevelWithData, in spawn order. It is created lazily
    /// and reused across loads, and it is emptied only by ClearCurrentLevelData.
    /// </summary>
    private ArrayList _totalObjetsInLevel;
    private static string LEVELOBJECTS_PATH = "SOA/Levels/Prefab/";
    #endregion

    #region CONSTRUCTORS/DESTRUCTORS

    public SOA_LevelHandler(int levelNumber, Hashtable levelData)
    {
        LoadLevelWithData(levelNumber, levelData);   
    }
    #endregion

    #region METHODS

    public void LoadLevelWithData(int levelNumber, Hashtable levelData)
    {
        // Level 0 is treated as level 1, so its prefabs are named "Level1_1", "Level1_2" and so
        // on.
        if(levelNumber == 0)
        {
            levelNumber = 1;
        }
        if(levelData == null)
        {
            Debug.Log("Level data got null for level " + levelNumber + " in SOA_LevelHandler");
        }

        if(_totalObjetsInLevel == null)
        {
            _totalObjetsInLevel = new ArrayList();
        }

        string prefabNameString = "Level"+levelNumber+"_";
        // Each entry is a Hashtable whose "number" gives how many copies to spawn. The entry's
        // position gives the prefab suffix: the first entry uses "LevelN_1", the second
        // "LevelN_2".
        ArrayList objectsInfo = levelData["Objects"] as ArrayList;

        int objectCount = 1;
        Vector2 lastPos = Vector2.zero;
        float maxHeight = 0;
        foreach(Hashtable singleObject in objectsInfo)
        {

            int numberOfObjects = System.Convert.ToInt32(singleObject["number"]);

            string finalPrefabName = prefabNameString+objectCount;
            
            for(int i=0; i < numberOfObjects; i++)
            {
                GameObject newObject = Object.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(LEVELOBJECTS_PATH+finalPrefabName)) as GameObject;
                newObject.tag = "SOA_LevelObjects";

                Vector2 roomPosInCocos;
                Vector2 newPos;

                // A zero lastPos.x means nothing has been placed yet, so the first object is
                // centred at the converted (700, 200) start point scaled by 0.025.
                if(lastPos.x == 0)
                {
                    roomPosInCocos = new Vector2(700, 200);
                    roomPosInCocos = Cocos2DExtensions.Cocos2dToUnity(roomPosInCocos) * 0.025f;
                    newObject.transform.position = new Vector3(roomPosInCocos.x, roomPosInCocos.y,newObject.transform.position.z);

                    lastPos = roomPosInCocos;
                    lastPos.x += newObject.renderer.bounds.extents.x;
                    maxHeight = newObject.transform.position.y + newObject.renderer.bounds.extents.y;

                }else{
                    // Each later object sits one unit right of the previous right edge. For
                    // example, a previous edge at 3.0 and a half-width of 0.5 give a centre of 4.5
                    // and a new lastPos.x of 5.0. maxHeight keeps the highest top in the current
                    // row.
                    newObject.transform.position = new Vector3(1 + lastPos.x + newObject.renderer.bounds.extents.x, lastPos.y, newObject.transform.position.z);
                    
                    lastPos.x = newObject.transform.position.x + newObject.renderer.bounds.extents.x;
                    lastPos.y = newObject.transform.position.y;

                    maxHeight = Mathf.Max(maxHeight, newObject.transform.position.y + newObject.renderer.bounds.extents.y);
                }
                // An object whose right edge passes x = 13 starts a new row back at the start x.
                // Its centre is placed one unit plus its half-height above the row's highest top,
                // so maxHeight 2 and extents.y 0.5 give y = 3.5. maxHeight then restarts from this
                // object alone.
                if(newObject.transform.position.x + newObject.renderer.bounds.extents.x > 13)
                {
                    newPos = new Vector2(700, 200);
                    newPos = Cocos2DExtensions.Cocos2dToUnity(newPos) * 0.025f;   
                    newPos.y = maxHeight + newObject.renderer.bounds.extents.y + 1;
                    newObject.transform.position = new Vector3(newPos.x, newPos.y,newObject.transform.position.z);
                    
                    lastPos = newPos;
                    lastPos.x += newObject.renderer.bounds.extents.x;
                    maxHeight = newObject.transform.position.y + newObject.renderer.bounds.extents.y;
                }
                _totalObjetsInLevel.Add(newObject);
            }

            objectCount ++;
        }
        isGameLoaded = true;
    }
    
    /// <summary>
    /// Returns true only when every spawned object's top-centre lies inside internalBox, and stops
    /// at the first miss. An empty list yields true, and topCollider is not read.
    /// </summary>
    public bool isLevelCompleted(Bounds internalBox, Bounds topCollider)
    {
        bool returnValue = true;
        Vector3 upperCenter = Vector3.zero;
        foreach(GameObject _currentObject in _totalObjetsInLevel)
        {
            upperCenter = new Vector3(_currentObject.renderer.bounds.center.x, _currentObject.renderer.bounds.max.y, _currentObject.renderer.bounds.center.z);
            if(!internalBox.Contains(upperCenter))
            {
                returnValue = false;
                break;
            }
        }

        return returnValue;
    }

    public void SetAllBodiesToKE()
    {
        foreach(GameObject _currentObject in _totalObjetsInLevel)
        {
            _currentObject.rigidbody2D.isKinematic = true;
        } 
    }
    public void ClearCurrentLevelData()
    {
        // Removal goes by tag, not by the list, so any scene object carrying this tag is
        // destroyed.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("SOA_LevelObjects");
        foreach(GameObject obj in objs)
        {
            Debug.Log(obj.name);
            Object.Destroy(obj);
        }
        _totalObjetsInLevel.Clear();
        isGameLoaded = false;
    }

    public ArrayList getAllLevelObjects()
    {
        // Returns a shallow copy: callers can add or remove entries without touching this list,
        // but the GameObjects themselves are shared.
        ArrayList returnArray = (ArrayList)_totalObjetsInLevel.Clone(); 
        return returnArray;
    }

    public int TotalObjectsInCurrentLevel()
    {
        return _totalObjetsInLevel.Count;
    }

    #endregion
}
