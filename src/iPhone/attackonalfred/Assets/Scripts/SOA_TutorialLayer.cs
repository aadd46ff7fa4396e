using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a hand carrying a faded copy of objPref through positions, one leg per pair of entries.
/// </summary>
public class SOA_TutorialLayer : MonoBehaviour
{
	public GameObject handPref;
	public GameObject objPref;
	public bool isPlayingTutorial = false;
	public ArrayList positions;

	private GameObject hand;	
	
	public void stopAnimation ()
	{
		// The guard makes repeated calls harmless. The hand fades out over 1 s and is then
		// destroyed through destroyTutorialObj.
		if (!isPlayingTutorial)
			return;

		isPlayingTutorial = false;
		iTween.Stop (hand);
		iTween.FadeTo (hand, iTween.Hash ("alpha", 0f, "time", 1f, "onComplete", "destroyTutorialObj", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
	}
	
	public void destroyTutorialObj ()
	{
		isPlayingTutorial = false;
		Destroy (hand);
		hand = null;
	}	
	
	/// <summary>
	/// iTween calls this at the end of each leg.
	/// </summary>
	public void handMoveComplete ()
	{
		//finish when we hit the end
		if (positions.Count < 2) {
			stopAnimation ();
		} else {
			playTutorial ();
		}
	}
	
	/// <summary>
	/// positions is consumed as the tutorial plays: each leg removes the first entry. A list of n
	/// points plays n - 1 legs and ends holding only the last point, so replaying needs a new list.
	/// </summary>
	public void playTutorial ()
	{
		float liftHeight = 12f;
		
		isPlayingTutorial = true;
		
		// last destination reached - end
		if (positions.Count < 2) {
			stopAnimation ();
			return;
		}
		
		// play the tutorial from start
		if (hand == null) {
			// The hand is created only on the first leg; later legs start from wherever the
			// previous leg ended.
			hand = Instantiate (handPref) as GameObject;
			hand.transform.parent = transform;
			hand.transform.position = (Vector3)positions [0];
			
			// create a copy of the object that will be moved by the hand
			GameObject senior = new GameObject();
			senior.name = objPref.name;
			SpriteRenderer senSprite = senior.AddComponent("SpriteRenderer") as SpriteRenderer;
			senSprite.sprite = objPref.GetComponent<SpriteRenderer>().sprite;
			senSprite.sortingLayerName = "Shapes";

			senior.transform.position = objPref.transform.localPosition;
			
			senior.transform.localRotation = objPref.transform.localRotation;
			senior.transform.localScale = objPref.transform.localScale;
			Color seniorColor = senior.renderer.material.color;
			// The carried copy is drawn at 75% alpha.
			seniorColor.a = 0.75f;
			senior.renderer.material.color = seniorColor;
			senior.transform.parent = hand.transform;
			senior.transform.localPosition = new Vector3(0, 1.5f, 0);
			
			// lift slightly higher when object is big
			if (senSprite.bounds.size.y > 2.5f) {
				// Objects taller than 2.5 units are lifted 15 units instead of 12.
				liftHeight = 15f;
			}
		}
		
		// remove the start position
		positions.RemoveAt (0);
		Vector3 nextPos = (Vector3)positions [0];
		
		// base moment for the hand - lift up - move to object's x position - drop it - come down
		List<Vector3> controlPoints = new List<Vector3>();
		// The control points are: start, straight up by liftHeight, across at that height to the
		// target x, then down to the target. Going from (0,0) to (5,2) with a lift of 12 gives
		// (0,0), (0,12), (5,12), (5,2).
		controlPoints.Add (hand.transform.position);
		controlPoints.Add (new Vector3 (hand.transform.position.x, hand.transform.position.y + liftHeight, hand.transform.position.z));
		controlPoints.Add (new Vector3 (nextPos.x, hand.transform.position.y + liftHeight, hand.transform.position.z));
		controlPoints.Add (new Vector3 (nextPos.x, nextPos.y, transform.position.z));
		
		BezierPath path = new BezierPath();
		path.SetControlPoints(controlPoints);
		
		List<Vector3> points = path.GetDrawingPoints0();
		// The Bezier points are copied into an array because the iTween path takes a Vector3[].
		Vector3[] itweenPoints = new Vector3[points.Count];
		for (int i = 0; i < points.Count; i++) {
			itweenPoints [i] = points [i];
		}

		//animate via iTween path
		iTween.MoveTo (hand, iTween.Hash ("path", itweenPoints, "time", 4d, "onComplete", "handMoveComplete", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInSine));
	}
}
