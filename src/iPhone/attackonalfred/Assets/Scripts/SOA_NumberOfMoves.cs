/*
 * Shows the game manager's move count in a text mesh every frame. After a 0.1-second delay, it
 * shifts itself by the device width and height offsets scaled by 0.025, with z set to 0.
 */
using UnityEngine;


public class SOA_NumberOfMoves : MonoBehaviour
{
    public SOA_GameManager sharedGameManager;
    public TextMesh _currentTextMesh;
    

    // Use this for initialization
    void Start ()
    {
        Invoke("setupUI", 0.1f);
    }

    void setupUI()
    {
        float x = transform.position.x - AGUtility.DeviceWidthOffset() * 0.025f;
        float y = transform.position.y - AGUtility.DeviceHeightOffset() * 0.025f;
        
        transform.position = new Vector3(x, y, 0);
    }
    
    // Update is called once per frame
    void Update ()
    {
        _currentTextMesh.text = string.Empty + sharedGameManager._totalMoves;
    }
}
