/*
 * Lets the player drag a toothbrush across the teeth, erasing a trail from a copy of the dirt
 * texture and dropping growing foam clones along the way. The trigger is a separate test: once
 * more than 60 percent of that texture's pixels are fully clear, the brush and dirt are moved off
 * to x 1000, the video is told to gargle, and the foam is destroyed. addPaste must run before
 * dragging, since applyPaste uses the foam prefab and list it sets. changeTexture must run before
 * dragging too, since it creates the texture copy that is erased and counted. The drag handlers
 * share selectedObj and lastPos. Drag begin sets them, drag move uses them, and drag end or
 * reaching the goal clears the selection.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the stroke settings that removeDirtFromLocation passes to Drawing.PaintLine.
/// </summary>
public class EraserIcky
{
    public float width = 20.0f;
    public float hardness = 100.0f;
}

public class IckyBrushTime_ApplyPaste : MonoBehaviour
{
    public GameObject pinkFoam;
    public GameObject blueFoam;
    public GameObject yellowFoam;
    public GameObject toothBrushHeadCollider;
	public GameObject toothBrushBack;
	public GameObject toothBrushHead;
    public GameObject pasteCloneHolder;
    public GameObject teethDirt;
    public Texture2D dirtTexture;
    public GameObject gargleCollider;
    public GameObject toothPasteCollider;

    public  GameObject soundObj;
    IckyBrushTime_Sounds soundScript;

    /// <summary>
    /// Foam clones spawned by applyPaste, destroyed by destroyAllObjs; addPaste replaces it with a
    /// fresh list.
    /// </summary>
    ArrayList allObjs;
    /// <summary>
    /// The object the current drag moves. Drag move acts only while this is toothBrushBack.
    /// </summary>
    GameObject selectedObj;
    GameObject tempFoam;
    GameObject tempPasteHolder;
    /// <summary>
    /// Per-instance copy of dirtTexture made by changeTexture; painted clear by strokes and counted
    /// by checkIfDirtCleaned.
    /// </summary>
    Texture2D dirtImageTemp;
    EraserIcky eraserTool;
    /// <summary>
    /// Only its width and height are read, giving the 128 and 64 offsets in GetTexturePosition.
    /// </summary>
    Rect dirtImageRect = new Rect(0, 0, 256, 128);
    /// <summary>
    /// Start point of the next erased segment. Set at drag begin and after each foam spawn.
    /// </summary>
    Vector2 lastPos;
    Samples AntiAlias = Samples.Samples4;
    float offsetx;
    float offsety;
    Vector3 prevPos;

    IckyBrushTime_GameController mainControllerScript;

    void Start()
    {
        eraserTool = new EraserIcky();
        // The controller on the main camera is the route to ickyVideo when the goal is reached.
        mainControllerScript = Camera.main.GetComponent("IckyBrushTime_GameController") as IckyBrushTime_GameController;
        soundScript = soundObj.GetComponent("IckyBrushTime_Sounds") as IckyBrushTime_Sounds;
    }

    void Update()
    {
    }

    //Function to add paste
    public void addPaste(int pasteColor, GameObject tempPaste)
    {
        // Any value other than 1, 2 or 3 leaves tempFoam as it was.
        if (pasteColor == 1)        //blue
            tempFoam = blueFoam;
        else if (pasteColor == 2)   //yellow
            tempFoam = yellowFoam;
        else if (pasteColor == 3)   //pink
            tempFoam = pinkFoam;
        tempPasteHolder = tempPaste;
        allObjs = new ArrayList();
    }


    /// <summary>
    /// Called on every drag move with the clamped brush position. Shifting x by 250 gives the paste
    /// point, so a brush at (300, -200) pastes at (50, -200).
    /// </summary>
    void applyPaste(Vector2 fingerPos, Vector3 newPos)
    {
        newPos.x = newPos.x - 250f;
        Vector3 newWithZPos = new Vector3(newPos.x, newPos.y, -117f);

        // Both points pass through GetTexturePosition, so the stroke runs from the previous paste
        // point to this one in texture pixels.
        removeDirtFromLocation(GetTexturePosition(lastPos), GetTexturePosition(newWithZPos));

        Ray ray1 = new Ray(newWithZPos, transform.forward);
        RaycastHit hit1;

        // A hit ends the call after erasing but before spawning, and lastPos is not updated, so
        // the next stroke still starts from the last spawn point.
        if (Physics.Raycast(ray1, out hit1, 10000) && hit1.collider.gameObject != null)
        {
            Debug.Log("obj found finally", hit1.collider.gameObject);
            return;
        }
		
        GameObject newObj = Instantiate(tempFoam) as GameObject;
        newObj.transform.parent = pasteCloneHolder.transform;

        // Grows the clone to three times its x and y scale over one second; z scale becomes 1.
        iTween.ScaleTo(newObj, iTween.Hash("scale", new Vector3(newObj.transform.localScale.x * 3, newObj.transform.localScale.y * 3, 1f), "time", 1.0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));

        newObj.transform.name = "currentPaste";

        newObj.transform.position = new Vector3(newPos.x, newPos.y, -115f);
        lastPos = new Vector2(newPos.x, newPos.y);

        allObjs.Add(newObj);
    }

    /// <summary>
    /// Instantiate copies the texture, so painting never alters the dirtTexture asset itself.
    /// </summary>
    public void changeTexture()
    {
        dirtImageTemp = new Texture2D(256, 128);
        dirtImageTemp = Instantiate(dirtTexture) as Texture2D;

        teethDirt.renderer.material.mainTexture = dirtImageTemp;
        Debug.Log("Am hereeeee texture change");

    }


    /// <summary>
    /// Paints a transparent line of the eraser's width and hardness. Apply then pushes the changed
    /// pixels so the teeth show the change.
    /// </summary>
    void removeDirtFromLocation(Vector2 p1, Vector2 p2)
    {
        Drawing.NumSamples = AntiAlias;

        dirtImageTemp = Drawing.PaintLine(p1, p2,
                    eraserTool.width, Color.clear, eraserTool.hardness,
                    dirtImageTemp);

        dirtImageTemp.Apply();
    }
	
    /// <summary>
    /// The static events must be removed in OnDisable, or they would keep calling this component
    /// after it is disabled.
    /// </summary>
    void OnEnable()
    {
        //register to events
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
        //register to events
        FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
    }

    void OnDisable()
    {
        //unregister events
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
        //unregister events
        FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
    }

    /// <summary>
    /// Picks the tapped object but takes no action with it.
    /// </summary>
    void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
        GameObject selectedObj = PickObject(fingerPos);

        if (selectedObj == null)
        {
            return;
        }
    }

    void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {
        GameObject selectedObj = PickObject(fingerPos);
        Vector3 currPos = GetWorldPos(fingerPos);
        
        if (selectedObj == null)
        {
            return;
        }


        // The local selectedObj hides the field, so only this.selectedObj changes the drag target.
        // Grabbing the head swaps in the brush back, which the local check below then does not
        // match.
        if (selectedObj == toothBrushHeadCollider)
        {
			//Because mainllly im taking toothbrushdeback for drag. So moving collider and brushhead to faraway. Brush back will follow mouse now.
            this.selectedObj = selectedObj;
            toothBrushHeadCollider.transform.position = new Vector3(1000.0f, -313.0f, -120f);
            toothBrushHead.transform.position = new Vector3(1000.0f, -313.0f, -120f);

            tempPasteHolder.transform.position = new Vector3(1000.0f, -258.0f, -130f);
            toothBrushBack.transform.position = new Vector3(220f, -313f, -120f);
            this.selectedObj = toothBrushBack;

            InvokeRepeating("applyPasteSound", 0.0f, 4.0f);

        }

        // lastPos starts at the brush back's position offset by (-250, -200).
        if (selectedObj == toothBrushBack)
        {
            this.selectedObj = toothBrushBack;
            Vector2 texturePos = new Vector2(this.selectedObj.transform.position.x - 250, this.selectedObj.transform.position.y - 200);
            lastPos = texturePos;

            // Cancelling first keeps a single repeating sound schedule per drag.
            CancelInvoke("applyPasteSound");
            InvokeRepeating("applyPasteSound", 0.0f, 4.0f);
        }

    }

    /// <summary>
    /// Run by name through InvokeRepeating, so renaming it breaks the schedule.
    /// </summary>
    void applyPasteSound()
    {
        soundScript.playApplyPasteSound();
    }

    void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        Vector3 currPos = GetWorldPos(fingerPos);
		
		
		//Just a simple drag and move on the screen.
        if (selectedObj == toothBrushBack)
        {
            if (selectedObj == null)
                return;
			
            Vector3 obj = selectedObj.transform.position;

            // Converts the pixel delta to world units. If that width were 1000 on a 500 pixel
            // screen, a 10 pixel move would become 20 units.
            delta *= AGUtility.PortraitUnityWidthWithFullCamera() / Screen.width;

            obj.x += delta.x;
            obj.y += delta.y;

            // Clamps the brush to x -300..800 and y -358..-40; for example, x 850 becomes 800.
            float minX = -300f;
            float maxX = 800f;

            float minY = -358f;
            float maxY = -40f;

         
            if (obj.x < minX)
                obj.x = minX;

            if (obj.x > maxX)
                obj.x = maxX;

            if (obj.y < minY)
                obj.y = minY;

            if (obj.y > maxY)
                obj.y = maxY;


             selectedObj.transform.position = obj;

            //this part is for applying paste on screen
            applyPaste(fingerPos, obj);

            //Check if crossed 60% goal
            if (checkIfDirtCleaned())
            {
                Debug.Log("YEssssss");
                // Clearing selectedObj stops further moves. temp1 runs after 6.5 s and the foam is
                // destroyed after 0.1 s.
                toothBrushBack.transform.position = new Vector3(1000.0f, -313.0f, -120f);
                teethDirt.transform.position = new Vector3(1000.0f, 0f, -100f);
                selectedObj = null;
                IckyBrushTime_Video ickyVideo = mainControllerScript.ickyVideo.GetComponent("IckyBrushTime_Video") as IckyBrushTime_Video;
                ickyVideo.toothPasteGargle();
                Invoke("temp1", 6.5f);
                Invoke("destroyAllObjs", 0.1f);
            }
        }

    }

    /// <summary>
    /// Destroys each foam clone in the current list. The list itself is not emptied.
    /// </summary>
    void destroyAllObjs()
    {
        foreach (GameObject obj in allObjs)
        {
            Destroy(obj);
        }
    }
     /// <summary>
     /// Stops the paste sound and ends the drag. Moves are ignored until the next drag begins on
     /// the brush.
     /// </summary>
     void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
    {
        soundScript.stopSfx();
        CancelInvoke("applyPasteSound");
        selectedObj = null;
        
    }

    /// <summary>
    /// Puts the video back to blinking and brings the gargle and toothpaste colliders to (-250,
    /// -358) and (250, -358).
    /// </summary>
    void temp1()
    {
        IckyBrushTime_Video ickyVideo1 = mainControllerScript.ickyVideo.GetComponent("IckyBrushTime_Video") as IckyBrushTime_Video;
        ickyVideo1.normalBlinkingState();
        gargleCollider.transform.position = new Vector3(-250f, -358f, -120f);
        toothPasteCollider.transform.position = new Vector3(250f, -358f, -120f);

    }

    /// <summary>
    /// Callers pass world-space points, not finger positions. For (50, -200): x = round(27.49 + 110
    /// + 128) = 265, and y = round(-109.97 + 100 + 64) = 54.
    /// </summary>
    Vector2 GetTexturePosition(Vector2 fingerPos)
    {
        Vector3 currPos = GetWorldPos(fingerPos);

        float offsetX = dirtImageRect.width / 2;
        float offsetY = dirtImageRect.height / 2;

        float tempVal = 0.549825f;

        return new Vector2(Mathf.Round(tempVal * fingerPos.x + 110 + offsetX), Mathf.Round(tempVal * fingerPos.y + 100 + offsetY));
    }

    /// <summary>
    /// Only exact Color.clear pixels count. For a 256 by 128 texture that means 19661 of 32768,
    /// since exactly 60 percent returns false.
    /// </summary>
    bool checkIfDirtCleaned()
    {
		
		//Find total cleared dots and compare with goal
        Color[] colors = dirtImageTemp.GetPixels();
        int clearCounts = 0;
        for (int i = 0; i < colors.Length; i++)
        {
            if (colors[i] == Color.clear)
            {
                clearCounts++;
            }
        }

        float clearPercentage = ((float)clearCounts / (float)colors.Length) * 100;

        if (clearPercentage > 60f)
            return true;
        else
            return false;
    }



    /// <summary>
    /// Returns the first collider hit within 10000 units along the camera ray, or null.
    /// </summary>
    GameObject PickObject(Vector2 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 10000))
        {
            return hit.collider.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Returns where the camera ray meets the z = 0 plane. With origin z -500 and direction z 1, t
    /// is 500.
    /// </summary>
    public static Vector3 GetWorldPos(Vector2 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        float t = -ray.origin.z / ray.direction.z;

        return ray.GetPoint(t);
    }


}
