/*
 * A clump is a group of one to three pollen sprites that moves as one touch target. Its factory
 * builds the pollens and sizes a box collider to the group. The owner then picks a motion: a
 * random wander that turns at screen limits, or a repeating wave that travels right until Update
 * removes the clump from mainLayer and destroys it past x 750. The scale helpers tween the whole
 * clump, with a 0.1 second default.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PD_Clump : RU_Sprite
{
	private enum ClumpDirection
	{
		ClumpDirectionUp,
		ClumpDirectionDown,
		ClumpDirectionRight,
		ClumpDirectionLeft
	}

	/// <summary>
	/// Y limits at which the vertical wander turns around.
	/// </summary>
	private const int TOP_LIMIT = 250;
	private const int LOWER_LIMIT = -30;
	
	/// <summary>
	/// 'U'/'D' and 'P'/'N' mark the current vertical and horizontal wander direction; until Start
	/// or a limit sets them, they hold '\0' and the delta methods return 0.
	/// </summary>
	private char yDirection;
	private char xDirection;
	private PD_Pollen.PollenType pollenType;
	public ArrayList pollens;
	public int totalPollens;
	public Vector3 startPosition=Vector3.zero;

	public bool animateInWaveForm = false;
	//Reference to the main layer
	public PD_GameLayer mainLayer;

	//Time in which we have to sclae a clump or scale to to a level
	private float scaleTime=0.1f;

	public PD_Clump ()
	{
	}
	
	/// <summary>
	/// Turns down at y &gt;= 250 and up at y &lt;= -30, then returns a step of 25 to 74 units in
	/// that direction, since the integer Range excludes 50.
	/// </summary>
	private int GetYDelta ()
	{
		if (transform.position.y >= TOP_LIMIT) {
			yDirection = 'D';
		} else if (transform.position.y <= LOWER_LIMIT) {
			yDirection = 'U';
		}
		
		if (yDirection == 'U') {
			return (UnityEngine.Random.Range (0, 50) + 25);
		} else if (yDirection == 'D') {
			return ((UnityEngine.Random.Range (0, 50) + 25) * -1);
		}
		return 0;
	}
	
	/// <summary>
	/// Works like GetYDelta on x, turning at plus and minus 470.
	/// </summary>
	private int GetXDelta ()
	{
		if (transform.position.x >= 470) {
			xDirection = 'N';
		} else if (transform.position.x <= -470) {
			xDirection = 'P';
		}
		
		if (xDirection == 'P') {
			return (UnityEngine.Random.Range (0, 50) + 25);
		} else if (xDirection == 'N') {
			return ((UnityEngine.Random.Range (0, 50) + 25) * -1);
		}
		return 0;
	}
	
	private void CreatePollens ()
	{
		if (pollens == null) {
			// RepositionPollens reads indices 0 to totalPollens - 1, which are these new pollens
			// only when the list starts empty.
			pollens = new ArrayList (totalPollens);
		}

		for (int i = 0; i < totalPollens; i++) {
			PD_Pollen pollen = PD_Pollen.CreatePollenFromPrefab(pollenType);
			pollen.transform.parent = transform;
			pollens.Add (pollen);
		}
		RepositionPollens ();
	}
	
	// Use this for initialization
	void Start ()
	{
		//Determine initial direction randomly
		int randDirection = UnityEngine.Random.Range (0, 2);
		// Range(0, 2) yields 0 or 1, so a clump starts moving either right and up or left and
		// down.
		if (randDirection == 0) {
			xDirection = 'P';
			yDirection = 'U';
		} else {
			xDirection = 'N';
			yDirection = 'D';
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (animateInWaveForm) {
			// Only wave clumps are culled here; removing the clump from mainLayer first keeps the
			// layer's list from holding a destroyed object.
			if (transform.position.x > 750) {
				iTween.Stop (gameObject);
				mainLayer.RemoveClumpFromClumpsArray (this);
				Destroy (gameObject);
			}
		}
	}
	
	public static PD_Clump CreateEmptyClump ()
	{
		PD_Clump clump = new GameObject ("Clump").AddComponent<PD_Clump> ();
		return clump;
	}
	
	public static PD_Clump CreateClumpWithPollens (int pollensToCreate, PD_Pollen.PollenType type)
	{
		// Any count outside 1 to 3 returns null without creating anything.
		if (pollensToCreate >= 1 && pollensToCreate <= 3) {
			PD_Clump clump = CreateEmptyClump ();
			clump.pollenType = type;
			clump.totalPollens = pollensToCreate;
			clump.CreatePollens ();
			
			BoxCollider boxCollider = clump.gameObject.AddComponent<BoxCollider> ();
			// The collider follows the layout in RepositionPollens: two pollens side by side need
			// a wider box, and a third on top makes it taller and centred 20 units up.
			if (pollensToCreate == 1) {
				boxCollider.size = new Vector3 (60, 60, 1);
			} else if (pollensToCreate == 2) {
				boxCollider.size = new Vector3 (134, 62, 1);
			} else {
				boxCollider.size = new Vector3 (134, 90, 1);
				boxCollider.center = new Vector3 (0, 20, 0);
			}
			clump.gameObject.UpdateLocalZ (-380);
			return clump;
		}
		return null;
	}
	
	public void StartWaveAnimation ()
	{
		animateInWaveForm = true;
		// Four control points make one wave: up 100, down 100, then level, 300 units to the right.
		// Each call starts from wherever the clump is, and completion calls this method again, so
		// the wave repeats.
		List<Vector3> controlPoints = new List<Vector3> ();
		controlPoints.Add (transform.position);
		controlPoints.Add (new Vector3 (transform.position.x + 100, transform.position.y + 100, transform.position.z));
		controlPoints.Add (new Vector3 (transform.position.x + 200, transform.position.y - 100, transform.position.z));
		controlPoints.Add (new Vector3 (transform.position.x + 300, transform.position.y, transform.position.z));
		
		BezierPath path = new BezierPath ();
		path.SetControlPoints (controlPoints);
		
		List<Vector3> points = path.GetDrawingPoints0 ();
		Vector3[] pathPoints = new Vector3[points.Count];
		for (int i=0; i<points.Count; i++) {
			pathPoints [i] = points [i];
		}
		float time = 4;
		iTween.MoveTo (gameObject, iTween.Hash ("path", pathPoints, "time", time, "onComplete", "StartWaveAnimation", "easetype", iTween.EaseType.linear));
	}
	
	public void StartRandomMovement ()
	{
		int xDelta = GetXDelta ();
		int yDelta = GetYDelta ();
		// Moves by the deltas over 0.5 seconds and restarts on completion, so the wander continues
		// until the tween is stopped.
		iTween.MoveBy (gameObject, iTween.Hash ("x", xDelta, "y", yDelta, "time", 0.5, "easetype", iTween.EaseType.linear, "oncomplete", "StartRandomMovement"));
	}
	
	public void ScaleUp ()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 1.5f, "y", 1.5f, "time", scaleTime));
	}
	
	public void ScaleLevel ()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 1.0f, "y", 1.0f, "time", scaleTime));
	}
	
	public void ScaleTo (float x, float y)
	{
		ScaleTo (x, y, scaleTime);
	}
	
	public void ScaleTo (float x, float y, float time)
	{

		iTween.ScaleTo (gameObject, iTween.Hash ("x", x, "y", y, "time", time));
	}
	
	/// <summary>
	/// Fixed layouts: one pollen at the centre, two at x 20 and -20, and for three the third sits
	/// 30 units above the centre; other counts leave positions as they are.
	/// </summary>
	public void RepositionPollens ()
	{
		for (int i = 0; i < totalPollens; i++) {
			PD_Pollen pollen = (PD_Pollen)pollens [i];
			
			if (totalPollens == 1) {
				pollen.gameObject.UpdateLocalX (0);
				pollen.gameObject.UpdateLocalY (0);
			} else if (totalPollens == 2) {
				if (i == 0) {
					pollen.gameObject.UpdateLocalX (20);
					pollen.gameObject.UpdateLocalY (0);
				} else {
					pollen.gameObject.UpdateLocalX (-20);
					pollen.gameObject.UpdateLocalY (0);
				}
			} else if (totalPollens == 3) {
				if (i == 0) {
					pollen.gameObject.UpdateLocalX (20);
					pollen.gameObject.UpdateLocalY (0);
				} else if (i == 1) {
					pollen.gameObject.UpdateLocalX (-20);
					pollen.gameObject.UpdateLocalY (0);
				} else {
					pollen.gameObject.UpdateLocalX (0);
					pollen.gameObject.UpdateLocalY (30);
				}
			}
		}
	}
}
