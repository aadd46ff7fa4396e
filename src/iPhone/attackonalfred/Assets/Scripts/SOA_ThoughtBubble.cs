/*
 * Shows the bubble sprite for a level number, loaded from the "tb-level-" path, and destroys the
 * bubble object on request.
 */
using UnityEngine;

public class SOA_ThoughtBubble : MonoBehaviour
{
    #region MEMBER_VARIABLES
    public SpriteRenderer currentSpriteRenderer;
    #endregion

    #region CONSTRUCTORS/DESTRUCTORS

    #endregion

    #region BUILT_IN_METHODS
    // Use this for initialization
    void Start ()
    {
    
    }
    
    // Update is called once per frame
    void Update ()
    {
    
    }
    #endregion

    #region CUSTOM_METHODS

    public void SetLevelNumber(int levelNumber)
    {
        // Level 1 returns early, so the renderer keeps whatever sprite it already has.
        if(levelNumber == 1)
        {
            return;
        }
        string fullPath = "SOA/thought bubbles/tb-level-"+levelNumber;
        Sprite levelImage = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>(fullPath);
        
        currentSpriteRenderer.sprite =  levelImage;
    }
    
    public void RemoveThoughtBubble()
    {
        Destroy(gameObject);
    }
    #endregion
}
