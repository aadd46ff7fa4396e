/*
 * Holds eraser width and hardness, each defaulting to 1.0.
 */
using UnityEngine;

public class EraserTool {
	
	public float width = 1.0f;
	public float hardness = 1.0f;
}
