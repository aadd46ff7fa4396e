/*
 * Makes a tapped character react. Start subscribes to FingerGestures taps and pushes the character
 * and three leaves out to the screen sides; OnDisable unsubscribes. A tap is raycast from the main
 * camera, and when the hit object is named OllyObject, its Olly descendant dims, shrinks, releases
 * two rising bubbles, then regains full colour at a larger scale. myObject carries the tapped
 * figure from the tap handler to bubbleStuff and colorReturn.
 */
using System;
using UnityEngine;

public class MQOllyScript : MonoBehaviour
{

    GameObject myObject;
    GameObject bubble;
    public GameObject ollyOb;
    public GameObject smallLeaf1;
    public GameObject bottomRightLeaf;
    public GameObject topRightLeaf;
    // Use this for initialization
    void Start()
    {
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
        positionAdjustment();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDisable()
    {
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
    }

    void positionAdjustment()
    {

        // The offsets widen with the device; e.g. an offset of 50 gives x -500 on the left and 630
        // on the right. Only x changes.
        float left = -450f - AGUtility.DeviceWidthOffset();
        float right = 580f + AGUtility.DeviceWidthOffset();
        Vector3 vec = ollyOb.transform.position;
        vec.x = left;
        ollyOb.transform.position = vec;
        Vector3 vec2 = smallLeaf1.transform.position;
        vec2.x = right;
        smallLeaf1.transform.position = vec2;
        Vector3 vec3 = bottomRightLeaf.transform.position;
        vec3.x = right;
        bottomRightLeaf.transform.position = vec3;
        Vector3 vec4 = topRightLeaf.transform.position;
        vec4.x = right;
        topRightLeaf.transform.position = vec4;
    }

    void FingerGestures_OnFingerTap(int fingerindex, Vector2 fingerpos, int tapCount)
    {
        GameObject obj = PickObject(fingerpos);
        if (obj == null)
        {
            return;
        }
        // Only the object that owns the hit collider is checked by name, so taps landing on any
        // other collider are ignored.
        if (obj.transform.name != "OllyObject") { return; }
        // The list includes the tapped object itself. Each match named Olly gets its own tween and
        // bubbles, and myObject ends up as the last match.
        Transform[] childObjects = obj.GetComponentsInChildren<Transform>();
        foreach (Transform childObjectTaken in childObjects)
        {
            if (childObjectTaken.transform.name == "Olly")
            {
                myObject = childObjectTaken.gameObject;
                myObject.renderer.material.color = new Color(1f, 1f, 1f, .6f);
                Vector3 childObjectPos = myObject.transform.position;
                Vector3 vec2 = myObject.transform.localScale;
                // Shrinks to 191.58 x 215.78 over 1 s, keeping z; colorReturn then scales it to 20
                // units more on each axis.
                iTween.ScaleTo(myObject,
                    iTween.Hash("scale",
                    new Vector3(191.58f, 215.78f, vec2.z),
                     "time", 1,
                    "oncomplete", "colorReturn",
                    "easetype", iTween.EaseType.easeOutSine,
                    "oncompletetarget", this.gameObject
                    )
                );
                bubbleStuff(childObjectPos);
            }
        }
    }

    /// <summary>
    /// Spawns two bubbles parented to myObject, 80 right and 95 up of the figure, at 0.7 of prefab
    /// scale. Over 0.5 s each rises 20, grows by 1.2 to 0.84 of prefab scale and fades from spawn;
    /// the second starts 0.1-0.3 s later.
    /// </summary>
    void bubbleStuff(Vector3 childObjectTaken)
    {
        float delay = 0f;
        for (int val = 0; val < 2; val++)
        {
            bubble = (GameObject)UnityEngine.Object.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWMatchingQuantities/Prefabs/bubble"));
            bubble.transform.parent = myObject.transform;
            Vector3 vec12 = bubble.transform.position;
            vec12.x = childObjectTaken.x + 80f;
            vec12.y = childObjectTaken.y + 95f;
            vec12.z = childObjectTaken.z;
            bubble.transform.position = vec12;
            Vector3 scale = bubble.transform.localScale;
            scale.x *= 0.7f;
            scale.y *= 0.7f;
            bubble.transform.localScale = scale;
            scale.x *= 1f + 0.2f;
            scale.y *= 1f + 0.2f;
            // Completion is sent as rippleEnd, with the bubble as parameter, to the
            // MQMatchingFishes object on the main camera.
            MQMatchingFishes controllerScript = Camera.main.GetComponent<MQMatchingFishes>();
            iTween.MoveTo(bubble,
                iTween.Hash("name", "bubble",
                "position", new Vector3(vec12.x, vec12.y + 20f, vec12.z),
                "time", .5,
                "easetype", iTween.EaseType.easeOutSine,
                "oncomplete", "rippleEnd",
                "oncompleteparams", bubble,
                "oncompletetarget", controllerScript.gameObject,
                "delay", delay
                )
              );
            iTween.ScaleTo(bubble,
                    iTween.Hash("name", "bubble",
                        "scale", scale,
                        "time", .5,
                        "easetype", iTween.EaseType.easeOutSine,
                        "delay", delay
                )
              );

            iTween.FadeTo(bubble, 0, .5f);

            delay += UnityEngine.Random.Range(0.1f, 0.3f);
        }
    }
    void bubbleEnd(UnityEngine.Object obj)
    {
        GameObject stuff = obj as GameObject;
        UnityEngine.Object.Destroy(stuff);
    }
    /// <summary>
    /// Restores full alpha; the 211.58 x 235.78 target is absolute rather than relative to the
    /// current scale.
    /// </summary>
    void colorReturn()
    {
        myObject.renderer.material.color = new Color(1f, 1f, 1f, 1f);
        Vector3 vec2 = myObject.transform.localScale;
        iTween.ScaleTo(myObject,
                   iTween.Hash(
                    "scale", new Vector3(211.58f, 235.78f, vec2.z),
                    "time", 1,
                    "easetype", iTween.EaseType.easeOutSine,
                    "oncompletetarget", this.gameObject
                    )
           );
    }

    /// <summary>
    /// Returns the GameObject of the nearest collider under the screen point, or null when nothing
    /// is hit.
    /// </summary>
    GameObject PickObject(Vector2 screenpos)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenpos);

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
            return hit.collider.gameObject;

        return null;
    }

}
