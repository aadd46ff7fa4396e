// Stand-in for BezierPath (Herman Tulleken's devmag.org.za Bezier path helper, not shipped here): control points in groups of
// four (p0, p1, p2, p3, then p4..p6 continuing from p3) make cubic curves; GetDrawingPoints0 samples each curve at even steps.
using UnityEngine;
using System.Collections.Generic;

public class BezierPath
{
	private const int SEGMENTS_PER_CURVE = 10;

	private List<Vector3> controlPoints;
	private int curveCount;

	public BezierPath ()
	{
		controlPoints = new List<Vector3> ();
	}

	public void SetControlPoints (List<Vector3> newControlPoints)
	{
		controlPoints.Clear ();
		controlPoints.AddRange (newControlPoints);
		curveCount = (controlPoints.Count - 1) / 3;
	}

	public List<Vector3> GetDrawingPoints0 ()
	{
		List<Vector3> drawingPoints = new List<Vector3> ();
		for (int curveIndex = 0; curveIndex < curveCount; curveIndex++) {
			int first = curveIndex == 0 ? 0 : 1;
			for (int j = first; j <= SEGMENTS_PER_CURVE; j++) {
				float t = j / (float)SEGMENTS_PER_CURVE;
				drawingPoints.Add (CalculateBezierPoint (curveIndex, t));
			}
		}
		return drawingPoints;
	}

	private Vector3 CalculateBezierPoint (int curveIndex, float t)
	{
		int nodeIndex = curveIndex * 3;
		Vector3 p0 = controlPoints [nodeIndex];
		Vector3 p1 = controlPoints [nodeIndex + 1];
		Vector3 p2 = controlPoints [nodeIndex + 2];
		Vector3 p3 = controlPoints [nodeIndex + 3];
		float u = 1f - t;
		return (u * u * u) * p0 + (3f * u * u * t) * p1 + (3f * u * t * t) * p2 + (t * t * t) * p3;
	}
}
