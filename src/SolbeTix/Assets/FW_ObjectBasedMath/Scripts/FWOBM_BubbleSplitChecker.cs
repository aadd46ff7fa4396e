/*
 * Lets a player split a bubble in two by dragging across it. A drag is claimed only if it starts
 * on empty space while no bubble is held. Each move then raycasts under the finger and remembers
 * the last object touched. On leaving that object, if slashing is enabled, the bubble is replaced
 * in the main layer's bubblesList by two new prefabs whose fish counts add up to the old one's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FWOBM_BubbleSplitChecker : MonoBehaviour
{
	private bool checkGameObjectEnd;
	private GameObject PickedGameObject;
	private FWOBM_MainLayer parentLayer;
	
	/// <summary>
	/// A value of -1 means no finger is tracked.
	/// </summary>
	private int draggingFingerIndex = -1;

	// Use this for initialization
	void Start ()
	{
		parentLayer = Camera.main.GetComponent<FWOBM_MainLayer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnEnable()
	{
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
	}

	void FingerGestures_OnFingerDragBegin (int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		// A drag that starts on a collider, while another finger is tracked, or while a bubble is
		// held is never claimed, so it cannot split anything.
		if (PickObject(fingerPos) != null || draggingFingerIndex != -1 || FWOBM_Bubble.isHoldingBubble)
			return;

		draggingFingerIndex = fingerIndex;
	}
	
	void FingerGestures_OnFingerDragMove (int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{		
		float bubbleSize = 0;
		if(FWOBM_Bubble.isHoldingBubble)
			return;
		if (draggingFingerIndex != fingerIndex)
			return;
		
		// Unity's bool conversion is false for null, so this runs only while the finger is over a
		// collider; moving straight onto another object replaces the remembered one.
		if(PickObject(fingerPos))
		{
			PickedGameObject = PickObject(fingerPos);
			checkGameObjectEnd = true;
		}

		// Fires on the first move with nothing under the finger after an object was remembered,
		// which turns a pass across a bubble into a slash.
		if(!PickObject(fingerPos) && checkGameObjectEnd  && FWOBM_DataManager.SlashToSplitActive)
		{
			FWOBM_Bubble fwobmBubble= PickedGameObject.GetComponent<FWOBM_Bubble>();
			int bubbleCount = fwobmBubble.fishesInABubble.Count;
			// The int overload excludes the maximum, so for 5 fish this picks 1 to 4; the left
			// bubble gets this many fish and the right one the rest.
			int remainingBubbles = UnityEngine.Random.Range(1,bubbleCount);
			if(fwobmBubble.fishesInABubble.Count < 2){ return;}

			Vector3 pickedGameObjectPos = PickedGameObject.transform.localPosition;

			for(int i=0;i<remainingBubbles;i++)
			{
				fwobmBubble.fishesInABubble.RemoveAt(fwobmBubble.fishesInABubble.Count-1);
				Destroy((GameObject) fwobmBubble.fishesInABubble[fwobmBubble.fishesInABubble.Count-1]);
			}

			GameObject leftBubble = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_BubbleParent")) as GameObject;
			FWOBM_Bubble leftFwobmBubble = leftBubble.GetComponent<FWOBM_Bubble>();
			leftFwobmBubble.initializeBubble(remainingBubbles);

			GameObject rightBubble = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_BubbleParent")) as GameObject;
			FWOBM_Bubble rightFwobmBubble = rightBubble.GetComponent<FWOBM_Bubble>();
			rightFwobmBubble.initializeBubble(fwobmBubble.fishesInABubble.Count);
			
			rightFwobmBubble.transform.localPosition = PickedGameObject.transform.localPosition;
				
			bubbleSize = fwobmBubble.Bubble.renderer.bounds.size.x;

			float xRandom = UnityEngine.Random.Range(-1.5f,0);
			float yRandom =0f;
			if(rightFwobmBubble.transform.localPosition.y > -FWOBM_Constants.screenHeight/4){
				yRandom  = -1f;
			}
			else{
				yRandom  = 1;
			}

			// For example, a bubble 100 wide with xRandom −1 and yRandom −1 moves the left bubble
			// by −50 − 20 = −70 on both x and y; yRandom is −1 above y = −200 (−800/4) and +1 at
			// or below it.
			pickedGameObjectPos.x += ((xRandom * bubbleSize)/2) - 20f;
			pickedGameObjectPos.y += ((yRandom * bubbleSize)/2) - 20f;
			leftBubble.transform.localPosition = pickedGameObjectPos;

			FWOBM_MainLayer parentLayer = Camera.main.GetComponent<FWOBM_MainLayer>();
			parentLayer.bubblesList.Add(leftBubble);
			parentLayer.bubblesList.Add(rightBubble);
			parentLayer.bubblesList.Remove(PickedGameObject);
			Destroy(PickedGameObject);
			FWOBM_SoundManager.getFWOBMSoundManager().playSoundEffect("FW_bubble_slash");
			// Cleared so that one crossing yields one split; another split needs the finger to
			// enter a bubble again.
			checkGameObjectEnd = false;
		}
	}

	void FingerGestures_OnFingerDragEnd (int fingerIndex, Vector2 fingerPos)
	{
		PickedGameObject = null;
		checkGameObjectEnd= false;
		draggingFingerIndex = -1; 

	}
	void OnDisable()
	{
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
	}

	Vector3 GetWorldPos( Vector2 screenPos )
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		// Solves origin.z + t·direction.z = 0 for t, which gives the ray's point on the z = 0
		// plane.
		float t = -ray.origin.z / ray.direction.z; // assuming the plane is at z = 0
		return ray.GetPoint(t);
	}

	GameObject PickObject(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;

		if (Physics.Raycast(ray, out hit))
		{
			return hit.collider.gameObject;
		}
		return null;
	}
}
