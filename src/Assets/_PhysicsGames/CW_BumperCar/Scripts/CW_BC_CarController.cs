/*
 * Drives one bumper car in a letter-collecting round. Awake caches the car's child parts, then
 * setup calls give it a letter, a color texture and an object to carry. The controller on the main
 * camera reports correct and wrong hits here. When correct hits reach its letterNeedToWinObj, a
 * copy of the carried object flies to the first slot in the controller's objPosHolders, the
 * controller is asked for the next question and the car deactivates. Five wrong hits since the
 * last correct one make the controller score and restart. Lights, shaking and the thought bubble
 * are timed with coroutines, Invoke and chained iTween callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CW_BC_CarController : MonoBehaviour {
    #region VARIABLES..
    private GameObject carCover, carTop, carBottom, carLight_1, carLight_2, carLight_3, carLight_4;
    private TextMesh alphabet;
    private GameObject thoughtBubble;
    private TextMesh textOfBubble;
    
    /// <summary>
    /// Holds the four lights in the same order as the four lightColors, since changelightColors
    /// picks a color by the light's index.
    /// </summary>
    private List<GameObject> lightArray = new List<GameObject>();
    /// <summary>
    /// Index 0 is the normal car bottom and index 1 the pressed one. changeCarBottomTexture appends
    /// one of them to bumperCarName.
    /// </summary>
    private string[] carBottomTexture = { "Bottom_iPad-hd", "BottomPressed_iPad-hd" };
    
    public GameObject pivotObj;
    public GameObject objOnCar;
    public string alphabetText;
    public string carObjectName;
    public bool isObjectPlacedOnCar;
    public int totalCorrectItemsToCollect;
    int questionAttempts;
    int correctAttempts;
    /// <summary>
    /// Reset to zero by every correct hit, so it counts wrong hits in a row.
    /// </summary>
    int wrongAttempts;
    CW_BC_GameController gameCtrl;

    ArrayList lightColors = new ArrayList();
    Color red = new Color(1f,0,0,1);
    Color green = new Color(0,1f,0,1);
    Color blue = new Color(0,0,1f,1);
    Color yellow = new Color(1f,1f,0,1);
    public string bCarColor;

    /// <summary>
    /// Set once the target count is reached, after which enableThoughtBubble no longer shows the
    /// bubble.
    /// </summary>
    private bool isCurrectQuestionCompleted;
    private int remLetterCount;
    private string bumperCarName;
    #endregion

    #region FUNCTIONS..
    // Use this for initialization
    void Awake()
    {
        // Each named child must exist, because FindChild returning null would throw on
        // .gameObject.
        carCover = transform.FindChild("Car_Cover").gameObject;
        carTop = transform.FindChild("Car_Top").gameObject;
        carBottom = transform.FindChild("Car_Bottom").gameObject;
        alphabet = transform.FindChild("Alphabet").gameObject.GetComponent<TextMesh>();
        thoughtBubble = transform.FindChild("Bubble").gameObject;
        textOfBubble = (thoughtBubble.transform.FindChild("Text").gameObject).GetComponent<TextMesh>();
        carLight_1 = transform.FindChild("Car_Lights_1").gameObject;
        carLight_2 = transform.FindChild("Car_Lights_2").gameObject;
        carLight_3 = transform.FindChild("Car_Lights_3").gameObject;
        carLight_4 = transform.FindChild("Car_Lights_4").gameObject;

        lightArray.Add(carLight_1);
        lightArray.Add(carLight_2);
        lightArray.Add(carLight_3);
        lightArray.Add(carLight_4);

        lightColors.Add(yellow);
        lightColors.Add(red);
        lightColors.Add(green);
        lightColors.Add(blue);
        
        questionAttempts = 0;
        correctAttempts = 0;
        wrongAttempts = 0;
        
    }

    public void disableCarCover(bool isActive)
    {
        if (carCover != null)
        {
            carCover.SetActive(isActive);
        }
    }

    public void disableAlphabet(bool isActive)
    {
        if (alphabet.gameObject != null)
        {
            alphabet.gameObject.SetActive(isActive);
        }
    }

    /// <summary>
    /// Keeps the text as given for getTextOnCar and for results, but displays it lowercase. For
    /// example, B is stored and b is shown.
    /// </summary>
    public void setTextOfAlphabet(string text)
    {
        if (alphabet.gameObject != null)
        {
            alphabetText = text;
            alphabet.text = text.ToString().ToLower();
        }
    }
    public string getTextOnCar()
    {
        return alphabetText;
    }

    /// <summary>
    /// For Blue, this builds paths such as spritesPath +
    /// Blue_Bumper_Car/BumperCar_Blue_Top_iPad-hd. It also sets bumperCarName, which
    /// changeCarBottomTexture needs, so call this first.
    /// </summary>
    public void changeTextureOfCar(string carColor)
    {
        bCarColor = carColor;
        bumperCarName = "BumperCar_" + bCarColor + "_";
        if (carTop != null)
        {
            carTop.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.spritesPath+bCarColor+"_Bumper_Car/"+ bumperCarName + "Top_iPad-hd") as Texture2D;
        }
        if (carBottom != null)
        {
            carBottom.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.spritesPath + bCarColor + "_Bumper_Car/" + bumperCarName + "Bottom_iPad-hd") as Texture2D;
        }
    }

    /// <summary>
    /// Runs when the last needed letter is hit. The lights stop flashing and the bubble hides. A
    /// copy of the carried object then takes its place while the car fades and its lights are
    /// hidden.
    /// </summary>
    private void placeObjectOnBackGrill()
    {
        basicLightColors();
        thoughtBubble.SetActive(false);
        textOfBubble.gameObject.SetActive(false);

        gameCtrl = Camera.main.camera.GetComponent<CW_BC_GameController>();

        Vector3 pos = new Vector3(objOnCar.transform.position.x, objOnCar.transform.position.y, -2.0f);

        GameObject alphabetObject = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.prefabsPath + "Objects"), pos, Quaternion.identity) as GameObject;
        // The copy gets no collider, so it cannot be picked or hit while flying, and it borrows
        // the carried object's texture.
        alphabetObject.collider.enabled = false;
        alphabetObject.renderer.material.mainTexture = objOnCar.renderer.material.mainTexture;

        iTween.FadeTo(gameObject, 0.0f, 0.1f);
        carLight_1.gameObject.renderer.enabled = false;
        carLight_2.gameObject.renderer.enabled = false;
        carLight_3.gameObject.renderer.enabled = false;
        carLight_4.gameObject.renderer.enabled = false;
        // Takes the first slot and removes its holder from the list, so the next finished car
        // lands in the next slot.
        Vector3 finalPos = gameCtrl.objPosHolders[0].transform.position;
        
        Destroy(gameCtrl.objPosHolders[0]);
        gameCtrl.objPosHolders.RemoveAt(0);
        // Flies the copy to 1.5 above the slot over one second, then passes it to
        // callNextQuestionData on this car.
        iTween.MoveTo(alphabetObject, iTween.Hash("position", new Vector3(finalPos.x, finalPos.y+1.5f, -2.0f), "time", 1.0f, "oncomplete", "callNextQuestionData", "oncompletetarget", gameObject, "oncompleteparams", alphabetObject, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Shrinks the copy by half and lowers it by the 1.5 it was raised. It then reports this
    /// question's counts and letter so the controller can load the next question, and deactivates
    /// the car.
    /// </summary>
    void callNextQuestionData(UnityEngine.Object myObj)
    {
        
        GameObject obj = (GameObject)myObj;
        iTween.ScaleBy(obj, new Vector3(0.5f,0.5f,0),0.5f);
        iTween.MoveTo(obj, new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y - 1.5f , -0.1f), 0.5f);
        gameCtrl = Camera.main.camera.GetComponent<CW_BC_GameController>();
        gameCtrl.loadNextQuestionData(questionAttempts, correctAttempts, wrongAttempts, alphabetText);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Example: with letterNeedToWinObj 3, the third correct hit finishes the question. The
    /// equality test fires only on the hit that reaches the target.
    /// </summary>
    public int incrementCorrectAttemptsCount()
    {
        questionAttempts++;
        correctAttempts++;
        wrongAttempts = 0;
        gameCtrl = Camera.main.camera.GetComponent<CW_BC_GameController>();
        if (correctAttempts == gameCtrl.letterNeedToWinObj)
        {
            isCurrectQuestionCompleted = true;
            placeObjectOnBackGrill();
        }
        
        return correctAttempts;
    }

    /// <summary>
    /// Draws items at random without replacement into a new list, leaving the input list empty.
    /// </summary>
    ArrayList ShuffleList(ArrayList _list) 
    {
        ArrayList outList = new ArrayList();
        while (_list.Count > 0) 
        {
            int i = UnityEngine.Random.Range(0, _list.Count);
            outList.Add(_list[i]);
            _list.RemoveAt(i);
        }
        return outList;
    }

    /// <summary>
    /// At the fifth wrong hit since the last correct one, and at each further wrong hit, the
    /// controller scores and restarts the question.
    /// </summary>
    public void incrementWrongAttemptsCount()
    {
        questionAttempts++;
        wrongAttempts++;
        if (wrongAttempts >= 5)
        {
            gameCtrl = Camera.main.camera.GetComponent<CW_BC_GameController>();
            gameCtrl.calculateResultForBumperCar();
            gameCtrl.restartQuestion();
        }
    }

    public void changeCarBottomTexture(bool isPressed)
    {
        if(isPressed)
        {
            carBottom.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.spritesPath + bCarColor + "_Bumper_Car/" + bumperCarName + carBottomTexture[1]) as Texture2D;
        }
        else
        {
            carBottom.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.spritesPath + bCarColor + "_Bumper_Car/" + bumperCarName + carBottomTexture[0]) as Texture2D;
        }
    }
    
    /// <summary>
    /// Every 0.1 seconds, recolors one light with the color at its own index in a fresh shuffle,
    /// stepping through lights 0, 1, 2, 3, 0 and so on. It runs until basicLightColors stops it by
    /// name.
    /// </summary>
    IEnumerator changelightColors() 
    {
        int index = 0;
        while (true) 
        {
            GameObject light = lightArray[index];
            // ShuffleList empties the old list, so its result must replace it.
            lightColors = ShuffleList(lightColors);
            light.renderer.material.color = (Color)lightColors[index];
            index = (index + 1) % (lightArray.Count);
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// For Blue or Green, all four lights turn that color. Any other bCarColor leaves the last
    /// flashed colors.
    /// </summary>
    public void basicLightColors()
    {
        StopCoroutine("changelightColors");
        
        if (bCarColor == "Blue")
        {
            carLight_1.renderer.material.color = blue;
            carLight_2.renderer.material.color = blue;
            carLight_3.renderer.material.color = blue;
            carLight_4.renderer.material.color = blue;
        }
        else if (bCarColor == "Green")
        {
            carLight_1.renderer.material.color = green;
            carLight_2.renderer.material.color = green;
            carLight_3.renderer.material.color = green;
            carLight_4.renderer.material.color = green;
        }
    }
    /// <summary>
    /// Last step of the shake: hands the car back to physics and restores steady lights a quarter
    /// second later.
    /// </summary>
    private void disableIsKinematic()
    {
        rigidbody.isKinematic = false;
        this.Invoke("basicLightColors", 0.25f);
    }

    private void shakeCar_3()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z),
           "time", 0.05f, "islocal", true, "oncomplete", "disableIsKinematic", "oncompletetarget", gameObject));
    }
    private void shakeCar_2()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x - 0.005f, transform.localPosition.y, transform.localPosition.z),
           "time", 0.05f, "islocal", true, "oncomplete", "shakeCar_3", "oncompletetarget", gameObject));
    }
    /// <summary>
    /// Kinematic mode keeps physics from fighting the tween. Trace: x goes from x0 to x0 + 0.005,
    /// then back to x0 because the next step subtracts from the shifted position, then holds in
    /// place. Each step takes 0.05 seconds.
    /// </summary>
    public void shakeCar()
    {
        if(!rigidbody.isKinematic) rigidbody.isKinematic = true;

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x + 0.005f, transform.localPosition.y, transform.localPosition.z),
            "time", 0.05f, "islocal", true, "oncomplete", "shakeCar_2", "oncompletetarget", gameObject));

    }

    public void stopCarLightsAfterTime()
    {
        this.Invoke("basicLightColors", 2);        
    }

    /// <summary>
    /// Resetting first stops a flashing run already in progress, so a second run does not start
    /// alongside it. It also drops the idle prompt that enableThoughtBubble scheduled.
    /// </summary>
    public void changeColorOfLights()
    {
        basicLightColors();
        StartCoroutine("changelightColors");
        this.CancelInvoke("invokeBumperIdleSound");
    }

    public void changePhysicsOnCar(bool scriptStatus, float massVal, float dragVal, PhysicMaterial mat)
    {
        (gameObject.GetComponent<CW_BC_Dragable>()).enabled = scriptStatus;
        gameObject.rigidbody.mass = massVal;
        gameObject.rigidbody.drag = dragVal;
        gameObject.collider.material = mat;
    }

    public void disableThoughtBubble()
    {
        iTween.FadeTo(thoughtBubble, 0.0f, 0.5f);
    }

    void invokeBumperIdleSound()
    {
        gameCtrl = Camera.main.camera.GetComponent<CW_BC_GameController>();
        // Remaining letters are the target minus correct hits; for example, 3 needed and 1 hit
        // leaves 2.
        remLetterCount = gameCtrl.letterNeedToWinObj - correctAttempts;
        gameCtrl.playBumperIdleSound(remLetterCount, alphabetText);
    }

    /// <summary>
    /// Does nothing once the question is complete. Otherwise it schedules an idle prompt in ten
    /// seconds and makes the bubble fully opaque again after any earlier fade. It then shows the
    /// letter and starts fading the bubble out after one second.
    /// </summary>
    public void enableThoughtBubble()
    {
        if (isCurrectQuestionCompleted) return;
        this.Invoke("invokeBumperIdleSound", 10.0f);

        iTween.FadeTo(thoughtBubble, 1.0f, 0);
        if (!thoughtBubble.activeSelf)
        { 
            thoughtBubble.SetActive(true); 
        }
        if (!textOfBubble.gameObject.activeSelf)
        { 
            textOfBubble.gameObject.SetActive(true); 
        }
        if (textOfBubble.gameObject != null)
        {
            textOfBubble.text = alphabetText.ToString();
        }
        this.Invoke("disableThoughtBubble", 1.0f);
    }

    /// <summary>
    /// Spawns the pivot prefab, renames its Objects child to the object name, textures it and
    /// parents it to the car at a fixed offset. placeObjectOnBackGrill later copies this child's
    /// texture, so this call must come first.
    /// </summary>
    public void placeObjectOnCar(string objectName)
    {
        carObjectName = objectName;
        string tempString = "BumperCars_" + objectName + "_iPad-hd";

        pivotObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.prefabsPath + "ObjectWithPivot"), Vector3.zero, Quaternion.identity) as GameObject;
        objOnCar = pivotObj.transform.FindChild("Objects").gameObject;
        objOnCar.name = objectName;
        objOnCar.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.objectsPath +tempString) as Texture2D;
        pivotObj.transform.parent = transform;
        pivotObj.transform.localPosition = new Vector3(0.0145f, -0.2f, -0.1f);
        this.tag = "CW_BumperCar";
    }

    #endregion
}
