/*
 * Drives one number tile made of a number sprite (numberBody) and a leaf (leafPrefab) using
 * iTween. setNumber loads the sprite and its size from a table, starts a repeating three-leg leaf
 * wobble, and picks one of two entry sequences by persistent mode. Depth swaps alternate between
 * leaf world z -200 with number local z 500 (startOfGame_ShowLeaves, showLeavesNumbers) and leaf
 * local z 100 with number local z -100 (startOfGame_LeavesBehind, leafPositioningNumber). Ripple
 * bursts of three growing, fading clones spawn under the leaf, either once or every 0.4 s until
 * willDelete or OnDisable cancels them.
 */
using System;
using System.Collections;
using UnityEngine;

public class MQNumbers : MonoBehaviour {

    public GameObject numberBody;
    public GameObject leafPrefab;
    GameObject num;
    Vector3 num2;
    Vector3 leafPos;
    /// <summary>
    /// Mode stored by setNumber; leafPositioningNumber reads it to decide whether the leaf shrinks.
    /// </summary>
    int persistantModeGlobal;
    /// <summary>
    /// Seconds startOfGame_ShowLeaves waits before calling startOfGame_LeavesBehind.
    /// </summary>
    public float globalDelayerStart;
    /// <summary>
    /// Rebuilt on each createRipples call, so it holds only the latest burst of three.
    /// </summary>
    System.Collections.ArrayList rippleArray;
    /// <summary>
    /// Cached from the main camera in setNumber; every wobble leg reads its isDragging flag, so
    /// setNumber must run before the first leg fires.
    /// </summary>
    MQMatchingFishes controllerScript;
    void Start() {
    }


    /// <summary>
    /// availablenumbers must hold, under the decimal string of numberScaler, a Hashtable with name,
    /// x and y entries; e.g. numberScaler 3 looks up key "3", loads the sprite its name entry
    /// gives, scales the body to (x, y, 1) and renames the body "3".
    /// </summary>
    public void setNumber(int numberScaler, Hashtable availablenumbers, int allPersistantMode)
    {


        controllerScript = Camera.main.GetComponent<MQMatchingFishes>();

        string numberScalerAsString = string.Format("{0}", numberScaler);

        Hashtable element = (Hashtable)availablenumbers[numberScalerAsString];
        string imageName = (string)element["name"];
        float x_multiplier = MQConstants.GetAsFloat(element["x"]); float y_multiplier = MQConstants.GetAsFloat(element["y"]);

        string spriteName = string.Format("JWMatchingQuantities/Sprites/{0}", imageName);

        numberBody.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(spriteName) as Texture2D;
        numberBody.transform.localScale = new Vector3(x_multiplier, y_multiplier, 1f);
        numberBody.name = numberScaler.ToString();

        // The wobble starts after 2 s and repeats every 4 s; three 0.5 s legs plus at most a 2 s
        // random delay take 3.5 s, which fits inside the period.
        base.InvokeRepeating("position1", 2f, 4f);

        persistantModeGlobal = allPersistantMode;        
        // Mode 1 flies in a leaf copy after 1.5 s and leaves this leaf at half alpha; values other
        // than 0 and 1 are stored but start neither sequence.
        if (allPersistantMode == 1)
        {
            base.Invoke("leafPrefabDelayer", 1.5f); // when its during game
            leafPrefab.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
        }
        if (allPersistantMode == 0)
        {
            base.Invoke("startOfGame_ShowLeaves",0); // When its beginning of the game
            leafPrefab.renderer.material.color = new Color(1f, 1f, 1f, 1f);
        }
    }
    
        /// <summary>
        /// Removes ripple clones left under the leaf before spawning a fresh burst, so repeated
        /// calls do not pile up clones; matching uses the name Unity gives instantiated copies of
        /// the Ripple prefab.
        /// </summary>
        public void tempMoveNum()
        {
            Transform[] childObjects = leafPrefab.GetComponentsInChildren<Transform>();
            foreach (Transform childObjectTaken in childObjects)
            {    // to find out wether the child object is available or not
                if (childObjectTaken != null)
                {
                    if (childObjectTaken.gameObject.name == "Ripple(Clone)")
                    {
                        UnityEngine.Object.Destroy(childObjectTaken.gameObject);
                    }
                }
            }
            createRipples();
        }
    
        /// <summary>
        /// First leg: moves the leaf to +10 on x and y relative to this object after a random
        /// delay, then chains position2 with the leaf as its parameter.
        /// </summary>
        void position1()
        {
            // While dragging, the running leaf tween is stopped and the chain ends; the next
            // InvokeRepeating tick tries again.
            if (controllerScript.isDragging == true) { iTween.Stop(leafPrefab); return; }
            // The int overload of Random.Range excludes its max, so the delay is 0, 1 or 2
            // seconds.
            float randomTime = UnityEngine.Random.Range(0, 3);
            Vector3 vec = this.gameObject.transform.position;

            iTween.MoveTo(leafPrefab,
                iTween.Hash(
                "position", new Vector3(vec.x + 10, vec.y + 10, vec.z),
                "time", 0.5,
            "onComplete", "position2",
                "easetype", iTween.EaseType.easeOutSine,
                "oncompletetarget", this.gameObject,
                "oncompleteparams", leafPrefab, // for the complete function
                "delay", randomTime
                )
             );
        }
    
        /// <summary>
        /// Second leg: moves to (x, y - 10) relative to this object, then chains position3; the
        /// parameter is not read.
        /// </summary>
        void position2(GameObject name)
        {
            if (controllerScript.isDragging == true) { iTween.Stop(leafPrefab); return; }
            Vector3 vec = this.gameObject.transform.position;
            iTween.MoveTo(leafPrefab,
                iTween.Hash(
                "position", new Vector3(vec.x, vec.y - 10, vec.z),
                "time", 0.5,
            "oncomplete", "position3",
                "easetype", iTween.EaseType.easeOutSine,
                "oncompletetarget", this.gameObject,
                "oncompleteparams", leafPrefab
                )
             );
        }
    
        /// <summary>
        /// Last leg: moves to (x - 10, y); nothing is chained, so the cycle resumes on the next
        /// repeat of position1.
        /// </summary>
        void position3(GameObject name)
        {
            if (controllerScript.isDragging == true) { iTween.Stop(leafPrefab); return; }
            Vector3 vec = this.gameObject.transform.position;
            iTween.MoveTo(leafPrefab,
                iTween.Hash(
                "position", new Vector3(vec.x - 10, vec.y, vec.z),
                "time", 0.5,
                "easetype", iTween.EaseType.easeOutSine,
                "oncompletetarget", this.gameObject
                )
             );
        }


        void startOfGame_ShowLeaves()
        {
            Vector3 tempVec = leafPrefab.transform.position;
            tempVec.z = -200f;
            leafPrefab.transform.position = tempVec;

            Vector3 tempVec2 = numberBody.transform.localPosition;
            tempVec2.z = 500f;
            numberBody.transform.localPosition = tempVec2;
            
            base.Invoke("startOfGame_LeavesBehind", globalDelayerStart); // for LeavesBehind
        }

        /// <summary>
        /// Swaps the depths back, drops the leaf to half alpha, and shrinks it by 1.1 over 0.3 s
        /// (e.g. 245 becomes about 222.7). It then pops the number in and fires one ripple burst.
        /// </summary>
        void startOfGame_LeavesBehind()
        {
            Vector3 tempVec = leafPrefab.transform.localPosition;
            tempVec.z = 100f;
            leafPrefab.transform.localPosition = tempVec;


            num = numberBody.transform.parent.gameObject;
            num2 = num.transform.position;
            Vector3 tempVec2 = numberBody.transform.localPosition;
            tempVec2.z = -100f;
            numberBody.transform.localPosition = tempVec2;
            leafPrefab.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
            iTween.ScaleTo(leafPrefab,
                iTween.Hash("scale",
                new Vector3(leafPrefab.transform.localScale.x / 1.1f, leafPrefab.transform.localScale.y / 1.1f, 1f), "time", 0.3f,
                "easetype", iTween.EaseType.linear
                )
            );


            // ScaleFrom jumps to 206 x 207 and animates back to the body's present scale over 0.2
            // s, after a 0.15 s delay.
            iTween.ScaleFrom(numberBody,
                iTween.Hash("scale", new Vector3(206f, 207f, 1f),
            "time", .2,
            "easetype", iTween.EaseType.easeOutSine,
            "oncompletetarget", this.gameObject,
            "delay", 0.15
            )
            );
            //for the ripple effect
            createRipples();
        }
   

    /// <summary>
    /// Stops only the repeating ripples; ripples already spawned keep animating.
    /// </summary>
    public void willDelete()
    {
        //removing ripple effects after disabling them
        base.CancelInvoke("createRipples");
    }


    void OnDisable()
    {
        base.CancelInvoke("createRipples");
    }

    /// <summary>
    /// Repeats the second depth swap for a tile placed during play. x = 0 records the leaf position
    /// and starts a burst every 0.4 s; x = 1 cancels that repeat and fires a single burst; any
    /// other value leaves ripples alone.
    /// </summary>
    public void leafPositioningNumber(int x)
    {
        Vector3 tempVec = leafPrefab.transform.localPosition;
        tempVec.z = 100f;
        leafPrefab.transform.localPosition = tempVec;


        num = numberBody.transform.parent.gameObject;
        num2 = num.transform.position;
        Vector3 tempVec2 = numberBody.transform.localPosition;
        tempVec2.z = -100f;
        numberBody.transform.localPosition = tempVec2;
        leafPrefab.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);

        if (persistantModeGlobal == 1) { 
            iTween.ScaleTo(leafPrefab,
                iTween.Hash("scale",
                new Vector3(leafPrefab.transform.localScale.x / 1.1f, leafPrefab.transform.localScale.y / 1.1f, 1f), "time", 0.3f,
                "easetype", iTween.EaseType.linear
                )
            );
            
        }

        iTween.ScaleFrom(numberBody,
            iTween.Hash("scale", new Vector3(206f, 207f, 1f),
            "time", .2,
            "easetype", iTween.EaseType.easeOutSine,
            "oncompletetarget", this.gameObject,
            "delay", 0.15
            )
            );


        if (x != 1)
        {

            if (x == 0)
            {
             leafPos = leafPrefab.transform.position;
                //for the ripple effect
                base.InvokeRepeating("createRipples", 0f, 0.4f);
            }
        }
        else
        {
            base.CancelInvoke("createRipples");
            createRipples();
        }
    }
    void rippleEnd(UnityEngine.Object obj)
    {
        GameObject stuff = obj as GameObject;
        UnityEngine.Object.Destroy(stuff);
    }
    /// <summary>
    /// Spawns three Ripple clones at the leaf centre (local z 100), each growing to 1.5 times its
    /// prefab scale over 0.5 s. Starts are staggered by 0.1-0.3 s, so the third begins 0.2-0.6 s
    /// after the first.
    /// </summary>
    public void createRipples()
    {
        rippleArray = new ArrayList();
        float delay = 0f;
        for (int val = 0; val < 3; val++)
        {
            GameObject ob = (GameObject)UnityEngine.Object.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWMatchingQuantities/Prefabs/Ripple"));
            rippleArray.Add(ob);
            ob.transform.parent = leafPrefab.transform;
            Vector3 vec12 = Vector3.zero;
            vec12.z = 100f;
            ob.transform.localPosition = vec12;
            Vector3 scale = ob.transform.localScale;
            scale.x *= 1.5f;
            scale.y *= 1.5f;
            // Completion is sent as a rippleEnd message, with the clone as parameter, to the
            // MQMatchingFishes object on the main camera rather than to this component.
            MQMatchingFishes controllerScript = Camera.main.GetComponent<MQMatchingFishes>();
            iTween.ScaleTo(ob,
             iTween.Hash("name", "ripple",
                "scale", scale,
                "time", .5,
                "easetype", iTween.EaseType.easeOutSine,
                "oncomplete", "rippleEnd",
                "oncompleteparams", ob,
                "oncompletetarget", controllerScript.gameObject,
                "delay", delay
                )
              );

            // The fade has no delay, so it runs from spawn even while a delayed ripple has not yet
            // started growing.
            iTween.FadeTo(ob, 0, .5f);

            delay += UnityEngine.Random.Range(0.1f, 0.3f);
        }
    }

    /// <summary>
    /// Flies a new leaf copy in from x 1000 at the leaf's height to the leaf's spot at z -500. The
    /// flight takes 1 s after a random 0-1.5 s wait, and leafPrefabDealyer2 handles the arrival.
    /// </summary>
    void leafPrefabDelayer()
    {
        GameObject ob = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWMatchingQuantities/Prefabs/leafPrefab"));
        ob.transform.localRotation = leafPrefab.transform.localRotation;
        ob.renderer.material.color = new Color(1f, 1f, 1f, 1f);
        ob.transform.position = new Vector3(1000f, leafPrefab.transform.position.y, 0f);
        Vector3 vec = leafPrefab.transform.position; vec.z = -500f;
        float delayer = UnityEngine.Random.Range(0f, 1.5f);
        iTween.MoveTo(ob, iTween.Hash(
            "position", vec,
            "time", 1f,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "leafPrefabDealyer2",
            "oncompleteparams", ob,
            "oncompletetarget", this.gameObject,
            "delay", delayer
            )
           );
    }

    /// <summary>
    /// On arrival: fire a ripple burst, destroy the flying copy, then bring the leaf forward.
    /// </summary>
    void leafPrefabDealyer2(GameObject ob)
    {
        createRipples();
        UnityEngine.Object.Destroy(ob);
        showLeavesNumbers();
    }
    public void delayNumbers(){
        base.Invoke("showLeavesNumbers", 1f);
    }

    /// <summary>
    /// The 245 x 244.5 leaf scale is an absolute target, unlike the relative 1.1 shrink used
    /// elsewhere; the leaf is also made opaque.
    /// </summary>
    public void showLeavesNumbers()
    {
        Vector3 tempVec = leafPrefab.transform.position;
        tempVec.z = -200f;
        leafPrefab.transform.position = tempVec;

        Vector3 tempVec2 = numberBody.transform.localPosition;
        tempVec2.z = 500f;
        numberBody.transform.localPosition = tempVec2;
        iTween.ScaleTo(leafPrefab,
            iTween.Hash("scale",
            new Vector3(245f, 244.5f, 1f), "time", 0.3f,
            "easetype", iTween.EaseType.linear
            )
        );
        leafPrefab.renderer.material.color = new Color(1f, 1f, 1f, 1f);
    }
}
