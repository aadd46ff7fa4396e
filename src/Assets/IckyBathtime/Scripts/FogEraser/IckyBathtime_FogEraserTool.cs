/*
 * Brush width and hardness used when erasing fog along a drag stroke.
 */
using UnityEngine;

public class IckyBathtime_FogEraserTool
{
	public float width = 8.0f;
	public float hardness = 100.0f;
}
