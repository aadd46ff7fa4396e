/*
 * Sets up the tug for a level. On enable it jumps to a fixed position, and
 * showWireFrameForLevelNumber adds under "tuggy" the level's wireframe sprite, a hidden
 * water-stream effect, a kinematic ship body for some levels, and a thought bubble. Later calls
 * show the stream, hand the ship body to physics, or remove the wireframe and start the star
 * animation. showWireFrameForLevelNumber must run first, because the other methods use the objects
 * it creates.
 */
using UnityEngine;


public class SOA_Ship : MonoBehaviour
{
    #region MEMBER_VARIABLES
    private const string LevelPath = "SOA/Levels/level";
    public GameObject ThoughtBubblePrefab;
    
    private float upDownSize = 1.5f;
    private GameObject wireFrame;
    private GameObject tuggyWaterStream;
    private GameObject shipBody;
    #endregion

    #region CONSTRUCTORS/DESTRUCTORS

    #endregion

    #region BUILT_IN_METHODS
    
    void OnEnable()
    {
        transform.position = new Vector3(0.5f, -1, 1);
    }
    #endregion

    #region CUSTOM_METHODS

    public void enableWaterStreamWhenLevelDone()
    {
        tuggyWaterStream.SetActive(true); 
    }

    public void showWireFrameForLevelNumber(int levelnumber)
    {
        // Each call creates a new wireframe and stream, and the fields keep only the latest of
        // each.
        wireFrame = new GameObject(); //Create the GameObject
        wireFrame.name = "WireFrame";
       

        SpriteRenderer renderer = wireFrame.AddComponent<SpriteRenderer>();
        renderer.sprite = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>(LevelPath+levelnumber+"/wireframe"+levelnumber);
        renderer.sortingLayerName = "Shapes";
        
        wireFrame.transform.parent = transform.FindChild("tuggy");
        wireFrame.transform.localPosition = new Vector3(0, 0, -1);

        tuggyWaterStream = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("SOA/SOA_ParticleEffect/Prefabs/SOS_rocket01")) as GameObject;
        tuggyWaterStream.transform.parent = transform.FindChild("tuggy");
        tuggyWaterStream.transform.localPosition = new Vector3(-7.5f, 0, 0);
        // The stream stays hidden until enableWaterStreamWhenLevelDone turns it on.
        tuggyWaterStream.SetActive(false);

        // Only levels 12, 13, 15, 17, 18, 19 and 20 get a ship body. For the others shipBody stays
        // as it was, and stays null if never set, in which case disableIsKinematicOfShipBody does
        // nothing.
        if(levelnumber == 12
           ||levelnumber == 13
           ||levelnumber == 15
           ||levelnumber == 17
           ||levelnumber == 18
           ||levelnumber == 19
           ||levelnumber == 20)
        {
            AddShipInsideHardles(levelnumber);   
        }
        ShowThoughtBubble(levelnumber);
        
    }

    public void disableIsKinematicOfShipBody()
    {
        if(shipBody != null)
        {
            shipBody.rigidbody2D.isKinematic = false;
        }
    }

    private void AddShipInsideHardles(int levelnumber)
    {
        shipBody = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(LevelPath+levelnumber+"/ship_"+levelnumber)) as GameObject;
        shipBody.transform.parent = transform.FindChild("tuggy");
        // Kinematic keeps the body still until disableIsKinematicOfShipBody releases it to
        // physics.
        shipBody.rigidbody2D.isKinematic = true;
        shipBody.transform.localPosition = new Vector3(0,0,0);
        
    }    
    
    
    public void ShowThoughtBubble(int levelnumber)
    {
        GameObject g = Instantiate(ThoughtBubblePrefab) as GameObject;
        g.name = "ThoughtBubble";
        // The bubble is placed at a fixed world position and is not parented to the ship.
        g.transform.position = new Vector3(5.25f, 2.1f, g.transform.position.z);
        
        SOA_ThoughtBubble bubble = g.GetComponent<SOA_ThoughtBubble>();
        bubble.SetLevelNumber(levelnumber);
        
    }
    
    public void StartIdleAnimation()
    {
    }
    
    public void StopIdleAnimation()
    {
        iTween.Stop(gameObject);
    }
    
    /// <summary>
    /// MoveUp and MoveDown call each other through oncomplete, easing between y = -2.9 and y =
    /// -3.65 every 2 seconds until StopIdleAnimation runs iTween.Stop.
    /// </summary>
    private void MoveUp()
    {
        iTween.MoveTo(gameObject, iTween.Hash("y", -2.9f, "time", 2f,"oncomplete","MoveDown","oncompletetarget", gameObject,"easetype", iTween.EaseType.easeInOutSine));
    }
    
    private void MoveDown()
    {
        iTween.MoveTo(gameObject, iTween.Hash("y", -3.65f, "time", 2f,"oncomplete","MoveUp","oncompletetarget", gameObject,"easetype", iTween.EaseType.easeInOutSine));   
    }

    public void incrementStarCountWhenLevelDone()
    {
        Destroy (wireFrame);
        // The star animation starts from the world position of the first child.
        AGGameState.AnimateStarPhysicsCameraFromPosition(transform.GetChild(0).position);
    }
    #endregion
}
