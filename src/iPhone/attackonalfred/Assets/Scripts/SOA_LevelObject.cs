/*
 * Acts as a level-select tile that stores its level number, marks itself playable, and shows the
 * level's number sprite with a star badge. A tile counts as playable only after SetLevelNumber has
 * run on it.
 */
using UnityEngine;


public class SOA_LevelObject : MonoBehaviour
{
    #region MEMBER_VARIABLES
    private const string LevelNumberTexturePath = "SOA/Menu/icons/Level_";
    
    public GameObject _stars;
    public int LevelNumber {get;set;}
    public bool isLevelAvailableToPlay {get; set;}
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

    /// <summary>
    /// If the "Level_&lt;number&gt;" sprite is missing, the method only logs, leaving both sprites
    /// unchanged while the tile stays playable. A star count of 0 hides the star child, and 1 or 2
    /// pick their own sprites. Any other value, including negatives and anything above 3, shows the
    /// three-star sprite.
    /// </summary>
    public void SetLevelNumber(int number, int numberOfStars)
    {
        LevelNumber = number;
        isLevelAvailableToPlay = true;
        SpriteRenderer renderer = GetComponent<SpriteRenderer>();
        Sprite levelImage = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>(LevelNumberTexturePath+number);
        if(levelImage)
        {
            renderer.sprite = levelImage;
            SpriteRenderer starRenderer = _stars.GetComponent<SpriteRenderer>();
            
            switch (numberOfStars) {
            case 0:
                _stars.SetActive(false);
                break;
                
            case 1:
                _stars.SetActive(true);
                starRenderer.sprite = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>("SOA/Menu/icons/Level_1_Star");
                break;

                
            case 2:
                _stars.SetActive(true);
                starRenderer.sprite = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>("SOA/Menu/icons/Level_2_Star");

                break;
                
            default:
                _stars.SetActive(true);
                starRenderer.sprite = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>("SOA/Menu/icons/Level_3_Star");
                break;
            }
        }else{
            Debug.Log("Sprite not found");   
        }
    }

    public bool isLevelActive()
    {
        return isLevelAvailableToPlay;
    }
    #endregion
}
