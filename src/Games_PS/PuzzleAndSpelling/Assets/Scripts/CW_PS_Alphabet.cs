/*
 * A floating letter with flapping wings drifts inside a box around the origin and can be grabbed
 * with a finger, dragged, and dropped onto a target. Update flaps the wings every frame, and it
 * moves the letter only while grabbedState is false. The finger-down, drag and finger-up handlers
 * share dragFingerIndex, grabbedState and alphabetGuessed. On release, the scene's isRightAnswer
 * decides what happens: the letter flies to a returned slot and destroys itself, or for a zero
 * vector it is pushed off any letter beneath it or dropped back in place. setAlphabetString should
 * run before Start, because the wing offsets read the letter.
 */
using System;
using UnityEngine;

public class CW_PS_Alphabet : MonoBehaviour
{
    /// <summary>
    /// Found by child name in Start and rotated every frame in Update to make the flapping.
    /// </summary>
    GameObject leftWing;
    
    GameObject rightWing;

    /// <summary>
    /// Taken from the main camera; used for the pick sound and for checking a dropped letter.
    /// </summary>
    CW_PS_GameScene mainSceneScript;
    private string alphabetString;

    /// <summary>
    /// Flap angle in degrees, stepped by 6 each frame. Starting from 0 it applies 0, 6, …, 42, 48,
    /// then turns at 48 and runs down to -48, so the wings swing about ±48.
    /// </summary>
    int angleValue;

    /// <summary>
    /// True while a finger holds the letter, or while it is being pushed aside after a drop; it
    /// stops the drift in Update.
    /// </summary>
    private bool grabbedState;

    /// <summary>
    /// Set once the letter lands on a correct target; after that, grabbing and dragging are
    /// ignored.
    /// </summary>
    bool alphabetGuessed;

    bool upMovement=true;

    /// <summary>
    /// -1 means no finger is tracked. The first finger down is claimed even if it misses this
    /// letter, so other fingers are ignored until that one lifts.
    /// </summary>
    int dragFingerIndex=-1;
    

    /// <summary>
    /// World units moved per frame on each axis.
    /// </summary>
    int speed=2;

    int verticalDirection;
    int horizontalDirection;

    /// <summary>
    /// The drift turns back when x leaves ±300 or y leaves ±200.
    /// </summary>
    int boundaryX=300;
    int boundaryY=200;

    /// <summary>
    /// Half the rendered letter height, set in setAlphabetString; it lifts the letter above the
    /// finger while held.
    /// </summary>
    float alphabetHeight;

    GameObject sparklingParticles;

    /// <summary>
    /// Resting depth; a grabbed letter goes 300 lower in z and comes back here on release.
    /// </summary>
    float actualAlphabetZpos;

	void Start () 
    {
        mainSceneScript = Camera.main.GetComponent<CW_PS_GameScene>();

        leftWing = gameObject.transform.FindChild("LeftWings").gameObject;
        rightWing = gameObject.transform.FindChild("RightWings").gameObject;

        actualAlphabetZpos = gameObject.transform.position.z;

        // Random.Range(0, 100) on ints returns 0–99, so each direction is chosen with even odds.
        if (UnityEngine.Random.Range(0, 100) < 50) 
        {
            verticalDirection = -1;
        }
        
        else 
        {
            verticalDirection = 1;
        }

        if (UnityEngine.Random.Range(0, 100) < 50) 
        {
            horizontalDirection = -1;
        }

        else 
        {
            horizontalDirection = 1;
        }

        adjustWingPosition();

        createSparklingParticles();
	}

    /// <summary>
    /// The sparkle prefab is attached to the letter and kept hidden until the letter is grabbed.
    /// </summary>
    void createSparklingParticles() 
    {
        sparklingParticles=Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_PuzzleSpelling/Prefabs/CW_PuzzleSpelling_letterTap"))as GameObject;
        sparklingParticles.transform.parent = transform;
        sparklingParticles.transform.position = transform.position;
        sparklingParticles.SetActive(false);
    }

    /// <summary>
    /// Pops to 1.3× over 0.3 s, then the delayed second tween bounces back to 1×.
    /// </summary>
    public void appearAlphabet() 
    {
        iTween.ScaleTo(gameObject, iTween.Hash("time", 0.3f, "y", 1.3f, "x", 1.3f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.ScaleTo(gameObject, iTween.Hash("delay", 0.3f, "time", 0.3f, "y", 1, "x", 1, "easetype", iTween.EaseType.easeOutBounce));
    }

    /// <summary>
    /// Each branch computes from wing positions saved before any change, so a later matching branch
    /// replaces an earlier one rather than adding to it. For "p" the right wing ends at x+5, not 0.
    /// For "r" the right wing ends at its old x with y+12, and the left wing at x+5, y+12.
    /// </summary>
    void adjustWingPosition() 
    {
        Vector3 leftWingPosition = leftWing.transform.position;
        Vector3 rightWingPosition = rightWing.transform.position;

        if (alphabetString == "i" || alphabetString == "l" || alphabetString == "x" || alphabetString == "z") 
        {
            leftWing.transform.position = new Vector3(leftWingPosition.x + 15, leftWingPosition.y, leftWingPosition.z);


            rightWing.transform.position = new Vector3(rightWingPosition.x - 15, rightWingPosition.y, rightWingPosition.z);
        }

        if (alphabetString == "t" || alphabetString == "f") 
        {
            leftWing.transform.position = new Vector3(leftWingPosition.x + 15, leftWingPosition.y, leftWingPosition.z);


            rightWing.transform.position = new Vector3(rightWingPosition.x - 20, rightWingPosition.y, rightWingPosition.z);
        }

        if (alphabetString == "y" || alphabetString == "v" || alphabetString == "s") 
        {
            leftWing.transform.position = new Vector3(leftWingPosition.x + 5, leftWingPosition.y, leftWingPosition.z);
            rightWing.transform.position = new Vector3(rightWingPosition.x - 5, rightWingPosition.y, rightWingPosition.z);
        }

        if (alphabetString == "w") 
        {
            leftWing.transform.position = new Vector3(leftWingPosition.x - 10, leftWingPosition.y, leftWingPosition.z);
            rightWing.transform.position = new Vector3(rightWingPosition.x + 10, rightWingPosition.y, rightWingPosition.z);
        }

        if (alphabetString == "b" || alphabetString == "d") 
        {
            leftWing.transform.position = new Vector3(leftWingPosition.x - 2, leftWingPosition.y, leftWingPosition.z);
            rightWing.transform.position = new Vector3(rightWingPosition.x + 2, rightWingPosition.y, rightWingPosition.z);
        }

        if (alphabetString == "m") 
        {
            leftWing.transform.position = new Vector3(leftWingPosition.x - 15, leftWingPosition.y, leftWingPosition.z);
            rightWing.transform.position = new Vector3(rightWingPosition.x + 15, rightWingPosition.y, rightWingPosition.z);
        }

        if (alphabetString == "r" || alphabetString == "p") 
        {
            rightWing.transform.position = new Vector3(rightWingPosition.x - 5, rightWingPosition.y, rightWingPosition.z);
        }

        if (alphabetString == "k") 
        {
            // "k" keeps the left wing where it is and moves only the right one.
            leftWing.transform.position = new Vector3(leftWingPosition.x, leftWingPosition.y, leftWingPosition.z);
            rightWing.transform.position = new Vector3(rightWingPosition.x - 20, rightWingPosition.y, rightWingPosition.z);
        }

        if (alphabetString == "c") 
        {
            leftWing.transform.position = new Vector3(leftWingPosition.x + 5, leftWingPosition.y + 12, leftWingPosition.z);


            rightWing.transform.position = new Vector3(rightWingPosition.x - 5, rightWingPosition.y + 12, rightWingPosition.z);
        }

        if (alphabetString == "r") 
        {
            leftWing.transform.position = new Vector3(leftWingPosition.x + 5, leftWingPosition.y + 12, leftWingPosition.z);


            rightWing.transform.position = new Vector3(rightWingPosition.x, rightWingPosition.y + 12, rightWingPosition.z);
        }

        if (alphabetString == "q") 
        {
            leftWing.transform.position = new Vector3(leftWingPosition.x - 15, leftWingPosition.y, leftWingPosition.z);


            rightWing.transform.position = new Vector3(rightWingPosition.x - 5, rightWingPosition.y, rightWingPosition.z);
        }

        if (alphabetString == "p") 
        {
            rightWing.transform.position = new Vector3(rightWingPosition.x + 5, rightWingPosition.y, rightWingPosition.z);
        }

        if (alphabetString == "j") 
        {
            leftWing.transform.position = new Vector3(leftWingPosition.x + 25, leftWingPosition.y, leftWingPosition.z);
        }

        // Widens the collider to the letter's render width plus half the right wing's local x
        // scale, so touches near the wings still hit.
        BoxCollider boxCol = gameObject.GetComponent<BoxCollider>();
        float xSize = transform.FindChild("Alphabet").renderer.bounds.size.x + rightWing.transform.localScale.x / 2;
        boxCol.size = new Vector3(xSize, boxCol.size.y, boxCol.size.z);
    }

    public void setAlphabetString(string alp) 
    {
        alphabetString = alp;

        transform.FindChild("Alphabet").GetComponent<TextMesh>().text = alphabetString;
        transform.FindChild("AlphabetShadow").GetComponent<TextMesh>().text = alphabetString;

        // Stored here because the grab, drag and release code use it as the lift above the finger.
        alphabetHeight = transform.FindChild("Alphabet").renderer.bounds.size.y / 2;
    }
    
	void Update () 
    {
        if (angleValue <= -45) 
        {
            upMovement = true;
        }

        else if (angleValue >= 45) 
        {
            upMovement = false;
        }

        if (upMovement) 
        {
            leftWing.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angleValue));
            rightWing.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -angleValue));
            angleValue += 6;
        }

        else 
        {
            leftWing.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angleValue));
            rightWing.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -angleValue));
            angleValue -= 6;
        }

        // Wings keep flapping while held, but the drift steps below are skipped.
        if (grabbedState) 
        {
            return;
        }
        
        
        
        // Edge checks only set a direction, so a letter outside the box turns back.
        if (transform.position.x <= -boundaryX) 
        {
            horizontalDirection = 1;
        }
        
        if (transform.position.x >= boundaryX) 
        {
            horizontalDirection = -1;
        }
        
        if (transform.position.y <= -boundaryY) 
        {
            verticalDirection = 1;
        }
        
        if (transform.position.y >= boundaryY) 
        {
            verticalDirection = -1;
        }
        
        Vector3 movetoPos = new Vector3(gameObject.transform.position.x + horizontalDirection * speed, gameObject.transform.position.y + verticalDirection * speed, gameObject.transform.position.z);
       
        // Each frame starts a linear tween of about 1/30 s toward a point speed units away on each
        // axis.
        iTween.MoveTo(gameObject, iTween.Hash("position", movetoPos, "time",0.033f, "easetype", iTween.EaseType.linear));
        
	}

    /// <summary>
    /// Paired with OnDisable, so a disabled or destroyed letter stops getting gesture events.
    /// </summary>
    void OnEnable()
    {
        FingerGestures.OnFingerDown+=FingerGesturesOnFingerDown;
        FingerGestures.OnFingerUp += FingerGesturesOnFingerUp;
        FingerGestures.OnFingerDragMove+=FingureGestures_OnDragMove;
        
    }

    void OnDisable()
    {
        FingerGestures.OnFingerDown-=FingerGesturesOnFingerDown;
        FingerGestures.OnFingerUp -= FingerGesturesOnFingerUp;
        FingerGestures.OnFingerDragMove -= FingureGestures_OnDragMove;
        
    }

    private void FingerGesturesOnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        if (dragFingerIndex != -1)
            return;

        dragFingerIndex = fingerIndex;

        // pickObject returns the first collider hit by the touch ray, so a letter covered by
        // another object can't be grabbed.
        if (pickObject(fingerPos) == gameObject && !alphabetGuessed) 
        {

            grabbedState = true;

            mainSceneScript.playAlphabetPickSound();

            iTween.ScaleTo(gameObject, iTween.Hash("time", 0.1f, "y", 1.5f, "x", 1.5f, "easetype", iTween.EaseType.easeInOutSine));
            iTween.MoveBy(gameObject, iTween.Hash("y", alphabetHeight, "time",0.1f, "easetype", iTween.EaseType.easeInOutSine));

            // Moves the letter in z away from the resting depth while held; the release paths put
            // it back at actualAlphabetZpos.
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, actualAlphabetZpos-300);

            sparklingParticles.SetActive(true);
        }

        
    }

    /// <summary>
    /// Only the finger that was claimed on finger-down ends the grab.
    /// </summary>
    private void FingerGesturesOnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        if (dragFingerIndex == fingerIndex)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("time", 0.1f, "y", 1f, "x", 1f, "easetype", iTween.EaseType.easeInOutSine));
            sparklingParticles.SetActive(false);

            Vector3 wPos = GetWorldPos(fingerPos);

            if (grabbedState && !alphabetGuessed) 
            {
                
                // isRightAnswer gets the letter and the world drop point; a zero vector is taken
                // as a wrong drop, and any other value is the target position.
                Vector3 alphabetPos = mainSceneScript.isRightAnswer(alphabetString, wPos);

                if (alphabetPos == new Vector3(0, 0, 0)) 
                {
                    bool alphabetBelow = doesAlphabetExistBelow(gameObject.transform.position);

                    if (alphabetBelow) 
                    {
                        int newXdisplacement = 0;
                        int newYdisplacement = 0;


                        // The push is based on the finger position. Left of centre, x gets 80–99
                        // added; otherwise it is shifted the other way. The same rule applies to
                        // y.
                        if (gameObject.transform.position.x < 0)
                        {
                            newXdisplacement = UnityEngine.Random.Range(80, 100);
                        }


                        else
                        {
                            newXdisplacement = UnityEngine.Random.Range(-80, -100);
                        }

                        if (gameObject.transform.position.y < 0)
                        {
                            newYdisplacement = UnityEngine.Random.Range(80, 100);
                        }

                        else
                        {
                            newYdisplacement = UnityEngine.Random.Range(-80, -100);
                        }

                        Vector3 newPos = new Vector3(wPos.x + newXdisplacement, wPos.y + newYdisplacement,0);

                        // grabbedState stays true during this 0.5 s move, so drift resumes only
                        // when setFreeState runs on completion.
                        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(newPos.x, newPos.y, actualAlphabetZpos), "time", 0.5f, "easetype", iTween.EaseType.easeOutSine, "oncomplete", "setFreeState"));
                    }

                    else 
                    {
                        // With nothing beneath, the letter stays where it was dropped at its
                        // resting depth and drifts again.
                        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, actualAlphabetZpos);
                        grabbedState = false;
                    }
                    
                }

                else 
                {
                    // Marked before the tween starts, so the letter can't be grabbed again while
                    // it flies to its slot and is destroyed.
                    alphabetGuessed = true;

                    iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(alphabetPos.x, alphabetPos.y,transform.position.z), "time", 0.2f, "easetype", iTween.EaseType.easeInSine, "oncomplete","deactivateSelf"));
                    iTween.ScaleTo(gameObject, iTween.Hash("time", 0.2f, "easetype", iTween.EaseType.easeInSine, "y", 0.9f, "x", 0.9f));
                }

               
            }

            // Freed only for the tracked finger, letting the next touch claim a grab.
            dragFingerIndex = -1;
        }
        
    }

    private void FingureGestures_OnDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        if (fingerIndex != dragFingerIndex)
            return;

		Vector3 wPos = GetWorldPos(fingerPos);
        
        // Follows the finger on the z = 0 plane, raised by half the letter height, and keeps the
        // current z.
        if(grabbedState && !alphabetGuessed)
        gameObject.transform.position = new Vector3(wPos.x, wPos.y + alphabetHeight, transform.position.z); 	
    }

    /// <summary>
    /// Colliding with another floating letter reverses both directions, so they bounce apart.
    /// </summary>
    void OnTriggerEnter(Collider col) 
    {
        GameObject obj = col.transform.gameObject;

        if (obj.name!="FloatingAlphabet(Clone)") 
        {
            return;
        }

        horizontalDirection=-horizontalDirection;
        verticalDirection = -verticalDirection;
    }

    public GameObject pickObject(Vector2 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay (screenPos);
        RaycastHit hit;

        // Reaches up to 10000 units; returns null when nothing is hit.
        if (Physics.Raycast (ray, out hit, 10000)) 
        {
            return hit.collider.gameObject;
        }

        return null;
    }

    /// <summary>
    /// The ray starts 50 units further along +z than the letter and points along +z, so it only
    /// finds objects past that point. Any hit named as a floating-letter clone counts.
    /// </summary>
    public bool doesAlphabetExistBelow(Vector3 alphabetPos) 
    {
        Vector3 startObj = new Vector3(alphabetPos.x, alphabetPos.y,alphabetPos.z+50);
        Ray secondRay = new Ray(startObj, Vector3.forward);

        RaycastHit[] hits = Physics.RaycastAll(secondRay, 10000);
        
        foreach(RaycastHit hit in hits)
        {

            if (hit.collider.gameObject.name == "FloatingAlphabet(Clone)") 
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Projects a screen point onto the z = 0 plane. For a ray origin at z -10 with direction z 1,
    /// dist is 10 and the point has z 0.
    /// </summary>
    public static Vector3 GetWorldPos(Vector2 screenPos)
    {
        
        Ray ray = Camera.main.ScreenPointToRay(screenPos);

        float dist = -ray.origin.z / ray.direction.z;

        return ray.GetPoint(dist);
    }
    

    /// <summary>
    /// Called by name as the iTween oncomplete after a correct drop.
    /// </summary>
    void deactivateSelf() 
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Called by name as the iTween oncomplete after a push-aside move.
    /// </summary>
    void setFreeState() 
    {
        grabbedState = false;
    }
}
