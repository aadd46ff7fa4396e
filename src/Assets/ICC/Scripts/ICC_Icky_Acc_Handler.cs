/*
 * Tracks the accessories worn by the character and lets the player drag them off or drop new ones
 * on, keeping one item per body location. The constructor subscribes to the static FingerGestures
 * drag events, and CleanUp must run to unsubscribe them. A drag runs begin, move, end: begin picks
 * a worn accessory under the finger, move makes the held item follow it, and end drops it, sends
 * it to the shelf, or places a new item. Adding or removing an item asks the character, through
 * Invoke, to recheck completion once the tween has ended.
 */
using UnityEngine;
using System.Collections;

public class ICC_Icky_Acc_Handler 
{
    #region Instance variables and objects
    private ICC_Icky ickyLayer;
    /// <summary>
    /// -1 means no drag is tracked; otherwise it holds the finger that began a drag on a worn
    /// accessory.
    /// </summary>
    private int dragFingerIndex = -1;
    /// <summary>
    /// Scratch value read by RestoreAccessory, so it must be set just before each call.
    /// </summary>
    ICC_PageInfo pageInfo_to_remove;
    Vector2 startTouch;
    /// <summary>
    /// Local z of the dragged accessory before it was lifted to -400, restored when the accessory
    /// is dropped back.
    /// </summary>
    float zPosOfAccToRemove;
    public ArrayList locationTypes;
    public ArrayList currentAccessories = new ArrayList();
    
    #endregion

    /// <summary>
    /// Mirrors the state last set on all accessory colliders, so a drag move disables them only
    /// once.
    /// </summary>
    bool collidersEnabled;

    /// <summary>
    /// While either of these is set, no new drag can start; HandleTouchEndAtLocation clears both.
    /// </summary>
    public ICC_Accessory accessoryToRemove;
    public ICC_Accessory accessoryToAdd;

    #region Init Function
    /// <summary>
    /// The handlers stay subscribed until CleanUp, because the static events hold references to
    /// this object.
    /// </summary>
    public ICC_Icky_Acc_Handler(ICC_Icky icky)
    {
        ickyLayer = icky;

        FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
    }
    #endregion

    #region remove accessory
    private void RestoreAccessory()
    {
        ICC_GameLayer gameLayer = ickyLayer.gameLayer;
        gameLayer.cupboard.RestoreAccoryWithPageInfo(pageInfo_to_remove);
    }

    /// <summary>
    /// Takes an accessory off without a drag. It drops the accessory from the list, returns its
    /// page to the cupboard, and fades it over 0.5 s before it removes itself.
    /// </summary>
    private void RemoveAccessory(ICC_Accessory accessory)
    {
        pageInfo_to_remove = accessory.pageInfo;
        
        currentAccessories.Remove(accessory);

        RestoreAccessory();

        iTween.FadeTo(accessory.gameObject, iTween.Hash("alpha", 0f, "time", 0.5f, "oncompletetarget", accessory.gameObject, "oncomplete", "RemoveFromParent"));
    }

    /// <summary>
    /// Drop-off path for a dragged accessory. It shrinks to its shelf scale and moves to its shelf
    /// spot over 0.5 s, then removes itself; the completion check at 0.6 s runs after that tween.
    /// </summary>
    private void RemoveAccessoryWithRepositionAnimation(ICC_Accessory accessory)
    {
        pageInfo_to_remove = accessory.pageInfo;
        
        currentAccessories.Remove(accessory);

        RestoreAccessory();

        Vector3 scaledShelfPos = accessory.shelfPosition;

        if (!ickyLayer.gameLayer.isShelfVisible) 
        {
            // When the shelf is closed, the target is shifted 416 units right; for example, a
            // shelf x of 100 becomes 516.
            scaledShelfPos.x += 416.0f;
        }

        iTween.ScaleTo(accessory.gameObject, accessory.shelfScale, 0.5f);
        iTween.MoveTo(accessory.gameObject, iTween.Hash("position", scaledShelfPos, "time", 0.5f, "oncomplete", "RemoveFromParent", "oncompletetarget", accessory.gameObject));

        ickyLayer.Invoke("CheckIfCharacterIsCompleted", 0.6f);
    }
    #endregion

    #region Add Accessory feature

    private void EnableColliderOnAllAccessories(bool enable)
    {
        collidersEnabled = enable;
        foreach (ICC_Accessory acc in this.currentAccessories) 
        {
            acc.collider.enabled = enable;
        }
    }

    void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {
        // A drag is tracked only if none is active, the character is not celebrating, and the
        // touch began on a worn accessory.
        if (dragFingerIndex != -1 || ickyLayer.isCelebrating)
            return;
        if (this.ShouldTouchBeganAtLocation(fingerPos))
        {
            dragFingerIndex = fingerIndex;
        }
    }
    void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        if (dragFingerIndex == -1)
            return;


        // Colliders left enabled by a successful pick are switched off on the first move. Later
        // moves skip this because collidersEnabled is then false.
        if (collidersEnabled)
        {
            EnableColliderOnAllAccessories(false);
        }
        this.HandleTouchMovedAtLocation(fingerPos);
    }
    void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
    {
        if (dragFingerIndex == -1)
            return;

        this.HandleTouchEndAtLocation(fingerPos);
        dragFingerIndex = -1;
    }

    void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
        if (dragFingerIndex != -1)
            return;
    }

    /// <summary>
    /// Colliders are enabled only for the pick: on a miss they are disabled again, and on a hit
    /// they stay on until the drag moves. Returns null when nothing is hit or the hit object has no
    /// ICC_Accessory.
    /// </summary>
    private ICC_Accessory IsAccessoryTouched(Vector2 location)
    {
        EnableColliderOnAllAccessories(true);
        GameObject acc = ICC_ScrollLayer.PickObject(location);
       
        ICC_Accessory currentAccessory = null;
        if (acc)
        {
            currentAccessory = (ICC_Accessory)acc.GetComponent(typeof(ICC_Accessory));
            return currentAccessory;
        }
        else
        {
            EnableColliderOnAllAccessories(false);
        }

        return null;
    }

    /// <summary>
    /// Refuses while an add or remove is pending. On a hit, the accessory's tweens stop, it
    /// switches to its cupboard image, and its z is saved before it is lifted to local z -400.
    /// Returns whether a drag should start.
    /// </summary>
    public bool ShouldTouchBeganAtLocation(Vector2 location)
    {
        if (accessoryToAdd || accessoryToRemove)
        {
            return false;
        }

        accessoryToRemove = this.IsAccessoryTouched(location);

        if (accessoryToRemove)
        {
            iTween.Stop(accessoryToRemove.gameObject);
            accessoryToRemove.UpdateToCupboardImage();
            zPosOfAccToRemove = accessoryToRemove.transform.localPosition.z;

            RU_Helper.UpdateLocalZ(accessoryToRemove.gameObject, -400);
            ICC_SoundManager.SharedInstance.PlaySoundWithName("ICC/Sounds/Sfx/IC_select_02");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only x and y follow the finger, and the held item keeps its z. An item being added takes
    /// precedence over one being removed.
    /// </summary>
    public void HandleTouchMovedAtLocation(Vector2 location)
    {
        Vector3 wordPos = ICC_ScrollLayer.GetWorldPos(location);
        if (accessoryToAdd)
        {
            accessoryToAdd.transform.position = new Vector3(wordPos.x, wordPos.y, accessoryToAdd.transform.position.z);
        }
        else if (accessoryToRemove)
        {
            accessoryToRemove.transform.position = new Vector3(wordPos.x, wordPos.y, accessoryToRemove.transform.position.z);
        }
    }

    /// <summary>
    /// An add takes precedence. A removed item whose world x is past 300 goes back to the shelf, so
    /// an item dropped at x 350 is taken off. At x 120 it restores its saved z and glides back to
    /// finalPosition in 0.2 s. Both references are cleared either way so the next drag can start.
    /// </summary>
    public void HandleTouchEndAtLocation(Vector2 location)
    {
        if (accessoryToAdd)
        {
            AddAccessory(accessoryToAdd);
        }
        else if(accessoryToRemove)
        {
            if (accessoryToRemove.transform.position.x > 300)//to the right of the character
            {
                RemoveAccessoryWithRepositionAnimation(accessoryToRemove);
            }
            else
            {
                RU_Helper.UpdateLocalZ(accessoryToRemove.gameObject, zPosOfAccToRemove);

                Vector3 pos = accessoryToRemove.finalPosition;
                pos.z = zPosOfAccToRemove;

                iTween.MoveTo(accessoryToRemove.gameObject, iTween.Hash("position", pos, "islocal", true, "time", 0.2f, "oncomplete", "UpdateToFinalImage", "oncompletetarget", accessoryToRemove.gameObject));
            }
        }
        accessoryToRemove = null;
        accessoryToAdd = null;
    }

    /// <summary>
    /// Null does nothing. At most one worn item is replaced: either one with the same location
    /// type, compared case-insensitively, or, on the same side, an arm item that clashes with an
    /// under-arm item. The break after each removal is required because RemoveAccessory changes the
    /// list being enumerated.
    /// </summary>
    public void AddAccessory(ICC_Accessory accessory)
    {
        if (accessory != null)
        {
            foreach (ICC_Accessory acc in currentAccessories) 
            {
                if (acc.locationType.Equals(accessory.locationType, System.StringComparison.OrdinalIgnoreCase))
                {
                    RemoveAccessory(acc);
                    break; //remove just one accessory, that is all we can put on a location
                }
                else if ((accessory.locationType.Equals("Location_Type_Under_Left_Arm", System.StringComparison.OrdinalIgnoreCase) && acc.locationType.Equals("Location_Type_Left_Arm", System.StringComparison.OrdinalIgnoreCase)) ||
                         (acc.locationType.Equals("Location_Type_Under_Left_Arm", System.StringComparison.OrdinalIgnoreCase) && accessory.locationType.Equals("Location_Type_Left_Arm", System.StringComparison.OrdinalIgnoreCase)))
                {
                    Debug.Log("Accessory Already Exists at this location - will have to remove existing");
                    RemoveAccessory(acc);
                    break; //remove just one accessory, that is all we can put on a location
                }
                else if((accessory.locationType.Equals("Location_Type_Under_Right_Arm", System.StringComparison.OrdinalIgnoreCase) && acc.locationType.Equals("Location_Type_Right_Arm", System.StringComparison.OrdinalIgnoreCase)) ||
                         (acc.locationType.Equals("Location_Type_Under_Right_Arm", System.StringComparison.OrdinalIgnoreCase) && accessory.locationType.Equals("Location_Type_Right_Arm", System.StringComparison.OrdinalIgnoreCase)))
                {
                    Debug.Log("Accessory Already Exists at this location - will have to remove existing");
                    RemoveAccessory(acc);
                    break; //remove just one accessory, that is all we can put on a location
                }
            }
            
            // Depth depends on location: head, arm, under-arm and leg items sit at -250 plus their
            // own zPos, and the others at -150 plus it. A head item with zPos 5 ends at -245, and
            // any other item with zPos 5 at -145.
            int zPos = 0;
            if (accessory.locationType.Equals("Location_Type_Head", System.StringComparison.OrdinalIgnoreCase) ||
                accessory.locationType.Equals("Location_Type_Left_Arm", System.StringComparison.OrdinalIgnoreCase) ||
                accessory.locationType.Equals("Location_Type_Right_Arm", System.StringComparison.OrdinalIgnoreCase) ||
                accessory.locationType.Equals("Location_Type_Under_Left_Arm", System.StringComparison.OrdinalIgnoreCase) ||
                accessory.locationType.Equals("Location_Type_Under_Right_Arm", System.StringComparison.OrdinalIgnoreCase) ||
                accessory.locationType.Equals("Location_Type_Left_Leg", System.StringComparison.OrdinalIgnoreCase) ||
                accessory.locationType.Equals("Location_Type_Right_Leg", System.StringComparison.OrdinalIgnoreCase)
                )
            {
                zPos = -250 + accessory.zPos;
            }
            else
            {
                zPos = -150 + accessory.zPos;
            }
            
            currentAccessories.Add(accessory);

            Vector3 pos = accessory.finalPosition;
            pos.z = zPos;
            float animTime = 0.45f;
            iTween.MoveTo(accessory.gameObject, iTween.Hash("position", pos, "islocal", true, "time", animTime, "oncomplete", "UpdateToFinalImage", "oncompletetarget", accessory.gameObject));

            // The check runs 0.1 s after the 0.45 s move ends, at 0.55 s.
            ickyLayer.Invoke("CheckIfCharacterIsCompleted", animTime + 0.1f);
        }
    }

    #endregion
    #region expose accessories

    public void ShowAllAccessories(bool show) 
    {
        foreach (ICC_Accessory accessory in currentAccessories)
        {
            accessory.gameObject.SetActive(show);
        }    
    }

    /// <summary>
    /// Tags come in the order the items were added, and the completion check receives them in that
    /// order.
    /// </summary>
    public ArrayList GetCurrentAccessoriesTags()
    {
        ArrayList tags = new ArrayList();
        foreach (ICC_Accessory accessory in currentAccessories) 
        {
            tags.Add(accessory.clothTag);
        }
        return tags;
    }

    /// <summary>
    /// Only leg items are moved. true reparents them to the game layer, away from the Icky object
    /// that the hops move, and false puts them back. true also ends any pending drag, which can add
    /// an item to currentAccessories, so the list is copied with ToArray first.
    /// </summary>
    public void ChangeParentOfStationaryAccessories(bool changeParent) 
    {
        foreach (ICC_Accessory accessory in currentAccessories.ToArray())
        {
            if (accessory.locationType.Equals("Location_Type_Left_Leg", System.StringComparison.OrdinalIgnoreCase) || 
                accessory.locationType.Equals("Location_Type_Right_Leg", System.StringComparison.OrdinalIgnoreCase)) 
            {
                if (changeParent)
                {
                    accessory.transform.parent = ickyLayer.gameLayer.transform;
                    HandleTouchEndAtLocation(Vector2.zero);
                }
                else
                {
                    accessory.transform.parent = ickyLayer.transform;
                }
            }
        }
    }

    /// <summary>
    /// Each item is returned to the cupboard and told to remove itself. The list is cleared after
    /// the loop because it cannot change while it is being enumerated, and pending drag targets are
    /// dropped.
    /// </summary>
    public void RemoveAllAccessories()
    {
        if (currentAccessories.Count > 0)
        {
            foreach (ICC_Accessory accessory in currentAccessories)
            {
                iTween.Stop(accessory.gameObject);
                pageInfo_to_remove = accessory.pageInfo;
                RestoreAccessory();
                accessory.Invoke("RemoveFromParent", 0);
            }

            currentAccessories.RemoveRange(0, currentAccessories.Count);
        }
        accessoryToAdd = null;
        accessoryToRemove = null;
    }
    #endregion

    /// <summary>
    /// Called from the Icky's OnDisable. It removes all items, then unsubscribes the handlers added
    /// in the constructor.
    /// </summary>
    public void CleanUp()
    {
        RemoveAllAccessories();

        FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;

        Debug.Log("AccessoryHandler CleanUP called");
    }
}
