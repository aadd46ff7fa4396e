/*
 * Holds the width, hardness and spacing settings for a brush.
 */
using UnityEngine;

public class BrushTool
{
	
	public float width = 15.0f;
	public float hardness = 100.0f;
	public float spacing = 1.0f;
}
