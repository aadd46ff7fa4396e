/*
 * Builds and animates one card of the matching game. setFishes creates n fish under fishBody from
 * per-count tables of scale, places and end positions, then shows the lily leaf. The leaf and the
 * fish body swap z to hide or reveal the fish: showLeavesFishes puts the leaf at -200 and opaque,
 * while revealFishes moves the fish to -100 and dims the leaf. The public leafPositioningFish,
 * delayFish and tempMoveFishes reveal, re-cover or re-ripple the card. endingFishesAll sends each
 * fish to its end position and destroys the card. Ripples are prefab clones under the leaf, and
 * each one reports its end to the MQMatchingFishes on the main camera.
 */
using System;
using System.Collections;
using UnityEngine;

// The fish-card twin of MQNumbers: a group of N swimming fish (FishesMovement) under a lily leaf.
public class MQFishGeneration : MonoBehaviour {

    public GameObject fishBody;             // holds the fish of the group
    public GameObject leafPrefab;
    public float globalDelayerStart;
    int persistantModeGlobal;
    ArrayList allFishes;
    ArrayList endPositions;

    // n fish: their scale from availableFishes["n"] {x, y}, their places in the card from fishPositions["n"] (array of {x, y}),
    // where they swim off to at the end from finalPositions["n"].
    public void setFishes(int n, Hashtable availableFishes, int allPersistantMode, Hashtable fishPositions, Hashtable finalPositions)
    {
        // The tables are keyed by the count as a string, e.g. n = 3 reads availableFishes["3"],
        // fishPositions["3"] and finalPositions["3"]. A count with no entry leaves null here, and
        // the lookups below then throw.
        string key = string.Format("{0}", n);
        Hashtable element = (Hashtable)availableFishes[key];
        float x_multiplier = MQConstants.GetAsFloat(element["x"]); float y_multiplier = MQConstants.GetAsFloat(element["y"]);
        ArrayList places = (ArrayList)fishPositions[key];
        // Kept for endingFishesAll, which pairs end position i with fish i, so this list needs at
        // least n entries.
        endPositions = (ArrayList)finalPositions[key];

        allFishes = new ArrayList();
        // places also needs at least n entries. Fish i gets place i in fishBody's local space, and
        // every fish gets the same scale.
        for (int i = 0; i < n; i++)
        {
            Hashtable place = (Hashtable)places[i];
            GameObject fishObj = new GameObject(string.Format("fish{0}", i));
            fishObj.transform.parent = fishBody.transform;
            fishObj.transform.localPosition = new Vector3(MQConstants.GetAsFloat(place["x"]), MQConstants.GetAsFloat(place["y"]), 0f);
            fishObj.transform.localScale = new Vector3(x_multiplier, y_multiplier, 1f);
            FishesMovement movement = fishObj.AddComponent<FishesMovement>();
            movement.addFish();
            allFishes.Add(movement);
        }

        persistantModeGlobal = allPersistantMode;
        // Mode 1 covers the fish after 1.5 s. Mode 0 covers them at once and reveals them after
        // globalDelayerStart. Any other value schedules nothing.
        if (allPersistantMode == 1)
        {
            base.Invoke("showLeavesFishes", 1.5f); // when its during game
        }
        if (allPersistantMode == 0)
        {
            base.Invoke("startOfGame_ShowLeaves", 0); // When its beginning of the game
        }
    }

    void startOfGame_ShowLeaves()
    {
        showLeavesFishes();
        base.Invoke("startOfGame_LeavesBehind", globalDelayerStart);
    }

    void startOfGame_LeavesBehind()
    {
        revealFishes();
        createRipples();
    }

    void revealFishes()
    {
        // This is the opposite of showLeavesFishes: the leaf moves to z 100, the fish body to
        // -100, and the leaf is drawn at half alpha.
        Vector3 tempVec = leafPrefab.transform.localPosition;
        tempVec.z = 100f;
        leafPrefab.transform.localPosition = tempVec;
        Vector3 tempVec2 = fishBody.transform.localPosition;
        tempVec2.z = -100f;
        fishBody.transform.localPosition = tempVec2;
        leafPrefab.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
    }

    public void showLeavesFishes()
    {
        Vector3 tempVec = leafPrefab.transform.localPosition;
        tempVec.z = -200f;
        leafPrefab.transform.localPosition = tempVec;
        Vector3 tempVec2 = fishBody.transform.localPosition;
        tempVec2.z = 500f;
        fishBody.transform.localPosition = tempVec2;
        leafPrefab.renderer.material.color = new Color(1f, 1f, 1f, 1f);
        // Shaking stops whenever the leaf covers the fish, and leafPositioningFish starts it
        // again.
        foreach (FishesMovement fish in allFishes)
            fish.stopShake();
    }

    // 0: shown (selected or matched), ripples go on; 1: shown after a wrong pair, one ripple.
    public void leafPositioningFish(int x)
    {
        revealFishes();
        foreach (FishesMovement fish in allFishes)
            fish.playShake();

        // With x 0, ripples repeat every 0.4 s until cancelled by the other branch,
        // endingFishesAll or OnDisable. Any other value cancels them and makes a single set.
        if (x == 0)
        {
            base.InvokeRepeating("createRipples", 0f, 0.4f);
        }
        else
        {
            base.CancelInvoke("createRipples");
            createRipples();
        }
    }

    public void delayFish()
    {
        base.Invoke("showLeavesFishes", 1f);
    }

    public void tempMoveFishes()
    {
        // Ripples are Instantiate clones parented to the leaf, so they match the "(Clone)" name
        // Unity gives them. GetComponentsInChildren also returns the leaf's own transform, which
        // does not match.
        foreach (Transform child in leafPrefab.GetComponentsInChildren<Transform>())
        {
            if (child.gameObject.name == "Ripple(Clone)")
                UnityEngine.Object.Destroy(child.gameObject);
        }
        createRipples();
    }

    // The pair is done: the fish swim off and the card goes.
    public void endingFishesAll()
    {
        // Cancels every pending Invoke of this component, so a scheduled showLeavesFishes or
        // repeating ripple cannot act on the departing card.
        base.CancelInvoke();
        for (int i = 0; i < allFishes.Count; i++)
        {
            Hashtable end = (Hashtable)endPositions[i];
            GameObject fish = ((FishesMovement)allFishes[i]).gameObject;
            // MoveTo uses world position here, so end positions are world coordinates, unlike the
            // local places from setFishes. The card is destroyed 1 s later, as the 1 s move ends.
            iTween.MoveTo(fish, iTween.Hash("position", new Vector3(MQConstants.GetAsFloat(end["x"]), MQConstants.GetAsFloat(end["y"]), -100f),
                "time", 1f, "easetype", iTween.EaseType.easeInSine));
        }
        iTween.FadeTo(leafPrefab, 0, 0.5f);
        UnityEngine.Object.Destroy(gameObject, 1f);
    }

    void OnDisable()
    {
        // Stops the repeating ripples started by leafPositioningFish(0) when the card is disabled.
        base.CancelInvoke("createRipples");
    }

    public void createRipples()
    {
        // Each call makes three ripples, each starting 0.1 to 0.3 s after the previous one, e.g.
        // delays 0, 0.2 and 0.45. Each grows to 1.5 times its prefab scale in 0.5 s and then hands
        // itself to rippleEnd on the main camera's MQMatchingFishes.
        float delay = 0f;
        MQMatchingFishes controllerScript = Camera.main.GetComponent<MQMatchingFishes>();
        for (int val = 0; val < 3; val++)
        {
            GameObject ob = (GameObject)UnityEngine.Object.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWMatchingQuantities/Prefabs/Ripple"));
            ob.transform.parent = leafPrefab.transform;
            ob.transform.localPosition = new Vector3(0f, 0f, 100f);
            Vector3 scale = ob.transform.localScale;
            scale.x *= 1.5f;
            scale.y *= 1.5f;
            iTween.ScaleTo(ob, iTween.Hash("name", "ripple", "scale", scale, "time", .5, "easetype", iTween.EaseType.easeOutSine,
                "oncomplete", "rippleEnd", "oncompleteparams", ob, "oncompletetarget", controllerScript.gameObject, "delay", delay));
            iTween.FadeTo(ob, 0, .5f);
            delay += UnityEngine.Random.Range(0.1f, 0.3f);
        }
    }
}
